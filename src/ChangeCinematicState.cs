/*
 * Puts the scene into a cutscene when the component is enabled. It flags the player as in
 * transition, applies a colour-grading LUT at half blend, hides the player's mesh and spawns a
 * cutscene double in the player's place. After that, each LateUpdate leaves only the cinematic
 * camera nearest the double active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;
using UnityEngine.Timeline;
using MirzaBeig.ParticleSystems;

public partial class ChangeCinematicState : MonoBehaviour
{
    public GameObject playerCutscene;
    public GameObject currentPlayerCutscene;
    public Transform[] cinematicCameras;
    Transform player;
    public Transform playerDestination;
    public Material[] playerTextures;
    float[] playerCameraDistances;
    public Texture lutLv2;

    private void OnEnable()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        player.GetComponent<PlayerControllerNew>().inTransition = true;
        Camera.main.GetComponent<AmplifyColorEffect>().LutTexture = lutLv2;
        Camera.main.GetComponent<AmplifyColorEffect>().BlendAmount = 0.5f;
        player.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = false;
        currentPlayerCutscene = Instantiate(playerCutscene, player.position, player.rotation);
        // The material index comes from the saved current player, so playerTextures needs an entry
        // for every player index the save can hold.
        currentPlayerCutscene.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material = playerTextures[GameController.current.GetGameStatus().gameSaves.currentPlayer];
        playerCameraDistances = new float[cinematicCameras.Length];
        // The last two cameras are skipped here, so they keep whatever look-at target they already
        // had.
        for (int i = 0; i < cinematicCameras.Length - 2; i++)
        {
            cinematicCameras[i].GetComponent<CinemachineVirtualCamera>().m_LookAt = currentPlayerCutscene.transform;
        }
    }

    void StartNavMesh()
    {
        UnityEngine.AI.NavMeshAgent navmeshAgent = currentPlayerCutscene.GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    private void LateUpdate()
    {
        playerCameraDistances = new float[playerCameraDistances.Length];
        for (int i = 0; i < cinematicCameras.Length; i++)
        {
            playerCameraDistances[i] = Vector3.Distance(cinematicCameras[i].position, currentPlayerCutscene.transform.position);
        }

        // Ties go to the lowest index, because IndexOf returns the first match. With distances 4,
        // 2.5 and 7, camera 1 is chosen.
        int index = Array.IndexOf(playerCameraDistances, Mathf.Min(playerCameraDistances));
        for (int i = 0; i < cinematicCameras.Length; i++)
        {
            // Every camera is turned off and only the chosen one is turned back on, so exactly one
            // stays active.
            cinematicCameras[i].gameObject.SetActive(false);

            if (i == index)
            {
                cinematicCameras[index].gameObject.SetActive(true);
            }
        }
    }
}
