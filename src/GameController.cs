using UnityEngine;

public partial class GameController : MonoBehaviour {
    public bool deleteData;

    public static GameController current;
    public static GameObject soundHolder;
    private Canvas canvas;
    private Canvas loadingCanvas;
    public static bool mainSoundOnScene;
    public static bool loginOnGooglePlay;
    public static bool titleScreenActive;
    private SaveController saveController;
    private ButtonsController buttonsController;
    private TweenController tweenController;
    private AssetsController assetsController;
    private SoundController soundController;
    private AchievementsManager achievementManager;
    private GameStatus gameStatus;
    private GameConfig gameConfig;

    private void Awake() {
        // Only the first instance survives; later copies that come with reloaded scenes are
        // destroyed at once so the static reference keeps pointing at the original.
        if (!current) {
            current = this;
            this.InitializeController();
        }
        else {
            // DestroyImmediate removes the duplicate before its own Start runs, so the frame rate
            // and resolution are not set a second time.
            DestroyImmediate(this.gameObject);
        }
    }

    private void Start() {
        Application.targetFrameRate = 60;
        // Runs in Start, after Awake has set up every helper component, and only on the instance
        // that was kept.
        this.ChangeResolution();
    }

    private void InitializeController() {
        // Keeps this object and its added helper components alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        loginOnGooglePlay = false;
        mainSoundOnScene = false;
        titleScreenActive = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Both lookups are by name, so each scene loaded first needs objects named "Canvas" and
        // "LoadingCanvas"; if either is missing, accessing transform throws before any helper is
        // created.
        this.SetCanvas(GameObject.Find("Canvas").transform);
        this.SetLoadingCanvas(GameObject.Find("LoadingCanvas").transform);
        // Save controller and game status must exist before StartGameController, because LoadGame
        // uses both fields directly, not through the getters.
        this.SetSaveController(new SaveController());
        this.SetGameStatus(new GameStatus());
        this.SetButtonsController(this.gameObject.AddComponent<ButtonsController>());
        this.SetTweenController(this.gameObject.AddComponent<TweenController>());
        this.SetAssetsController(this.gameObject.AddComponent<AssetsController>());
        this.SetSoundController(this.gameObject.AddComponent<SoundController>());
        this.SetAchievementManager(this.gameObject.AddComponent<AchievementsManager>());
        this.SetGameConfig();
        // soundHolder is declared in another part of this partial class; a child named
        // "SoundHolder" is required or this line throws.
        soundHolder = this.transform.Find("SoundHolder").gameObject;
        // Loads saved progress, then signals after a 0.1 second delay that the title screen
        // interface was loaded.
        this.StartGameController();
        string appId = "ca-app-pub-0000000000000000~0000000000";
        GoogleMobileAds.Api.MobileAds.Initialize(appId);

        // Guarded by a static flag so the main menu loop is added only once per run.
        if (!mainSoundOnScene) {
            mainSoundOnScene = true;
            this.GetSoundController()
                .AddLoopSound(soundHolder, "MainSounds/Main Menu/IAO - Main Menu", true, true);
        }
    }

    private void OnPlayerConnected() {
        loginOnGooglePlay = true;
    }

    private void ChangeResolution() {
        float deviceWidth = Screen.width;
        float deviceHeight = Screen.height;
        // Scales the render resolution down by 1.5, for example 1080x1920 becomes 720x1280.
        float minRatioScale = 1.5f;
        int resolutionWidth = (int) (deviceWidth / minRatioScale);
        int resolutionHeightIfRatio = (int) (deviceHeight / minRatioScale);

        // Devices whose scaled width would be under 600 pixels keep their native resolution.
        if (resolutionWidth >= 600) {
            Screen.SetResolution(resolutionWidth, resolutionHeightIfRatio, true, 60);
        }
    }

    /**
     * ESTE METODO DEBE SER LLAMADO EN TODAS LA ESCENAS DONDE HAYA UNA UI, 
     * DICHO METODO TOMA EL CANVAS DE LA ESCENA PARA MOSTRAR CORRECTAMENTE 
     * LOS POPUPS Y LOS MENSAJES EN LA ESCENA, UN ERROR QUE SE PRESENTA NORMALMENTE ES QUE SE QUEDE EL CANVAS VACIO
     */
    public void ReinitializeEveryScene() {
        // Uses the GameObject overload, so a missing "Canvas" only logs a message here instead of
        // throwing.
        this.SetCanvas(GameObject.Find("Canvas"));
    }

    /**
        * Metodo para asignar el componente canvas
        * @param _canvas  canvas a asignar
    */
    public void SetCanvas(Transform _canvas) {
        if (_canvas == null) {
            Debug.Log(this + "canvas is null");
        }
        else {
            this.canvas = _canvas.GetComponent<Canvas>();
        }
    }

    /**
        * Metodo para asignar el componente canvas
        * @param canvas Sobrecarga de metodo de SetCanvas con un parametro de entrada GameObject
    */
    public void SetCanvas(GameObject _canvas) {
        if (_canvas == null) {
            Debug.Log(this + "canvas is null");
        }
        else {
            this.canvas = _canvas.GetComponent<Canvas>();
        }
    }

    /**
        * Metodo para obtener el componente canvas
        * @return Devuelve el componente canvas
    */
    public Canvas GetCanvas() {
        // Lazily re-finds the scene canvas, which covers a stored canvas destroyed by a scene
        // change; throws if no "Canvas" object exists.
        if (this.canvas == null) {
            SetCanvas(GameObject.Find("Canvas").transform);
        }

        return this.canvas;
    }

    /**
        * Metodo para asignar el componente canvas de carga
        * @param _canvas canvas de carga
    */
    public void SetLoadingCanvas(Transform _canvas) {
        if (_canvas == null) {
            Debug.Log(this + "canvas is null");
        }
        else {
            this.loadingCanvas = _canvas.GetComponent<Canvas>();
        }
    }

    /**
        * Metodo para obtener el componente del canvas de carga
        * @return Devuelve el componente canvas de carga
    */
    public Canvas GetLoadingCanvas() {
        if (this.loadingCanvas == null) {
            SetLoadingCanvas(GameObject.Find("LoadingCanvas").transform);
        }

        return this.loadingCanvas;
    }

    /**
        * Metodo para asignar el componente gameStatus
        * @param _gameStatus  gameStatus a asignar
    */
    public void SetGameStatus(GameStatus _gameStatus) {
        // Setters of this form assign only while the field is empty, so a second call never
        // replaces an existing instance.
        if (this.gameStatus == null) {
            this.gameStatus = _gameStatus;
        }
    }

    /**
        * Metodo para obtener el componente gameStatus
        * @return Devuelve el componente gameStatus
    */
    public GameStatus GetGameStatus() {
        if (this.gameStatus == null) {
            SetGameStatus(new GameStatus());
        }

        return this.gameStatus;
    }

    /**
        * Metodo para asignar el componente gameConfig
    */
    public void SetGameConfig() {
        // Reads GameConfig from this same GameObject; returns null if the component was not added
        // there.
        if (this.gameConfig == null) {
            this.gameConfig = this.transform.GetComponent<GameConfig>();
        }
    }

    /**
        * Metodo para obtener el componente gameConfig
        * @return Devuelve el componente gameConfig
    */
    public GameConfig GetGameConfig() {
        if (this.gameConfig == null) {
            SetGameConfig();
        }

        return this.gameConfig;
    }

    /**
        * Metodo para asignar el componente saveController
        * @param _saveController  saveController a asignar
    */
    private void SetSaveController(SaveController _saveController) {
        if (this.saveController == null) {
            this.saveController = _saveController;
        }
    }

    /**
        * Metodo para obtener el componente saveController
        * @return Devuelve el componente saveController
    */
    public SaveController GetSaveController() {
        if (this.saveController == null) {
            SetSaveController(new SaveController());
        }

        return this.saveController;
    }

    /**
        * Metodo para asignar el componente buttonsController
        * @param _buttonsController  buttonsController a asignar
    */
    private void SetButtonsController(ButtonsController _buttonsController) {
        if (this.buttonsController == null) {
            this.buttonsController = _buttonsController;
        }
    }

    /**
        * Metodo para obtener el componente buttonsController
        * @return Devuelve el componente buttonsController
    */
    public ButtonsController GetButtonsController() {
        if (this.buttonsController == null) {
            SetButtonsController(this.gameObject.AddComponent<ButtonsController>());
        }

        return this.buttonsController;
    }

    /**
        * Metodo para asignar el componente tweenController
        * @param _tweenController  tweenController a asignar
    */
    private void SetTweenController(TweenController _tweenController) {
        if (this.tweenController == null) {
            this.tweenController = _tweenController;
        }
    }

    /**
        * Metodo para obtener el componente tweenController
        * @return Devuelve el componente tweenController
    */
    public TweenController GetTweenController() {
        if (this.tweenController == null) {
            SetTweenController(this.gameObject.AddComponent<TweenController>());
        }

        return this.tweenController;
    }

    /**
        * Metodo para asignar el componente assetsController
        * @param _assetsController  assetsController a asignar
    */
    private void SetAssetsController(AssetsController _assetsController) {
        if (this.assetsController == null) {
            this.assetsController = _assetsController;
        }
    }

    /**
        * Metodo para obtener el componente assetsController
        * @return Devuelve el componente assetsController
    */
    public AssetsController GetAssetsController() {
        if (this.assetsController == null) {
            SetAssetsController(this.gameObject.AddComponent<AssetsController>());
        }

        return this.assetsController;
    }

    /**
        * Metodo para asignar el componente soundController
        * @param _soundController  soundController a asignar
    */
    public void SetSoundController(SoundController _soundController) {
        if (this.soundController == null) {
            this.soundController = _soundController;

            // Initializes only when the controller is first assigned, with both values at 1.
            soundController.InitializeSoundManager(1f, 1f);
        }
    }

    /**
        * Metodo para obtener el componente soundController
        * @return Devuelve el componente soundController
    */
    public SoundController GetSoundController() {
        if (this.soundController == null) {
            SetSoundController(this.gameObject.AddComponent<SoundController>());
        }

        return this.soundController;
    }

    /**
    * Metodo para asignar el componente achievementsManager
    * @param _achievementManager achievementsManager a asignar
    */
    public void SetAchievementManager(AchievementsManager _achievementManager) {
        if (this.achievementManager == null) {
            this.achievementManager = _achievementManager;
        }
    }

    public AchievementsManager GetAchievementManager() {
        if (this.achievementManager == null) {
            SetAchievementManager(this.gameObject.AddComponent<AchievementsManager>());
        }

        return this.achievementManager;
    }

    private void StartGameController() {
        this.LoadGame();
        // The delay gives newly enabled interfaces time to subscribe to the loaded event before it
        // fires.
        this.Invoke(nameof(StartFromAnotherScene), 0.1f);
    }

    private void StartFromAnotherScene() {
        this.assetsController.TriggerInterfaceWasLoadedEvent(InterfacesName.TitleScreen);
    }

    private void LoadGame() {
        // With deleteData set, all saved data is wiped and play starts from a fresh GameSaves.
        if (!deleteData) {
            this.gameStatus.LoadGameStatus(saveController.LoadData<GameSaves>(SaveController.gamePropertiesFilename,
                SaveController.gameSavePath));
        }
        else {
            this.saveController.ClearAllData();
            this.gameStatus.LoadGameStatus(new GameSaves());
        }
    }
}
