/*
 * Pressing R starts or stops rotation about each selected axis at speed degrees per second. The
 * rotation saved at the start is restored when it stops.
 */
using UnityEngine;

public class rotateAxisOnKey : MonoBehaviour {

	public float speed;
	public bool x;
	public bool y;
	public bool z;
	bool isRotate;
	Quaternion beginRotate;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.R)) {
			isRotate = !isRotate;
			if (isRotate) {
				beginRotate = transform.rotation;
			} else {
				transform.rotation = beginRotate;
			}
		}
		if (isRotate) {
			if (x) {
				// Transform.Rotate uses local space by default, so the axes follow the object's
				// current orientation.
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
}
