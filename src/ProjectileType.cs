/// <summary>
/// The two kinds of projectile: Bullet and Rocket.
/// </summary>
public enum ProjectileType {
    Bullet, Rocket
}
