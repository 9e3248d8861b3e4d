/*
 * Plain data holders for the player's combat tuning and runtime combat state. Unity serializes the
 * SerializeField fields into the inspector, so those values come from the scene or prefab. Fields
 * without the attribute start from their initializers on each load and hold live state, such as
 * the selected weapon, readiness flags, cooldowns and current targets. Each of the three weapon
 * classes carries its own BulletProperties.
 */
using UnityEngine;
using System;

/// <summary>
/// Serializable lets Unity embed this class inside a component and show its fields in the
/// inspector.
/// </summary>
[Serializable]
public class PlayerFightingProperties
{
    [SerializeField]
    internal float life;
    [SerializeField]
    internal LayerMask layerMask;
    [SerializeField]
    internal float moveForce = 5;
    [SerializeField]
    internal float horizontalPlayerLimit = 10;
    [SerializeField]
    internal float verticalPlayerLimit = 4;
    /// <summary>
    /// The default slow-down limits of 8 and 2 lie inside the player limits of 10 and 4.
    /// </summary>
    [SerializeField]
    internal float horizontalSlowDownLimit = 8;
    [SerializeField]
    internal float verticalSlowDownLimit = 2;
    [SerializeField]
    internal float horizontalSlowDownMaxSpeed = .2f;
    [SerializeField]
    internal float verticalSlowDownMaxSpeed = .2f;
    [SerializeField]
    internal float rotationSpeed = 2;
    [SerializeField]
    internal PrimaryWeaponProperties primaryWeaponProperties;
    [SerializeField]
    internal SecondaryWeaponProperties secondaryWeaponProperties;
    [SerializeField]
    internal SpecialWeaponProperties specialWeaponProperties;
    /// <summary>
    /// This is not serialized, so it is true after each load, and the primary weapon starts
    /// selected.
    /// </summary>
    internal bool primarySelected = true;
    internal bool readyForShootingPrimaryWeapon;
    internal float coolDownPrimaryWeapon;
    internal bool readyForShootingSecondaryWeapon;
    internal float coolDownSecondaryWeapon;
    internal bool readyForShootingSpecialWeapon;
    internal float coolDownSpecialWeapon;

    /// <summary>
    /// These are not serialized, so both enemy references are empty until code assigns them at
    /// runtime.
    /// </summary>
    internal GenericEnemy lastTarget;
    internal GenericEnemy target;
    internal bool targetingPrimary;
    internal bool targetingSecondary;
    internal bool secondarySelected;
}

[Serializable]
public class PrimaryWeaponProperties
{
    [SerializeField]
    internal int ammo;
    [SerializeField]
    internal float reloadingTime;
    [SerializeField]
    internal bool shootFromStart;
    [SerializeField]
    internal float range;
    [SerializeField]
    internal float delayBetweenBullets;
    [SerializeField]
    internal Transform shellStartPosition;
    [SerializeField]
    internal float shellForce;
    [SerializeField]
    internal float muzzleFlashDisableTime = .05f;
    [SerializeField]
    internal BulletProperties bulletProperties;
    [SerializeField]
    internal AudioSource audioSource;
    /// <summary>
    /// This is runtime-only and is never saved with the inspector values.
    /// </summary>
    internal float bulletFired;
}

[Serializable]
public class SecondaryWeaponProperties
{
    [SerializeField]
    internal int ammo;
    [SerializeField]
    internal float reloadingTime;
    [SerializeField]
    internal bool shootFromStart;
    [SerializeField]
    internal float range;
    [SerializeField]
    internal float delayBetweenBullets;
    [SerializeField]
    internal Transform shellStartPosition;
    [SerializeField]
    internal float shellForce;
    /// <summary>
    /// Only the secondary weapon has a serialized ammo cap, with a default of 150.
    /// </summary>
    [SerializeField]
    internal int maxAmmo = 150;
    [SerializeField]
    internal float muzzleFlashDisableTime = .05f;
    [SerializeField]
    internal BulletProperties bulletProperties;
    [SerializeField]
    internal AudioSource audioSource;
    internal float bulletFired;
}

[Serializable]
public class SpecialWeaponProperties
{
    /// <summary>
    /// Unlike the other two weapons, the special weapon's ammo is a float.
    /// </summary>
    [SerializeField]
    internal float ammo;
    [SerializeField]
    internal float reloadingTime;
    [SerializeField]
    internal bool shootFromStart;
    [SerializeField]
    internal float range;
    [SerializeField]
    internal float delayBetweenBullets;
    [SerializeField]
    internal float muzzleFlashDisableTime = .05f;
    [SerializeField]
    internal BulletProperties bulletProperties;
    [SerializeField]
    internal AudioSource audioSource;
    internal float bulletFired;
}

/// <summary>
/// All three weapon classes share this one bullet shape: projectile type, damage, speed, an
/// optional target and followTarget.
/// </summary>
[Serializable]
public class BulletProperties
{
    [SerializeField]
    internal ProjectileType projectileType;
    [SerializeField]
    internal float damage;
    [SerializeField]
    internal float moveSpeed;
    [SerializeField]
    internal Transform target;
    [SerializeField]
    internal float followTarget;
}
