/*
 * Builds three Flash-based quick-menu panels for a tutorial scene on the overlay camera's stage.
 * Their text is filled in when each timeline reaches a set frame, and a click on the second
 * bottom-left button is passed to the tutorial controller. Start must run first: it finds the
 * audio sources and stage, creates the clips and registers every later callback. The static
 * tutorial flag gates that click, so the click does nothing until setTutorialStatus(true) is
 * called, and Start resets the flag to false.
 */
using UnityEngine;
using pumpkin.swf;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class QuickMenuForTutorialScript : MonoBehaviour {
	
	private Stage stage;
	
	/// <summary>
	/// Static so that enableTutorialBlink can reach it without an instance; it holds the clip
	/// created by the most recent Start.
	/// </summary>
	public static MovieClip bottomLeft;
	public MovieClip resources;
	public MovieClip upperRight;
	public MovieClip bottomMiddle;
	
	public static bool tutorialStatus;
	
	private MovieClipOverlayCameraBehaviour fg;
	
	//audioClips
	public AudioClip buttonClick;
	//audioSources
	public AudioSource buttonsAudio;
	public AudioSource guiAudio;
	
	// Use this for initialization
	void Start () {
		//audio sources
		buttonsAudio = GameObject.Find("SoundForButtons").audio;
		guiAudio = GameObject.Find("SoundForGui").audio;
		
		tutorialStatus=false;
		
		fg = gameObject.GetComponent<MovieClipOverlayCameraBehaviour>();
		if ( fg == null )
		{
			Debug.Log( "Can`t find overlay behaviour " );
		}
		
		stage = fg.stage;
		
		/**
		 * BOTTOM LEFT
		 */
		bottomLeft = new MovieClip( "FlashGUI/animationSources/scene_3fla.swf:BottomLeftQuickMenu" );
		bottomLeft.x = 0;
		// Putting y at Screen.height places the clip's origin on the bottom edge of the screen.
		bottomLeft.y = Screen.height;
		// Scale follows screen height against a 1024-unit design size; for example, a
		// 768-pixel-high screen gives 0.75.
		bottomLeft.scaleX = Screen.height / 1024f;
		bottomLeft.scaleY = bottomLeft.scaleX;
		bottomLeft.play();
		
		// This handler removes itself on its first call, so the labels are written only once.
		bottomLeft.addEventListener(CEvent.ENTER_FRAME, initializeBottomLeftButtonLables);
		// The button2 click listener is attached only when the timeline reaches its "idle" label.
		bottomLeft.addFrameScript("idle", initializeBottomLeftButtonListeners);
		
		stage.addChild( bottomLeft );
		
		/**
		 * RESOURCES
		 */
		resources = new MovieClip( "FlashGUI/animationSources/scene_3fla.swf:ResourcesPanel" );
		resources.x = 0;
		resources.y = 0;
		resources.scaleX = Screen.width / 1024f;
		resources.scaleY = resources.scaleX;
		resources.play();
		
		// Fixed resource amounts are written when the timeline reaches frame 21.
		resources.addFrameScript(21, ResourceUpdate);
		
		stage.addChild( resources );
		
		/*
		 * UPPER RIGHT
		 */
		upperRight = new MovieClip( "FlashGUI/animationSources/scene_3fla.swf:UpperRightQuickMenu" );
		// Places the origin 10 pixels in from the right edge.
		upperRight.x = Screen.width - 10;
		upperRight.y = 0;
		upperRight.scaleX = Screen.width / 1024f;
		upperRight.scaleY = upperRight.scaleX;
		upperRight.play();
		
		upperRight.addFrameScript(15, initializeCredit);
		
		stage.addChild( upperRight );

	}
	
	//on Frame update
	private void initializeBottomLeftButtonLables(CEvent e)
	{
		bottomLeft.removeEventListener( CEvent.ENTER_FRAME, initializeBottomLeftButtonLables);
		MovieClip movieClip;
		
		movieClip = bottomLeft.getChildByName<MovieClip>("button1");
		movieClip.getChildByName<TextField>("btnText").text = "ShipYard";
		
		movieClip = bottomLeft.getChildByName<MovieClip>("button2");
		movieClip.getChildByName<TextField>("btnText").text = "Research";
		
		movieClip = bottomLeft.getChildByName<MovieClip>("button3");
		movieClip.getChildByName<TextField>("btnText").text = "ArkShip";
	}
	
	//On frame update
	private void initializeBottomLeftButtonListeners(CEvent e)
	{
		bottomLeft.getChildByName<MovieClip>("button2").addEventListener( MouseEvent.CLICK, leftMenu_Button2_EventDispatcher );
	}

	private void ResourceUpdate (CEvent e)
	{
		resources.getChildByName<MovieClip>("Metall").getChildByName<TextField>("resourceAmount").text = string.Empty + 6666;
		resources.getChildByName<MovieClip>("Crystall").getChildByName<TextField>("resourceAmount").text = string.Empty + 6666;
		resources.getChildByName<MovieClip>("Deuteriumm").getChildByName<TextField>("resourceAmount").text = string.Empty + 666;
	}
	
	private void initializeCredit(CEvent e)
	{
		SetCredits();
	}
	
	public void SetCredits()
	{
		upperRight.getChildByName<MovieClip>("Credit").getChildByName<TextField>("btnText").text = "Cr : " + 666;
	}
	
	public static void enableTutorialBlink()
	{
		bottomLeft.getChildByName<MovieClip>("button2").gotoAndPlay("tutorialBlink");
	}
	
	public static void setTutorialStatus(bool tutorialStatuss)
	{
		tutorialStatus = tutorialStatuss;
	}
	
	/**
	 * SECOND BUTTON
	 */
	private void leftMenu_Button2_EventDispatcher( CEvent e )
	{
		// Clicks are ignored while the tutorial flag is false.
		if(tutorialStatus){
		MovieClip target;
		target =  e.currentTarget as MovieClip;
		target.gotoAndPlay("click");
		
		buttonsAudio.PlayOneShot(buttonClick);
		
		// Finds the controller by object name on every click and moves the tutorial on to its
		// research part.
		GameObject.Find("TutorialFlashController").GetComponent<TutorialFlashController>().tutorialResearchPart();
		}
	}
}
