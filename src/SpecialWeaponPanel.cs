/*
 * Shows and sells upgrades of the current player's special weapon. Start gets the game status and
 * config from GameController, keeps the current player's saved properties, wires the tab and
 * upgrade buttons, then fills the price and level texts. A purchase takes the next level's price
 * from the shared money, raises the saved level, refreshes the top panel and texts, then saves the
 * game status.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialWeaponPanel : MonoBehaviour {

    [SerializeField]
    private Button tabButton;

    [SerializeField]
    private Text upgradeLevelText;

    [SerializeField]
    private Button upgradeButton;

    [SerializeField]
    private Text upgradePriceText;

    [SerializeField]
    private Slider damageSlider;

    [SerializeField]
    private Slider rangeSlider;

    [SerializeField]
    private TopInfoPanel topInfoPanel;

    GameStatus gameStatus;

    private int currentPlayer;

    private GameSaves.PlayerProperties playerProperties;

    private GameConfig gameConfig;

    // Use this for initialization
    void Start () {
        gameStatus = GameController.current.GetGameStatus();
        gameConfig = GameController.current.GetGameConfig();

        currentPlayer = gameStatus.gameSaves.currentPlayer;
        playerProperties = gameStatus.gameSaves.playerProperties[currentPlayer];

        tabButton.onClick.AddListener(SetSibling);
        upgradeButton.onClick.AddListener(BuyUpgrade);

        SetUpgradePrice();
        SetUpgradeLevelText();
        UpdateDamageSlider();
        UpdateRangeSlider();
    }

    private void SetUpgradePrice()
    {
        // The next level is level + 1, and it is offered only while it indexes into the configured
        // price array: with 4 prices, level 2 shows price[3], while level 3 gives 4, not below 4,
        // so MAX is shown.
        if (playerProperties.currentSpecialWeapon.level + 1 < gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice.Length)
        {
            upgradePriceText.text = gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice[playerProperties.currentSpecialWeapon.level + 1].ToString();
        }
        else
        {
            upgradePriceText.text = "MAX";
            // With the button disabled at max, it cannot start a purchase that would index past
            // the price array.
            upgradeButton.interactable = false;
        }
    }

    private void SetUpgradeLevelText()
    {
        if (playerProperties.currentSpecialWeapon.level + 1 < gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice.Length)
        {
            upgradeLevelText.text = "LEVEL " + (playerProperties.currentSpecialWeapon.level + 1);
        }
        else
        {
            // The achievement is submitted whenever this text is refreshed at max, including from
            // Start.
            GameController.current.GetAchievementManager().SubmitAchievement(AchievementName.achievement_upgrader);
            upgradeLevelText.text = "LEVEL MAX";
        }
    }

    void SetSibling()
    {
        // Placing this panel last among its siblings draws it above them.
        transform.SetAsLastSibling();
    }

    private void BuyUpgrade()
    {
        // If the money is below the next level's price, nothing changes.
        if (gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice[playerProperties.currentSpecialWeapon.level + 1] > gameStatus.gameSaves.money)
        {
            return;
        }

        gameStatus.gameSaves.money -= gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice[playerProperties.currentSpecialWeapon.level + 1];

        // The level rises after payment, so the refreshes below show the price and label of the
        // level after this one.
        playerProperties.currentSpecialWeapon.level += 1;
        topInfoPanel.UpdateMoney();
        SetUpgradePrice();
        SetUpgradeLevelText();
        UpdateDamageSlider();
        UpdateRangeSlider();

        // Money and level are saved together, after the UI is updated.
        gameStatus.SaveGameStatus();
    }

    private void UpdateDamageSlider()
    {
    }

    private void UpdateRangeSlider()
    {
    }
}
