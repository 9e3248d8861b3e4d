/*
 * Boss enemy that aims one upper weapon and declares itself the second boss when re-enabled after
 * a prior disable, guarded by LevelController.secondBoss. Hits refresh the wave display and claim
 * currentBoss. Unlike the first boss, its death always clears isBossWave and always sends every
 * Enemy-tagged object back to its nearest spawn point, whether or not it held currentBoss.
 */
using UnityEngine;

public class Enemy6 : GenericEnemy
{
    public Transform upperWeapon;

    private bool first;
    private WavesController wavesController;

    public Enemy6()
    {
        // Aim point is raised 0.5 units above the target's pivot for both the base and the upper
        // weapon.
        targetOffset = new Vector3(0f, 0.5f, 0f);
    }
    public override void Awake()
    {
        base.Awake();
        wavesController = GameObject.Find("LevelController").GetComponent<WavesController>();
    }

    private void OnEnable()
    {
        // first is only set by OnDisable, so the announcement needs a second enable.
        if (first && !LevelController.secondBoss)
        {
            LevelController.currentBoss = this;

            LevelController.secondBoss = true;
            LevelController.isBossWave = true;
            WavesController.TriggerInfoTextWaveEvent("DEFEAT THE SENTINEL ", true);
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
        upperWeapon.LookAt(target.position + targetOffset);
    }

    public override void HitEnemy(float value)
    {
        base.HitEnemy(value);
        InGameController.TriggerWaveChangedEvent();
        LevelController.currentBoss = this;
        // Unity's destroyed-object test keeps the life bar access from running after base.HitEnemy
        // has destroyed this object.
        if (this)
        {
            lifeBarGO.SetActive(false);
        }
    }

    public override void KillEnemy()
    {
        base.KillEnemy();
        // Cleared unconditionally, even if no boss wave was active.
        LevelController.isBossWave = false;
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject obj in enemies)
        {
            obj.GetComponent<GenericEnemy>().followPlayer = false;

            float currentDistance;
            // Nearest-point search over spawningPointHolder[0]'s children. The closest child's
            // position becomes unfollowingPos. For example, distances 4 and 2 pick the second
            // child.
            float minDist = Mathf.Infinity;
            for (int i = 0; i < wavesController.spawningPointHolder[0].childCount; i++)
            {
                currentDistance = Vector3.Distance(obj.transform.position, wavesController.spawningPointHolder[0].GetChild(i).position);
                if (currentDistance < minDist)
                {
                    minDist = currentDistance;
                    obj.GetComponent<GenericEnemy>().unfollowingPos = wavesController.spawningPointHolder[0].GetChild(i).position;
                }
            }
        }
    }
}
