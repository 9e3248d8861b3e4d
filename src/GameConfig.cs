using UnityEngine;

/**
 * Precios de mejora por jugador. La escena que los fijaba no existe: los valores por defecto
 * (nivel n cuesta 100 * n) cubren a cada jugador del guardado por defecto.
 */
public class GameConfig : MonoBehaviour {
    public PlayerConfig[] playerProperties = DefaultPlayers();

    private static PlayerConfig[] DefaultPlayers() {
        PlayerConfig[] players = new PlayerConfig[GameSaves.playerCount];
        for (int i = 0; i < players.Length; i++) {
            players[i] = new PlayerConfig();
        }
        return players;
    }

    [System.Serializable]
    public class PlayerConfig {
        public DeffensiveProperties deffensiveProperties = new DeffensiveProperties();
    }

    [System.Serializable]
    public class DeffensiveProperties {
        // Index 0 is the starting level; the last index is the top level.
        public int[] upgradePrice = { 0, 100, 200, 300 };
    }
}
