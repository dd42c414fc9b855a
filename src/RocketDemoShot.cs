/*
 * Pre-instantiates rocketCount rockets at this object. Every delay seconds after startTime,
 * RocketShot returns all of them here, fans them out and restarts each RocketScript toward a
 * random entry of target.
 */
using UnityEngine;
using System.Collections.Generic;

public class RocketDemoShot : MonoBehaviour
{
	public GameObject rocketPrefab;
	public List<Transform> target;
	public int rocketCount;
	public float delay;
	private GameObject[] rocketInst;
	public float startTime = 1f;
	

	private void Start ()
	{
		rocketInst = new GameObject[rocketCount];
		for (int j = 0; j < rocketInst.Length; j++)
		{
			rocketInst[j] = Instantiate(rocketPrefab, transform.position, Quaternion.identity) as GameObject;
		}
		InvokeRepeating ("RocketShot", startTime, delay);
	}
	private void RocketShot()
	{
		for (int i = 0; i < rocketCount; i++)
		{
			rocketInst[i].transform.position = transform.position;
			// Each rocket adds 15° on X and Y per index, e.g. the third rocket (i = 2) gets this
			// object's angles plus (30, 30, 0).
			rocketInst[i].transform.eulerAngles = transform.rotation.eulerAngles + new Vector3(15f,15f,0) * i;
			
			RocketScript rocket = rocketInst[i].GetComponent<RocketScript>();
			rocket.explosionImmediately = true;
			rocket.act = true;
			// Random.Range with int bounds excludes the upper bound, so any index from 0 to
			// Count-1 can be chosen.
			rocket.target = target[Random.Range(0,target.Count)];
			rocket.Start();
		}
	}
	
	private void Update ()
	{
		
	}
}
