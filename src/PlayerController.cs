/*
 * Keeps the player's life and the special weapon's reload, all in the serialized
 * playerFightingProperties. Start sets the ready flag from shootFromStart. Update counts cooldown
 * only while that flag is false. FireSpecialWeapon clears the flag, which starts the reload, and
 * damages every GenericEnemy found in the sphere. HitPlayer lowers life, and the dead flag lets
 * onPlayerDeath fire at most once, even as life keeps falling.
 */
using UnityEngine;

/**
 * Vida del jugador y su arma especial
 */
public class PlayerController : MonoBehaviour {
    public static event PlayerDeath onPlayerDeath;

    [SerializeField]
    internal PlayerFightingProperties playerFightingProperties;
    private bool dead;

    private void Start() {
        this.playerFightingProperties.readyForShootingSpecialWeapon = this.playerFightingProperties.specialWeaponProperties.shootFromStart;
    }

    private void Update() {
        // After a shot the special weapon reloads for reloadingTime seconds.
        if (!this.playerFightingProperties.readyForShootingSpecialWeapon) {
            this.playerFightingProperties.coolDownSpecialWeapon += Time.deltaTime;
            // Example: with reloadingTime 1 and deltaTime 0.25, the flag turns true on the fourth
            // Update after the shot. Time past the threshold is dropped because the counter goes
            // back to 0. Ammo is not checked here, so the flag can be true with no ammo left.
            if (this.playerFightingProperties.coolDownSpecialWeapon >= this.playerFightingProperties.specialWeaponProperties.reloadingTime) {
                this.playerFightingProperties.coolDownSpecialWeapon = 0;
                this.playerFightingProperties.readyForShootingSpecialWeapon = true;
            }
        }
    }

    /** Every enemy within range takes the special bullet's damage. */
    public void FireSpecialWeapon() {
        SpecialWeaponProperties special = this.playerFightingProperties.specialWeaponProperties;
        // A refused shot leaves the flag, cooldown and ammo untouched, so a call during the reload
        // or with no ammo has no effect.
        if (!this.playerFightingProperties.readyForShootingSpecialWeapon || special.ammo <= 0) {
            return;
        }
        this.playerFightingProperties.readyForShootingSpecialWeapon = false;
        special.ammo--;
        foreach (Collider hit in Physics.OverlapSphere(this.transform.position, special.range)) {
            GenericEnemy enemy = hit.GetComponent<GenericEnemy>();
            if (enemy) {
                enemy.HitEnemy(special.bulletProperties.damage);
            }
        }
    }

    /** An enemy's hit; the death is announced once. */
    public void HitPlayer(float damage) {
        this.playerFightingProperties.life -= damage;
        if (this.playerFightingProperties.life <= 0 && !this.dead) {
            this.dead = true;
            onPlayerDeath?.Invoke();
        }
    }
}
