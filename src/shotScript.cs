/*
 * Runs a repeating laser-shot cycle toward the parent Army's target. In LateUpdate, canStart and
 * needMore trigger shot, which clears needMore, raycasts, shows the beam and schedules endShooting
 * after 1.15 to 1.65 s. While the beam is on, Update re-aims it each frame, widens it, then fades
 * it. endShooting hides the beam and schedules charge 1.4 to 4.0 s later, and charge resets the
 * width and alpha and sets needMore again.
 */
using System;
using UnityEngine;

public class shotScript : Shots
{
	public Transform turret;
	Vector3 direct;
	public GameObject bull;
	LineRenderer laser;
	public bool needMore;
	float laserOffset;
	public GameObject popal;
	public float startWidthLine = 0.25f;
	public float endWidthLine = 0.22f;
	float widthLine;
	public Color colorLine;
	shield targetShield;

	void Start ()
	{
		laserOffset = 0.6f;
		needMore = true;
		canStart = false;
		laser = GetComponent<LineRenderer>();
		popal.SetActive(false);
		laser.enabled = false;
		laser.SetWidth(startWidthLine, endWidthLine);	
		colorLine = Color.white;
		laser.SetColors(colorLine, colorLine);
		// Without an assigned turret, the beam starts from this object.
		if (!turret) {
			turret = transform;
		}
		// Attackers and defenders use different sound objects.
		if (gameObject.transform.parent.GetComponent<Army>().Attaker) {
			audioForMe = GameObject.Find("SoundAttack");
		} else {
			audioForMe = GameObject.Find("SoundDefeat");
		}
	}
	
	protected override void LateUpdate ()
	{
		base.LateUpdate();
		if (canStart && needMore) {
			shot();
		}
	}

	public override void StopAllShot ()
	{
		CancelInvoke("endShooting");
		// endShooting schedules a charge, so the CancelInvoke that follows must run after it to
		// stop the cycle for good.
		endShooting();
		CancelInvoke("charge");
		needMore = false;
	}
	
	public override void ShotNow ()
	{
		shot();
	}
	
	void charge ()
	{
		needMore = true;
		widthLine = 0;
		colorLine.a = 1;
	}
	
	void shot ()
	{
		if (BattleController.StartFight && needMore) {
			needMore = false;
			// needMore is cleared first; endShooting is scheduled on every attempt, so a failed
			// raycast or a missing target skips only this cycle.
			if (canShoot && gameObject.transform.parent.GetComponent<Army>().target != null) {
				target = gameObject.transform.parent.GetComponent<Army>().target.transform;
				direct = target.position - transform.position;
				Ray ray = new Ray(transform.position, direct);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 1000f)) {
					if (hit.collider.gameObject.name == "SphereShield") {
						hit.collider.gameObject.GetComponent<shield>().hit = true;
					}
					laser.enabled = true;
					if (!audioForMe.audio.isPlaying) {
						// Random.Range with ints excludes the upper bound, so this picks index 0
						// or 1. No new sound starts while one is still playing.
						audioForMe.audio.PlayOneShot(audioForMe.GetComponent<audioListBattle>().lasers[UnityEngine.Random.Range(0, 2)]);
					}
					laser.SetPosition(0, turret.position); 	//положим лазер и его воплощение
					laser.SetPosition(1, hit.point);
					// The beam starts at zero width. Update grows it toward startWidthLine.
					laser.SetWidth(0, 0);
					popal.transform.position = hit.point;
					Debug.DrawLine(transform.position, hit.point);
				}
			}
			Invoke("endShooting", 1.35f + UnityEngine.Random.Range(-0.2f, 0.3f));
		}
	}
	
	void endShooting ()
	{
		popal.SetActive(false);
		laser.enabled = false;
		laserOffset = 0.6f;
		Invoke("charge", 2.2f + UnityEngine.Random.Range(-0.8f, 1.8f));
	}
	
	void Update ()
	{
		if (laser.enabled && canShoot && gameObject.transform.parent.GetComponent<Army>().target != null) {
			target = gameObject.transform.parent.GetComponent<Army>().target.transform;
			direct = target.position - transform.position;
			Ray ray = new Ray(transform.position, direct);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000f)) {
				if (hit.collider.gameObject.name == "SphereShield") {
					// Any ray that hits the shield collider marks the shield as hit for every
					// frame the beam is on.
					hit.collider.gameObject.GetComponent<shield>().hit = true;
				}
				popal.transform.position = hit.point;
				popal.SetActive(true);
				laser.enabled = true;
				laser.SetPosition(0, turret.position);
				laser.SetPosition(1, hit.point);
				// Width grows by deltaTime each frame; the default 0.25 takes about a quarter
				// second. After that, alpha falls by deltaTime, so it reaches zero about a second
				// later.
				if (widthLine < startWidthLine) {
					widthLine += Time.deltaTime;
					laser.SetWidth(widthLine, widthLine);
				} else {
					colorLine.a -= Time.deltaTime;
					laser.SetColors(colorLine, colorLine);
				}
			} else {
				// While the ray finds nothing, the beam and impact marker stay hidden, and Update
				// skips this object until shot enables the beam again.
				popal.SetActive(false);
				laser.enabled = false;
			}
		}
	}

}
