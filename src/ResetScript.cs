/*
 * Draws a Reset button scaled to screen height and asks the server to reset this user's progress.
 * On success it reloads the Adapter scene with AdaptersManager's once flag set. While a request is
 * pending, the button is hidden and presses are ignored.
 */
using UnityEngine;
using System.Collections;

public class ResetScript : MonoBehaviour {
private bool hideResetButton;
	// Use this for initialization
	void Start () {
	hideResetButton = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ResetGameProgress(){
		if(!hideResetButton){
			Debug.Log ("start coroutine");                    
			StartCoroutine(resetRequest());
		}
	} 
	
	IEnumerator resetRequest(){
		hideResetButton = true;
		string url = UniverseSystemInfo.server + "resetUserExperience/"+ UniverseSystemInfo.UID;     
		
		WWW www = new WWW(url);
       
		yield return www; 

		// The button returns whether or not the request failed.
		hideResetButton = false;
		if(www.error == null){
			AdaptersManager.Instance().once=true;
			Application.LoadLevel("Adapter");
		}
		
	}
	
	void OnGUI(){
		if(!hideResetButton){
		float koef= (float)Screen.height/1536;
		
		if(GUI.Button(new Rect((Screen.width/10),10*koef, 100*koef, 50*koef), "Reset"))	
		{
			ResetGameProgress();
		}
		
		
		
		}
	}
}
