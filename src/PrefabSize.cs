/*
 * Holds an integer length set on a prefab instance.
 */
using UnityEngine;

public class PrefabSize : MonoBehaviour {
    public int length;
}
