/*
 * Beam weapon drawn with the LineRenderer on this object. On a raycast hit, shot sets isShooting
 * and shows the spark and line. Update then re-aims at the parent army's target each frame and
 * draws the line from the current gun to the hit point. It also scrolls the line's texture, places
 * the impact object popal and pulses alpha. About 3.65–4.35 s after shot, endShooting hides the
 * beam, advances the gun and schedules charge 1.6–2.4 s later.
 */
using UnityEngine;

public class shotGaussGun : Shots
{
	private Vector3 direct;
	public GameObject bull;
	public bool needMore;
	public bool isShooting;
	public GameObject spark;
	private LineRenderer laser;
	public GameObject popal;
	public GameObject[] guns;
	private int selectedGun;
	private float widthLine;
	public Color colorLine;
	private Vector2 vectorOffset;
	private float alpha;
	private bool show;
	public float startWidthLine = 0.25f;
	public float endWidthLine = 0.22f;

	private void Start ()
	{
		needMore = true;
		canStart = false;
		isShooting = false;
		selectedGun = 0;
		popal.SetActive(false);
		spark.SetActive(false);
		// Needs a LineRenderer on this same object; it stays disabled until a shot hits.
		laser = GetComponent<LineRenderer>();
		laser.enabled = false;
		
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
	// endShooting runs first to hide the beam and advance the gun; the charge it schedules is then
	// cancelled.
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
			direct = target.position - guns[selectedGun].transform.position;
			
			Ray ray = new Ray(transform.position,direct);
			RaycastHit hit;
				if (Physics.Raycast(ray,out hit, 1000))
				{
					isShooting = true;
					direct = Vector3.Normalize(direct);
					// popal waits at the gun until Update moves it to the hit point on the next
					// frame.
					popal.transform.position = guns[selectedGun].transform.position;
					spark.SetActive(true);
					laser.enabled = true;
					
					
					if(hit.collider.gameObject.name == "SphereShield")
					{
						hit.collider.gameObject.GetComponent<shield>().hit = true;
					}
					if(audioForMe.audio.isPlaying == false)
					{
				audioForMe.audio.PlayOneShot(audioForMe.GetComponent<audioListBattle>().lasers[Random.Range(0,2)],1);
					}
				}
		}
	}
	// Scheduled on every attempt, hit or miss, so the weapon re-arms about 6 s after each attempt.
	Invoke ("endShooting",4f + Random.Range(-0.35f, 0.35f));
	}
	}
	
	private void endShooting()
	{
		isShooting = false;
		popal.SetActive(false);
		spark.SetActive(false);
		laser.enabled = false;
		
		selectedGun += 1;
		selectedGun = selectedGun % guns.Length;
		
		popal.transform.position = transform.position;
		
		Invoke ("charge", 2 + Random.Range(-0.4f, 0.4f));
	}
	
	private void charge()
	{
		needMore = true;
	}
	
	private void Update ()
	{
		if(isShooting)
		{
			float scaleLocal = Random.Range(1.9f,2.5f);
			spark.transform.localScale = new Vector3(scaleLocal,1.5f*scaleLocal,scaleLocal);
			// Update re-reads the target each frame, and its ray starts at this object while the
			// line starts at the selected gun.
			if(transform.gameObject.transform.parent.GetComponent<Army>().target != null)
			{
			target = transform.gameObject.transform.parent.GetComponent<Army>().target.transform;
			direct = target.position - transform.position;
			Ray ray = new Ray(transform.position,direct);
			RaycastHit hit;
				if (Physics.Raycast(ray,out hit, 1000))
				{
					if(hit.collider.gameObject.name == "SphereShield")
					{
						hit.collider.gameObject.GetComponent<shield>().hit = true;
					}
					popal.transform.position = hit.point;
					popal.SetActive(true);
					laser.enabled = true;
					laser.SetPosition(0,guns[selectedGun].transform.position);
					laser.SetPosition(1,hit.point);
					
					vectorOffset.x -= Time.deltaTime * 3f;
					// The offset falls by 3 per second, and % keeps it in (-1, 0], e.g. -1.2
					// becomes -0.2.
					vectorOffset.x = vectorOffset.x % 1.0f;
					laser.material.SetTextureOffset("_MainTex", vectorOffset);
					

					// Pulse trace: from 1, alpha falls by 1 per second for 0.4 s with spark and
					// popal hidden and the line alpha set to -alpha. Inside (0, 0.6) it falls by 2
					// per second, reaching 0 in 0.3 s with the spark shown and the line alpha
					// equal to alpha. Once negative it resets to 1, a cycle of about 0.7 s.
					if(alpha > 0.0f && alpha < 0.6f)
					{
						alpha-=2*Time.deltaTime;
						spark.SetActive(true);
						colorLine.a = alpha;
						laser.SetColors(colorLine,colorLine);
					}
					else
					{
						popal.SetActive(false);
						spark.SetActive(false);
						if(alpha < 0.0f)
						{
							// The starting value 0 also ends up here after one frame of decrement,
							// which starts the first pulse.
							alpha = 1.0f;
						}
						else
						{
						alpha-=1*Time.deltaTime;
						colorLine.a = -alpha;
						laser.SetColors(colorLine,colorLine);
						}
					}
				}
			}
		}
	}
}
