using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class SocialController : MonoBehaviour {

	void Start () {

    }

	// Update is called once per frame
	void Update () {
		
	}
}
