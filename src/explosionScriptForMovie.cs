using UnityEngine;

public class explosionScriptForMovie : MonoBehaviour {

	public GameObject explosion;
	
	public float fireDelay = 3;
	public float destroyDelay = 5;
	
	// Use this for initialization
	void Start () {
		// Defaults show the explosion at 3 s and hide the renderer at 8 s.
		Invoke("StartShow", fireDelay);
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void StartShow ()
	{
		if (explosion) {
			explosion.SetActive(true);
		}
		// Scheduled even when explosion is unset.
		Invoke("RealyExplosion", destroyDelay);
	}
	
	void RealyExplosion ()
	{
		renderer.enabled = false;
	}
}
