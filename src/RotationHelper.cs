using UnityEngine;

public class RotationHelper : MonoBehaviour {

	public float multiplier = 1.0f;
	
	// Update is called once per frame
	void Update () {
		// A multiplier of 1 gives 10 degrees per second about the local x axis.
		transform.Rotate(Vector3.right * (multiplier * 10) * Time.deltaTime);
	}
}
