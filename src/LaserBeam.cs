using UnityEngine;

/// <summary>
/// The harvesting beam. While active it is a line from the ship toward its target, as long as
/// the distance it was given.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class LaserBeam : MonoBehaviour, IHarvestingEffect
{
	public float startWidth = 0.01f;
	public float endWidth = 0.03f;
	public Color color = Color.red;

	private LineRenderer _lineRenderer;
	private Transform _target;
	private float _distance;
	private bool _active;

	// Awake, so the beam is ready whenever the ship first turns it on.
	void Awake ()
	{
		_lineRenderer = GetComponent<LineRenderer> ();
		_lineRenderer.SetVertexCount (2);
		_lineRenderer.SetWidth (startWidth, endWidth);
		_lineRenderer.SetColors (color, color);
		_lineRenderer.enabled = false;
	}

	void Update ()
	{
		if (_active && _target != null)
		{
			_lineRenderer.SetPosition (0, transform.position);
			_lineRenderer.SetPosition (1, transform.position + (_target.position - transform.position).normalized * _distance);
		}
	}

	public void SetDistance (float distance)
	{
		_distance = distance;
	}

	public void Activate ()
	{
		_active = true;
		_lineRenderer.enabled = true;
	}

	public void SetTargetPosition (Transform target)
	{
		_target = target;
	}

	public void Deactivate ()
	{
		_active = false;
		_lineRenderer.enabled = false;
	}
}
