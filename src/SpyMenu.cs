/*
 * Shows a spy-probe dispatch panel from a SWF animation and lets the player choose how many
 * espionage probes to send with a horizontal slider. Start builds the panel; OpenMenu adds it to
 * the stage and plays it, but only when no spy fleet is already flying. When the animation reaches
 * its "end" label, endFrameMenu wires up the text fields, send button and slider. Update moves the
 * slider while it is held, recomputing curSpyFleet and the texts, and closes the panel on a click
 * outside it. Sending takes two clicks: the first stores the count, the second submits it.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;

public class SpyMenu : MonoBehaviour
{
	#region Fields
	MapHandlerScript map;
	Stage stage;
	AudioClip buttonClick;
	AudioSource buttonsAudio;
	MovieClip Spy;
	public bool isMenuOpen = false;
	float scale;
	MovieClip button;
	MovieClip scroller;
	MovieClip currentScroll;
	MovieClip scrollerDrag;
	/// <summary>
	/// SpyFleet holds the count locked in by the first send click, and only it is passed to the
	/// mission; curSpyFleet is the slider's live value.
	/// </summary>
	int SpyFleet = 0;
	int curSpyFleet = 0;
	TextField recommend;
	TextField cost;

	/// <summary>
	/// sumStart and sumEnd are the stage positions of the slider track's ends, set in endFrameMenu,
	/// and Update accepts drags only between their x values.
	/// </summary>
	Vector2 sumEnd = Vector2.zero;

	Vector2 sumStart = Vector2.zero;
	#endregion
	#region Main
	void Start()
	{
		map = GetComponent<MapHandlerScript>();
		stage = map.stage;
		buttonClick = map.buttonClick;
		buttonsAudio = map.buttonsAudio;

		Spy = new MovieClip("FlashGUI/animationSources/spy.swf:main");
		Spy.x = Screen.width / 2;
		Spy.y = Screen.height / 2;
		// Scale is relative to a 1536-pixel reference height, so a 768-pixel-high screen gives
		// 0.5.
		scale = Screen.height / 1536f;
		Spy.scaleX = scale;
		Spy.scaleY = Spy.scaleX;
		Spy.looping = false;
		// The text fields, button and scroll child are read only after this frame script fires, so
		// they are unset until the opening animation has finished.
		Spy.addFrameScript("end", endFrameMenu);
	}
	public void OpenMenu()
	{
		print("open spy menu");
		if (!UniverseSystemInfo.SpyFleetFly)
		{
			stage.addChild(Spy);
			Spy.gotoAndPlay(1);
		}
	}

	void endFrameMenu(CEvent e)
	{
		isMenuOpen = true;
		recommend = Spy.getChildByName<TextField>("txtRecommend");
		cost = Spy.getChildByName<TextField>("txtCost");
		fillTextFields();
		button = Spy.getChildByName<MovieClip>("sendButton");
		button.addEventListener(MouseEvent.CLICK, sendButton);

		currentScroll = Spy.getChildByName<MovieClip>("scroll3");
		scroller = new MovieClip("FlashGUI/animationSources/recycle.swf:scroller");
		scroller.scaleX = scale;
		scroller.scaleY = scale;
		scroller.gotoAndStop(1);
		scroller.looping = false;
		scroller.addEventListener(MouseEvent.MOUSE_ENTER, startDrag);
		scroller.addEventListener(MouseEvent.MOUSE_LEAVE, stopDrag);
		scroller.addEventListener(MouseEvent.MOUSE_UP, stopDrag);
		scroller.addEventListener(CEvent.REMOVED_FROM_STAGE, stopDrag);
		if (currentScroll != null)
		{
			currentScroll.addEventListener(MouseEvent.MOUSE_DOWN, jump);
			currentScroll.getChildByName<TextField>("NameTxt").text = curSpyFleet + "/" + UniverseSystemInfo.Ships[(int)Enumchic.AvailableShipTypes.EspionageProbe];
			MovieClip startScroll = currentScroll.getChildByName<MovieClip>("start");
			MovieClip finishScroll = currentScroll.getChildByName<MovieClip>("end");
			// Spy sits at the screen centre, so adding the scaled local offsets of the markers and
			// of scroll3 to the centre gives their stage positions.
			Vector2 startLine = new Vector2(startScroll.x * scale, startScroll.y * scale);
			Vector2 finishLine = new Vector2(finishScroll.x * scale, finishScroll.y * scale);
			Vector2 currLine = new Vector2(currentScroll.x * scale, currentScroll.y * scale);
			Vector2 screenCenter = new Vector2(Screen.width / 2f, Screen.height / 2f);
			sumStart = startLine + currLine + screenCenter;
			sumEnd = finishLine + currLine + screenCenter;
			scroller.y = sumStart.y;
			// With no probes the ratio would divide by zero, so the handle is parked at the track
			// start instead.
			if (UniverseSystemInfo.Ships[(int)Enumchic.AvailableShipTypes.EspionageProbe] != 0)
			{
				scroller.x = sumStart.x + (curSpyFleet) / (float)(UniverseSystemInfo.Ships[(int)Enumchic.AvailableShipTypes.EspionageProbe]) * (sumEnd.x - sumStart.x);
			}
			else
			{
				scroller.x = sumStart.x;
			}
		}
		stage.addChild(scroller);
	}

	void fillTextFields()
	{
		int quantity = 3;
		// Cost is 200 per probe on the slider, while the recommended count is fixed at 3.
		int costValue = curSpyFleet * 200;
		recommend.text = "" + quantity;
		cost.text = "" + costValue;
	}
	public void CloseMenu()
	{
		print("close spy menu");
		// CloseMenu relies on button and scroller, which exist only after endFrameMenu has run.
		button.gotoAndPlay("idle");
		Spy.gotoAndStop(1);
		isMenuOpen = false;
		stage.removeChild(scroller);
		stage.removeChild(Spy);
	}
	#endregion
	#region Button callback
	void sendButton(CEvent e)
	{
		buttonsAudio.PlayOneShot(buttonClick);
		if (((MovieClip)e.currentTarget).currentLabel == "confirm")
		{
			FleetMissionController.SetSpyFleet(SpyFleet);
			if (FleetMissionController.CheckAllParam())
			{
				FleetMissionController.SendFleet();
				// Probes are deducted only if CheckAllParam passes, but the menu closes either
				// way.
				UniverseSystemInfo.Ships[(int)Enumchic.AvailableShipTypes.EspionageProbe] -= SpyFleet;
			}
			CloseMenu();
		}
		else
		{
			// With zero selected, the plain "click" animation plays and nothing is stored.
			if (curSpyFleet > 0)
			{
				SpyFleet = curSpyFleet;
				((MovieClip)e.currentTarget).gotoAndPlay("clickConfirm");
			}
			else
			{
				((MovieClip)e.currentTarget).gotoAndPlay("click");
			}
		}
	}
	#endregion

	public void startDrag(CEvent e)
	{
		// Only the first enter captures the handle, showing frame 2 until a leave, release or
		// removal restores frame 1.
		if (scrollerDrag == null)
		{
			scrollerDrag = (MovieClip)e.currentTarget;
			scrollerDrag.gotoAndStop(2);
			print("start drag rec");
		}
	}

	public void stopDrag(CEvent e)
	{
		if (scrollerDrag != null)
		{
			scrollerDrag.gotoAndStop(1);
			scrollerDrag = null;
		}
	}

	public void jump(CEvent e)
	{
		// Only the handle moves here; curSpyFleet and the texts change only when Update processes
		// a drag.
		scroller.x = Input.mousePosition.x;
	}

	#region Update
	void Update()
	{

		if (Input.GetMouseButton(0))
		{
			if (scrollerDrag != null)
			{
				// A mouse outside the track is ignored, leaving the handle and count at their last
				// valid values.
				if (Input.mousePosition.x >= sumStart.x)
				{
					if (Input.mousePosition.x <= sumEnd.x)
					{
						scrollerDrag.x = Input.mousePosition.x;
						float trackLength = sumStart.x - sumEnd.x;
						float dragOffset = sumStart.x - scrollerDrag.x;
						// trackLength and dragOffset are both negative because the track runs left to right, so
						// their ratio is the handle's fraction along it. Example: start 100, end
						// 500, mouse 300 gives 0.5, and with 10 ships that is 5 spies.
						curSpyFleet = Mathf.RoundToInt(dragOffset * UniverseSystemInfo.Ships[(int)Enumchic.AvailableShipTypes.EspionageProbe] / trackLength);
						Spy.getChildByName<MovieClip>("scroll3").getChildByName<TextField>("NameTxt").text = curSpyFleet + "/" + UniverseSystemInfo.Ships[(int)Enumchic.AvailableShipTypes.EspionageProbe];
						fillTextFields();

					}
				}
			}
		}
		if (isMenuOpen && Input.GetMouseButtonDown(0))
		{
			// The window is 1542 by 435 reference pixels scaled, so at scale 0.5 it is 771 by
			// 217.5.
			Rect window = new Rect(Screen.width / 2 - 772*scale, Screen.height / 2 - 233.5f * scale, 1542f * scale, 435f * scale);
			//из экранной координаты - в координату GUI
			if (!window.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				CloseMenu();
			}
		}

	}
	#endregion
}
