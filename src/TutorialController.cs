/*
 * Runs a first-play tutorial whenever the saved tutorialSeen flag is false. Awake caches the
 * joystick and touchpad components. Start uses the cached touchpad, hides both arrows and, for an
 * unseen tutorial, disables the touchpad and hides the special and switch buttons. Update then
 * polls inGameController.tutorialStep, and each step runs its actions once, guarded by a bool.
 * Step 4 marks the tutorial as seen, adds tutorialMoney and closes the tutorial, after which
 * Update does nothing.
 */
using UnityEngine;

public partial class TutorialController : MonoBehaviour
{
    public GameObject joystick;
    public GameObject touchpad;
    public GameObject coverArrow;
    public GameObject arrow;
    public GameObject specialButton;
    public GameObject switchButton;
    #region Variables

    ETCJoystick joystickETC;
    ETCTouchPad touchpadETC;
    public InGameController inGameController;
    public WavesController wavesController;
    bool firstStep;
    bool secondStep;
    public bool thirdStep;
    bool fourthStep;
    public float tutorialMoney;

    Transform playerTransform;

    #endregion Variables

    #region Functions

    void Awake()
    {
        // These are cached in Awake so that InitializeTutorial, called from Start, can already use
        // touchpadETC.
        joystickETC = joystick.GetComponent<ETCJoystick>();
        touchpadETC = touchpad.GetComponent<ETCTouchPad>();
    }

    void Start()
    {
        coverArrow.SetActive(false);
        arrow.SetActive(false);

        if (!GameController.current.GetGameStatus().gameSaves.tutorialSeen)
        {
            InitializeTutorial();
        }
    }

    void InitializeTutorial()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        touchpadETC.activated = false;

        // The special button is made interactable before it is hidden, so it works once step 4
        // shows it again.
        specialButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
        specialButton.SetActive(false);
        switchButton.SetActive(false);
    }

    void NextTutorialStep()
    {
        inGameController.ShowTutorialNextStep();
    }

    // Update is called once per frame
    void Update()
    {
        // This is read every frame, so setting tutorialSeen in step 4 switches the whole tutorial
        // off from the next frame on.
        if (!GameController.current.GetGameStatus().gameSaves.tutorialSeen)
        {
            // On the first tutorial frame, this shows the first step, turns the touchpad back on
            // and shows the cover arrow.
            if (!firstStep)
            {
                firstStep = true;
                NextTutorialStep();
                touchpadETC.activated = true;

                coverArrow.SetActive(true);
            }

            // Enemy spawning starts only once the tutorial reaches step 2.
            if (inGameController.tutorialStep == 2 && !secondStep)
            {
                secondStep = true;
                wavesController.StartSpawningEnemies();
            }

            if (inGameController.tutorialStep == 3 && !thirdStep)
            {
                thirdStep = true;
                switchButton.SetActive(true);
                // The special button's event triggers stay off from step 3 until step 4 turns them
                // back on.
                specialButton.GetComponent<ButtonsEventTriggers>().enabled = false;

                switchButton.GetComponent<Animator>().SetTrigger("tutorial");
            }

            if (inGameController.tutorialStep == 4 && !fourthStep)
            {
                // thirdStep is cleared here; the step 3 block is kept from running again only
                // because tutorialStep has moved past 3.
                thirdStep = false;
                specialButton.SetActive(true);
                switchButton.GetComponent<ETCButton>().normalColor = Color.white;

                fourthStep = true;
                GameSaves gameSaves = GameController.current.GetGameStatus().gameSaves;
                gameSaves.tutorialSeen = true;
                gameSaves.tutorialMenu = true;
                // Example: with 100 money saved and tutorialMoney at 50, the save holds 150. The
                // fourthStep flag and tutorialSeen keep this from adding the bonus twice.
                gameSaves.money = gameSaves.money + tutorialMoney;
                specialButton.GetComponent<ButtonsEventTriggers>().enabled = true;
                inGameController.CloseTutorial();
            }

            if (inGameController.tutorialStep == 5)
            {
                arrow.SetActive(false);
                // Finds colliders within 8 units of the player on every layer (~0), ignoring
                // triggers, and logs each tag.
                Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position,
                                                                8,
                                                                ~0,
                                                                QueryTriggerInteraction.Ignore);

                foreach (var hitCollider in hitColliders)
                {
                    Debug.Log(hitCollider.tag);
                    if (hitCollider.tag == "Enemy")
                    {
                    }
                }
            }
        }
    }

    #endregion Functions
}
