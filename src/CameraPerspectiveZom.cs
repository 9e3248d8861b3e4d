/*
 * Keeps the main camera's field of view tied to the tagged Player's height and eases the view
 * toward a target each frame. The allowed band runs from minZoom to maxZoom. Both ends shift by
 * heightFactor for each unit the player is above its starting y, and both are capped at
 * maxJumpZoom. When the player's height stays within one unit for timeBeforeZoomIn frames, the
 * target is pulled toward the band's lower edge. A player-death event stops all of this.
 */
using UnityEngine;

public partial class CameraPerspectiveZom : MonoBehaviour
{
    public GameObject Player;
    public float minZoom = 50;
    public float maxZoom = 80;
    public float maxJumpZoom = 160;
    public float heightFactor = 10;
    float newFoV;
    private float fovClamped;
    float basePos;
    float heightTimer = 1.0f;
    public float timeBeforeZoomIn;

    float curHeight;
    bool zoomInFurther;
    float zoomTimer;

    float zoomFactor = 1.0f;

    bool stopFollow;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        basePos = Player.transform.position.y;
        curHeight = basePos;

        // GameOver and OnDestroy both remove this handler, so the static event does not keep a
        // destroyed camera alive.
        PlayerController.onPlayerDeath += new PlayerDeath(GameOver);
    }

    void Update()
    {
        if (!stopFollow)
        {
            float yPlayer = Player.transform.position.y;
            // A move of more than one unit resets the idle countdown and cancels any zoom-in
            // already under way.
            if (Mathf.Abs(yPlayer - curHeight) > 1)
            {
                curHeight = yPlayer;
                heightTimer = timeBeforeZoomIn;
                zoomFactor = 1f;
                zoomInFurther = false;
            } else
            {
                // This counts down by one per frame, not by time, so timeBeforeZoomIn is a frame
                // count.
                heightTimer -= 1f;
                if (heightTimer < 0 && !zoomInFurther)
                {
                    zoomTimer = 0f;
                    zoomInFurther = true;
                }
            }

            if (Camera.main.fieldOfView > 140)
            {
                Debug.Log("fsdfsd");
            }

            float maxZ = maxZoom;
            float minZ = minZoom;

            // Example: minZoom 50, maxZoom 80, heightFactor 10, player 3 units up gives a band of
            // 80 to 110. At 10 units up it gives 150 to 180, and the cap cuts 180 to 160.
            maxZ += heightFactor * (Player.transform.position.y - basePos);
            minZ += heightFactor * (Player.transform.position.y - basePos);

            if (maxZ > maxJumpZoom) maxZ = maxJumpZoom;
            if (minZ > maxJumpZoom) minZ = maxJumpZoom;

            fovClamped = Mathf.Clamp(Camera.main.fieldOfView, minZ, maxZ);

            if (zoomInFurther) {
                zoomTimer += Time.deltaTime;
                // zoomTimer grows by deltaTime, so after about one second the lerp factor reaches
                // 1 and the target equals minZ.
                fovClamped = Mathf.Lerp(fovClamped, minZ, zoomTimer);
            }

            // Currently modifying FOV Only
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, fovClamped, 0.02f);
        }
    }

    void GameOver()
    {
        stopFollow = true;
        PlayerController.onPlayerDeath -= new PlayerDeath(GameOver);
    }

    void OnDestroy()
    {
        PlayerController.onPlayerDeath -= new PlayerDeath(GameOver);
    }
}
