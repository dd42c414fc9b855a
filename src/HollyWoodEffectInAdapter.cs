/*
 * Runs the intro sequence. Start logs start_app and intro1 to Flurry, and each other method
 * triggers one step: enabling the adapter or the Flash camera, queuing scale animations on the
 * logo objects, playing a sound, or loading the Adapter scene. None of them is called within this
 * file.
 */
using UnityEngine;
using pumpkin.swf;
using pumpkin.events;
using pumpkin.display;
using pumpkin.media;
using pumpkin.text;
using pumpkin.external;
using pumpkin.utils;

public class HollyWoodEffectInAdapter : MonoBehaviour {

	public Camera camForFlash;
	public GameObject adapter;
	public GameObject loadingPref;

	// Use this for initialization
	void Start () {
		FlurryAnalytics.Instance().LogEvent("start_app");
		FlurryAnalytics.Instance().LogEvent("intro1");
	}

	void AdapterOn(){
		adapter.SetActive (true);
	}

	void CamForFlashOn(){
		// The logo restarts from frame 1 before the camera that draws it is switched on.
		camForFlash.GetComponent<LogoAnim>().logo.gotoAndPlay (1); 
		camForFlash.enabled = true;		
	}

	void LoadAdapter(){
		Application.LoadLevel ("Adapter");   
	}
	     
	void LoadingScreenOn(){
		loadingPref.animation.PlayQueued ("loadingOn");
	}

	void StartScaleAster(){
		GameObject.Find ("logo_aster").animation.PlayQueued ("MoreMoreScale1");
	}

	void StartScaleShips(){
		GameObject.Find ("logo_ships").animation.PlayQueued ("MoreMoreScale");
	}

	void StartScaleBg(){
		GameObject.Find ("logo_bg").animation.PlayQueued ("MoreMoreScale1");
	}    

	void StartSound(int num){
		GameObject sndObj = GameObject.Find ("SoundForAll");
		// num indexes SoundContainer.sound on the SoundForAll object; an index outside the array
		// throws.
		sndObj.audio.PlayOneShot (sndObj.GetComponent<SoundContainer> ().sound [num]);
	}

	public void Intro1(){
	}

	public void Intro2(){
		FlurryAnalytics.Instance().LogEvent("intro2");
	}

	public void Intro3(){
		FlurryAnalytics.Instance().LogEvent("intro3");
	}
}
