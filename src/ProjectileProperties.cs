/*
 * Serializable bundle of projectile settings: type, base damage, move speed, damage multiplier per
 * level, a target transform and two follow values.
 */
using UnityEngine;

[System.Serializable]
public class ProjectileProperties
{
    [SerializeField] internal ProjectileType projectileType;
    [SerializeField] internal float damage;
    [SerializeField] internal float moveSpeed;
    [SerializeField] internal float damageMultiplierPerLevel;
    [SerializeField] internal Transform target;
    [SerializeField] internal float followMultiplierTarget;
    [SerializeField] internal float followTarget;
}
