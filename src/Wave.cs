/*
 * Serializable wave settings: count of active enemies, a minimum and maximum seconds gap between
 * enemies, and the wave's enemy entries.
 */
using UnityEngine;

[System.Serializable]
public class Wave
{
    [SerializeField] internal int numberOfActiveEnemyPerWave;
    [SerializeField] internal float secondsBetweenEnemiesMin;
	[SerializeField] internal float secondsBetweenEnemiesMax;
    [SerializeField] internal EnemyOnWave[] enemyOnWaves;
}
