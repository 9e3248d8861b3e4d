/*
 * Two sound tests. The first drives SoundController directly: loop changes fade the new clip in on
 * the next frame, mute and resume act on both sources, volume setters clamp and save, and a loop
 * change can skip the fade. The second clicks the settings popup's buttons: three volume presets
 * saved and applied, the control and tutorial panels, and a tutorial replay that clears
 * tutorialSeen and loads Game behind the loading canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SoundSettingsTests {
    [Fact]
    public void LoopSwitchesWithFadesAndMutes() {
        SoundController sound = TestWorld.Boot().GetSoundController();
        // After boot the main menu loop has 1.2 s to fade in to full volume.
        Host.Run(1.2f);
        AudioSource loop = sound.loopAudioSource;
        Assert.Equal(1f, loop.volume);

        sound.AddLoopSound(GameController.soundHolder, "MainSounds/Game/Battle");
        // AddLoopSound does not swap the clip at once; the swap happens on the next frame. Clip
        // names carry the Sounds/ prefix of their resource path.
        Assert.Equal("Sounds/MainSounds/Main Menu/IAO - Main Menu", loop.clip.name);
        Host.Frame();
        Assert.Equal(("Sounds/MainSounds/Game/Battle", 0f), (loop.clip.name, loop.volume));
        Host.Run(0.5f);
        // The new loop fades from 0: about midway after 0.5 s, and at full volume after 1.2 s.
        Assert.InRange(loop.volume, 0.3f, 0.7f);
        Host.Run(0.7f);
        Assert.True(loop.isPlaying);
        Assert.InRange(loop.volume, 1f, 1.02f);

        sound.AddFxSound(GameController.soundHolder, "FX/Click");
        AudioSource fx = sound.fxAudioSource;
        Assert.Equal("Sounds/FX/Click", fx.lastOneShot.name);
        sound.MuteAllSounds();
        Assert.Equal((0f, 0f, false), (loop.volume, fx.volume, loop.isPlaying));
        sound.ResumeAllSounds();
        Assert.True(loop.isPlaying);
        Assert.Equal((1f, 1f), (loop.volume, fx.volume));

        sound.ChangeMusicState(0.5f);
        // A negative FX volume ends at 0. The music volume of 0.5 is both applied and saved.
        sound.SetFxVolume(-2f);
        Host.Frame();
        Assert.Equal((0.5f, 0f), (loop.volume, fx.volume));
        Assert.Equal(0.5f, BootSaveTests.Saved().musicVolume);

        // With false, the Level clip replaces Battle without a fade and keeps the 0.5 music
        // volume. The FX source, meanwhile, fades toward 1 and is about midway after 0.5 s.
        sound.AddLoopSound(GameController.soundHolder, "MainSounds/Game/Level", false);
        sound.StartCoroutine(sound.FadeInSoundEffect(fx, 1f));
        Host.Run(0.5f);
        Assert.Equal(("Sounds/MainSounds/Game/Level", 0.5f), (loop.clip.name, loop.volume));
        Assert.InRange(fx.volume, 0.3f, 0.7f);
    }

    [Fact]
    public void SettingsPopupSetsVolumesAndReplaysTutorial() {
        GameController game = TestWorld.Boot();
        SoundController sound = game.GetSoundController();
        ScreensPopupsTests.SettingsPopupPrefab();
        // tutorialSeen starts true so that the replay can be seen clearing it.
        game.GetGameStatus().gameSaves.tutorialSeen = true;
        sound.AddFxSound(GameController.soundHolder, "FX/Click");
        game.GetAssetsController().LoadPopup(PopupNames.SettingsPopup, null);
        Host.Run(1.2f);
        Transform popup = GameObject.Find("SettingsPopup").transform;
        GameObject confirm = popup.Find("tutorialConfirmPanel").gameObject, controls = popup.Find("gameControlPanel").gameObject;
        Assert.False(confirm.activeSelf || controls.activeSelf);

        // The three presets map to (FX, music) volumes: off (0, 0), FX only (1, 0), all on (1, 1).
        // Each is checked both in the save file and on the two sources.
        foreach ((string button, float fx, float music) in new[] { ("soundOffButton", 0f, 0f), ("onlyFXButton", 1f, 0f), ("soundAllOn", 1f, 1f) }) {
            ScreensPopupsTests.Click(button);
            Host.Frame();
            GameSaves saved = BootSaveTests.Saved();
            Assert.Equal((fx, music), (saved.fxVolume, saved.musicVolume));
            Assert.Equal((fx, music), (sound.fxAudioSource.volume, sound.loopAudioSource.volume));
        }
        ScreensPopupsTests.Click("gameControlButton");
        ScreensPopupsTests.Click("replyTutorialButton");
        Assert.True(confirm.activeSelf && controls.activeSelf);

        Canvas loading = GameObject.Find("LoadingCanvas").GetComponent<Canvas>();
        // The loading canvas is disabled first, so that enabling it can be credited to the confirm
        // click.
        loading.enabled = false;
        ScreensPopupsTests.Click("yesTutorialConfirmButton");
        Assert.False(BootSaveTests.Saved().tutorialSeen);
        Host.Frames(2);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        // Two frames after the click, Game is active, the loading canvas has survived the scene
        // change and is shown, and the music is partway through its fade. Another 0.2 s hides the
        // canvas.
        Assert.True(loading && loading.enabled);
        Assert.InRange(sound.loopAudioSource.volume, 0.5f, 0.99f);
        Host.Run(0.2f);
        Assert.False(loading.enabled);
    }
}
