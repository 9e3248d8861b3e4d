using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/**
 * Reparte los clicks: cada boton que aparece en escena se une una vez y su click
 * avisa con su GameObject; cada pantalla y popup elige sus botones por nombre.
 */
public class ButtonsController : MonoBehaviour {
    public delegate void ButtonDown(GameObject button);
    public event ButtonDown onButtonDown;
    private HashSet<Button> joinedButtons = new HashSet<Button>();

    private void Update() {
        foreach (Button button in FindObjectsOfType<Button>()) {
            if (this.joinedButtons.Add(button)) {
                GameObject buttonObject = button.gameObject;
                button.onClick.AddListener(() => this.onButtonDown?.Invoke(buttonObject));
            }
        }
    }
}
