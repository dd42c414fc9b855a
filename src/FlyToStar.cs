using UnityEngine;

public class FlyToStar : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	  
	}

	void OnMouseDown(){
		// Clicking needs a collider on this object, and the main camera must carry cameraFlyMap.
		Camera.main.GetComponent<cameraFlyMap>().FlyTo(gameObject);
	}
}
