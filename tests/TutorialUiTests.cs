/*
 * Tutorial, weapon switch and special button tests. Each builds its objects inactive, fills the
 * fields that the scene would serialize, then activates them so their Awake sees those values. The
 * tutorial test steps through the hints, then boots again from the saved data to check that the
 * tutorial stays seen and its money is kept.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The tutorial, the weapon switch and the special button.
public class TutorialUiTests {
    [Fact]
    public void TutorialPlaysThroughAndStaysSeenWithItsMoney() {
        TestWorld.Boot();
        InGameController inGame = WavesEnemiesTests.InGame();
        // One wave with a single Enemy1 and a player with 100 life give the tutorial an enemy to
        // spawn.
        WavesController waves = WavesEnemiesTests.Level(WavesEnemiesTests.Wave(1, EnemyType.Enemy1));
        waves.enemyPrefabs[0] = WavesEnemiesTests.Enemy<Enemy1>(0);
        WavesEnemiesTests.Player(100);
        Transform[] steps = new Transform[4];
        for (int i = 0; i < steps.Length; i++) {
            steps[i] = new GameObject("Step" + i).transform;
            GameObject hint = new GameObject("Hint", typeof(Button));
            // Every step's Hint button calls ShowTutorialNextStep, so clicking a hint advances the
            // tutorial.
            hint.GetComponent<Button>().onClick.AddListener(inGame.ShowTutorialNextStep);
            hint.transform.SetParent(steps[i]);
        }
        Serialized.Set(inGame, "tutorialProperties", Serialized.Set(new TutorialProperties(), "tutorialSteps", steps));
        GameObject holder = new GameObject("Tutorial");
        // Unity runs a component's Awake only once its object is active. Keeping the holder
        // inactive until every field is set lets TutorialController start with all of them filled
        // in.
        holder.SetActive(false);
        TutorialController tutorial = holder.AddComponent<TutorialController>();
        tutorial.joystick = new GameObject("Joystick", typeof(ETCJoystick));
        tutorial.touchpad = new GameObject("Touchpad", typeof(ETCTouchPad));
        tutorial.coverArrow = new GameObject("CoverArrow");
        tutorial.arrow = new GameObject("Arrow");
        tutorial.specialButton = new GameObject("SpecialButton", typeof(Button), typeof(ButtonsEventTriggers));
        tutorial.switchButton = new GameObject("SwitchButton", typeof(Animator), typeof(ETCButton));
        tutorial.inGameController = inGame;
        tutorial.wavesController = waves;
        tutorial.tutorialMoney = 100;
        holder.SetActive(true);
        Host.Frame();
        Assert.True(steps[0].gameObject.activeSelf);
        Assert.True(tutorial.touchpad.GetComponent<ETCTouchPad>().activated);
        // Only the first three hints are clicked, each followed by half a second. Afterwards
        // enemies must exist, every step must be hidden, and the special button must be shown and
        // enabled.
        for (int i = 0; i < 3; i++) {
            steps[i].GetChild(0).GetComponent<Button>().onClick.Invoke();
            Host.Run(.5f);
        }
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.True(tutorial.specialButton.activeSelf && tutorial.specialButton.GetComponent<ButtonsEventTriggers>().enabled);
        Assert.All(steps, s => Assert.False(s.gameObject.activeSelf));
        Host.Reset();
        // After Host.Reset, booting again reads the saved data back: tutorialSeen stays true and
        // money equals the 100 given as tutorialMoney.
        GameSaves saves = TestWorld.Boot(false).GetGameStatus().gameSaves;
        Assert.True(saves.tutorialSeen);
        Assert.Equal(100, saves.money);
    }

    [Fact]
    public void SwitchTwiceSwapsTheScales() {
        TestWorld.Reset();
        GameObject ui = new GameObject("UI");
        // The weapon objects are assigned before UIController's Awake runs.
        ui.SetActive(false);
        UIController controller = ui.AddComponent<UIController>();
        Transform primary = (controller.primaryWeaponObject = new GameObject("Primary")).transform;
        Transform secondary = (controller.secondaryWeaponObject = new GameObject("Secondary")).transform;
        secondary.localScale = new Vector3(.8f, .8f, .8f);
        ui.SetActive(true);
        Button switchButton = new GameObject("SwitchButton", typeof(Button)).GetComponent<Button>();
        switchButton.onClick.AddListener(controller.Switch);
        Host.Frame();
        switchButton.onClick.Invoke();
        Host.Run(.6f);
        // Each Switch swaps the two scales between 1 and 0.8 within 0.6 s; a second Switch
        // restores the first arrangement.
        Assert.True(primary.localScale == new Vector3(.8f, .8f, .8f) && secondary.localScale == Vector3.one);
        switchButton.onClick.Invoke();
        Host.Run(.6f);
        Assert.True(primary.localScale == Vector3.one && secondary.localScale == new Vector3(.8f, .8f, .8f));
    }

    [Fact]
    public void SpecialButtonDamagesEnemyInRange() {
        TestWorld.Boot();
        InGameController inGame = WavesEnemiesTests.InGame();
        // The player's special weapon deals 30 damage within range 5, and the enemy stands 3 units
        // away.
        WavesEnemiesTests.Player(100, 30);
        Enemy1 enemy = Object.Instantiate(WavesEnemiesTests.Enemy<Enemy1>(0), new Vector3(3, 0, 0), Quaternion.identity).GetComponent<Enemy1>();
        GameObject button = new GameObject("SpecialButton", typeof(Button));
        button.SetActive(false);
        ButtonsEventTriggers triggers = Serialized.Set(button.AddComponent<ButtonsEventTriggers>(), "inGameController", inGame);
        button.SetActive(true);
        Host.Frame();
        triggers.OnPointerDown(new PointerEventData(null));
        // One OnPointerDown fires a single special shot, and the expected life of 70 reflects one
        // hit of 30.
        Assert.Equal(70, enemy.life);
    }
}
