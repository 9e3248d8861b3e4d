/*
 * Serializable pairing of an enemy type with its level inside a wave.
 */
using UnityEngine;

[System.Serializable]
public class EnemyOnWave
{
    [SerializeField] internal EnemyType enemyType;
    [SerializeField] internal int levelOfEnemy;
}
