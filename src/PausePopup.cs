/*
 * Controls the pause panel. Its buttons resume the game, route restart and menu requests through a
 * shared confirmation popup, and toggle global audio. Start caches the panel's resting height,
 * which the resume slide returns to before the panel deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePopup : MonoBehaviour {

    GameStatus gameStatus;
    InGameController inGameController;

    float initialYPos;

    [SerializeField]
    Text currentScore;

    [SerializeField]
    Text totalXP;

    [SerializeField]
    Sprite soundOn, soundOff;

	// Use this for initialization
	void Start () {
        // The resume tween slides back to this height.
        initialYPos = transform.position.y;
        gameStatus = GameController.current.GetGameStatus();
        inGameController = GameObject.Find("InGame").GetComponent<InGameController>();
        currentScore.text = LevelController.scorePerLevel.ToString();
        totalXP.text = gameStatus.gameSaves.money.ToString();

    }

    public void ResumeButton()
    {
        inGameController.GetComponent<CanvasGroup>().alpha = 1;
        inGameController.GetComponent<CanvasGroup>().interactable = true;
        // ignoretimescale lets the slide play in real time whatever Time.timeScale is; on
        // completion iTween calls DeactivatePanel by name.
        iTween.MoveTo(this.gameObject, iTween.Hash
            ("y", initialYPos, "time", .5f, "easetype", iTween.EaseType.linear, 
            "onstart", string.Empty, "oncomplete", "DeactivatePanel", "ignoretimescale",true));

        // The tween starts first, then gameplay resumes.
        LevelController.instance.ResumeGame();
    }

    // iTween calls it by name when the resume slide ends.
    void DeactivatePanel()
    {
        gameObject.SetActive(false);
    }

    public void RestartButton()
    {
        // The exit popup is shared: 0 here marks a restart request, and MenuButton sets 1 for
        // returning to the menu.
        inGameController.areYouSure = 0;
        inGameController.ShowExitPopup();
    }

    public void MenuButton()
    {
        inGameController.areYouSure = 1;
        inGameController.ShowExitPopup();
    }

    public void LeaderboardButton()
    {
    }

    public void AudioButton(Button button)
    {
        // Only an exact 0 unmutes. Any other level, such as 0.5, is muted.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
            button.image.sprite = soundOn;
        }
        else
        {
            AudioListener.volume = 0;
            button.image.sprite = soundOff;
        }
    }
}
