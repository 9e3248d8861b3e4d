/*
 * Handles clicks on the exit confirmation popup. No closes it and shows again any pause or
 * game-over popup found. Yes loads a scene chosen by the in-game controller's areYouSure value.
 */
using UnityEngine;

public class ExitPopupController : GenericPopup {

	private InGameController inGameController;

	public override void Start () {
        base.Start();
        // Cached once here for PerformClickActions, so an object named InGame must exist when
        // Start runs.
        inGameController = GameObject.Find("InGame").GetComponent<InGameController>();
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == "NoButton_ExitPopup")
        {
            ClosePopup();
            // Only the alpha changes, so the in-game canvas is hidden but not deactivated.
            inGameController.GetComponent<CanvasGroup>().alpha = 0;
            // paused or gameover code
            if (GameObject.Find("PausePopup") != null) { GameObject.Find("PausePopup").GetComponent<CanvasGroup>().alpha = 1; }
            if (GameObject.Find("GameOverPopup") != null) { GameObject.Find("GameOverPopup").GetComponent<CanvasGroup>().alpha = 1; }
        }
        if (button.name == "YesButton_ExitPopup")
        {
            // going to game scene
            if (inGameController.areYouSure == 0)
            {
                assetsController.LoadNewScene(SceneNames.Game, true);
            }
            // going to main menu scene
            else
            {
                assetsController.LoadNewScene(SceneNames.Upgrade, true);
                // The current music loop fades out before the main menu loop is added.
                GameController.current.GetSoundController().FadeOutLoop();
                GameController.current.GetSoundController().AddLoopSound(GameController.soundHolder, "MainSounds/Main Menu/IAO - Main Menu", true, true);
            }
        }
    }
}
