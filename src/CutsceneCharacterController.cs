/*
 * Drives the player's cutscene double from its spawn to the subway. Start places the navmesh agent
 * one unit ahead of the player. Timed Invoke calls turn on the thrusters after half a second and
 * set the agent's destination after one second. Entering an EnterSubway trigger ends the agent
 * phase, advances the wave and war zone, and clears enemies. It then switches FixedUpdate to a
 * direct rigidbody slide toward the subway destination.
 */
using UnityEngine;
using UnityEngine.AI;

public partial class CutsceneCharacterController : MonoBehaviour
{
    public GameObject trigger;
    public GameObject player;
    public GameObject items;
    public GameObject[] thrusters;
    Transform playerFinishDestination;
    Rigidbody rb;
    public float transitionSpeed;
    bool subwayTransition;
    NavMeshAgent agent;


    void Start()
    {
        trigger = GameObject.Find("TriggerEnableDisable");
        playerFinishDestination = GameObject.FindGameObjectWithTag("SubwayDestination").transform;
        player = GameObject.FindGameObjectWithTag("Player");
        player.GetComponent<NavMeshObstacle>().carving = false;
        rb = this.GetComponent<Rigidbody>();

        // Only the child whose index equals the saved secondary weapon stays active. If that index
        // is out of range, every item child is hidden.
        for (int i = 0; i < items.transform.childCount; i++)
        {
            if (GameController.current.GetGameStatus().gameSaves.currentSecondaryWeapon != i)
            {
                items.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        agent = this.GetComponent<NavMeshAgent>();
        agent.Warp(player.transform.position + player.transform.rotation * Vector3.forward);
        // Invoke finds methods by name, so these strings must keep matching the method names
        // below.
        Invoke("StartNavmesh", 0.5f);
        Invoke("SetDestination", 1);
    }

    void StartNavmesh()
    {
        for (int i = 0; i < thrusters.Length; i++)
        {
            thrusters[i].SetActive(true);
        }
    }

    void SetDestination()
    {
        agent.SetDestination(GameObject.Find("Player Destination").transform.position);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "EnterSubway")
        {
            FinishTransition();
        }
    }

    void FixedUpdate()
    {
        if (subwayTransition)
        {
            Vector3 dirToFinishTransition = (playerFinishDestination.position - transform.position).normalized;
            // Moves at transitionSpeed units per second. At a speed of 5 and a 0.02 fixed step,
            // that is 0.1 units per physics tick.
            rb.MovePosition(this.transform.position + dirToFinishTransition * transitionSpeed * Time.fixedDeltaTime);
            // The slide ends once the double is within half a unit of the destination.
            if ((playerFinishDestination.position - transform.position).magnitude < 0.5f)
            {
                subwayTransition = false;
            }
        }
    }

    void Finish()
    {
        // Hands the view back. The main camera is placed where the cinematic brain was, then the
        // brain is deactivated. The player is put one unit along world z from the double, facing
        // yaw -90 with the double's pitch and roll.
        GameObject.Find("MainCamera").transform.position = GameObject.Find("CinemachineBrain").transform.position;
        GameObject.Find("CinemachineBrain").SetActive(false);
        player.transform.position = this.transform.position + new Vector3(0, 0, 1f);
        player.transform.rotation = Quaternion.Euler(new Vector3(this.transform.rotation.eulerAngles.x, -90, this.transform.rotation.eulerAngles.z));
        GameObject.Find("MainCamera").GetComponent<Opsive.ThirdPersonController.CameraController>().ImmediatePosition(player.transform.rotation);
        player.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = true;
        this.gameObject.SetActive(false);
    }

    void FinishTransition()
    {
        Debug.Log("Finish Transition");
        trigger.SetActive(false);
        // The trigger object stays off for half a second, until ReEnableTrigger turns it back on.
        Invoke("ReEnableTrigger", 0.5f);
        player.GetComponent<PlayerControllerNew>().inTransition = false;
        this.GetComponent<Animator>().SetTrigger("Land");
        // The agent is switched off so it no longer steers the double during the FixedUpdate
        // slide.
        this.GetComponent<NavMeshAgent>().enabled = false;
        this.GetComponent<SphereCollider>().enabled = false;
        this.transform.LookAt(playerFinishDestination.position);
        // Keeps the yaw from LookAt and the existing roll, and zeroes the pitch so the double
        // stays level.
        this.transform.rotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles.y, this.transform.rotation.eulerAngles.z);
        //Level content remove and add
        WavesController wavesController = GameObject.Find("LevelController").GetComponent<WavesController>();
        wavesController.StopGeneratingWaves();
        wavesController.numberOfWave++;
        LevelController.currentWarZone += 1;
        // Every tagged enemy is logged, but only those with a GenericEnemy component are killed.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemies)
        {
            Debug.Log(enemy.name);
            if (enemy.GetComponent<GenericEnemy>() != null)
            {
                enemy.GetComponent<GenericEnemy>().KillEnemy();
            }
        }

        wavesController.ContinueToGenerateWaves();
        InGameController.enemyKills = 0;
        // The kill count resets, and the new wave target is fixed at 50 to match the info text
        // shown below.
        InGameController.enemiesOnCurrentWave = 50;
        InGameController.TriggerWaveChangedEvent();
        WavesController.TriggerInfoTextWaveEvent("KILL 50 ENEMIES ", true);
        //Start rail transition
        subwayTransition = true;

    }

    void ReEnableTrigger()
    {
        trigger.SetActive(true);
    }
}
