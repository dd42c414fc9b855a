using UnityEngine;

public class shipDestroy : MonoBehaviour {

	public GameObject ship;
	public float timeDestroy = 5;
	// Use this for initialization
	void Start ()
	{
		// Invoke counts scaled time; the ship is deactivated, not destroyed.
		Invoke("dead", timeDestroy);
	}
	
	void dead ()
	{
		ship.SetActive(false); 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
