using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/**
 * Carga escenas, interfaces y popups, y avisa cuando una interfaz termino de cargar
 * o un popup se cerro
 */
public class AssetsController : MonoBehaviour {
    public delegate void InterfaceWasLoaded(InterfacesName screen);
    public delegate void PopupWasClosed(GameObject lastInterface);
    public static GenericInterfaceController currentInterface;
    public event InterfaceWasLoaded onInterfaceWasLoaded;
    public event PopupWasClosed onPopupWasClosed;

    public void TriggerInterfaceWasLoadedEvent(InterfacesName screen) {
        this.onInterfaceWasLoaded?.Invoke(screen);
    }

    public void TriggerPopupWasClosedEvent(GameObject lastInterface) {
        this.onPopupWasClosed?.Invoke(lastInterface);
    }

    public void LoadNewScene(SceneNames scene, bool autotransition) {
        this.StartCoroutine(this.Load(scene, null, autotransition));
    }

    public void LoadNewInterface(InterfacesName screen, GameObject interfaceToDestroy, bool autotransition) {
        Destroy(interfaceToDestroy);
        this.StartCoroutine(this.Load(null, screen, autotransition));
    }

    public void LoadInterfaceInNewScene(SceneNames scene, InterfacesName screen, bool autotransition) {
        this.StartCoroutine(this.Load(scene, screen, autotransition));
    }

    /**
     * Cambia la escena y/o la interfaz. Con autotransition el canvas de carga, que sobrevive
     * al cambio, cubre la escena hasta que la nueva interfaz avisa que cargo.
     */
    private IEnumerator Load(SceneNames? scene, InterfacesName? screen, bool autotransition) {
        Canvas loadingCanvas = GameController.current.GetLoadingCanvas();
        DontDestroyOnLoad(loadingCanvas.gameObject);
        loadingCanvas.enabled = autotransition;
        if (scene != null) {
            SceneManager.LoadScene(scene.ToString());
            // The scene changes at the end of this frame.
            yield return null;
        }
        if (screen != null) {
            GameObject newInterface = Instantiate(Resources.Load<GameObject>("Interfaces/" + screen), GameController.current.GetCanvas().transform);
            newInterface.name = screen.ToString();
        }
        // Realtime, so a paused game still changes; as at boot, the delay lets the new screen subscribe.
        yield return new WaitForSecondsRealtime(0.1f);
        // A scene's own screen reports as the title screen, as at boot.
        this.TriggerInterfaceWasLoadedEvent(screen ?? InterfacesName.TitleScreen);
        loadingCanvas.enabled = false;
    }

    /**
     * Abre el popup "Popups/<popup>" sobre el canvas actual; opener vuelve a activarse al cerrarlo
     */
    public void LoadPopup(PopupNames popup, GameObject opener) {
        GameObject newPopup = Instantiate(Resources.Load<GameObject>("Popups/" + popup), GameController.current.GetCanvas().transform);
        newPopup.name = popup.ToString();
        newPopup.GetComponent<GenericPopup>().SetLastInterf(opener);
    }
}
