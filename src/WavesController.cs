using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * Genera las oleadas: enemigos reutilizados que aparecen en los puntos activos de la oleada actual
 */
public class WavesController : MonoBehaviour {
    public delegate void InfoTextWave(string text, bool show);
    public static event InfoTextWave onInfoTextWave;

    public int numberOfWave;
    public List<Wave> waves;
    public Transform[] spawningPointHolder;
    // One prefab per EnemyType, in its order.
    public GameObject[] enemyPrefabs;
    private List<GameObject> enemies = new List<GameObject>();
    private System.Random random = new System.Random();
    private bool generating;

    public static void TriggerInfoTextWaveEvent(string text, bool show) {
        onInfoTextWave?.Invoke(text, show);
    }

    private void Start() {
        // The tutorial starts the enemies itself at its second step.
        if (GameController.current.GetGameStatus().gameSaves.tutorialSeen) {
            this.StartSpawningEnemies();
        }
    }

    public void StartSpawningEnemies() {
        this.generating = true;
        this.StartCoroutine(this.GenerateWaves());
    }

    public void StopGeneratingWaves() {
        this.generating = false;
    }

    public void ContinueToGenerateWaves() {
        this.generating = true;
    }

    private IEnumerator GenerateWaves() {
        while (true) {
            Wave wave = this.waves[System.Math.Min(this.numberOfWave, this.waves.Count - 1)];
            yield return new WaitForSeconds(Mathf.Lerp(wave.secondsBetweenEnemiesMin, wave.secondsBetweenEnemiesMax, (float) this.random.NextDouble()));
            // The wave may have changed during the wait.
            wave = this.waves[System.Math.Min(this.numberOfWave, this.waves.Count - 1)];
            if (this.generating && this.enemies.FindAll(e => e.activeSelf).Count < wave.numberOfActiveEnemyPerWave) {
                this.SpawnEnemy(wave.enemyOnWaves[this.random.Next(wave.enemyOnWaves.Length)].enemyType);
            }
        }
    }

    private void SpawnEnemy(EnemyType type) {
        List<Transform> points = new List<Transform>();
        foreach (Transform holder in this.spawningPointHolder) {
            foreach (Transform point in holder) {
                int[] active = point.GetComponent<SpawnPointController>().wavesActive;
                if (active != null && System.Array.IndexOf(active, this.numberOfWave) >= 0) {
                    points.Add(point);
                }
            }
        }
        // An inactive enemy of that type is reused; a new one is made, then deactivated, as the bosses expect.
        GameObject enemy = this.enemies.Find(e => !e.activeSelf && e.name == type.ToString());
        if (enemy == null) {
            enemy = Instantiate(this.enemyPrefabs[(int) type]);
            enemy.name = type.ToString();
            enemy.SetActive(false);
            this.enemies.Add(enemy);
        }
        enemy.transform.position = points[this.random.Next(points.Count)].position;
        enemy.SetActive(true);
    }
}
