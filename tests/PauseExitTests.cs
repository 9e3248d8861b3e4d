/*
 * Game() builds a paused level in three parts: a pause panel, an exit popup prefab registered
 * under Popups/ExitPopup, and the level's loop music. Each test presses a pause-menu button that
 * opens the exit popup, answers it by button name, and checks the outcome. No returns to the pause
 * panel, Yes after Menu loads Upgrade with the menu music, and Yes after Restart reloads Game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The pause popup and the exit confirmation.
public class PauseExitTests {
    // The Game scene's layer, level and pause panel (inactive, above the screen), the exit popup's prefab and the level's music.
    static PausePopup Game() {
        TestWorld.Boot();
        GameObject exit = Host.Prefab("ExitPopup", typeof(RectTransform), typeof(CanvasGroup), typeof(ExitPopupController));
        // Answer finds the popup's buttons by these exact names, so the prefab must carry them.
        foreach (string name in new[] { "NoButton_ExitPopup", "YesButton_ExitPopup" }) {
            new GameObject(name, typeof(Image), typeof(Button)).transform.SetParent(exit.transform);
        }
        Resources.Register("Popups/ExitPopup", exit);
        WavesEnemiesTests.InGame();
        GameObject panel = new GameObject("PausePopup", typeof(RectTransform), typeof(CanvasGroup));
        panel.transform.SetParent(GameObject.Find("Canvas").transform);
        // The panel waits inactive at y 3000. The first test expects PauseGame to bring it to 0,
        // and ResumeButton to send it back and deactivate it.
        panel.transform.position = new Vector3(0, 3000, 0);
        panel.SetActive(false);
        PausePopup pause = Serialized.Set(panel.AddComponent<PausePopup>(), "currentScore", new GameObject().AddComponent<Text>(),
            "totalXP", new GameObject().AddComponent<Text>());
        new GameObject("LevelController", typeof(LevelController)).GetComponent<LevelController>().pausePopup = panel;
        // The Level loop is started here so the Menu test can show the music switching to the main
        // menu clip.
        GameController.current.GetSoundController().AddLoopSound(GameController.soundHolder, "MainSounds/Game/Level", false, true);
        LevelController.instance.PauseGame();
        Host.Run(1);
        return pause;
    }

    /// <summary>
    /// One second lets the popup arrive before the click, and one more lets it close afterwards.
    /// </summary>
    static void Answer(string button) {
        Host.Run(1);
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
        Host.Run(1);
    }

    [Fact]
    public void RestartNoReturnsToPauseThenResumeRunsTime() {
        PausePopup pause = Game();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, pause.transform.position.y);
        pause.RestartButton();
        Answer("NoButton_ExitPopup");
        // No destroys the exit popup and restores the pause panel to full alpha, while the InGame
        // layer stays hidden at alpha 0.
        Assert.Null(Object.FindObjectOfType<ExitPopupController>());
        Assert.Equal(1, pause.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0, GameObject.Find("InGame").GetComponent<CanvasGroup>().alpha);
        pause.ResumeButton();
        Host.Run(1);
        // Resuming must restore a time scale of 1 from the 0 that PauseGame set.
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.gameObject.activeSelf);
        Assert.Equal(3000, pause.transform.position.y);
    }

    [Fact]
    public void MenuYesLoadsUpgradeWithMenuLoop() {
        Game().MenuButton();
        Answer("YesButton_ExitPopup");
        // An extra second covers the scene load and the music change.
        Host.Run(1);
        Assert.Equal("Upgrade", SceneManager.GetActiveScene().name);
        AudioSource loop = GameController.current.GetSoundController().loopAudioSource;
        Assert.True(loop.isPlaying);
        Assert.EndsWith("Main Menu/IAO - Main Menu", loop.clip.name);
    }

    [Fact]
    public void RestartYesLoadsGame() {
        Game().RestartButton();
        Answer("YesButton_ExitPopup");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }
}
