/*
 * Plays a touch animation at each left-click or tap position on this camera's Flash overlay stage.
 * The clip starts stopped on frame 1, parked off-screen to the left.
 */
using UnityEngine;
using pumpkin.swf;  
using pumpkin.display;
using pumpkin.events;

public class touchEffect : MonoBehaviour {

	MovieClipOverlayCameraBehaviour overlay;
	public Stage stage;
	
	MovieClip touchEff;

	// Use this for initialization
	void Start () {
		overlay = GetComponent<MovieClipOverlayCameraBehaviour>();
		if(overlay == null) Debug.Log("Can`t find overlay behaviour ");

		stage = overlay.stage;

		touchEff = new MovieClip("FlashGUI/animationSources/touch.swf:touch");
		touchEff.x = -Screen.width;
		touchEff.y = 0.0f;
		// Scale is screen height over 536, so a 1072-pixel screen gives 2.
		touchEff.scaleX = Screen.height / 536f;
		touchEff.scaleY = touchEff.scaleX;
		touchEff.looping=false;
		
		touchEff.gotoAndStop (1);
		
		stage.addChild(touchEff);  
	} 
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) { 
			touchEff.gotoAndPlay("click");
			touchEff.x = Input.mousePosition.x;
			// Stage y grows downward while mouse y grows upward, so the mouse y is subtracted from
			// the screen height.
			touchEff.y = Screen.height - Input.mousePosition.y;
		}
	}
}
