/*
 * Base for popups that slide in and out over the scene canvas. Setup waits until the end of the
 * first frame, then takes the shared tween, button and asset controllers from
 * GameController.current and stretches the popup to the canvas size. Unless isOnSceneStart is set,
 * the popup starts one canvas height up and tweens to the origin, naming EnablePopup as the
 * callback. Once EnablePopup runs, the popup hears clicks and becomes interactable. ClosePopup
 * tweens it back up and then destroys it. OnDestroy unsubscribes and reports lastInterface to the
 * asset controller, so SetLastInterf should be called before the popup closes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/**
 * Clase base para controladores de popups
*/
public abstract partial class GenericPopup : MonoBehaviour {
    private ButtonsController buttonsController;
    protected AssetsController assetsController;
    private TweenController tween;
    private RectTransform rectTransform;
    private RectTransform canvas;
    public bool isOnSceneStart = false;
    private GameObject lastInterface;
    private float timeForTween = 0.4f;

    public virtual void Awake() {
        StartCoroutine(this.Initialize());
    }

    public virtual void Start() {
    }

    private IEnumerator Initialize() {
        // The controller fields stay null until this frame ends.
        yield return new WaitForEndOfFrame();
        this.tween = GameController.current.GetTweenController();
        this.buttonsController = GameController.current.GetButtonsController();
        this.assetsController = GameController.current.GetAssetsController();
        
        this.rectTransform = this.transform as RectTransform;
        this.canvas = GameController.current.GetCanvas().transform as RectTransform;

        this.rectTransform.localScale = Vector3.one;
        // The size comes from the canvas rect and not the screen, so a popup fills the canvas
        // whatever its scale.
        this.SetSize(new Vector2(this.canvas.rect.width, this.canvas.rect.height));
    
        // On-scene-start popups keep their placed position, and EnablePopup is not called here for
        // them.
        if (!isOnSceneStart) {
            this.SetPositionOfPopup();
            this.tween.MakeTween(MoveTween.MoveTo, this.gameObject, 0, 0, 0, timeForTween, iTween.EaseType.easeInOutCubic,
                true, nameof(EnablePopup), this.gameObject);
        }
    }

    /// <summary>
    /// With pivot (0.5,0.5), old size 100x200 and new size 300x400, delta is (200,200). offsetMin
    /// moves by (-100,-100) and offsetMax by (+100,+100), so the popup grows around its pivot
    /// point.
    /// </summary>
    private void SetSize(Vector2 newSize) {
        Vector2 oldSize = this.rectTransform.rect.size;
        Vector2 deltaSize = newSize - oldSize;
        this.rectTransform.offsetMin = this.rectTransform.offsetMin - new Vector2(deltaSize.x * rectTransform.pivot.x,
            deltaSize.y * rectTransform.pivot.y);
        this.rectTransform.offsetMax = this.rectTransform.offsetMax + new Vector2(deltaSize.x * (1f - rectTransform.pivot.x),
            deltaSize.y * (1f - rectTransform.pivot.y));
    }

    public virtual void SetPositionOfPopup() {
        this.rectTransform.localPosition = new Vector3(0f, this.canvas.rect.height, 0f);
    }

    private void UpdatePivot(Vector2 newPos) {
        this.rectTransform.pivot = newPos;
    }

    /**
     * Metodo para asignar la interfaz que creo el popup que gestiona este controlador
     * @param parent en interfaz a asignar
    */
    public void SetLastInterf(GameObject _parent) {
        this.lastInterface = _parent;
    }

    /**
     * Metodo para activar los botones interactivos del popup
    */
    public virtual void EnablePopup() {
        // Each call adds another subscription, so calls should stay paired with DisablePopup.
        this.buttonsController.onButtonDown += PerformClickActions;
        this.transform.GetComponent<CanvasGroup>().interactable = true;
    }

    /**
     * Metodo para desactivar los botones interactivos del popup
     */
    public virtual void DisablePopup() {
        this.buttonsController.onButtonDown -= PerformClickActions;
        this.transform.GetComponent<CanvasGroup>().interactable = false;
    }

    private void OnDestroy() {
        this.DisablePopup();
        // GenericInterfaceController.EnableInterface re-enables buttons only on the interface
        // whose gameObject equals this value.
        this.assetsController.TriggerPopupWasClosedEvent(this.lastInterface);
    }

    /**
        * Metodo para ejecutar las acciones de un boton clickeado, desde la clase padre se ejecutan acciones para botones estandares
        * como el close
        * @param button boton que fue clickeado
    */
    public virtual void PerformClickActions(GameObject button) {
    }


    public virtual void ClosePopup()
    {
        // Without a "Vignette" child, the whole popup slides up by one canvas height.
        if (!transform.Find("Vignette"))
        {
            this.tween.MakeTween(MoveTween.MoveTo, this.rectTransform.gameObject, 0, this.canvas.rect.height, 0,
                timeForTween,
                iTween.EaseType.easeInCubic, true, nameof(DestroyPopup), this.gameObject);
        }
        else
        {
        GameObject vignette = this.transform.Find("Vignette").gameObject;
        
        vignette.GetComponent<Image>().CrossFadeAlpha(0, timeForTween, false);
        this.GetComponent<Image>().CrossFadeAlpha(0, timeForTween, false);
        
        // With a vignette, the overlay images fade out while child index 1 slides up.
        GameObject popup = this.transform.GetChild(1).gameObject;
        this.tween.MakeTween(MoveTween.MoveTo, popup, 1, this.canvas.rect.height, 0, timeForTween,
                iTween.EaseType.easeInCubic, true, nameof(DestroyPopup), this.gameObject);
        }
    }

    private void DestroyPopup()
    {
        Destroy(this.gameObject);
    }
}
