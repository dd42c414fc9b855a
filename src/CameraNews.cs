/*
 * Keeps the camera aimed at a fighter while shifting its local position by the fighter's movement
 * direction and by mouse or touch drag, eased and clamped to maxRadius. Update records the fighter
 * position so that LateUpdate can compare it after other scripts have moved the fighter.
 */
using UnityEngine;

public class CameraNews : MonoBehaviour {

	public Transform fighter;
	public float speed = 0.1f;
	public float maxRadius = 30;
	Quaternion rot;
	Vector3 fighterUpdPosition;
	Vector3 startCameraLocalPos;
	Vector3 mouseDiff;
	Vector3 startMousePos;
	
	// Use this for initialization
	void Start () {
		startCameraLocalPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		fighterUpdPosition = fighter.position;
	}
	
	void LateUpdate ()
	{
		// Holding the left button gives the offset from where the press began. A single touch
		// overrides this with the negated finger delta for the frame.
		mouseDiff = Vector3.zero;

		if (Input.GetMouseButton(0)) {
			if (Input.GetMouseButtonDown(0)) {
				startMousePos = Input.mousePosition;
			}
			mouseDiff = startMousePos - Input.mousePosition;
		}

		if (Input.touchCount == 1) {
			mouseDiff = new Vector3(-Input.touches[0].deltaPosition.x, -Input.touches[0].deltaPosition.y, 0);
		}

		Vector3 diff = fighterUpdPosition - fighter.position;
		print(diff);
		Vector3 newpos = startCameraLocalPos + speed * Time.deltaTime * (diff.normalized + mouseDiff);
		// Lerp by Time.deltaTime covers about 2% of the gap per frame at 50 fps, so the camera
		// eases toward newpos rather than jumping.
		transform.localPosition = Vector3.ClampMagnitude(Vector3.Lerp(transform.localPosition, newpos, Time.deltaTime), maxRadius);

		transform.LookAt(fighter);
	}
}
