/// <summary>
/// Popup names, as passed to LoadPopup by UpgradeScreenController.
/// </summary>
public enum PopupNames {
    SettingsPopup, ExitPopup
}
