using UnityEngine;

public class Escort : MonoBehaviour
{

	/// <summary>
	/// Needs a "fighters5" prefab in Resources with an Animation component.
	/// </summary>
	void Start () 
	{
		GameObject a = Instantiate(Resources.Load("fighters5")) as GameObject;
		a.transform.parent = gameObject.transform;
		a.animation.Play();
	}
	
	void Update ()
	{
	
	}
}
