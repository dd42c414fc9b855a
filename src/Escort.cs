/*
 * Spawns the "fighters5" resource prefab as a child at start and plays its default animation.
 */
using UnityEngine;

public class Escort : MonoBehaviour
{

	void Start () 
	{
		GameObject fighters = Instantiate(Resources.Load("fighters5")) as GameObject;
		fighters.transform.parent = gameObject.transform;
		fighters.animation.Play();
	}
	
	void Update ()
	{
	
	}
}
