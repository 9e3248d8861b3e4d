/*
 * Keeps this object a fixed distance behind the object named "Camera" on the x axis and leaves its
 * own y and z unchanged. FixedUpdate does nothing until the coroutine started in Awake has found
 * the camera.
 */
using System.Collections;
using UnityEngine;

public partial class DestroyersController : MonoBehaviour
{
    public GameObject cameraPos;
    /// <summary>
    /// Offset subtracted from the camera's x. For example, with the camera at x = 20 and 5 here,
    /// this object sits at x = 15.
    /// </summary>
    public int distanceForCamera;

    private void Awake()
    {
        StartCoroutine(FindCamera());
    }

    /// <summary>
    /// Tries the lookup once per frame, so a camera created a few frames after Awake is still
    /// picked up.
    /// </summary>
    private IEnumerator FindCamera()
    {
        cameraPos = GameObject.Find("Camera");

        while (cameraPos == null)
        {
            cameraPos = GameObject.Find("Camera");
            yield return null;
        }
    }

    private void FixedUpdate()
    {
        if (cameraPos != null)
        {
            transform.position = new Vector3(cameraPos.transform.position.x - distanceForCamera, transform.position.y,
                transform.position.z);
        }
    }
}
