using UnityEngine;

public class Particles : MonoBehaviour {
	
	CameraFlyDemo _flyDemo; 
	CameraFly _fly;
	public bool rolik = false;
	// Use this for initialization
	void Start () 
	{	
		// In rolik mode _flyDemo stays null, so the CameraFly lookup below still runs.
		if(!rolik)
			_flyDemo =Camera.main.GetComponent<CameraFlyDemo>();
		if(_flyDemo==null)_fly =Camera.main.GetComponent<CameraFly>();
	
	}
	
	// Update is called once per frame
	void Update () 
	{	
		// Repositioned every frame to stay at the fly script's orbit radius in front of the
		// camera, or 0.1 units in front in rolik mode.
		if(Camera.main != null)
		{
			if(!rolik)
			{
				if (_flyDemo != null)
				{	
					transform.position = Camera.main.transform.position + Camera.main.transform.forward * _flyDemo.orbitRadius;
				}
				else
				{
					transform.position = Camera.main.transform.position + Camera.main.transform.forward * _fly.orbitRadius;

				}
			}
			else
			{
				if (Camera.main != null)
				{	
					transform.position = Camera.main.transform.position + Camera.main.transform.forward * 0.1f;
				}

			}
		}
	}
}
