/*
 * Plasma weapon using the same cycle as the other Shots subclasses. Once canStart is set,
 * LateUpdate calls shot while needMore is true. On a raycast hit, shot shows edge at the current
 * gun, and Update moves it toward the parent army's target. endShooting hides and resets edge,
 * advances to the next gun, and schedules charge after chargeDelay ±0.8 s to re-arm.
 */
using UnityEngine;

public class ShotPlasmaGun : Shots
{
	private Vector3 direct;
	public GameObject bull;
	public bool needMore;
	public bool isShooting;
	public GameObject edge;
	public GameObject[] guns;
	private int selectedGun;
	public float chargeDelay = 8;

	private void Start ()
	{
		needMore = true;
		canStart = false;
		isShooting = false;
		selectedGun = 0;
		edge.SetActive(false);
		if(transform.gameObject.transform.parent.GetComponent<Army>().Attaker)
		{
			audioForMe = GameObject.Find("SoundAttack");
		}
		else
		{
			audioForMe = GameObject.Find("SoundDefeat");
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
	// endShooting runs first, so edge is hidden and the gun index advances; the charge it
	// schedules is then cancelled.
	endShooting();
	CancelInvoke("endShooting");
	CancelInvoke("charge");
	needMore = false;
	}
	
	public override void ShotNow()
	{
		shot();
	}
	
	private void shot()
	{
	if(BattleController.StartFight == true)
	{
	needMore = false;
	
	if(canShoot)
	{	
		if(transform.gameObject.transform.parent != null && transform.gameObject.transform.parent.GetComponent<Army>().target != null)
		{
			target = transform.gameObject.transform.parent.GetComponent<Army>().target.transform;
			// The direction is measured from the selected gun, but the ray below starts at this
			// object's position.
			direct = target.position - guns[selectedGun].transform.position;
			
			Ray ray = new Ray(transform.position,direct);
			RaycastHit hit;
				if (Physics.Raycast(ray,out hit, 1000))
				{
					isShooting = true;
					// Normalised so Update moves edge at a fixed 50 units per second whatever the
					// distance.
					direct = Vector3.Normalize(direct);
					edge.transform.position = guns[selectedGun].transform.position;
					edge.SetActive(true);
					
					if(hit.collider.gameObject.name == "SphereShield")
					{
						hit.collider.gameObject.GetComponent<shield>().hit = true;
					}
					if(audioForMe.audio.isPlaying == false)
					{
				// The int overload of Random.Range excludes the upper bound, so clip 0 or 1 is
				// chosen.
				audioForMe.audio.PlayOneShot(audioForMe.GetComponent<audioListBattle>().lasers[Random.Range(0,2)],1);
					}
				}
		}
	}
	// Scheduled even with no target, no hit or canShoot false, so the cycle always re-arms:
	// 1.5–2.2 s until endShooting.
	Invoke ("endShooting",1.85f + Random.Range(-0.35f, 0.35f));
	}
	}
	
	private void endShooting()
	{
		isShooting = false;
		edge.GetComponent<ParticleSystem>().Clear();
		edge.SetActive(false);
		
		selectedGun += 1;
		selectedGun = selectedGun % guns.Length;
		
		// edge is parked at this object so the next shot starts from a known place before being
		// moved to a gun.
		edge.transform.position = transform.position;
		
		Invoke ("charge", chargeDelay + Random.Range(-0.8f, 0.8f));
	}
	
	private void charge()
	{
		needMore = true;
	}
	
	private void Update ()
	{
		if(isShooting)
		{
			if(target != null)
			{
				if(Vector3.Distance(target.position,edge.transform.position) > 1)
				{
					edge.transform.Translate(direct*Time.deltaTime*50,Space.World);
				}
				else
				{
					// Within 1 unit edge snaps to the target and keeps following it until
					// endShooting.
					edge.transform.position = target.position;
				}
			}
			else
			{
				// With the target gone, edge keeps flying along the last direction until
				// endShooting hides it.
				edge.transform.Translate(direct*Time.deltaTime*50,Space.World);
			}
		}
	}
}
