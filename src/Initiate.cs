using UnityEngine;

public class Initiate : MonoBehaviour {
	
	public GameObject Harvester;
	
	private Vector3 offset;
	
	private Vector3 start_offset;

	private float nextSpawnTime;
	private float spawnCooldown = 3.0f;
	
	private int spawned;
	public int number_of_harvesters = 15;
	
	// Use this for initialization
	void Start () {
		start_offset = new Vector3(0.0f, 0.0f, 0.1f);
		Instantiate (Harvester, this.transform.position + start_offset , Quaternion.identity);
		spawned = 1;
		nextSpawnTime = Time.time + spawnCooldown;
	}
	
	// Update is called once per frame
	void Update () {
		// Start made the first ship, so spawning stops once spawned reaches number_of_harvesters.
		if (spawned >= number_of_harvesters)  {
			return;
		}
	    
		if (Time.time >= nextSpawnTime) {
			Instantiate (Harvester, this.transform.position + start_offset , Quaternion.identity);
			spawned ++;
	        // Adding to the schedule instead of to Time.time keeps the 3 s cadence after a slow
	        // frame.
	        nextSpawnTime += spawnCooldown;
	    }
	}
}
