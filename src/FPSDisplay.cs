using UnityEngine;

public class FPSDisplay : MonoBehaviour {

	float deltaTime = 0.0f;

    void Awake() {
    
    }

	// Update is called once per frame
	void Update () {
        
    }
}
