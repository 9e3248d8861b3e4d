/// <summary>
/// The two secondary weapon kinds the player can have.
/// </summary>
public enum PlayerSecondaryWeaponType {
    MachineGun, RocketLauncher
}
