/*
 * Reacts to clicks on the upgrade screen. Only a button named SettingsButton does anything, and it
 * opens the settings popup; other buttons are ignored.
 */
using UnityEngine;

/**
 * Pantalla del menu de mejoras
 */
public class UpgradeScreenController : GenericInterfaceController {
    public bool selectingSecondaryWeapon;

    public override void PerformClickActions(GameObject button) {
        if (button.name == "SettingsButton") {
            this.LoadPopup(PopupNames.SettingsPopup);
        }
    }
}
