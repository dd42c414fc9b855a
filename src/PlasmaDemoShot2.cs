/*
 * Single-target variant with no timer of its own, so Shot must be called from outside. Update
 * moves edge along speedShot times the gun-to-target offset per second. Within 1.5 units it snaps
 * edge onto the target, so edge then follows the target.
 */
using UnityEngine;

public class PlasmaDemoShot2 : MonoBehaviour
{
	public bool isShooting;
	public Transform target;
	private int curTarget;
	public GameObject edge;
	public GameObject[] guns;
	private int selectedGun;
	private Vector3 direct;
	public float speedShot = 1;
	public float startTime = 1f;
	public float delay = 3;
	
	void Start ()
	{
		edge.SetActive(false);
	}
	
	public void Shot ()
	{
		edge.SetActive(false);
		selectedGun += 1;
		// Wraps the gun index, e.g. with 2 guns the shots alternate 1, 0, 1.
		selectedGun = selectedGun % guns.Length;

		isShooting = true;
		edge.transform.position = guns[selectedGun].transform.position;
		edge.SetActive(true);
		
		direct = target.position - guns[selectedGun].transform.position;
	}
	
	private void Update ()
	{
	if(isShooting)
	{
		if(target != null)
		{
			if(Vector3.Distance(target.position,edge.transform.position) > 1.5f)
			{
				edge.transform.Translate(direct*Time.deltaTime*speedShot,Space.World);
			}
			else
			{
				edge.transform.position = target.position;
			}
		}
		else
		{
			edge.transform.Translate(direct*Time.deltaTime*speedShot,Space.World);
			edge.SetActive(false);
		}
			
	}
	}
}
