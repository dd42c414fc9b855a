/*
 * Hides Obj at start and activates it again timeDelay seconds later via Invoke.
 */
using UnityEngine;

public class ShowLater : MonoBehaviour
{
	public GameObject Obj;
	public float timeDelay = 2;
	
	// Use this for initialization
	void Start ()
	{
		Obj.SetActive (false);
		Invoke ("Show", timeDelay);
	}
	
	void Show ()
	{
		Obj.SetActive (true);
	}

	void Update ()
	{
	
	}
}
