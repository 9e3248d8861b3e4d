/**
 * Estado de la partida: los datos cargados y su escritura en disco
 */
public class GameStatus {
    public GameSaves gameSaves;

    public void LoadGameStatus(GameSaves _gameSaves) {
        this.gameSaves = _gameSaves;
    }

    public void SaveGameStatus() {
        new SaveController().SaveData(this.gameSaves, SaveController.gamePropertiesFilename, SaveController.gameSavePath);
    }
}
