using UnityEngine;
using UnityEngine.UI;

/**
 * Panel superior del menu: muestra el dinero guardado
 */
public class TopInfoPanel : MonoBehaviour {
    public Text moneyText;

    private void Start() {
        this.UpdateMoney();
    }

    public void UpdateMoney() {
        this.moneyText.text = GameController.current.GetGameStatus().gameSaves.money.ToString();
    }
}
