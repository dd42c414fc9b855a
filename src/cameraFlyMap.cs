using UnityEngine;

/// <summary>
/// Flies the map's camera to a clicked star: along its line of sight to the star, easing in and
/// out over flyTime, stopping distance short of it and looking at it all the way.
/// </summary>
public class cameraFlyMap : MonoBehaviour
{
	public float flyTime = 1.5f;
	public float distance = 10f;

	private AnimationCurve movementCurve;
	private Transform target;
	private Vector3 startPosition;
	private float startTime;
	private bool flying;

	void Start ()
	{
		movementCurve = AnimationCurve.EaseInOut (0f, 0f, flyTime, 1f);
	}

	public void FlyTo (GameObject _target)
	{
		target = _target.transform;
		startPosition = transform.position;
		startTime = Time.time;
		flying = true;
	}

	void Update ()
	{
		if (flying)
		{
			float dt = Time.time - startTime;
			Vector3 endPosition = target.position + (startPosition - target.position).normalized * distance;
			transform.position = Vector3.Lerp (startPosition, endPosition, movementCurve.Evaluate (dt));
			transform.LookAt (target);
			if (dt >= flyTime)
			{
				flying = false;
			}
		}
	}
}
