/*
 * Shared UI helpers plus tests for screens, popups, tweens and a two-key dictionary. AddButton,
 * Click and SettingsPopupPrefab are also used by the menu, shop and sound tests. The screen and
 * popup tests register prefabs with Resources, load them through AssetsController, and follow
 * their slide-in, interactability and self-destruction over simulated time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Receives a value tween's updates.
public class ValueProbe : MonoBehaviour {
    public float last;
    private void OnValue(float value) => this.last = value;
}

public class ScreensPopupsTests {
    internal static Button AddButton(Transform parent, string name) {
        GameObject button = new GameObject(name, typeof(RectTransform), typeof(Button));
        // Parenting with worldPositionStays false keeps the button's local layout under its
        // parent.
        button.transform.SetParent(parent, false);
        return button.GetComponent<Button>();
    }

    /// <summary>
    /// Click looks the button up by name and invokes its onClick listeners directly, so names must
    /// be unique among the objects in play.
    /// </summary>
    internal static void Click(string name) => GameObject.Find(name).GetComponent<Button>().onClick.Invoke();

    // "Popups/SettingsPopup"; buttons and panels are named after SettingsPopup's fields.
    internal static void SettingsPopupPrefab() {
        GameObject popup = Host.Prefab("SettingsPopup", typeof(RectTransform), typeof(SettingsPopupController), typeof(SettingsPopup), typeof(CanvasGroup));
        // The prefab starts non-interactable. The tests expect the popup to become interactable
        // only after its slide-in finishes.
        popup.GetComponent<CanvasGroup>().interactable = false;
        SettingsPopup settings = popup.GetComponent<SettingsPopup>();
        foreach (string name in new[] { "soundOffButton", "onlyFXButton", "soundAllOn", "gameControlButton", "replyTutorialButton" }) {
            Serialized.Set(settings, name, AddButton(popup.transform, name));
        }
        foreach (string panel in new[] { "tutorialConfirmPanel", "gameControlPanel" }) {
            GameObject child = new GameObject(panel, typeof(RectTransform));
            child.transform.SetParent(popup.transform, false);
            Serialized.Set(settings, panel, child);
        }
        // The Yes button is nested under tutorialConfirmPanel, so this lookup depends on the panel
        // loop above having created it.
        Serialized.Set(settings, "yesTutorialConfirmButton", AddButton(popup.transform.Find("tutorialConfirmPanel"), "yesTutorialConfirmButton"));
        // The close button is not a SettingsPopup field. It is reached only by its name through
        // Click.
        AddButton(popup.transform, "CloseButton_SettingsPopup");
        Resources.Register("Popups/SettingsPopup", popup);
    }

    [Fact]
    public void SettingsPopupOpensFromScreenAndCloses() {
        TestWorld.Boot();
        SettingsPopupPrefab();
        GameObject screenPrefab = Host.Prefab("UpgradeScreen", typeof(RectTransform), typeof(UpgradeScreenController), typeof(CanvasGroup));
        screenPrefab.GetComponent<CanvasGroup>().interactable = false;
        AddButton(screenPrefab.transform, "SettingsButton");
        // The prefab is named UpgradeScreen but registered as Interfaces/TitleScreen. The instance
        // is later found as "TitleScreen", so the loaded object takes the interface's name.
        Resources.Register("Interfaces/TitleScreen", screenPrefab);
        // Loading the Upgrade scene builds just a Canvas, which the test then expects to be the
        // screen's root.
        Host.scenes["Upgrade"] = () => TestWorld.Canvas("Canvas");
        // Asked for between frames, as a click is delivered.
        GameController.current.GetAssetsController().LoadInterfaceInNewScene(SceneNames.Upgrade, InterfacesName.TitleScreen, true);
        Host.Run(0.2f);
        CanvasGroup screen = GameObject.Find("TitleScreen").GetComponent<CanvasGroup>();
        Assert.Same(GameObject.Find("Canvas").transform, screen.transform.root);
        Assert.Same(screen.GetComponent<UpgradeScreenController>(), AssetsController.currentInterface);
        Assert.True(screen.interactable);
        Assert.False(GameController.current.GetLoadingCanvas().enabled);

        screen.gameObject.SetActive(false);
        screen.gameObject.SetActive(true);
        Host.Frame();
        Click("SettingsButton");
        Host.Frame();
        Assert.Single(Object.FindObjectsOfType<SettingsPopup>());
        CanvasGroup popup = GameObject.Find("SettingsPopup").GetComponent<CanvasGroup>();
        // The popup starts one screen height above its place, and neither it nor the screen
        // underneath accepts input during the slide.
        Assert.Equal(new Vector3(0, Screen.height, 0), popup.transform.localPosition);
        Assert.False(screen.interactable || popup.interactable);
        Host.Run(0.5f);
        Assert.Equal(Vector3.zero, popup.transform.localPosition);
        Assert.True(popup.interactable);

        Click("CloseButton_SettingsPopup");
        Host.Run(0.5f);
        // A destroyed Unity object converts to false, so this checks that closing destroys the
        // popup and gives input back to the screen.
        Assert.False(popup);
        Assert.True(screen.interactable);
    }

    [Fact]
    public void StartPopupClosesItselfPastDestroyedScreens() {
        TestWorld.Boot();
        Resources.Register("Interfaces/TitleScreen", Host.Prefab("Screen", typeof(RectTransform), typeof(UpgradeScreenController), typeof(CanvasGroup)));
        AssetsController assets = GameController.current.GetAssetsController();
        assets.LoadNewInterface(InterfacesName.TitleScreen, null, false);
        Host.Run(0.2f);
        // The second load replaces the first TitleScreen and destroys it before the StartPopup
        // exists.
        assets.LoadNewInterface(InterfacesName.TitleScreen, GameObject.Find("TitleScreen"), false);
        Host.Run(0.2f);
        GameObject popup = new GameObject("StartPopup", typeof(RectTransform));
        popup.transform.SetParent(GameObject.Find("Canvas").transform, false);
        popup.AddComponent<StartPopupController>();
        popup.AddComponent<CanvasGroup>();
        // After 0.6 s the popup has slid in. By 1.3 s it has closed itself without logging an
        // error about the destroyed screen.
        Host.Run(0.6f);
        Assert.Equal(Vector3.zero, popup.transform.localPosition);
        Host.Run(0.7f);
        Assert.False(popup);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TweensReachTheirGoalsAndComplete() {
        TestWorld.Reset();
        TweenController tween = new GameObject("Tweens").AddComponent<TweenController>();
        GameObject box = new GameObject("Box", typeof(Image)), label = new GameObject("Label", typeof(Text));
        ValueProbe probe = box.AddComponent<ValueProbe>();
        // Each of the six tweens lasts 0.5 s and runs for 0.7 s. Their goals are: move to (1, 2,
        // 3), scale to 2, yaw to 90, fade to alpha 0.25, turn the label red, and count 0 to 10
        // into OnValue.
        tween.MakeTween(MoveTween.MoveTo, box, 1, 2, 3, 0.5f);
        tween.MakeTween(MoveTween.ScaleTo, box, 2, 2, 2, 0.5f);
        tween.MakeTween(MoveTween.RotateTo, box, 0, 90, 0, 0.5f);
        tween.MakeTween(FadeTween.FadeTo, box, 0.25f, 0.5f);
        tween.MakeTween(Color.red, ColorTween.ColorTo, label, 0.5f);
        tween.ValueTo(0f, 10f, 0.5f, "OnValue", box);
        Host.Run(0.7f);
        Assert.Equal((new Vector3(1, 2, 3), new Vector3(2, 2, 2)), (box.transform.position, box.transform.localScale));
        // The yaw is compared to three decimal places, since a rotation read back as Euler angles
        // need not be exact.
        Assert.Equal(90f, box.transform.eulerAngles.y, 3);
        Assert.Equal((0.25f, Color.red, 10f), (box.GetComponent<Image>().color.a, label.GetComponent<Text>().color, probe.last));
        // Only four of the six tweens are expected to log "Tween Complete".
        Assert.Equal(4, Debug.messages.Count(m => m.text == "Tween Complete"));
    }

    [Fact]
    public void MultiKeyDictionaryCreatesInnerOnRead() {
        TestWorld.Reset();
        MultiKeyDictionary<int, string, float> waves = new MultiKeyDictionary<int, string, float>();
        Assert.False(waves.ContainsKey(1, "boss"));
        // Reading waves[1] creates the inner dictionary, and the write goes into it. Single then
        // shows that ContainsKey(2, "boss") added no outer entry.
        waves[1]["boss"] = 2f;
        Assert.True(waves.ContainsKey(1, "boss"));
        Assert.False(waves.ContainsKey(2, "boss"));
        Assert.Single(waves);
    }
}
