/*
 * Rocket weapon for a unit whose parent carries an Army. Start builds a pool of rockets sized by
 * variant. Once the base class sets canStart, LateUpdate calls shot whenever needMore is set. shot
 * aims at the parent army's target and, on a raycast hit, starts launch coroutines that reuse the
 * pooled rockets. The endShooting then charge chain sets needMore again, so firing repeats on a
 * randomized cycle.
 */
using UnityEngine;
using System.Collections;

public class RocketShot : Shots
{	
	public Transform[] turret;
	private Vector3 direct;
	public GameObject bull;
	public bool needMore;
	public bool iAmOnFire;
	public GameObject rocketPrefab;
	public bool isOrange;
	public bool isRed;
	public bool rocketGun;
	public GameObject[] rocketInst;
	public int RocketCount;
	
	private void Start ()
	{
		needMore = true;
		canStart = false;
		iAmOnFire = false;
		
		if(isOrange)
		{
			// Pool sizes match the slot ranges shot uses: orange needs two groups of RocketCount,
			// red needs four.
			rocketInst = new GameObject[RocketCount*2];
		}
		else if(isRed)
		{
			rocketInst = new GameObject[RocketCount*4];
		}
		else if(rocketGun)
		{
			// One rocket per turret, because LaunchLauncher places rocket i at turret i.
			rocketInst = new GameObject[turret.Length];
		}
		else
		{
			rocketInst = new GameObject[RocketCount];
		}
		for (int j = 0; j < rocketInst.Length; j++)
		{
			rocketInst[j] = Instantiate(rocketPrefab, transform.position, Quaternion.identity) as GameObject;
		}
		// transform.parent must carry an Army. Its side decides which scene sound object is
		// stored.
		if(transform.parent.GetComponent<Army>().Attaker)
		{
			audioForMe = GameObject.Find("SoundAttack");
		}
		else
		{
			audioForMe = GameObject.Find("SoundDefeat");
		}
	}	
	private IEnumerator Launch(Vector3 StartRotation, int rocketCount, int first)
	{
		// Launches rocketCount pooled rockets from index first, one every 0.2 s, e.g. 6 take 1.2 s.
		for (int i = 0; i < rocketCount; i++)
		{
		yield return new WaitForSeconds(0.2f);
		rocketInst[first + i].transform.position = transform.position;
		// StartRotation turns the whole group, and each later rocket adds 15° on X and Y, e.g. the
		// third gets StartRotation + (30, 30, 0).
		rocketInst[first + i].transform.eulerAngles = transform.rotation.eulerAngles + StartRotation + new Vector3(15f,15f,0) * i;
		
		RocketScript rocket = rocketInst[first + i].GetComponent<RocketScript>();
		rocket.act = true;
		rocket.target = target;
		rocket.Start();
		}
	}
	
	private IEnumerator LaunchLauncher()
	{
		for (int i = 0; i < rocketInst.Length; i++)
		{
		yield return new WaitForSeconds(0.2f);
		// Each rocket starts from its turret's own position and rotation instead of this object's.
		rocketInst[i].transform.position = turret[i].position;
		rocketInst[i].transform.rotation = turret[i].rotation;
		
		RocketScript rocket = rocketInst[i].GetComponent<RocketScript>();
		rocket.act = true;
		rocket.target = target;
		rocket.Start();
		}
	}
	
	protected override void LateUpdate()
	{
	base.LateUpdate();
	if(canStart)
	{
		if(needMore)
		{
			shot();
		}
	}
	}
	
	public override void StopAllShot()
	{
	// endShooting is called directly and charge is cancelled after it, so the charge it schedules
	// is dropped too and the weapon stays idle.
	CancelInvoke("endShooting");
	endShooting();
	CancelInvoke("charge");
	needMore = false;
	}
	
	public override void ShotNow()
	{
		shot();
	}
	
	private void charge()
	{
		needMore = true;
		iAmOnFire = true;
	}
	
	private void shot()
	{
	if(BattleController.StartFight == true)
	{
	// Cleared before any check, so LateUpdate does not call shot again next frame; charge is what
	// sets it back.
	needMore = false;
	
	if(canShoot)
	{
		if(transform.gameObject.transform.parent != null && transform.gameObject.transform.parent.GetComponent<Army>().target != null)
		{
			target = transform.gameObject.transform.parent.GetComponent<Army>().target.transform;
			// Adds up to ±0.02 per axis of jitter to the aim; the ray starts at this object.
			direct = target.position - transform.position + new Vector3(Random.Range(-0.02f,0.02f),Random.Range(-0.02f,0.02f),Random.Range(-0.02f,0.02f));
			
			Ray ray = new Ray(transform.position,direct);
			RaycastHit hit;
				// Rockets launch only on a hit within 1000 units; a miss just waits for the next
				// charge.
				if (Physics.Raycast(ray,out hit, 1000))
				{
					
					if(hit.collider.gameObject.name == "SphereShield")
					{
						hit.collider.gameObject.GetComponent<shield>().hit = true;
					}
				if(isOrange)
				{
					// The two groups use slots 0..RocketCount-1 and RocketCount..2*RocketCount-1
					// and run at the same time, each releasing one rocket every 0.2 s.
					StartCoroutine(Launch(new Vector3(30f,90f,0f), RocketCount, 0));
					StartCoroutine(Launch(new Vector3(30f,-90f,0f), RocketCount, RocketCount));
				}
				else if(isRed)
				{
					StartCoroutine(Launch(new Vector3(45f,135f,0f), RocketCount, 0));
					StartCoroutine(Launch(new Vector3(-45f,-135f,0f), RocketCount, RocketCount));
					// Red fires four groups at once; their first slots are 0, RocketCount,
					// 2*RocketCount and 3*RocketCount, filling the 4*RocketCount pool.
					StartCoroutine(Launch(new Vector3(135f,135f,0f), RocketCount, RocketCount*2));
					StartCoroutine(Launch(new Vector3(-135f,-135f,0f), RocketCount, RocketCount*3));
				}
				else if(rocketGun)
				{
					StartCoroutine(LaunchLauncher());
				}
				else
				{
					StartCoroutine(Launch(Vector3.zero, RocketCount, 0));
				}
				Debug.DrawLine(transform.position,hit.point);
				}
				}
		}
	// Scheduled on every attempt, with or without a target: endShooting runs after 0.45–0.95 s,
	// then charge 7.4–9.0 s later.
	Invoke ("endShooting",0.7f + Random.Range(-0.25f, 0.25f));
	}
	}
	
	private void endShooting()
	{
		Invoke ("charge",8.2f + Random.Range(-0.8f, 0.8f));
	}
}
