using System;

/**
 * Datos guardados de la partida. Solo arrays y campos simples: el binder de SaveController
 * busca cada tipo por nombre en el ensamblado del juego.
 */
[Serializable]
public class GameSaves {
    public const int playerCount = 3;

    public int currentPlayer, currentMenuPlayer, currentSecondaryWeapon, currentMenuSecondaryWeapon;
    public float money;
    public float musicVolume = 1f, fxVolume = 1f;
    public bool tutorialSeen, tutorialMenu;
    public UpgradeLevel currentGunWeapon = new UpgradeLevel();
    public PlayerProperties[] playerProperties = new PlayerProperties[playerCount];

    public GameSaves() {
        for (int i = 0; i < playerCount; i++) {
            this.playerProperties[i] = new PlayerProperties();
        }
    }

    [Serializable]
    public class UpgradeLevel {
        public int level;
    }

    [Serializable]
    public class PlayerProperties {
        public UpgradeLevel currentSpecialWeapon = new UpgradeLevel();
        public UpgradeLevel armorLevel = new UpgradeLevel();
    }
}
