/*
 * Moves an army of ship cells. Start picks an enemy army through the BattleController on the main
 * camera and targets one of its random cells, and changeTarget refreshes this about every 2 s.
 * During the fight, Update turns cells toward the target and moves attacking cells forward until
 * within nearDistanse. It also bobs defending cells around their recorded positions and circles
 * attackers around the target about sumVector, which Change drifts.
 */
using UnityEngine;

abstract public class ships : Army
{
	public float nearDistanse;
	public float fwdSpeed;
	public float rotationSpeed;
	protected bool needCloser;
	protected bool needLookAt;
	public bool needRotateAround;
	private Vector3[] sumVector;
	private float[] change;
	private float[] change2;
	private float[] change3;
	private Vector3[] vector1;
	private Vector3[] vector2;
	private Vector3[] vector3;
	public float dlina;
	private bool GAMEOVER;
	private int choosenOne;
	public int countOfHF;
	private float[] bobPhase;
	private Vector3[] startPos;
	
	protected virtual void Start ()
	{
		// The per-cell arrays all hold 10 entries and are indexed by cell index.
		bobPhase = new float[10];
		for (int i = 0; i < 10; ++i)
		{
			// Phases fall in 0.1–1; Update multiplies them by 10, so each cell's bob is offset by
			// 1–10 radians.
			bobPhase[i]= Random.Range(0.1f,1);
		}
	
		change = new float[10];
		change2 = new float[10];
		change3 = new float[10];
		vector1 = new Vector3[10];
		vector2 = new Vector3[10];
		vector3 = new Vector3[10];
		sumVector = new Vector3[10];
		choosenOne = 0;
		if(mainTarget == null)
		{
			if(!Attaker)
			{
				// Defenders ask GetNewTargetA and attackers GetNewTargetD, the same split
				// changeTarget uses.
				mainTarget = Camera.main.GetComponent<BattleController>().GetNewTargetA();
			}
			else
			{
				mainTarget = Camera.main.GetComponent<BattleController>().GetNewTargetD();
			}
		}
		
		
		target = mainTarget.GetComponent<Army>().cells[Random.Range(0,mainTarget.GetComponent<Army>().cells.Count)];
		// The random parts are drawn once, so each ship gets a fixed first delay of 1.8–2.2 s and
		// a fixed interval of 1.9–2.1 s.
		InvokeRepeating("changeTarget",2+Random.Range(-0.2f,0.2f),2+Random.Range(-0.1f,0.1f));
		
		if (!Attaker && cells.Count > 0)
		{
			// Base local positions are stored so the bob in Update is applied to a fixed origin
			// each frame instead of adding up.
			startPos = new Vector3[cells.Count];
			for (int i = 0; i < cells.Count; ++i)
			{
				startPos[i]=cells[i].transform.localPosition;
			}
		}
	}
	
	private void changeTarget()
	{
		// A new enemy army is requested once the current one is gone or has no cells left.
		if(mainTarget == null || mainTarget.GetComponent<Army>().cells.Count == 0)
				{
				if(!Attaker)
				{
				mainTarget = Camera.main.GetComponent<BattleController>().GetNewTargetA();
				}
				else
				{
				mainTarget = Camera.main.GetComponent<BattleController>().GetNewTargetD();
				}
				}
		if(mainTarget == null)
		{
			// While GAMEOVER is true, Update does nothing until a later repeat of changeTarget
			// finds an army.
			GAMEOVER = true;
		}
		else
		{
		// A fresh random cell is picked on every call even when the army is unchanged, so
		// attackers switch cells every ~2 s.
		target = mainTarget.GetComponent<Army>().cells[Random.Range(0,mainTarget.GetComponent<Army>().cells.Count)];
		GAMEOVER = false;
		}
	}
	
	
	protected virtual void Update()
	{
		if(!GAMEOVER)
		{
			if(BattleController.StartFight == true)
			{
			
			if(target == null)
			{
				changeTarget();
				// No enemy left: nothing to turn to or close on until a later call finds one.
				if(GAMEOVER)
				{
					return;
				}
			}
			if(needLookAt)
			{
				if(cells.Count > 0)
				{
					for (int i = 0; i < cells.Count; ++i)
					{
						// Slerp by deltaTime*rotationSpeed turns each cell part of the remaining
						// angle per frame, e.g. rotationSpeed 2 at 60 fps covers about 3% of it
						// per frame.
						cells[i].transform.rotation =  Quaternion.Slerp(cells[i].transform.rotation, Quaternion.LookRotation(target.transform.position-cells[i].transform.position), Time.deltaTime*rotationSpeed);
					}
				}
			}
			if(needCloser)
			{
				if(Attaker)
				{
					if(cells.Count > 0)
					{
						for (int i = 0; i < cells.Count; ++i)
						{
							dlina = Vector3.Distance(target.transform.position, cells[i].transform.position);
							if(Mathf.Abs(dlina) >  nearDistanse)
							{
								// Moves along the cell's own forward axis, so it heads toward the
								// target only as far as needLookAt has turned it.
								cells[i].transform.Translate(Vector3.forward * fwdSpeed * Time.deltaTime);
							}
						}
					}
				}
			}
			
			
			if(!Attaker)
			{
				if(cells.Count > 0)
				{
					for (int i = 0; i < cells.Count; ++i)		
					{
						// Bob height is 0.001 units; Time.time/3 gives a period of 6π, about 18.8
						// s.
						cells[i].transform.localPosition = startPos [i] + new Vector3(0, 0.001f * Mathf.Cos(Time.time / 3 + bobPhase[i] * 10), 0);
					}
				}
			}

			
			
			if(needRotateAround)
			{
				if(Attaker)
				{
					if(cells.Count > 0)
					{
						for (int i = 0; i < cells.Count; ++i)
						{
							dlina = Vector3.Distance(target.transform.position, cells[i].transform.position);
							if(Mathf.Abs(dlina) <= nearDistanse)
							{
								// Rotates fwdSpeed*40/nearDistanse degrees per second, e.g.
								// fwdSpeed 1 and nearDistanse 10 give 4°/s around axis
								// sumVector[i].
								cells[i].transform.RotateAround(target.transform.position,sumVector[i],fwdSpeed * Time.deltaTime * 40/nearDistanse);
							}
						}
					}
				}
			}
			}
		}
	}
	
	protected void Change()
	{
		for (int i = 0; i < cells.Count; ++i)
		{
			
			
			vector1[i] = Vector3.forward*change3[i];
			vector2[i] = Vector3.up*change2[i];
			vector3[i] = Vector3.left*change[i];
			// The axis is built from the three weights as they were before this call's random step
			// below.
			sumVector[i] = (vector1[i]+vector2[i]+vector3[i]).normalized;

			float rnd1 = Random.Range(-0.01f,0.01f);
			float rnd2 = Random.Range(-0.01f,0.01f);
			float rnd3 = Random.Range(-0.01f,0.01f);
			// Each weight takes a random step of up to ±0.01, but beyond ±1 only steps back toward
			// the range apply, so weights stay within about [-1.01, 1.01].
			if(change[i] > 1)
			{
				if(rnd1 < 0)
				{
					change[i] +=rnd1;
				}
			}
			else if(change[i] < -1)
			{
				if(rnd1 > 0)
				{
					change[i] +=rnd1;
				}
			}
			else
			{
				change[i] +=rnd1;
			}
			
			if(change2[i] > 1)
			{
				if(rnd2 < 0)
				{
					change2[i] +=rnd2;
				}
			}
			else if(change2[i] < -1)
			{
				if(rnd2 > 0)
				{
					change2[i] +=rnd2;
				}
			}
			else
			{
				change2[i] +=rnd2;
			}
			
			if(change3[i] > 1)
			{
				if(rnd3 < 0)
				{
					change3[i] +=rnd3;
				}
			}
			else if(change3[i] < -1)
			{
				if(rnd3 > 0)
				{
					change3[i] +=rnd3;
				}
			}
			else
			{
				change3[i] +=rnd3;
			}
		}
	}
	
}
