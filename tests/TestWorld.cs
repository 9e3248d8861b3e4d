using System.IO;
using System.Reflection;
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

// Sets serialized fields as a scene file does (private and internal ones too): name, value pairs.
public static class Serialized {
    public static T Set<T>(T target, params object[] pairs) {
        for (int i = 0; i < pairs.Length; i += 2) {
            target.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, pairs[i + 1]);
        }
        return target;
    }
}
