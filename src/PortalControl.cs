/*
 * Plays the open or close portal animation clip, on the O or C key or through direct calls to Open
 * and Close.
 */
using UnityEngine;

public class PortalControl : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		if( Input.GetKeyDown(KeyCode.O) ) {
			Open();
		}
		
		if( Input.GetKeyDown(KeyCode.C) ) {
			Close();
		}
	}
	
	public void Open(){
		animation.Play("open portal");
	}
	
	public void Close(){
		animation.Play("close portal");
	}
}
