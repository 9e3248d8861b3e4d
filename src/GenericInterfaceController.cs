using System.Collections;
using UnityEngine;

/**
    * Clase base para controladores de interfaces
*/
public abstract class GenericInterfaceController : MonoBehaviour {
    protected AssetsController assetsController;
    protected bool viewIsEnabled;
    private bool allWasLoaded;
    private ButtonsController buttonsController;

    public virtual void Start() { }

    /**
        * Metodo para activar la interfaz
    */
    private void OnEnable() {
        // Runs on every enable; OnDisable removes the handlers, so each enable subscribes them once.
        StartCoroutine(this.InitializeGenericInterfaceController());
    }

    /**
        * Metodo que inicializa la interfaz generica
        * @return aqui corrre la 2da parte del metodo que no devuelve nada hasta que se cumple la que devuelve el treno esperando
    */
    public virtual IEnumerator InitializeGenericInterfaceController() {
        // Waits to the end of the frame so GameController.current has been set and its helpers
        // created.
        yield return new WaitForEndOfFrame();

        Debug.Log($"INITIALIZE MORTII MASII {gameObject.name}");
        this.buttonsController = GameController.current.GetButtonsController();
        this.assetsController = GameController.current.GetAssetsController();

        while (this.buttonsController == null) {
            this.buttonsController = GameController.current.GetButtonsController();
            yield return null;
        }
        this.buttonsController.onButtonDown += PerformClickActions;

        while (this.assetsController == null) {
            this.assetsController = GameController.current.GetAssetsController();
            yield return null;
        }

        // Registering here marks this interface as the current one; it is enabled when loading
        // finishes or when a popup it opened is closed.
        this.assetsController.onInterfaceWasLoaded += AllWasLoaded;
        this.assetsController.onPopupWasClosed += EnableInterface;
        AssetsController.currentInterface = this;
    }

    public void Enable() {
        this.EnableInterface(this.gameObject);
    }

    /// <summary>
    /// Only reacts when the closed popup reported this GameObject as its parent interface.
    /// </summary>
    private void EnableInterface(GameObject lastInterface) {
        Debug.Log(lastInterface + " " + gameObject);
        if (lastInterface == gameObject) {
            this.EnableButtons();
        }
    }

    public void DisableInterface() {
        this.DisableButtons();
    }

    /**
        * Metodo que se ejecuta cuando la interfaz termino de cargar, activa los botones
    */
    public virtual void AllWasLoaded(InterfacesName currentScreen) {
        // Unsubscribes right away so the buttons are enabled only once per load.
        this.assetsController.onInterfaceWasLoaded -= AllWasLoaded;
        this.EnableButtons();
    }

    /**
        * Metodo para activar botones
    */
    public virtual void EnableButtons() {
        // The viewIsEnabled flag makes repeated enable and disable calls no-ops; a CanvasGroup on
        // this object is required.
        if (!viewIsEnabled) {
            this.transform.GetComponent<CanvasGroup>().interactable = true;
            viewIsEnabled = true;
        }
    }

    public void Disable() {
        this.DisableButtons();
    }

    /**
        * Metodo para desactivar botones
    */
    public virtual void DisableButtons() {
        if (viewIsEnabled) {
            this.transform.GetComponent<CanvasGroup>().interactable = false;
            viewIsEnabled = false;
        }
    }

    private void OnDisable() {
        // A disabled or destroyed interface stops hearing clicks, loads and closed popups; the setup
        // coroutine may not have run yet.
        if (this.buttonsController != null) {
            this.buttonsController.onButtonDown -= PerformClickActions;
        }
        if (this.assetsController != null) {
            this.assetsController.onInterfaceWasLoaded -= AllWasLoaded;
            this.assetsController.onPopupWasClosed -= EnableInterface;
        }
    }

    /**
        * Metodo para destruir un elemento de la interfaz
    */
    public virtual void OnDestroy() {
        this.DisableInterface();
    }

    /**
        * Metodo para ejecutar las acciones de un boton clickeado, desde la clase padre se ejecutan acciones para botones estandares
        * como el back y el home
        * @param button boton que fue clickeado
    */
    public virtual void PerformClickActions(GameObject button) {
    }

    /**
        * Metodo para cargar la siguiente interfaz en la escena acutal, este metodo es un wrapper de un method del assetController
        * @param screen en inerfaz que se debe cargar
        * @param interfaceToDestroy gameObject que se debe destruir, tipicamente this.gameObject
        * @param autotransition esto es si se necesita o no una transicion entre las interfaces
    */
    public virtual void LoadNewInterface(InterfacesName screen, GameObject interfaceToDestroy,
        bool autotransition = true) {
        this.assetsController.LoadNewInterface(screen, interfaceToDestroy, autotransition);
    }

    /**
        * Metodo para cambiar a la escena acutal, este metodo es un wrapper de un method del assetController
        * @param scene en escena que se debe cargar
        * @param autotransition esto es si se necesita o no una transicion entre las escenas
    */
    public virtual void LoadNewScene(SceneNames scene, bool autotransition = true) {
        this.assetsController.LoadNewScene(scene, autotransition);
    }

    /**
        * Metodo para cargar la siguiente interfaz en la nueva escena, este metodo es un wrapper de un method del assetController
        * @param scene en escena que se debe cargar
        * @param screen el nombre de la interfaz que se cargara
        * @param autotransition esto es si se necesita o no una transicion entre las escenas
    */
    public virtual void LoadInterfaceInNewScene(SceneNames scene, InterfacesName screen, bool autotransition = true) {
        this.assetsController.LoadInterfaceInNewScene(scene, screen, autotransition);
    }

    /**
        * Metodo para cargar un popup
        * @param popUp en popup que se debe cargar
    */
    public virtual void LoadPopup(PopupNames popUp) {
        // Buttons stay disabled while the popup is open and come back through onPopupWasClosed
        // with this object as the parent.
        this.DisableButtons();
        Debug.Log(assetsController.name);
        if (gameObject) {
            this.assetsController.LoadPopup(popUp, this.gameObject);
        }
    }
}
