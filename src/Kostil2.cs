/*
 * Turns off its own collider when clicked, so it responds once.
 */
using UnityEngine;

public class Kostil2 : MonoBehaviour {
   

	void OnMouseDown()
	{
		collider.enabled=false;
	}   
}
