/*
 * Intermediate boss that aims three weapons and announces itself once, through
 * LevelController.intermediateBoss, when re-enabled after a prior disable. Hits refresh the wave
 * display and claim currentBoss. Its death does not send enemies back. Instead, if a boss wave is
 * active, it ends the wave and resets InGameController's enemy count and kill counter.
 */
using UnityEngine;

public class Enemy7 : GenericEnemy
{
    public Transform rightWeapon;
    public Transform leftWeapon;
    public Transform upperWeapon;

    private WavesController wavesController;
    private bool first;

    public Enemy7()
    {
        targetOffset = new Vector3(0f, 0.5f, 0f);
    }

    public override void Awake()
    {
        base.Awake();
        // Makes explicit that the first enable never announces. Only enables after an OnDisable
        // can.
        first = false;
        wavesController = GameObject.Find("LevelController").GetComponent<WavesController>();
    }
    private void OnEnable()
    {
        if (first && !LevelController.intermediateBoss)
        {
            LevelController.currentBoss = this;

            LevelController.intermediateBoss = true;
            LevelController.isBossWave = true;
            // Like the other bosses, this fires only when first is true and the intermediate flag
            // is still unset.
            WavesController.TriggerInfoTextWaveEvent("DEFEAT THE SQUAD LEADER", true);
        }
        InGameController.TriggerWaveChangedEvent();
    }

    private void OnDisable()
    {
        first = true;
    }

    public override void LookAtTarget()
    {
        base.LookAtTarget();
        rightWeapon.LookAt(target.position + targetOffset);
        upperWeapon.LookAt(target.position + targetOffset);
        leftWeapon.LookAt(target.position + targetOffset);
    }

    public override void HitEnemy(float value)
    {
        base.HitEnemy(value);
        InGameController.TriggerWaveChangedEvent();
        LevelController.currentBoss = this;

        if (this)
        {
            lifeBarGO.SetActive(false);
        }
    }

    public override void KillEnemy()
    {
        base.KillEnemy();
        // The counters are only reset when this death ends an active boss wave, so a later death
        // with isBossWave already false leaves them untouched.
        if (LevelController.isBossWave)
        {
            LevelController.isBossWave = false;

            // Sets the wave's enemy total to the value written here and restarts the kill count at
            // 0.
            InGameController.enemiesOnCurrentWave = 22;
            InGameController.enemyKills = 0;
        }
    }
}
