/*
 * Game state is read only after Host.Run returns, through the controllers' getters. The
 * onInterfaceWasLoaded handler is attached before the frames run. A load during them replaces "not
 * fired" with the screen and the game time to two decimals, and if the event fires more than once,
 * the last call wins.
 */
using System;
using System.IO;
using UnityEngine;

// The host's part for the first scene: builds what the scene holds, adds GameController as the engine would,
// runs about one second of frames and prints what the game did.
public static class Program {
    public static void Main() {
        // The check runs before GameController exists. It therefore reports whether a save was
        // there at the start, not one that this run may write.
        bool hadSave = File.Exists(SaveController.gameSavePath + SaveController.gamePropertiesFilename);
        foreach (string name in new[] { "Canvas", "LoadingCanvas" }) {
            new GameObject(name, typeof(RectTransform), typeof(Canvas));
        }
        GameObject holder = new GameObject("GameController", typeof(GameConfig));
        new GameObject("SoundHolder").transform.SetParent(holder.transform);
        GameController game = holder.AddComponent<GameController>();
        string loaded = "not fired";
        game.GetAssetsController().onInterfaceWasLoaded += screen => loaded = screen + " at " + Time.time.ToString("0.00") + " s";
        // At the default frameTime of 0.02 s, Host.Run loops while t < 0.9999, which gives 50
        // frames, so game time ends near 1.00 s.
        Host.Run(1f);

        GameSaves saves = game.GetGameStatus().gameSaves;
        AudioSource loop = game.GetSoundController().loopAudioSource;
        Console.WriteLine("save folder: " + SaveController.gameSavePath + (hadSave ? " (save found)" : " (no save yet: defaults written)"));
        Console.WriteLine($"save: money {saves.money}, music volume {saves.musicVolume}, FX volume {saves.fxVolume}, tutorialSeen {saves.tutorialSeen}");
        Console.WriteLine("interface loaded event: " + loaded);
        Console.WriteLine($"menu loop: \"{loop.clip.name}\" playing {loop.isPlaying}, volume {loop.volume:0.00}");
        Console.WriteLine($"frame rate {Application.targetFrameRate}, resolution {Screen.width}x{Screen.height}");
        Console.WriteLine("ads app id: " + GoogleMobileAds.Api.MobileAds.appId);
    }
}
