/*
 * Boss enemy that aims three weapon transforms at its target and declares itself the first boss.
 * It only makes that declaration when it is re-enabled after at least one OnDisable, because first
 * starts false, and the static LevelController.firstBoss flag limits it to once. Each hit
 * refreshes the wave display and claims LevelController.currentBoss. On death, if it still holds
 * that claim, every object tagged Enemy stops following the player and is sent to its nearest
 * spawn point under spawningPointHolder[0].
 */
using UnityEngine;

public class Enemy4 : GenericEnemy
{
    public Transform rightWeapon;
    public Transform leftWeapon;
    public Transform upperWeapon;

    private WavesController wavesController;
    private bool first;
    public Enemy4()
    {
        // Aims half a unit above the target's pivot. The same offset feeds the base LookAtTarget
        // and the three weapon LookAt calls.
        targetOffset = new Vector3(0f, 0.5f, 0f);
    }

    public override void Awake()
    {
        base.Awake();
        // Requires an object named "LevelController" with a WavesController. Without one,
        // GetComponent fails here.
        wavesController = GameObject.Find("LevelController").GetComponent<WavesController>();
    }


    private void OnEnable()
    {
        // On the initial enable first is still false, so a freshly spawned instance does not
        // announce itself. A pooled instance that has been disabled once does.
        if (first && !LevelController.firstBoss)
        {
            LevelController.currentBoss = this;

            LevelController.firstBoss = true;
            LevelController.isBossWave = true;
            WavesController.TriggerInfoTextWaveEvent("DEFEAT THE VANGUARD ", true);
        }

        // Runs on every enable, whether or not the boss announcement fired.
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
        // Reclaimed on every hit, so the most recently hit boss is the one whose death triggers
        // the retreat.
        LevelController.currentBoss = this;

        // Uses Unity's destroyed-object check on this, so the life bar is only hidden if the
        // object still exists after base.HitEnemy.
        if (this)
        {
            lifeBarGO.SetActive(false);
        }
    }

    public override void KillEnemy()
    {
        base.KillEnemy();
        if (LevelController.isBossWave)
        {
            LevelController.isBossWave = false;
        }

        // Only the current boss sends enemies back. If another boss was hit after this one, that
        // boss holds currentBoss and this death skips the retreat.
        if (LevelController.currentBoss == this)
        {
            var enemies = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject obj in enemies)
            {
                if (obj.GetComponent<GenericEnemy>() != null)
                {
                    obj.GetComponent<GenericEnemy>().followPlayer = false;

                    float currentDistance;
                    // Starting at infinity guarantees the first spawn point is taken. For example,
                    // with distances 5, 3 and 8 the target ends as the second point. With no child
                    // points, unfollowingPos keeps its old value.
                    float minDist = Mathf.Infinity;
                    for (int i = 0; i < wavesController.spawningPointHolder[0].childCount; i++)
                    {
                        currentDistance =
                            Vector3.Distance(obj.transform.position, wavesController.spawningPointHolder[0].GetChild(i).position);
                        if (currentDistance < minDist)
                        {
                            minDist = currentDistance;
                            obj.GetComponent<GenericEnemy>().unfollowingPos = wavesController.spawningPointHolder[0].GetChild(i).position;
                        }
                    }
                }
            }
        }
    }
}
