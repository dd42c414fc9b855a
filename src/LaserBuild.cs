/*
 * Draws a flickering laser line from this object toward target that cycles on and off by itself.
 * Start configures the LineRenderer and hides it, then Activate raycasts toward target and shows
 * the line. Deactivate hides it and schedules the next Activate.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LaserBuild : MonoBehaviour {
	
	public float laserStartWidth = 0.005f;
	public float LaserEndWidth;
	public Color color = Color.red;
	private GameObject _instance;
	public GameObject target;

	public Color SecondColor;

	// private params
	private Vector3 _endLine;
	
	private bool _collide;
	private LineRenderer _lineRenderer;
	// Use this for initialization
	void Start () {
		_lineRenderer = GetComponent<LineRenderer> ();
		_lineRenderer.SetVertexCount(2);
		_lineRenderer.SetWidth(laserStartWidth, LaserEndWidth);
		_lineRenderer.SetColors(color, SecondColor);  
		
		_lineRenderer.renderer.enabled = false;
		
		Invoke ("Activate", 0);
	}
	
	// Update is called once per frame
	void Update () {
		// Positions are refreshed every frame while the line is visible, so the start follows this
		// object as it moves, while _endLine stays fixed until the next Activate.
		if(_lineRenderer.renderer.enabled)
			SettingForLaser ();
	}
	
	//Установка luch
	private void SettingForLaser()
	{
		//start - First vertex position
		_lineRenderer.SetPosition (0, transform.position);
		//end - Fist vertex position
		_lineRenderer.SetPosition (1, _endLine);
		//Set start and end width
		_lineRenderer.SetWidth(laserStartWidth + Random.Range (-0.01f, 0.01f), LaserEndWidth + Random.Range (-0.05f, 0.05f)); 
	}
	
	public void Activate(){
		RaycastHit hit = new RaycastHit();  
		
		if (Physics.Raycast(
			transform.position,
			(target.transform.position + new Vector3(Random.Range (-0.1f,0.1f),Random.Range (-0.1f,0.1f),Random.Range (-0.1f,0.1f)) - transform.position).normalized,
			out hit))
		{
			// If the ray hits nothing, _endLine keeps its last hit point, which is Vector3.zero
			// before any hit.
			_endLine = hit.point;
		}
		
		_lineRenderer.renderer.enabled = true;
		// Visible for 0.05 to 0.15 s, then hidden for 1.35 to 2.65 s before the next shot.
		Invoke ("Deactivate", 0.1f + Random.Range (-0.05f, 0.05f));
	}
	public void Deactivate(){  
		_lineRenderer.renderer.enabled = false;
		Invoke ("Activate", 2f + Random.Range (-0.65f, 0.65f));
	}
}
