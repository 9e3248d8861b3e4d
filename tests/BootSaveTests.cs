/*
 * Checks game start-up and the save file. One boot test follows the interface-loaded event, frame
 * rate, screen size and sound holder through a scene change. The others write or damage a save,
 * boot again and compare what GameStatus loaded with the defaults or with the file read back by
 * Saved(). Tests that set up a probe, a file or prefs after TestWorld.Reset call Boot with reset:
 * false.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Records when the interface-loaded event fires; it sits in the first scene as a screen would.
public class LoadedProbe : MonoBehaviour {
    /// <summary>
    /// -1 means the event has not fired yet.
    /// </summary>
    public float firedAt = -1f;
    public InterfacesName screen;

    private void Start() {
        // This runs at Start, so GameController.current must exist by then. The handler keeps the
        // last screen and the time it fired.
        GameController.current.GetAssetsController().onInterfaceWasLoaded += s => { this.screen = s; this.firedAt = Time.time; };
    }
}

public class BootSaveTests {
    /// <summary>
    /// Reads the save straight from disk rather than through GameStatus, so tests see what was
    /// actually written.
    /// </summary>
    internal static GameSaves Saved() => new SaveController().LoadData<GameSaves>(SaveController.gamePropertiesFilename, SaveController.gameSavePath);
    static string SavePath => SaveController.gameSavePath + SaveController.gamePropertiesFilename;

    [Fact]
    public void BootKeepsOneControllerAndStartsTheMenu() {
        TestWorld.Reset();
        // The frame rate is cleared first, so the later check of 60 shows that boot set it.
        Application.targetFrameRate = -1;
        LoadedProbe probe = new GameObject("Probe").AddComponent<LoadedProbe>();
        GameController game = TestWorld.Boot(reset: false);

        Assert.Equal(InterfacesName.TitleScreen, probe.screen);
        Assert.InRange(probe.firedAt, 0.099f, 0.121f);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal((720, 1280), (Screen.width, Screen.height));
        Assert.Same(game.transform.Find("SoundHolder").gameObject, GameController.soundHolder);

        SceneManager.LoadScene("Upgrade");
        Host.Run(1.2f);
        // Find only sees active objects, so after the load no active object named Canvas remains.
        Assert.Null(GameObject.Find("Canvas"));
        // game && uses the implicit bool, which is false once the controller is destroyed, so this
        // shows it survived the scene change.
        Assert.True(game && GameController.current == game);
        AudioSource loop = GameController.soundHolder.GetComponents<AudioSource>().Single();
        Assert.Equal("Sounds/MainSounds/Main Menu/IAO - Main Menu", loop.clip.name);
        Assert.True(loop.isPlaying && loop.loop);
        Assert.Equal(1f, loop.volume);
    }

    [Fact]
    public void SaveSurvivesRestart() {
        GameStatus status = TestWorld.Boot().GetGameStatus();
        status.gameSaves.money = 250;
        status.gameSaves.tutorialSeen = true;
        status.gameSaves.playerProperties[2].armorLevel.level = 2;
        status.SaveGameStatus();

        // Host.Reset drops the running world. Booting without reset must then read the values back
        // from the file, with musicVolume still at its default of 1.
        Host.Reset();
        GameSaves read = TestWorld.Boot(reset: false).GetGameStatus().gameSaves;
        Assert.Equal((250f, true, 2, 1f), (read.money, read.tutorialSeen, read.playerProperties[2].armorLevel.level, read.musicVolume));
    }

    [Fact]
    public void MissingSaveIsWrittenWithDefaults() {
        GameController game = TestWorld.Boot();
        GameSaves loaded = game.GetGameStatus().gameSaves;
        Assert.Contains(Debug.messages, m => m.text.EndsWith("does not exist-> set default value"));
        foreach (GameSaves saves in new[] { loaded, Saved() }) {
            // The defaults are checked both in memory and on disk, so they were written as well as
            // used.
            Assert.Equal((0f, 1f, 1f, false), (saves.money, saves.musicVolume, saves.fxVolume, saves.tutorialSeen));
            Assert.Equal(game.GetGameConfig().playerProperties.Length, saves.playerProperties.Length);
            Assert.All(saves.playerProperties, p => Assert.Equal(0, p.currentSpecialWeapon.level + p.armorLevel.level));
        }
    }

    [Fact]
    public void UnreadableSaveGivesDefaults() {
        TestWorld.Reset();
        File.WriteAllText(SavePath, "not a save");
        GameSaves loaded = TestWorld.Boot(reset: false).GetGameStatus().gameSaves;
        Assert.Contains(Debug.messages, m => m.type == "Warning" && m.text.StartsWith("Error reading file GameSaves"));
        Assert.Equal((0f, 1f, 0), (loaded.money, loaded.musicVolume, loaded.currentGunWeapon.level));
    }

    [Fact]
    public void DeleteDataStartsFromNewSave() {
        TestWorld.Reset();
        new SaveController().SaveData(new GameSaves { money = 500, tutorialSeen = true }, SaveController.gamePropertiesFilename, SaveController.gameSavePath);
        PlayerPrefs.SetString("progress", "1");
        // deleteData: true must clear both the PlayerPrefs key and the 500-money save written just
        // before.
        GameSaves loaded = TestWorld.Boot(reset: false, deleteData: true).GetGameStatus().gameSaves;
        Assert.False(PlayerPrefs.HasKey("progress"));
        Assert.Equal((0f, false), (loaded.money, loaded.tutorialSeen));
        Assert.Equal(0f, Saved().money);
    }

    [Fact]
    public void SecondControllerDestroysItself() {
        GameController game = TestWorld.Boot();
        // The Boot scene is rebuilt with a second GameController holder. After loading, the first
        // controller must be the only one left and still current.
        Host.scenes["Boot"] = () => {
            TestWorld.Canvas("Canvas");
            TestWorld.Canvas("LoadingCanvas");
            GameObject holder = new GameObject("GameController", typeof(GameConfig));
            new GameObject("SoundHolder").transform.SetParent(holder.transform);
            holder.AddComponent<GameController>();
        };
        SceneManager.LoadScene("Boot");
        Host.Run(0.5f);
        Assert.Equal(game, Object.FindObjectsOfType<GameController>().Single());
        Assert.Same(game, GameController.current);
        Assert.Single(Object.FindObjectsOfType<AudioSource>());
    }
}
