// Stand-in for the waypoint-path asset: PathManager, a path whose waypoints are its child transforms in order.
using UnityEngine;

public class PathManager : MonoBehaviour
{
	/// <summary>The path's waypoints: this object's children, in order.</summary>
	public Transform[] waypoints
	{
		get
		{
			Transform[] points = new Transform[transform.childCount];
			for (int i = 0; i < points.Length; i++)
				points[i] = transform.GetChild(i);
			return points;
		}
	}
}
