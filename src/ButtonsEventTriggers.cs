/*
 * Fires the special weapon through the assigned InGameController the moment a pointer presses this
 * button, not on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonsEventTriggers : MonoBehaviour, IPointerDownHandler {
    [SerializeField] private InGameController inGameController;

    public void OnPointerDown(PointerEventData data) {
        this.inGameController.FireSpecialWeapon();
    }
}
