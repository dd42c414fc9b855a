using UnityEngine;
using pumpkin.swf;
using pumpkin.display;
using pumpkin.events;

/// <summary>
/// The intro's logo on the stage of the Flash camera. It waits on its first frame until the intro
/// plays it and turns the camera on.
/// </summary>
public class LogoAnim : MonoBehaviour
{
	MovieClipOverlayCameraBehaviour fg;
	public Stage stage;

	public MovieClip logo;

	// The clip is made in Awake, so it is there for the intro's events whatever runs first.
	void Awake ()
	{
		logo = new MovieClip ("FlashGUI/animationSources/logo.swf:logo");
		// Centred, and scaled to the screen height against 1536 pixels like the other clips.
		logo.x = Screen.width / 2;
		logo.y = Screen.height / 2;
		logo.scaleX = Screen.height / 1536.0f;
		logo.scaleY = logo.scaleX;
		logo.looping = false;
		logo.gotoAndStop (1);
	}

	void Start ()
	{
		fg = GetComponent<MovieClipOverlayCameraBehaviour> ();
		if (fg == null)
			Debug.Log ("Can`t find overlay behaviour ");

		stage = fg.stage;
		stage.addChild (logo);
	}
}
