/*
 * Particle laser for a fighter. An attacking army fires only within its ships' nearDistanse of the
 * target; a defending one fires at any range. Each burst shows the particle for about 1.5 s.
 * StopShot then hides it, and charge re-arms after another 3.2 s.
 */
using UnityEngine;

public class ShotForFighters : Shots
{
	private GameObject targetShield;
	private LineRenderer laser;
	private Army controll;
	public GameObject particle;
	public bool needMore;
	public float dlina;

	private void Start ()
	{
		canStart = false;
		needMore = true;
		controll = transform.gameObject.transform.parent.GetComponent<Army>();
		particle.GetComponent<ParticleSystem>().emissionRate = 30f;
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
		if(controll.target != null)
		{
			if(needMore)
			{
				if(controll.Attaker)
				{
				dlina = Vector3.Distance(gameObject.transform.position, controll.target.transform.position);
					// Casts the parent Army to ships, so an attacking fighter's army must be a
					// ships.
					if(Mathf.Abs(dlina) <= ((ships)controll).nearDistanse)
					{
						shot();
					}
				}
				else
				{
				shot();
				}
			}
			else
			{
				// While recharging, the particle object keeps facing the target so the next burst
				// starts aimed.
				particle.transform.LookAt(controll.target.transform);
			}
		}
	}
	}
	
	private void charge()
	{
		needMore = true;
	}
	
	private void shot()
	{
	needMore = false;
	if(canShoot)
	{
		if(audioForMe.audio.isPlaying == false)
		{
			// Random.Range(0,2) with int bounds yields 0 or 1, so one of the first two clips
			// plays, and only when nothing is already playing.
			audioForMe.audio.PlayOneShot(audioForMe.GetComponent<audioListBattle>().lasers[Random.Range(0,2)],1);
		}
		particle.transform.LookAt(controll.target.transform);
		particle.SetActive(true);
		// One cycle is about 1.5 s of fire (±0.015 s) plus 3.2 s of recharge, roughly 4.7 s per
		// burst.
		Invoke ("StopShot",1.5f + Random.Range(-0.015f, 0.015f));	
	}
	}
	
	private void StopShot()
	{
	particle.SetActive(false);
	Invoke ("charge", 3.2f);
	}
}
