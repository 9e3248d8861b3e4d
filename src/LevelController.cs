using UnityEngine;

/**
 * Estado del nivel: puntos, zona, jefes y pausa. Los estaticos vuelven a cero al empezar un nivel.
 */
public class LevelController : MonoBehaviour {
    public static LevelController instance;
    public static int currentWarZone;
    public static int scorePerLevel;
    public static bool firstBoss, secondBoss, intermediateBoss, isBossWave;
    public static GenericEnemy currentBoss;

    // The pause panel waits inactive (off screen) in the scene until the first pause.
    public GameObject pausePopup;

    private void Awake() {
        instance = this;
        currentWarZone = 1;
        scorePerLevel = 0;
        firstBoss = secondBoss = intermediateBoss = isBossWave = false;
        currentBoss = null;
    }

    private void OnDestroy() {
        // Leaving the level from the pause popup (restart or menu) lets time run again.
        Time.timeScale = 1;
    }

    /** The in-game pause button: time stops, the in-game layer hides and the pause panel slides in. */
    public void PauseGame() {
        Time.timeScale = 0;
        CanvasGroup inGame = GameObject.Find("InGame").GetComponent<CanvasGroup>();
        inGame.alpha = 0;
        inGame.interactable = false;
        this.pausePopup.SetActive(true);
        iTween.MoveTo(this.pausePopup, iTween.Hash("y", GameController.current.GetCanvas().transform.position.y,
            "time", .5f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
    }

    public void ResumeGame() {
        Time.timeScale = 1;
    }
}
