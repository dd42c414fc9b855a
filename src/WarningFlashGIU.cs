/*
 * Shows a Flash warning popup and hides three GUI objects while it plays. Start looks up the GUI
 * objects and audio sources, then builds the warning clip centred and scaled to the screen.
 * OnWarning is triggered by the Z key or the on-screen BATTLE button; it restarts the clip and
 * saves which GUI objects were active, and CloseReport restores them. Battle loads the Battlefield
 * scene after 0.5 s. Skip asks BattleAdapter for a report from the server address ending in
 * skipFighting.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;
using pumpkin.utils;
using pumpkin.external;

public class WarningFlashGIU : MonoBehaviour {
	
	MainMovieClipBehaviour mainMenu;

	AudioClip buttonClick;
	AudioSource buttonsAudio;
	AudioSource guiAudio;

	MovieClipOverlayCameraBehaviour fg;
	public Stage stage;
	
	MovieClip warning;

	GameObject Flash;
	GameObject camOverFlash;
	GameObject camOverMap;
	bool needListen;

	/// <summary>
	/// Active states of Flash, camOverFlash and camOverMap, in that order, saved by OnWarning for
	/// CloseReport.
	/// </summary>
	bool[] needOnBack;

	public int zzDDFF;
	void Start () {
		
		needOnBack = new bool[3];
		needListen = true;

		Flash = GameObject.Find ("FlashGUI");

		camOverFlash = GameObject.Find("FlashGUI_QuickMenuHandler");
		camOverMap = GameObject.Find ("FlashGUI_Map");

		mainMenu = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>();
		
		buttonClick = mainMenu.buttonClick;
		buttonsAudio = GameObject.Find("SoundForButtons").audio;
		guiAudio = GameObject.Find ("SoundForGui").audio;
		
		fg = GetComponent<MovieClipOverlayCameraBehaviour>();
		if(fg == null) Debug.Log("Can`t find overlay behaviour ");

		stage = fg.stage;

		warning = new MovieClip("FlashGUI/animationSources/warning.swf:main");
		Debug.Log (warning + " Start");
		warning.x = Screen.width / 2; 
		warning.y = Screen.height / 2; 
		// Sized for a 1536-pixel-high layout, so on a 768-pixel screen the clip scales to 0.5.
		warning.scaleX = Screen.height / 1536f;
		warning.scaleY = warning.scaleX;

		warning.gotoAndStop (1);

		// Listeners on the battle and skip children are attached by initializeButtons when
		// playback reaches the frame labelled init.
		warning.addFrameScript ("init", initializeButtons);

		
		stage.addChild(warning);
	}
	
	private void initializeButtons(CEvent e){
		warning.getChildByName<MovieClip>("battle").addEventListener(MouseEvent.CLICK, battleButtonDispatcher);
		warning.getChildByName<MovieClip>("skip").addEventListener(MouseEvent.CLICK, skipButtonDispatcher);
	}
	
	
	private void battleButtonDispatcher(CEvent e){
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
		
		// needListen blocks repeated battle clicks during the 0.5 s delay, and LoadBattle resets
		// it.
		if(needListen)
		{
			needListen = false;
			Invoke("LoadBattle", 0.5f);
		}
	}
	
	private void skipButtonDispatcher(CEvent e){
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);

		string serverAdress = UniverseSystemInfo.server + "skipFighting"; 
		BattleAdapter._instance.GetBattleReport(serverAdress);
		audio.Stop(); 
		
		// Rewinds the clip and stops it without restoring the hidden GUI objects, which is left to
		// CloseReport.
		warning.gotoAndStop (1);
	}
	
	public void CloseReport()
	{
		Flash.SetActive(needOnBack[0]);
		camOverFlash.SetActive(needOnBack[1]);
		camOverMap.SetActive(needOnBack[2]);
	}
	
	public void OnWarning()
	{
		Debug.Log (warning);

		warning.gotoAndPlay(1);

		// States must be saved before the objects are disabled, or CloseReport would restore them
		// all as inactive; a second warning, while they are all hidden, keeps the first one's.
		if(Flash.activeSelf || camOverFlash.activeSelf || camOverMap.activeSelf)
		{
			needOnBack[0] = Flash.activeSelf;
			needOnBack[1] = camOverFlash.activeSelf;
			needOnBack[2] = camOverMap.activeSelf;
		}
		Flash.SetActive (false);
		camOverFlash.SetActive (false);
		camOverMap.SetActive (false);
		audio.Play();
	}

	void LoadBattle()
	{  
		needListen = true;
		Application.LoadLevel("Battlefield");  
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Z))
		{
			OnWarning();
		}

		// K and L load the Tutor and Base 1 scenes directly.
		if (Input.GetKeyDown (KeyCode.K)) {
			Application.LoadLevel("Tutor");
		}
		if (Input.GetKeyDown (KeyCode.L)) {
			Application.LoadLevel("Base 1");
		}
	}
	
	void OnGUI()
	{
		// Uses the same 1536-pixel reference height as the warning clip, so the button scales with
		// the screen.
		float scale = (Screen.height / 1536f);
		if (GUI.Button (new Rect (Screen.width * 0.85f, 10 * scale, 100 * scale, 50 * scale), "BATTLE"))
						OnWarning ();
	}
}
