using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds what the game's first scene holds and clears the world and the game's statics between tests.
public static class TestWorld {
    public static void Reset() {
        Host.Reset();
        GameController.current = null;
        GameController.soundHolder = null;
        AssetsController.currentInterface = null;
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        SaveController.gameSavePath = folder + "/";
    }

    public static GameController Boot(bool reset = true, bool deleteData = false) {
        if (reset) {
            Reset();
        }
        GameController.current = null;
        Canvas("Canvas");
        Canvas("LoadingCanvas");
        GameObject holder = new GameObject("GameController", typeof(GameConfig));
        new GameObject("SoundHolder").transform.SetParent(holder.transform);
        // Set as the scene would hold it, before its Awake.
        holder.SetActive(false);
        GameController game = holder.AddComponent<GameController>();
        game.deleteData = deleteData;
        holder.SetActive(true);
        Host.Run(0.2f);
        return game;
    }

    public static GameObject Canvas(string name) {
        GameObject canvas = new GameObject(name, typeof(RectTransform), typeof(Canvas));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        return canvas;
    }
}
