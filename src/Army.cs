/*
 * Base component for a fleet unit built from cell objects. ShouldDie starts a coroutine that
 * removes a given number of cells from the front of the list, one at a time, with short random
 * delays. Each removed cell is stopped, barred from shooting, and may get an explosion and a
 * sound. Ship types then either detach it as drifting debris or swap it for a cut model, and other
 * types mark the army as dead. When the list empties, the battle controller's attacker or defender
 * slot at numberInArray is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Army : MonoBehaviour {
 
	public int numberInArray;
	public List<GameObject> cells;
	public bool alive = true;
	public int howMuchInCell;
	public bool Attaker;
	public GameObject target;
	public GameObject mainTarget;
    public GameObject dethEffect;
	public float mass = 10f;
	public float angularRangeVelocity ; 
	public float angularDrag = 0.05f;

	public float gravityForceX ; 
	public float gravityForceY ;

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

    /// <summary>
    /// The timer argument is not used here: choosen is how many cells to remove, and type selects
    /// how they are destroyed.
    /// </summary>
    public virtual void ShouldDie(float timer, int choosen, System.Type type)
    {
        StartCoroutine(Die(choosen, type));
    }

  
    IEnumerator Die(int choosen, System.Type typeArmy) // при каждом удалении орудийного блока создаем взрыв на его местеб
    {
        if (choosen > 0)
        {
            for (int i = 0; i < choosen; i++)
			{
				// Each removal waits 0.055 to 0.135 seconds, so removing 4 cells takes roughly
				// 0.22 to 0.54 seconds in total.
				yield return new WaitForSeconds(Random.Range(0.055f, 0.135f));
				// The loop always works on cells[0] because the processed cell is removed at the
				// end of each pass, which shifts the next one to the front.
				hoMove homove = cells[0].GetComponent<hoMove>();
				if (homove != null)
					homove.Stop();
				if (cells[0].GetComponent<Shots>())
					cells[0].GetComponent<Shots>().canShoot = false;
				if (dethEffect != null)
				{
					var audioForMe = GameObject.Find("SoundForBOOM");
					// The sound starts only when it is not already playing, so several cells dying
					// close together do not stack the explosion sound.
					if (!audioForMe.audio.isPlaying)
					{
						audioForMe.audio.PlayOneShot(audioForMe.GetComponent<audioListGUI>().boom);
					}
					// The explosion is skipped only when cut-ship destruction is on and the type
					// is one of the three names that get a cut model below.
					if(!UniverseSystemInfo.canDestroyCutShip 
					|| (!typeArmy.ToString().Equals("battleCruzer")
					&&!typeArmy.ToString().Equals("battleShip")
					&& !typeArmy.ToString().Equals("destroyer")))
						{
					var effect = (GameObject)Instantiate(dethEffect, cells[0].transform.position, cells[0].transform.rotation);	
					// Parenting the effect to the cell makes it travel with the debris.
					effect.transform.parent = cells[0].transform;
					}
				}

				// Only subclasses of ships get debris or cut models; any other type just sets
				// alive to false.
				if (typeArmy.IsSubclassOf(typeof(ships)))
				{



					if (!UniverseSystemInfo.canDestroyCutShip)
					{
						cells[0].transform.parent = null;
						// The detached cell becomes a non-kinematic rigidbody without gravity. It
						// gets a random spin of up to plus or minus angularRangeVelocity on each
						// axis and a drift of (gravityForceX, gravityForceY, 0).
						cells[0].AddComponent<Rigidbody>();
						cells[0].GetComponent<Rigidbody>().isKinematic = false;
						cells[0].GetComponent<Rigidbody>().useGravity = false;
						cells[0].GetComponent<Rigidbody>().mass = mass;
						cells[0].GetComponent<Rigidbody>().angularDrag = angularDrag;
						cells[0].GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-angularRangeVelocity, angularRangeVelocity), Random.Range(-angularRangeVelocity, angularRangeVelocity), Random.Range(-angularRangeVelocity, angularRangeVelocity));
						cells[0].GetComponent<Rigidbody>().velocity = new Vector3(gravityForceX, gravityForceY, 0);
					}
					else
					{
						// Type.ToString gives the full type name, so these cases match only
						// classes with exactly these names and no namespace.
						switch(typeArmy.ToString())	
						{
							case("battleCruzer"):
								cells[0].transform.parent = null;
								// The cell is deactivated, and its sample/cut_lite child is
								// enabled and then unparented, so the cut model stays visible
								// while the cell is hidden.
								cells[0].SetActive(false);
								cells[0].transform.FindChild("sample").FindChild("cut_lite").gameObject.SetActive(true);
								cells[0].transform.FindChild("sample").FindChild("cut_lite").parent = null;
							break;
							case("battleShip"):
								cells[0].transform.parent = null;
								cells[0].SetActive(false);
								cells[0].transform.FindChild("sample").FindChild("cut_lite").gameObject.SetActive(true);
								cells[0].transform.FindChild("sample").FindChild("cut_lite").parent = null;
							break;
							case("destroyer"):
								cells[0].transform.parent = null;
								cells[0].SetActive(false);
								cells[0].transform.FindChild("sample").FindChild("cut_lite").gameObject.SetActive(true);
								cells[0].transform.FindChild("sample").FindChild("cut_lite").parent = null;
							break;
							default:
								cells[0].transform.parent = null;
							cells[0].AddComponent<Rigidbody>();
							cells[0].GetComponent<Rigidbody>().isKinematic = false;
							cells[0].GetComponent<Rigidbody>().useGravity = false;
							cells[0].GetComponent<Rigidbody>().mass = mass;
							cells[0].GetComponent<Rigidbody>().angularDrag = angularDrag;
							cells[0].GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-angularRangeVelocity, angularRangeVelocity), Random.Range(-angularRangeVelocity, angularRangeVelocity), Random.Range(-angularRangeVelocity, angularRangeVelocity));
							cells[0].GetComponent<Rigidbody>().velocity = new Vector3(gravityForceX, gravityForceY, 0);
							break;
						}
					}
				}
				else
				{
					alive = false;
				}
				cells.RemoveAt(0);
				// Breaking here ends removal once no cells remain, even if choosen asked for more,
				// so cells[0] is never read from an empty list.
				if (cells.Count == 0) 
				{
					if (Attaker)
					{
						BattleController.battleControll.AtakerFleet[numberInArray] = null; 
					}
					else 
					{
						BattleController.battleControll.DefeatFleet[numberInArray] = null;
					}
					break; //stops infinity loop
				}
            }
        }
    }
}
