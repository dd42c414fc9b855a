/*
 * Base class for weapons. The first LateUpdate after BattleController.StartFight becomes true
 * schedules startShot after a random 0.5–10 s. startShot sets canStart, which subclasses wait on,
 * and once keeps this to a single schedule.
 */
using UnityEngine;

public class Shots : MonoBehaviour
{
public Transform target;
public bool canShoot;
public bool canStart;
public GameObject audioForMe;
private bool once;
private float startTime;

private void Awake ()
{
	canShoot = true;
}

protected virtual void LateUpdate()
{
if(BattleController.StartFight == true)
{
	if(canStart == false)
	{
		if(once == false)
		{
		once = true;
		startTime = Time.time;
		Invoke("startShot", Random.Range(0.5f,10));
		}
	}
}
}

private void startShot()
{
canStart = true;
}

public virtual void StopAllShot()
{
}	

public virtual void ShotNow()
{
}	
}
