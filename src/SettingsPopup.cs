using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GooglePlayGames;
/// <summary>
/// Managed visual represent Settings Popup
/// </summary>
public partial class SettingsPopup : MonoBehaviour
{
    [SerializeField] private Button soundOffButton;
    [SerializeField] private Button onlyFXButton;
    [SerializeField] private Button soundAllOn;
    [SerializeField] private Button gameControlButton;
    [SerializeField] private Button replyTutorialButton;
    [SerializeField] private Button yesTutorialConfirmButton;
    [SerializeField] private GameObject tutorialConfirmPanel;
    [SerializeField] private GameObject gameControlPanel;
    private GameStatus gameStatus;
    /// <summary>
    /// Load default setting configuration 
    /// </summary>
    private void Start()
    {
        // Both sub-panels start hidden and only open from their buttons.
        gameStatus = GameController.current.GetGameStatus();
        tutorialConfirmPanel.SetActive(false);
        gameControlPanel.SetActive(false);
        soundOffButton.onClick.AddListener(SoundOff);
        onlyFXButton.onClick.AddListener(OnlyFXSound);
        soundAllOn.onClick.AddListener(SoundOn);
        gameControlButton.onClick.AddListener(ShowGameControlsPanel);
        replyTutorialButton.onClick.AddListener(ShowTutorialConfirmPanel);
        yesTutorialConfirmButton.onClick.AddListener(YesTutorialConfirmPressed);
    }
    /// <summary>
    /// Turn off sound and music
    /// </summary>
    private void SoundOff()
    {
        // Each sound option sets the effects and music levels separately: off is 0/0, effects only
        // is 1/0, all on is 1/1.
        GameController.current.GetSoundController().ChangeFxState(0.0f);
        GameController.current.GetSoundController().ChangeMusicState(0.0f);
    }
    /// <summary>
    /// Turn on sound and music
    /// </summary>
    private void SoundOn()
    {
        GameController.current.GetSoundController().ChangeFxState(1.0f);
        GameController.current.GetSoundController().ChangeMusicState(1f);
    }
    /// <summary>
    /// Turn on only fx sound
    /// </summary>
    private void OnlyFXSound()
    {
        GameController.current.GetSoundController().ChangeFxState(1.0f);
        GameController.current.GetSoundController().ChangeMusicState(0.0f);
    }
    /// <summary>
    /// Show game controls panel 
    /// </summary>
    private void ShowGameControlsPanel()
    {
        gameControlPanel.SetActive(true);
    }
    /// <summary>
    /// Show tutorial confirm panel 
    /// </summary>
    private void ShowTutorialConfirmPanel()
    {
        tutorialConfirmPanel.SetActive(true);
    }
    /// <summary>
    /// Yes tutorail confirm button pressed 
    /// </summary>
    private void YesTutorialConfirmPressed()
    {
        // Clearing the flag and saving before the scene load makes the reloaded Game scene start
        // the tutorial again.
        gameStatus.gameSaves.tutorialSeen = false;
        gameStatus.SaveGameStatus();
        // The music loop fades out before the scene change, so it does not cut off abruptly.
        GameController.current.GetSoundController().FadeOutLoop();
        // This reloads the Game scene with the second argument set to true.
        GameController.current.GetAssetsController().LoadNewScene(SceneNames.Game,true);
    }
}
