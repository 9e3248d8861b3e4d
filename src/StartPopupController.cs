/*
 * Popup that schedules ClosePopup 0.7 seconds after Awake.
 */
using UnityEngine;

public class StartPopupController : GenericPopup {

    public override void Awake()
    {
        base.Awake();
        Invoke("ClosePopup", .7f);
    }
}
