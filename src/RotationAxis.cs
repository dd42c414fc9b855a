/*
 * Spins the object around each flagged local axis at speed degrees per second; with several flags
 * set, the turns are applied in x, y, z order every frame.
 */
using UnityEngine;

public class RotationAxis : MonoBehaviour {
	public float speed;
	public bool x = false;
	public bool y = false;
	public bool z = false;
	
	// Update is called once per frame
	void Update ()
	{
		if (x) {
			transform.Rotate(Vector3.right, speed * Time.deltaTime);
		}
		
		if (y) {
			transform.Rotate(Vector3.up, speed * Time.deltaTime);
		}
		
		if (z) {
			transform.Rotate(Vector3.forward, speed * Time.deltaTime);
		}
	}
}
