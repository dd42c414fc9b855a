/*
 * Gives an attacking ship its movement path, chosen from pathesForAll by the parent fighter's
 * pathNumber. Defenders have hoMove disabled.
 */
using UnityEngine;
public class WaysList : MonoBehaviour
{
	public bool isHeavy = false;
	public PathManager[] pathesForAll = null;
	
	void Start ()
	{
		if (gameObject.transform.parent.GetComponent<Army>().Attaker) {
			if (isHeavy) {
				// Heavy ships read pathNumber from heavyFigther, others from LigthFigthers. The
				// index must be valid in pathesForAll.
				GetComponent<hoMove>().SetPath(pathesForAll[gameObject.transform.parent.GetComponent<heavyFigther>().pathNumber]);
			} else {
				GetComponent<hoMove>().SetPath(pathesForAll[gameObject.transform.parent.GetComponent<LigthFigthers>().pathNumber]);
			}
		} else {
			GetComponent<hoMove>().enabled = false;
		}
	}
}
