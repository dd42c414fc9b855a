/*
 * Moves one plasma projectile object (edge) from gun to gun on a timer. Start hides it and
 * schedules Shot every delay seconds after startTime. Shot places it at the next gun and picks a
 * random target. Update then moves it toward that target.
 */
using UnityEngine;

public class PlasmaDemoShot : MonoBehaviour
{
	public bool isShooting;
	public Transform[] target;
	private int curTarget;
	public GameObject edge;
	public GameObject[] guns;
	private int selectedGun;
	private Vector3 direct;
	public float startTime = 1f;
	public float delay = 3;
	
	private void Start ()
	{
		edge.SetActive(false);
		InvokeRepeating ("Shot", startTime, delay);
	}
	
	private void Shot ()
	{
		edge.SetActive(false);
		selectedGun += 1;
		// The index wraps around the gun array, e.g. with 3 guns the order is 1, 2, 0, so the
		// first shot comes from gun 1.
		selectedGun = selectedGun % guns.Length;

		isShooting = true;
		edge.transform.position = guns[selectedGun].transform.position;
		edge.SetActive(true);
		
		curTarget = Random.Range(0,target.Length);
		direct = target[curTarget].position - guns[selectedGun].transform.position;
	}
	
	private void Update ()
	{
	if(isShooting)
	{
		if(Time.timeScale < 0.9f)
		{
			edge.SetActive(false);
		}
		if(target[curTarget] != null)
		{
			if(Vector3.Distance(target[curTarget].position,edge.transform.position) > 0.2f)
			{
				// direct is the raw gun-to-target offset, not normalised, so the projectile covers
				// the whole gap in about one second at any distance. It stops within 0.2 units.
				edge.transform.Translate(direct*Time.deltaTime,Space.World);
			}
		}
		else
		{
			edge.transform.Translate(direct*Time.deltaTime*50,Space.World);
			edge.SetActive(false);
		}
			
	}
	}
}
