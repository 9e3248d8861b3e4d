/*
 * Upgrade shop tests on a panel built by Panel<T>. Texts() reads the level, price and money labels
 * as one tuple. BuysUpToMax buys three upgrades and checks each step: the labels, the disabled
 * button at max, a single achievement report, and the saved money and level. A short-money case
 * checks that nothing is bought or saved.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeShopTests {
    static Text Label(string name) => GameObject.Find(name).GetComponent<Text>();
    static (string, string, string) Texts() => (Label("upgradeLevelText").text, Label("upgradePriceText").text, Label("TopInfoPanel").text);

    // Panel T beside another tab, with its buttons, texts and the top money panel.
    static T Panel<T>() where T : MonoBehaviour {
        Transform tabs = new GameObject("Tabs", typeof(RectTransform)).transform;
        T panel = new GameObject(typeof(T).Name, typeof(RectTransform)).AddComponent<T>();
        panel.transform.SetParent(tabs, false);
        // A sibling tab exists so that clicking tabButton can be seen moving the panel to the last
        // sibling index, 1.
        new GameObject("OtherTab", typeof(RectTransform)).transform.SetParent(tabs, false);
        foreach (string name in new[] { "tabButton", "upgradeButton" }) {
            Serialized.Set(panel, name, ScreensPopupsTests.AddButton(panel.transform, name));
        }
        foreach (string name in new[] { "upgradeLevelText", "upgradePriceText" }) {
            Serialized.Set(panel, name, new GameObject(name, typeof(Text)).GetComponent<Text>());
        }
        TopInfoPanel top = new GameObject("TopInfoPanel", typeof(Text)).AddComponent<TopInfoPanel>();
        // The TopInfoPanel object's own Text is the money label that Texts() reads.
        top.moneyText = top.GetComponent<Text>();
        Serialized.Set(panel, "topInfoPanel", top);
        // One frame lets the panel fill in its starting texts before they are asserted.
        Host.Frame();
        return panel;
    }

    static void BuysUpToMax<T>(int player, Func<GameSaves, int> level) where T : MonoBehaviour {
        GameSaves saves = TestWorld.Boot().GetGameStatus().gameSaves;
        saves.currentPlayer = player;
        // With 650 money and prices of 100, 200 and 300, the money goes 650 → 550 → 350 → 50 as
        // the level goes 1 → 2 → 3 → MAX.
        saves.money = 650;
        T panel = Panel<T>();
        Assert.Equal(("LEVEL 1", "100", "650"), Texts());
        ScreensPopupsTests.Click("tabButton");
        Assert.Equal(1, panel.transform.GetSiblingIndex());

        ScreensPopupsTests.Click("upgradeButton");
        Assert.Equal(("LEVEL 2", "200", "550"), Texts());
        // Nothing is reported before the maximum. Reaching it reports achievement_upgrader at
        // 100.0, exactly once.
        Assert.Empty(Social.reported);
        ScreensPopupsTests.Click("upgradeButton");
        ScreensPopupsTests.Click("upgradeButton");
        Assert.Equal(("LEVEL MAX", "MAX", "50"), Texts());
        Assert.False(GameObject.Find("upgradeButton").GetComponent<Button>().interactable);
        Assert.Equal(("achievement_upgrader", 100.0), Social.reported.Single());
        GameSaves saved = BootSaveTests.Saved();
        // The label reads one more than the saved level: LEVEL 1 at saved level 0, MAX at saved
        // level 3.
        Assert.Equal((50f, 3), (saved.money, level(saved)));
    }

    [Fact]
    public void PrimaryWeaponUpgradesToMax() => BuysUpToMax<PrimaryWeaponPanel>(0, s => s.currentGunWeapon.level);

    [Fact]
    public void SpecialWeaponUpgradesToMax() {
        BuysUpToMax<SpecialWeaponPanel>(1, s => s.playerProperties[1].currentSpecialWeapon.level);
        // Upgrading player 1's special weapon must leave that player's armor level at 0.
        Assert.Equal(0, BootSaveTests.Saved().playerProperties[1].armorLevel.level);
    }

    [Fact]
    public void ShortMoneyBuysNothing() {
        GameStatus status = TestWorld.Boot().GetGameStatus();
        status.gameSaves.money = 99;
        // The 99 money is saved first, so that Saved() shows that a failed purchase wrote nothing
        // new.
        status.SaveGameStatus();
        Panel<PrimaryWeaponPanel>();
        ScreensPopupsTests.Click("upgradeButton");
        Assert.Equal(("LEVEL 1", "100", "99"), Texts());
        Assert.True(GameObject.Find("upgradeButton").GetComponent<Button>().interactable);
        GameSaves saved = BootSaveTests.Saved();
        Assert.Equal((99f, 0), (saved.money, saved.currentGunWeapon.level));
    }
}
