using UnityEngine;

/// <summary>
/// The line from a selected fleet of the player to the enemy fleet it is ordered to attack. Start
/// is called again each time a target is chosen; with no target the line is hidden.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class selectLine : MonoBehaviour
{
	public GameObject target;
	public float width = 0.1f;

	private LineRenderer _line;

	public void Start ()
	{
		_line = GetComponent<LineRenderer> ();
		if (target == null)
		{
			_line.enabled = false;
			return;
		}
		_line.SetVertexCount (2);
		_line.SetWidth (width, width);
		_line.SetPosition (0, transform.position);
		_line.SetPosition (1, target.transform.position);
		_line.enabled = true;
	}
}
