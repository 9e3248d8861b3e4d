using UnityEngine;
using UnityEngine.UI;

/**
 * Capa del juego (HUD): oleada, textos, tutorial, arma especial y confirmacion de salida
 */
public class InGameController : MonoBehaviour {
    public static int enemyKills;
    public static int enemiesOnCurrentWave;
    private static InGameController current;

    public int enemiesOnFirstWave = 20;
    public Text waveText;
    public Text infoText;
    [SerializeField]
    internal TutorialProperties tutorialProperties;
    // What the exit popup confirms: 0 restart, 1 menu.
    public int areYouSure;
    public int tutorialStep;

    private void Awake() {
        current = this;
        enemyKills = 0;
        enemiesOnCurrentWave = this.enemiesOnFirstWave;
        WavesController.onInfoTextWave += this.ShowInfoText;
        TriggerWaveChangedEvent();
    }

    private void OnDestroy() {
        WavesController.onInfoTextWave -= this.ShowInfoText;
    }

    /** The HUD shows the kills against the wave's target, or the boss's life during a boss wave. */
    public static void TriggerWaveChangedEvent() {
        if (current) {
            current.waveText.text = LevelController.isBossWave && LevelController.currentBoss
                ? "BOSS " + LevelController.currentBoss.life
                : enemyKills + " / " + enemiesOnCurrentWave;
        }
    }

    private void ShowInfoText(string text, bool show) {
        this.infoText.text = text;
        this.infoText.gameObject.SetActive(show);
    }

    /** The special button's pointer-down. */
    public void FireSpecialWeapon() {
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().FireSpecialWeapon();
    }

    /** Undone by the exit popup's "No": the pause (or game-over) popup hides and the in-game layer shows. */
    public void ShowExitPopup() {
        foreach (string popup in new[] { "PausePopup", "GameOverPopup" }) {
            if (GameObject.Find(popup) != null) {
                GameObject.Find(popup).GetComponent<CanvasGroup>().alpha = 0;
            }
        }
        this.GetComponent<CanvasGroup>().alpha = 1;
        GameController.current.GetAssetsController().LoadPopup(PopupNames.ExitPopup, this.gameObject);
    }

    /** Shows the next tutorial step, hiding the others; the steps' hint buttons call it. */
    public void ShowTutorialNextStep() {
        Transform[] steps = this.tutorialProperties.tutorialSteps;
        for (int i = 0; i < steps.Length; i++) {
            steps[i].gameObject.SetActive(i == this.tutorialStep);
        }
        this.tutorialStep++;
    }

    /** Hides the steps and writes the save, so the tutorial stays seen after a restart. */
    public void CloseTutorial() {
        foreach (Transform step in this.tutorialProperties.tutorialSteps) {
            step.gameObject.SetActive(false);
        }
        GameController.current.GetGameStatus().SaveGameStatus();
    }
}
