/*
 * Holds a colour plane reference; Start and Update do nothing.
 */
using UnityEngine;

public class ColorFinder : MonoBehaviour
{
	public GameObject colorPlane;
	
	void Start() 
	{
	}

	void Update() 
	{
	
	}
}
