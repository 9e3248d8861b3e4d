using UnityEngine;

/**
 * Seleccion de skin en el menu: el personaje del menu toma el material elegido
 * y el guardado recuerda el jugador actual
 */
public class SkinController : MonoBehaviour {
    public delegate void SkinSelect(SkinProperties skin);
    public static event SkinSelect onSkinSelect;
    // Set by the menu scene: the menu character's renderer.
    public Renderer menuCharacter;

    public static void TriggerSkinSelectEvent(SkinProperties skin) {
        onSkinSelect?.Invoke(skin);
    }

    private void OnEnable() {
        onSkinSelect += this.SelectSkin;
    }

    private void OnDisable() {
        onSkinSelect -= this.SelectSkin;
    }

    private void SelectSkin(SkinProperties skin) {
        this.menuCharacter.material = skin.skinMaterial;
        GameStatus gameStatus = GameController.current.GetGameStatus();
        gameStatus.gameSaves.currentPlayer = skin.skinIndex;
        gameStatus.SaveGameStatus();
    }
}
