using UnityEngine;

/// <summary>
/// A worker drone of the build effect, circling the building under construction.
/// </summary>
public class workerFly : MonoBehaviour
{
	public GameObject center;
	// Degrees per second.
	public float speed = 40f;

	void Update ()
	{
		transform.RotateAround (center.transform.position, Vector3.up, speed * Time.deltaTime);
	}
}
