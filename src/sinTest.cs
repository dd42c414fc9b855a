using UnityEngine;

public class sinTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Oscillates on y between -4 and 4, one cycle every 2π seconds.
		transform.position = new Vector3(0, 4 * Mathf.Cos(Time.time + 0.001f), 0);
	}
}
