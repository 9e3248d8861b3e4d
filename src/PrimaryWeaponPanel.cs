/*
 * Shows and sells upgrades for the current player's gun weapon. Start caches the game status,
 * config and player index, hooks up the tab and upgrade buttons, then fills in the price, level
 * text and sliders. BuyUpgrade checks the next level's price against saved money, takes the money,
 * raises the level, refreshes the money panel and this panel, and then saves. Display and purchase
 * both read upgradePrice at index level + 1, so the two stay in step.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Содержит информацию об обновлении первичного оружия 
/// </summary>
public class PrimaryWeaponPanel : MonoBehaviour
{
    [SerializeField] private Button tabButton; 
    [SerializeField] private Text upgradeLevelText; 
    [SerializeField] private Button upgradeButton; 
    [SerializeField] private Text upgradePriceText;
    [SerializeField] private Slider damageSlider;
    [SerializeField] private Slider rangeSlider;
    [SerializeField] private TopInfoPanel topInfoPanel;
    private GameStatus gameStatus;
    /// <summary>
    /// Indexes both the saved playerProperties and the config's playerProperties, so those two
    /// arrays must line up by player.
    /// </summary>
    private int currentPlayer;
    private GameSaves.PlayerProperties playerProperties;
    private GameConfig gameConfig;
    /// <summary>
    /// Установить слушакль действий
    /// </summary>
    private void Start()
    {
         gameStatus = GameController.current.GetGameStatus();           
         gameConfig = GameController.current.GetGameConfig();
         currentPlayer = gameStatus.gameSaves.currentPlayer;
         playerProperties = gameStatus.gameSaves.playerProperties[currentPlayer];
         tabButton.onClick.AddListener(SetSibling);
         upgradeButton.onClick.AddListener(BuyUpgrade);
         SetUpgradePrice();
         // установить и обновить по слайдерам цену оружия, уровень, а также прогресс ползунков урона и расстояния дальности 
         SetUpgradeLevelText();
         UpdateDamageSlider();
         UpdateRangeSlider();
    }
    private void SetUpgradePrice()
    {
        // The price and level text show MAX once the weapon level reaches the last index of the
        // upgradePrice array.
        if(gameStatus.gameSaves.currentGunWeapon.level + 1 < gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice.Length)
        {
            upgradePriceText.text = gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice[gameStatus.gameSaves.currentGunWeapon.level + 1].ToString();
        }
        else
        {
            upgradePriceText.text = "MAX";
            upgradeButton.interactable = false;
        }
    }
    private void SetUpgradeLevelText()
    {
        // Example: if upgradePrice has 4 entries and level is 2, then 3 < 4 and the text shows
        // "LEVEL 3". At level 3 it shows "LEVEL MAX" and submits the achievement, which happens
        // again each time this runs, including in every Start.
        if(gameStatus.gameSaves.currentGunWeapon.level + 1 < gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice.Length)
        {
            upgradeLevelText.text = "LEVEL " + (gameStatus.gameSaves.currentGunWeapon.level + 1);
        }
        else
        {
            GameController.current.GetAchievementManager().SubmitAchievement(AchievementName.achievement_upgrader);
            upgradeLevelText.text = "LEVEL MAX"; 
        }
    }
    /// <summary>
    /// Сбросить слой отображения всплывающих окон
    /// </summary>
    private void SetSibling()
    {
        // Moving the panel to last sibling draws it above the other tabs.
        transform.SetAsLastSibling();
    }
    /// <summary>
    /// Set information about current gun to next level
    /// </summary>
    private void BuyUpgrade()
    {
        // Index level + 1 must be inside upgradePrice; at MAX, SetUpgradePrice disables the
        // upgrade button so this is not reached.
        if(gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice[gameStatus.gameSaves.currentGunWeapon.level + 1] > gameStatus.gameSaves.money)
        {
            return;
        }    
        // Example: with 500 money and a next price of 200, money becomes 300.
        gameStatus.gameSaves.money -= gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice[gameStatus.gameSaves.currentGunWeapon.level + 1];
        gameStatus.gameSaves.currentGunWeapon.level++;
        topInfoPanel.UpdateMoney();
        // Runs after level++ so the price and texts show the new level.
        SetUpgradePrice();
        SetUpgradeLevelText();
        UpdateDamageSlider();
        UpdateRangeSlider();
        // Saves last, so the stored state holds both the lower money and the higher level.
        gameStatus.SaveGameStatus();
    }
    private void UpdateDamageSlider()
    {
    }
    private void UpdateRangeSlider()
    {
    }
}
