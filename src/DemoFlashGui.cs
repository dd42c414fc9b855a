/*
 * Drives the demo scene's overlay: it builds the start menu, continue panel, attack countdown,
 * warning and red background clips on the overlay camera's stage, then chains them with Invoke
 * delays and frame scripts. The start menu button leads to PlayBackStart, a camera flight to
 * AboutObj and the continue panel; that panel's button resumes the flight and brings the start
 * menu back. StartTimer runs a countdown that ends in the warning, whose battle button shows the
 * loading prefab. mouseClick and ShareInThisSession hold shared state for the link button
 * handlers.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.text;

public class DemoFlashGui : MonoBehaviour
{
	private pumpkin.display.Stage stage;
	private pumpkin.display.MovieClip startBattle;
	public AudioSource buttonsAudio,guiAudio;
	public AudioClip woob,buttonClick;
	public GameObject AboutObj;
	private pumpkin.display.MovieClip continueToBattle;
	/// <summary>
	/// Set on mouse down over a link button and cleared by its mouse up handler; while it is set,
	/// hover enter and leave no longer switch frames.
	/// </summary>
	private bool mouseClick = false;
	public GameObject loadingPref;

	//TimerBeforeAttack
	private pumpkin.display.MovieClip timer;
	private pumpkin.display.MovieClip warning;
	/// <summary>
	/// Seconds left on the countdown, shown as the timer label; set to 20 in Start and lowered by 1
	/// on each OnTimer call.
	/// </summary>
	private float startTime;
	private pumpkin.display.MovieClip redBG;
	/// <summary>
	/// Becomes true once SetPostDone runs; after that ContEnd no longer wires the post button and
	/// SetPostButtonBack leaves it alone.
	/// </summary>
	private bool ShareInThisSession = false;
	void Start ()
	{
		ShareInThisSession = false;
		buttonsAudio = GameObject.Find("SoundForButtons").audio;
		guiAudio = GameObject.Find("SoundForGui").audio;
		//Show start animation
		stage = UnityEngine.GameObject.Find("FlashGUI_QuickMenuHandler").GetComponent<MovieClipOverlayCameraBehaviour>().stage;
		startBattle = new MovieClip("FlashGUI/animationSources/startDemo.swf:menu");
		startBattle.x = UnityEngine.Screen.width;
		startBattle.y = UnityEngine.Screen.height;
		// Scales against a 1536-pixel reference height, so on a 768-pixel-high screen the menu
		// gets 0.5 * 0.6 = 0.3.
		startBattle.scaleX = UnityEngine.Screen.height / 1536f*0.6f;
		startBattle.scaleY = startBattle.scaleX;
		startBattle.looping = false;
		startBattle.gotoAndStop(1);
		stage.addChild(startBattle);

		//Inv start animation
		if(!UniverseSystemInfo.needTutor)
			Invoke("StartAnimation",7);

		continueToBattle = new MovieClip("FlashGUI/animationSources/startDemo.swf:continue");
		continueToBattle.x = UnityEngine.Screen.width;
		continueToBattle.y = UnityEngine.Screen.height/2;
		continueToBattle.scaleX = UnityEngine.Screen.height / 1536f;
		continueToBattle.scaleY = continueToBattle.scaleX;
		continueToBattle.looping = false;
		continueToBattle.gotoAndStop(1);
		// When the continue clip reaches its contEnd frame, ContEnd wires up the link buttons.
		continueToBattle.addFrameScript("contEnd", ContEnd);
		stage.addChild(continueToBattle);

		//Timer Before Attack
		timer = new MovieClip("FlashGUI/animationSources/warning_new.swf:timer1");
		timer.x = UnityEngine.Screen.width;
		timer.y = 0;
		timer.scaleX = UnityEngine.Screen.height / 1536f;
		timer.scaleY = timer.scaleX;
		timer.looping = false;

		//Warning
		warning = new MovieClip("FlashGUI/animationSources/warning_new.swf:main");
		warning.x = UnityEngine.Screen.width/2;
		warning.y = UnityEngine.Screen.height/2;
		warning.scaleX = UnityEngine.Screen.height / 1536f;
		warning.scaleY = warning.scaleX;
		warning.looping = false;
		warning.addFrameScript("init", initializeButtons);


		redBG = new MovieClip("FlashGUI/animationSources/warning_new.swf:bg");
		redBG.x = 0;
		redBG.y = 0;
		// Scaled on each axis separately, against 2048 wide and 1536 high, unlike the other clips,
		// which keep one uniform scale.
		redBG.scaleX = UnityEngine.Screen.width / 2048f;
		redBG.scaleY = UnityEngine.Screen.height / 1536f;
		redBG.looping = false;
		// Registers the same handler as the warning clip, so either clip reaching its init frame
		// adds a listener to the warning's battle button.
		redBG.addFrameScript("init", initializeButtons);
		startTime = 20;

		if(!UniverseSystemInfo.needTutor)
			Camera.main.audio.Play();
	}

	public void StartTimer(int delay)
	{
		// The timer is taken off the stage here and only added back by the first OnTimer tick,
		// which also plays the woob sound.
		if (stage.contains (timer)) 
		{
			stage.removeChild(timer);		
		}	
		timer.gotoAndPlay("start");
		// First tick comes after delay seconds, then one every 2 s, so counting from 20 down to 0
		// takes 21 ticks, about 40 s after the first.
		InvokeRepeating ("OnTimer", delay, 2);
		FlurryAnalytics.Instance().LogEvent("mainscene_start_attack_timer");
	}
	void OnTimer()
	{
		if(startTime>=0)
		{
			if(!stage.contains(timer))
			{
				guiAudio.PlayOneShot(woob);
				stage.addChild(timer);
			}
			string timeLabel = string.Empty;
			// Values below 10 get a leading zero and the blink frame: 9 shows 00:09, while 15
			// shows 00:15.
			if(startTime<10)
			{
				timer.gotoAndStop("blink");
				timeLabel = "00:0"+startTime;
			}
			else
			{
				timeLabel = "00:"+startTime;
			}
			timer.getChildByName<MovieClip>("text").getChildByName<TextField>("timer").text = timeLabel;
			startTime--;
		}
		else
		{
			// Once startTime drops below 0, the repeat is stopped, the tutorial flag is cleared
			// and the warning replaces the timer.
			CancelInvoke("OnTimer");
			UniverseSystemInfo.needTutor = false;
			stage.removeChild(timer);
			OnWarning();
		}
	}

	private void OnWarning()
	{
		// The background is added before the warning, so the warning sits above it in the stage's
		// child list.
		stage.addChild (redBG);
		stage.addChild(warning);
		this.audio.Play ();
		warning.gotoAndPlay("start"); 
		FlurryAnalytics.Instance().LogEvent("mainscene_button_attack");
	}

	void initializeButtons(CEvent e)
	{
		warning.getChildByName<MovieClip>("battle").addEventListener(MouseEvent.MOUSE_DOWN,battleButtonDispatcher);
	}


	void battleButtonDispatcher(CEvent e)
	{
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
		// Closing waits for the battle button's end frame, so the click animation finishes before
		// the warning rewinds.
		warning.getChildByName<MovieClip>("battle").addFrameScript("end",closeWarning);
		stage.removeChild (redBG);
		audio.Stop ();
		GameObject.Find ("SoundForAll").audio.Stop ();
		FlurryAnalytics.Instance().LogEvent("mainscene_press_button_attack");
	}

	private void closeWarning(CEvent c)
	{
		warning.playBackwards();
		// The 0.7 s delay gives the reversed warning time to play before it is removed and the
		// loading animation starts.
		Invoke("removeStageWarning", 0.7f);	
	}

	private void removeStageWarning ()
	{
		loadingPref.SetActive(true);
		loadingPref.animation.PlayQueued("loadingOnBattle");
		stage.removeChild(warning);
		
	}

	void clickToStart(CEvent e)
	{
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
	}

	void clickToContinue(CEvent e)
	{
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
		
	}

	void hideStartAfterClick(CEvent e)
	{
		// Short delay before the start menu rewinds and the camera flies off.
		Invoke("PlayBackStart",0.35f);
	}

	void hideContinueAfterClick(CEvent e)
	{
		continueToBattle.playBackwards();
		Camera.main.GetComponent<CameraFlyDemo>().ContinueFly();
		GameObject.Find ("SoundForAll").audio.Stop ();
		// Brings the start menu back 3 s later, unless the tutorial is still pending.
		if(!UniverseSystemInfo.needTutor)
			Invoke("StartAnimation",3);
	}

	private void StartAnimation()
	{
		guiAudio.PlayOneShot(woob);
		startBattle.gotoAndPlay("play");
		// Mouse down only plays the click frames; the actual transition comes from the endClick
		// frame script calling hideStartAfterClick.
		startBattle.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.MOUSE_DOWN,clickToStart);
		startBattle.getChildByName<MovieClip>("button1").addFrameScript("endClick",hideStartAfterClick);
	}

	private void ContinueAnimation()
	{
		guiAudio.PlayOneShot(woob);
		continueToBattle.gotoAndPlay("play");
		continueToBattle.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.MOUSE_DOWN,clickToContinue);
		continueToBattle.getChildByName<MovieClip>("button1").addFrameScript("endClick",hideContinueAfterClick);
	}
	private void PlayBackStart()
	{
		startBattle.playBackwards();
		Camera.main.GetComponent<CameraFlyDemo>().FlyTo(AboutObj);
		// The 1.45 s delay lets the rewind and flight begin before the continue panel appears.
		Invoke("ContinueAnimation",1.45f);
	}
	private void PlayBackContinue()
	{
		Application.LoadLevel("Battlefield");
	}

	void ContEnd(CEvent e)
	{	
		// Each link button starts on its up frame and gets four listeners: down marks it pressed,
		// enter and leave swap hover frames, and up opens its target.
		continueToBattle.getChildByName<MovieClip>("website").gotoAndStop("up");
		continueToBattle.getChildByName<MovieClip>("website").addEventListener(MouseEvent.MOUSE_DOWN,linkWhite);
		continueToBattle.getChildByName<MovieClip>("website").addEventListener(MouseEvent.MOUSE_ENTER,linkOver);
		continueToBattle.getChildByName<MovieClip>("website").addEventListener(MouseEvent.MOUSE_LEAVE,linkLeave);
		continueToBattle.getChildByName<MovieClip>("website").addEventListener(MouseEvent.MOUSE_UP,linkGoSite);
		
		continueToBattle.getChildByName<MovieClip>("facebook").gotoAndStop("up");
		continueToBattle.getChildByName<MovieClip>("facebook").addEventListener(MouseEvent.MOUSE_DOWN,linkWhite);
		continueToBattle.getChildByName<MovieClip>("facebook").addEventListener(MouseEvent.MOUSE_ENTER,linkOver);
		continueToBattle.getChildByName<MovieClip>("facebook").addEventListener(MouseEvent.MOUSE_LEAVE,linkLeave);
		continueToBattle.getChildByName<MovieClip>("facebook").addEventListener(MouseEvent.MOUSE_UP,linkGoFacebook);

		// The post button is wired only while nothing has been shared, and the kickStarter button
		// only while UniverseSystemInfo.kickStarterAvaliable is set.
		if(!ShareInThisSession)
		{
			continueToBattle.getChildByName<MovieClip>("post").gotoAndStop("up");
		    continueToBattle.getChildByName<MovieClip>("post").addEventListener(MouseEvent.MOUSE_DOWN,linkWhite);
		    continueToBattle.getChildByName<MovieClip>("post").addEventListener(MouseEvent.MOUSE_ENTER,linkOver);
		    continueToBattle.getChildByName<MovieClip>("post").addEventListener(MouseEvent.MOUSE_LEAVE,linkLeave);
		    continueToBattle.getChildByName<MovieClip>("post").addEventListener(MouseEvent.MOUSE_UP,linkPostFacebook);
		}
		if(UniverseSystemInfo.kickStarterAvaliable)
		{
			continueToBattle.getChildByName<MovieClip>("kickStarter").gotoAndStop("up");
		    continueToBattle.getChildByName<MovieClip>("kickStarter").addEventListener(MouseEvent.MOUSE_DOWN,linkWhite);
            continueToBattle.getChildByName<MovieClip>("kickStarter").addEventListener(MouseEvent.MOUSE_ENTER,linkOver);
            continueToBattle.getChildByName<MovieClip>("kickStarter").addEventListener(MouseEvent.MOUSE_LEAVE,linkLeave);
		    continueToBattle.getChildByName<MovieClip>("kickStarter").addEventListener(MouseEvent.MOUSE_UP,linkKS);
		}
	}

	private void linkOver(CEvent e)
	{
		if(!mouseClick)
			((MovieClip)e.currentTarget).gotoAndStop("down");
	}

	private void linkLeave(CEvent e)
	{
		if(!mouseClick)
			((MovieClip)e.currentTarget).gotoAndStop("up");
	}

	private void linkWhite(CEvent e)
	{
		((MovieClip)e.currentTarget).gotoAndStop("down");
		mouseClick = true;
		
	}

	private void linkGoSite(CEvent e)
	{
		((MovieClip)e.currentTarget).gotoAndStop("up");
		mouseClick = false;
		Application.OpenURL("http://game.example/");
		FlurryAnalytics.Instance().LogEvent("about_press_site");
	}

	private void linkGoFacebook(CEvent e)
	{
		((MovieClip)e.currentTarget).gotoAndStop("up");
		mouseClick = false;
		Application.OpenURL("http://social.example/page");
		FlurryAnalytics.Instance().LogEvent("about_press_FB");
		
	}

	/// <summary>
	/// Shows the sharing frame and posts; the button stays on that frame until SetPostDone or
	/// SetPostButtonBack changes it.
	/// </summary>
	private void linkPostFacebook(CEvent e)
	{
		if(!ShareInThisSession)
		{
			((MovieClip)e.currentTarget).gotoAndStop("sharing");

			mouseClick = false;
		    FacebookSNS.Instance().PostMessage("Check out this hotness! Upcoming sci-fi tablet game.", "game.example");
			FlurryAnalytics.Instance().LogEvent("about_press_post");
		}
	}

	private void linkKS(CEvent e)
	{
		if(UniverseSystemInfo.kickStarterAvaliable)
		{
			((MovieClip)e.currentTarget).gotoAndStop("up");
			mouseClick = false;
			Application.OpenURL(UniverseSystemInfo.kickStarterUrl);
		    FlurryAnalytics.Instance().LogEvent("about_press_KS");
		}	
	}

	/// <summary>
	/// Puts the post button back to up unless a share already succeeded; does nothing when the
	/// continue panel has no post child.
	/// </summary>
	public void SetPostButtonBack()
	{
		if (continueToBattle.getChildByName<MovieClip>("post") != null && !ShareInThisSession)
		{
		    continueToBattle.getChildByName<MovieClip>("post").gotoAndStop("up");
		}
	}

	/// <summary>
	/// Marks the share as done for this session, shows the done frame and removes the four
	/// listeners that ContEnd added, so the button no longer reacts.
	/// </summary>
	public void SetPostDone()
	{
		if(continueToBattle.getChildByName<MovieClip>("post") != null)
		{
            ShareInThisSession = true;
		    continueToBattle.getChildByName<MovieClip>("post").gotoAndStop("done");
		    continueToBattle.getChildByName<MovieClip>("post").removeEventListener(MouseEvent.MOUSE_DOWN,linkWhite);
		    continueToBattle.getChildByName<MovieClip>("post").removeEventListener(MouseEvent.MOUSE_ENTER,linkOver);
		    continueToBattle.getChildByName<MovieClip>("post").removeEventListener(MouseEvent.MOUSE_LEAVE,linkLeave);
		    continueToBattle.getChildByName<MovieClip>("post").removeEventListener(MouseEvent.MOUSE_UP,linkPostFacebook);
			FlurryAnalytics.Instance().LogEvent("about_press_post_and_All_Ok");
		}
	}
}
