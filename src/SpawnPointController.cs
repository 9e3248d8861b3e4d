using UnityEngine;

/// <summary>
/// Marks a spawn point with the waves during which it may spawn enemies.
/// </summary>
public class SpawnPointController : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector; null or empty means no waves listed.
    /// </summary>
    public int[] wavesActive;

    // Start is called before the first frame update
    void Start(){}

    // Update is called once per frame
    void Update(){}
}
