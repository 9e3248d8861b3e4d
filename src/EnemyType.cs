/** One value per enemy class; indexes WavesController.enemyPrefabs. */
public enum EnemyType {
    Enemy1, Enemy2, Enemy3, Enemy4, Enemy5, Enemy6, Enemy7
}
