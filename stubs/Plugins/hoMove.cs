// Stand-in for the waypoint-path asset: hoMove, a path follower moving its transform along a PathManager's waypoints.
//
// SetPath(path) starts it from the first waypoint. Each Update (while enabled, moving and not paused) moves the
// transform toward the next waypoint at `speed` units per second, facing it when orientToPath is set.
// moveToPath: it travels from where it is to the first waypoint (else it is put there at once). After the last
// waypoint, LoopType.loop goes on to the first waypoint again; LoopType.none stops there. onStart and closePath
// are only set by the scripts (with a path given by SetPath and LoopType.loop they change nothing).
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public enum LoopType
	{
		none,
		loop
	}

	public bool onStart = false;
	public bool moveToPath = false;
	public bool closePath = false;
	public bool orientToPath = false;
	public float speed = 5;
	public LoopType looptype = LoopType.none;

	private PathManager path;
	private int next;
	private bool moving;
	private bool paused;

	/// <summary>Follows this path from its first waypoint.</summary>
	public void SetPath(PathManager newPath)
	{
		path = newPath;
		next = 0;
		paused = false;
		moving = path != null;
		if (moving && !moveToPath)
		{
			Transform[] points = path.waypoints;
			if (points.Length > 0)
			{
				transform.position = points[0].position;
				next = 1;
			}
		}
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}

	/// <summary>Stops moving and forgets the progress on the path.</summary>
	public void Stop()
	{
		moving = false;
		paused = false;
		next = 0;
	}

	void Update()
	{
		if (!moving || paused || path == null)
			return;
		Transform[] points = path.waypoints;
		if (points.Length == 0)
			return;
		if (next >= points.Length)
			next = 0;
		Vector3 target = points[next].position;
		if (orientToPath && transform.position != target)
			transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, target) > 0.001f)
			return;
		next++;
		if (next < points.Length)
			return;
		if (looptype == LoopType.loop)
			next = 0;
		else
			moving = false;
	}
}
