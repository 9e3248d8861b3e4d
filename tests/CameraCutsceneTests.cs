/*
 * Drives three game components through frames of the Host loop: CameraPerspectiveZom's field of
 * view against the player's height and death, the ChangeCinematicState zone-change cutscene from
 * start to Finish, and DestroyersController trailing the camera. Each test builds the scene it
 * needs by hand from tagged GameObjects and a prefab. It then advances time with Host.Run, Frame
 * or Frames and checks the resulting state.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.AI;
using Xunit;

// The game camera, the zone-change cutscene and the destroyers.
public class CameraCutsceneTests {
    /// <summary>
    /// The child is created at the root and then parented with worldPositionStays, so its world
    /// position stays at the origin.
    /// </summary>
    static GameObject Child(Transform parent, string name, params System.Type[] components) {
        GameObject child = new GameObject(name, components);
        child.transform.SetParent(parent);
        return child;
    }

    [Fact]
    public void FieldOfViewFollowsHeightUntilDeath() {
        TestWorld.Reset();
        Camera camera = new GameObject("MainCamera", typeof(Camera)) { tag = "MainCamera" }.GetComponent<Camera>();
        camera.fieldOfView = 75;
        PlayerControllerNew player = WavesEnemiesTests.Player(10);
        new GameObject("GameCamera", typeof(CameraPerspectiveZom)).GetComponent<CameraPerspectiveZom>().timeBeforeZoomIn = 30;
        Host.Frame();
        // 2 up, the range is 70 to 100: a view inside it holds for 30 frames, then closes in on 70.
        player.transform.position = new Vector3(0, 2, 0);
        Host.Run(0.4f);
        Assert.Equal(75f, camera.fieldOfView);
        Host.Run(3);
        float fov = camera.fieldOfView;
        // After three more seconds the view has closed in to within one degree of 70.
        Assert.InRange(fov, 70, 71);
        // A hit of 10 on a player made with Player(10); from then on the field of view must not
        // change.
        player.HitPlayer(10);
        Host.Run(1);
        Assert.Equal(fov, camera.fieldOfView);
    }

    [Fact]
    public void ZoneChangeCutsceneRunsToFinish() {
        // Player 1 is chosen, so the twin's model is later expected to wear playerTextures[1].
        TestWorld.Boot().GetGameStatus().gameSaves.currentPlayer = 1;
        InGameController inGame = WavesEnemiesTests.InGame();
        WavesController waves = WavesEnemiesTests.Level(WavesEnemiesTests.Wave(2, EnemyType.Enemy1));
        waves.enemyPrefabs[0] = WavesEnemiesTests.Enemy<Enemy1>(0);
        PlayerControllerNew player = WavesEnemiesTests.Player(1000);
        player.gameObject.AddComponent<NavMeshObstacle>();
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Child(player.transform, "Weapon");
        SkinnedMeshRenderer model = Child(player.transform, "Model", typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
        new GameObject("MainCamera", typeof(Camera), typeof(AmplifyColorEffect), typeof(Opsive.ThirdPersonController.CameraController)) { tag = "MainCamera" };
        GameObject brain = new GameObject("CinemachineBrain");
        new GameObject("TriggerEnableDisable");
        new GameObject("SubwayDestination") { tag = "SubwayDestination" }.transform.position = new Vector3(10, 0, -20);
        new GameObject("Player Destination").transform.position = new Vector3(10, 0, 0);
        Collider subway = new GameObject("Subway", typeof(BoxCollider)) { tag = "EnterSubway" }.GetComponent<Collider>();
        // Four virtual cameras are created; once the cutscene has started, only Cam1 may be
        // active.
        Transform[] cameras = new Transform[4];
        Vector3[] at = { new Vector3(0, 0, 3), new Vector3(10, 0, 3), new Vector3(-40, 0, 0), new Vector3(40, 0, 40) };
        for (int i = 0; i < cameras.Length; i++) {
            cameras[i] = new GameObject("Cam" + i, typeof(CinemachineVirtualCamera)).transform;
            cameras[i].position = at[i];
        }
        GameObject prefab = Host.Prefab("PlayerCutscene", typeof(CutsceneCharacterController), typeof(Rigidbody), typeof(NavMeshAgent),
            typeof(SphereCollider), typeof(Animator));
        // The model is the prefab's first child, which GetChild(0) reads on the twin later.
        Child(prefab.transform, "Model", typeof(SkinnedMeshRenderer));
        CutsceneCharacterController cutscene = prefab.GetComponent<CutsceneCharacterController>();
        cutscene.items = Child(prefab.transform, "Items");
        Child(cutscene.items.transform, "Gun0");
        Child(cutscene.items.transform, "Gun1");
        cutscene.thrusters = new[] { Child(prefab.transform, "Thruster") };
        // The thruster starts inactive, so the later check shows that the cutscene switched the
        // twin's thruster on.
        cutscene.thrusters[0].SetActive(false);
        cutscene.transitionSpeed = 10;
        // Enemies spawn for a second so the zone change has some to clear.
        waves.StartSpawningEnemies();
        Host.Run(1);

        GameObject holder = new GameObject("Cinematic");
        // AddComponent on an inactive object does not awaken the component. Its fields are
        // therefore filled in before SetActive(true) starts it.
        holder.SetActive(false);
        ChangeCinematicState cinematic = holder.AddComponent<ChangeCinematicState>();
        cinematic.cinematicCameras = cameras;
        cinematic.playerTextures = new[] { new Material(), new Material() };
        cinematic.playerCutscene = prefab;
        holder.SetActive(true);
        Host.Run(4);
        GameObject twin = cinematic.currentPlayerCutscene;
        // The player's own model is hidden while the twin plays.
        Assert.False(model.enabled);
        Assert.Same(cinematic.playerTextures[1], twin.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material);
        Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(cameras, c => c.gameObject.activeSelf));
        Assert.True(twin.transform.Find("Thruster").gameObject.activeSelf);

        // Entering the trigger tagged EnterSubway must clear all enemies and move to war zone 2,
        // with its first wave and texts.
        twin.SendMessage("OnTriggerEnter", subway);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal(2, LevelController.currentWarZone);
        Assert.Equal(1, waves.numberOfWave);
        Assert.Equal("0 / 50", inGame.waveText.text);
        Assert.Equal("KILL 50 ENEMIES ", inGame.infoText.text);
        Host.Run(3);
        // Finish must hide the twin and the brain, show the model again, and put the player one
        // unit along z from the twin.
        twin.SendMessage("Finish");
        Assert.False(twin.activeSelf || brain.activeSelf);
        Assert.True(model.enabled);
        Assert.Equal(twin.transform.position + new Vector3(0, 0, 1), player.transform.position);
    }

    [Fact]
    public void DestroyerKeepsBehindTheCamera() {
        TestWorld.Reset();
        GameObject destroyer = new GameObject("Destroyer");
        // The object is kept inactive so distanceForCamera is set before the component starts.
        destroyer.SetActive(false);
        destroyer.AddComponent<DestroyersController>().distanceForCamera = 5;
        destroyer.SetActive(true);
        Host.Run(.2f);
        // The camera appears only after the destroyer has run for 0.2 seconds.
        GameObject camera = new GameObject("Camera");
        camera.transform.position = new Vector3(10, 0, 0);
        Host.Frames(2);
        // The destroyer's x is the camera's x minus distanceForCamera: 10 - 5 = 5, then 30 - 5 =
        // 25 within one frame.
        Assert.Equal(5, destroyer.transform.position.x);
        camera.transform.position = new Vector3(30, 0, 0);
        Host.Frame();
        Assert.Equal(25, destroyer.transform.position.x);
    }
}
