/*
 * Closes the settings popup when its close button is clicked; other click handling is left to
 * GenericPopup.
 */
using UnityEngine;

public class SettingsPopupController : GenericPopup {

	public override void Start () {
        base.Start();
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == "CloseButton_SettingsPopup")
        {
            ClosePopup();
        }
    }
}
