/*
 * Holds a secondary weapon type chosen in the inspector.
 */
using UnityEngine;

public class PlayerWeaponController : MonoBehaviour {

    public PlayerSecondaryWeaponType weaponType;
}
