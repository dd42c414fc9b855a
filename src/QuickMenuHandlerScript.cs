/*
 * Builds the quick-menu HUD from SWF movie clips on the overlay camera's stage and drives it from
 * timers and button clicks. Start creates the bottom-left button bar, the resources panel and the
 * hidden overview clip, then starts timers that refresh resource, energy and credit text from
 * EntityManager. The left buttons send the main menu to a building, open the fleet menu, or fly
 * the camera to an overview point and back. While the overview is open, each built building's clip
 * can be clicked to fly straight to that building. isButtonSelect, flyCorontineGo and overviewOpen
 * are shared guards that keep clicks from overlapping delayed selections and camera flights.
 */
using UnityEngine;
using System.Collections;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.display;
using pumpkin.text;

public class QuickMenuHandlerScript : MonoBehaviour
{
	/// <summary>
	/// Taken from the overlay behaviour in Start; every clip this class shows is added to or
	/// removed from it.
	/// </summary>
	public Stage stage;
	
	/// <summary>
	/// Button bar whose children btn0 to btn4 are the five left buttons; their indices are the ones
	/// stored in listSelectButton.
	/// </summary>
	private MovieClip bottomLeft;
	private MovieClip resources;
	private MovieClip bottomRight;
	private MovieClip bottomMiddle;
	
	/// <summary>
	/// Looked up on this GameObject in Start and used only to reach its stage.
	/// </summary>
	private MovieClipOverlayCameraBehaviour overlay;
	public MainMovieClipBehaviour mainMenu;
	
	private AudioClip buttonClick;
	public AudioSource buttonsAudio;
	public AudioSource guiAudio;
	/// <summary>
	/// Camera position for the overview; flyToViewPoint ends exactly here and flyFromViewPoint
	/// starts its interpolation from here.
	/// </summary>
	public GameObject pointOfView;
	/// <summary>
	/// Camera position captured when the overview opens, so the View button can fly back to it.
	/// </summary>
	private Vector3 startPos;
	/// <summary>
	/// True from the click that opens the overview until the flight back starts; while true, the
	/// building buttons ignore clicks.
	/// </summary>
	private bool overviewOpen = false;
	
	/// <summary>
	/// What the camera looked at before the overview opened; the return flight aims at it again.
	/// </summary>
	public GameObject startObject;
	/// <summary>
	/// The camera looks at this object on every step of the flight to the overview point.
	/// </summary>
	public GameObject lookingObject;
	
	private MovieClip overView;
	private EnergyBase1Model energy1Model;
	private EnergyBase2Model energy2Model;
	public GameObject Container;
	private MovieClip upperRight;
	private FleetMenu FleetScript;
	private CameraFly perspectCam;
	/// <summary>
	/// Set by each left-button click and cleared by asignSelect or hideSelect, so clicks arriving
	/// before the delayed selection lands are dropped.
	/// </summary>
	private bool isButtonSelect = false;
	/// <summary>
	/// True while either camera-flight coroutine runs; the View button ignores clicks until it is
	/// cleared.
	/// </summary>
	private bool flyCorontineGo = false;
	private CameraFly camScript;
	/// <summary>
	/// Clicked overview clip, stored by flyDispatcher and read by flyFlyFLY half a second later.
	/// </summary>
	private MovieClip currentClip;
	private AbstractEconomicsObjectController currentFlyTarget;
	private Vector3 flyPosTarget;
	/// <summary>
	/// Each old amount is the storage total from the previous tick, so the displayed gain is
	/// current minus old.
	/// </summary>
	public double oldR1Amount= 0;
	public double currentR1Amount=0;
	public double oldR2Amount= 0;
	public double currentR2Amount=0;
	public double oldR3Amount= 0;
	public double currentR3Amount=0;
	/// <summary>
	/// Index 0 holds the button to be shown as selected and index 1 the one selected before it,
	/// whose highlight must be reset.
	/// </summary>
	private int[] listSelectButton = new int[2];	
	void Awake()
	{
		
	}
	
	void Start ()
	{
		
		// All lookups here run once; later methods use the cached references and assume these
		// scene objects exist.
		FleetScript = GetComponent<FleetMenu>();
		Container = GameObject.Find("InteractiveObjects");
		// The as-casts yield null when a controller's Model is of a different type.
		energy1Model = ((EnergyBase1Controller) Container.GetComponentInChildren(typeof(EnergyBase1Controller))).Model as EnergyBase1Model;
		energy2Model = ((EnergyBase2Controller) Container.GetComponentInChildren(typeof(EnergyBase2Controller))).Model as EnergyBase2Model;
		perspectCam = Camera.main.GetComponent<CameraFly>();
		
		
		overviewOpen = false;
		mainMenu = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>();
		buttonClick = mainMenu.buttonClick;
		buttonsAudio = GameObject.Find("SoundForButtons").audio;
		guiAudio = GameObject.Find("SoundForGui").audio;
		
		overlay = GetComponent<MovieClipOverlayCameraBehaviour>();
		
		if (overlay == null) {
			Debug.Log("Can`t find overlay behaviour ");
		}
		
		stage = overlay.stage;
		// The bar sits at the left edge, halfway down; its scale is Screen.height/1536, so a
		// 768-pixel-high screen draws it at 0.5.
		bottomLeft = new MovieClip("FlashGUI/animationSources/QuickMenu.swf:main");
		bottomLeft.x = 0;
		// Screen.height/2 is integer division before the cast, so a 1081-pixel screen gives 540.
		bottomLeft.y = (float)(Screen.height/2);
		bottomLeft.scaleX = (((float)Screen.height)/1536);
		bottomLeft.scaleY = bottomLeft.scaleX;
		bottomLeft.looping = false; 
		// Listeners must be attached before the bar is added; this call also schedules btn0 as the
		// first selected button.
		addBottomLeftButtonListeners();
		stage.addChild(bottomLeft);
		
		// Centred horizontally at the top and scaled by Screen.width/2048, so a 1024-pixel-wide
		// screen gives 0.5.
		resources = new MovieClip("FlashGUI/animationSources/scene_3fla.swf:ResourcesPanel");
		resources.x = (float)(Screen.width/2);
		resources.y = 0;
		resources.scaleX = (((float)Screen.width)/2048);
		resources.scaleY = resources.scaleX;
		resources.play();
		resources.looping = false;
		
		// The first energy refresh comes after 0.1 s and repeats every 9.3 s; SetCredits runs only
		// after resources has been assigned because it reads from it.
		InvokeRepeating ("EnergyUpdate",0.1f, 9.3f);
		SetCredits();
		stage.addChild(resources);
		resources.getChildByName<MovieClip>("Credit").addEventListener(MouseEvent.CLICK, openShop);
		
		// Created hidden on frame 1 and kept off the stage until OverView(true) adds it.
		overView = new MovieClip("FlashGUI/animationSources/overview.swf:overview");
		overView.x = (float)(Screen.width/2);
		overView.y = (float)(Screen.height/2);
		overView.scaleX = (((float)Screen.height)/1536);
		overView.scaleY = (((float)Screen.height)/1536);
		overView.looping = false; 
		overView.gotoAndStop(1);
		
		// The three gain timers start at 11, 12 and 13 seconds and repeat every 10, so each
		// resource animates one second after the previous one. The old amount is seeded here so
		// the first tick shows the gain since startup.
		InvokeRepeating ("ShowMeMyAddMetall",11,10f);
		oldR1Amount = EntityManager.GetInstance().TotalR1InStorages;
		// The int cast drops the fraction before formatting, so 12.9 is shown as 12.
		resources.getChildByName<MovieClip>("Metall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR1InStorages);
		
		InvokeRepeating ("ShowMeMyAddCrystall",12f,10f);
		oldR2Amount = EntityManager.GetInstance().TotalR2InStorages;

		resources.getChildByName<MovieClip>("Crystall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR2InStorages);

		InvokeRepeating ("ShowMeMyAddDeit",13f,10f);
		oldR3Amount = EntityManager.GetInstance().TotalR3InStorages;

		resources.getChildByName<MovieClip>("Deuteriumm").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR3InStorages);
	}
	
	/// <summary>
	/// Shows the total and the gain since the last tick, then replays the clip from frame 3 and
	/// makes the current total the new baseline. A positive difference gets a plus sign and one
	/// decimal: old 100 and current 112.5 give "+12.5". Otherwise the raw difference is shown, so a
	/// drop from 112.5 to 110 shows "-2.5" and no change shows "0.0".
	/// </summary>
	void ShowMeMyAddMetall()
	{
		// The timer keeps firing after Start, so this skips the tick whenever either reference
		// reads as null, which Unity also reports for destroyed objects.
		if(mainMenu!= null && resources != null)
		{
			currentR1Amount = EntityManager.GetInstance().TotalR1InStorages;
			if(currentR1Amount-oldR1Amount>0)
			{
				resources.getChildByName<MovieClip>("Metall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR1InStorages);
				resources.getChildByName<MovieClip>("Metall").getChildByName<MovieClip>("Add").getChildByName<TextField>("AddText").text = "+"+ (currentR1Amount-oldR1Amount).ToString("0.0");
				resources.getChildByName<MovieClip>("Metall").gotoAndPlay(3);
				oldR1Amount = currentR1Amount;
			}
			else {resources.getChildByName<MovieClip>("Metall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR1InStorages);
				resources.getChildByName<MovieClip>("Metall").getChildByName<MovieClip>("Add").getChildByName<TextField>("AddText").text = ""+ (currentR1Amount-oldR1Amount).ToString("0.0");
				resources.getChildByName<MovieClip>("Metall").gotoAndPlay(3);
				oldR1Amount = currentR1Amount;}
			
		}
	}
	
	/// <summary>
	/// Same procedure as ShowMeMyAddMetall, applied to the second storage total and the "Crystall"
	/// clip, with one decimal.
	/// </summary>
	void ShowMeMyAddCrystall()
	{
		if(mainMenu!= null && resources != null)
		{
			currentR2Amount = EntityManager.GetInstance().TotalR2InStorages;
			if(currentR2Amount-oldR2Amount>0)
			{
				resources.getChildByName<MovieClip>("Crystall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR2InStorages);
				resources.getChildByName<MovieClip>("Crystall").getChildByName<MovieClip>("Add").getChildByName<TextField>("AddText").text = "+"+ (currentR2Amount-oldR2Amount).ToString("0.0");
				resources.getChildByName<MovieClip>("Crystall").gotoAndPlay(3);
				oldR2Amount = currentR2Amount;
			}
			else {resources.getChildByName<MovieClip>("Crystall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR2InStorages);
				resources.getChildByName<MovieClip>("Crystall").getChildByName<MovieClip>("Add").getChildByName<TextField>("AddText").text = ""+ (currentR2Amount-oldR2Amount).ToString("0.0");	
				resources.getChildByName<MovieClip>("Crystall").gotoAndPlay(3);
				oldR2Amount = currentR2Amount;}
			
		}
	}
	
	/// <summary>
	/// Same procedure for the third storage total and the "Deuteriumm" clip, but with two decimals,
	/// so a gain of 1.234 shows "+1.23".
	/// </summary>
	void ShowMeMyAddDeit()
	{
		if(mainMenu!= null && resources != null)
		{
			currentR3Amount = EntityManager.GetInstance().TotalR3InStorages;
			if(currentR3Amount-oldR3Amount>0)
			{
				resources.getChildByName<MovieClip>("Deuteriumm").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR3InStorages);
				resources.getChildByName<MovieClip>("Deuteriumm").getChildByName<MovieClip>("Add").getChildByName<TextField>("AddText").text = "+"+ (currentR3Amount-oldR3Amount).ToString("0.00");
				resources.getChildByName<MovieClip>("Deuteriumm").gotoAndPlay(3);
				oldR3Amount = currentR3Amount;
			}
			else {resources.getChildByName<MovieClip>("Deuteriumm").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR3InStorages);
				resources.getChildByName<MovieClip>("Deuteriumm").getChildByName<MovieClip>("Add").getChildByName<TextField>("AddText").text = ""+ (currentR3Amount-oldR3Amount).ToString("0.00");	
				resources.getChildByName<MovieClip>("Deuteriumm").gotoAndPlay(3);
				oldR3Amount = currentR3Amount;}
			
		}
	}
	
	/// <summary>
	/// The handler order fixes the button indices: btn0 ark, btn1 lab, btn2 shipyard, btn3 fleet
	/// and btn4 view. Each handler passes its own index to InvokeSelectButton.
	/// </summary>
	private void addBottomLeftButtonListeners()
	{
		bottomLeft.getChildByName<MovieClip>("btn0").addEventListener(MouseEvent.CLICK, leftMenu_btnArk_EventDispatcher); 
    	bottomLeft.getChildByName<MovieClip>("btn1").addEventListener(MouseEvent.CLICK, leftMenu_btnLab_EventDispatcher); 
    	bottomLeft.getChildByName<MovieClip>("btn2").addEventListener(MouseEvent.CLICK, leftMenu_btnShip_EventDispatcher);  
    	bottomLeft.getChildByName<MovieClip>("btn3").addEventListener(MouseEvent.CLICK, leftMenu_btnFleet_EventDispatcher);		
		bottomLeft.getChildByName<MovieClip>("btn4").addEventListener(MouseEvent.CLICK, View_Button_EventDispatcher);
		
		// Zero delay only defers the first highlight to Invoke; listSelectButton starts as zeros,
		// so btn0 is set to idle and then stopped on selected.
		InvokeSelectButton(0,0);
	}
	private void initializeBottomRightButtonListeners(CEvent e)
	{	
		bottomRight.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.CLICK, rightMenu_Button1_EventDispatcher); 
	   	bottomRight.getChildByName<MovieClip>("button2").addEventListener(MouseEvent.CLICK, rightMenu_Button2_EventDispatcher); 
	}
	
	/// <summary>
	/// Shifts the current selection into the previous slot, records the new one, and schedules
	/// asignSelect after the delay. Pressing btn2 while btn0 is selected leaves [0]=2 and [1]=0.
	/// </summary>
	public void InvokeSelectButton(int index,float delay)
	{
		listSelectButton[1] = listSelectButton[0];
		listSelectButton[0] = index;
		Invoke("asignSelect",delay);
	}
	
	/// <summary>
	/// Runs after the delay chosen by the click handler; clearing isButtonSelect here is what lets
	/// the next left-button click through.
	/// </summary>
	private void asignSelect()
	{
		isButtonSelect = false;
		realySelectBtn(listSelectButton[0]);
	}
	/// <summary>
	/// The previous button is set to idle first, so when index equals the previous one the button
	/// still ends on selected.
	/// </summary>
	public void realySelectBtn(int index)
	{
		bottomLeft.getChildByName<MovieClip>("btn"+listSelectButton[1]).gotoAndPlay("idle");
		bottomLeft.getChildByName<MovieClip>("btn"+index).gotoAndStop("selected");
		
	}
	
	/// <summary>
	/// Swaps current and previous so the highlight goes back to the earlier button: [0]=2 and [1]=0
	/// become [0]=0 and [1]=2, and asignSelect then idles btn2 and selects btn0. When the view
	/// button is current, all highlights are cleared instead.
	/// </summary>
	public void selectPrevBtn(float delay)
	{
		if(listSelectButton[0] == 4)
		{
			hideSelect();
			return;
		}
		int tempIndex=listSelectButton[0];
		listSelectButton[0] = listSelectButton[1];
		listSelectButton[1] = tempIndex;
		Invoke("asignSelect",delay);
		
	}
	
	/// <summary>
	/// Clears the debounce immediately and idles btn0 to btn4, leaving listSelectButton unchanged.
	/// The bound of 5 matches the five buttons wired in addBottomLeftButtonListeners.
	/// </summary>
	public void hideSelect()
	{
		isButtonSelect = false;
		for(int i = 0; i < 5; i++)
		{
			bottomLeft.getChildByName<MovieClip>("btn"+i).gotoAndPlay("idle");
		}
		print ("hide");
	}
	
	private void closeFleetMenu()
	{
		FleetScript.closeMenu();
	}
	
	/// <summary>
	/// Handler for btn2; it is skipped while a selection is pending, the main camera's CameraFly is
	/// flying, or the overview is open. The fleet menu is always closed first.
	/// </summary>
	private void leftMenu_btnShip_EventDispatcher(CEvent e)
	{
		if(isButtonSelect || perspectCam.flying || overviewOpen)
			return;
		isButtonSelect = true;
		
		Debug.Log("Button 1 pressed");		
		
		closeFleetMenu();
		// Proceeds only if the shipyard is not already the main menu's hide target and has been
		// built; otherwise only the cancel sound plays.
		if (mainMenu.needHideGuiTarget != MainMovieClipBehaviour.MainGUIBuildings.ShipYard && ((ShipYardController)FindObjectOfType(typeof(ShipYardController))).Model.Level > 0)
		{
			((MovieClip)e.currentTarget).gotoAndPlay("click");
			buttonsAudio.PlayOneShot(buttonClick);
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.ShipYard;
			// The flight goes to the shipyard controller's shipPoint, not the shipyard object
			// itself.
			mainMenu.objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<ShipYardController>().shipPoint;
			mainMenu.leftButtonNum = -1;
			mainMenu.HideAll();
		}
		else
		{
			((MovieClip)e.currentTarget).gotoAndPlay("click");
			buttonsAudio.PlayOneShot(mainMenu.cancelButton);
			
		}
		// Runs on both branches, so btn2 becomes selected after one second either way, and
		// isButtonSelect is cleared then.
		InvokeSelectButton(2,1f);
	}
	
	/// <summary>
	/// Handler for btn1; it has the same guards and structure as the shipyard handler, checking the
	/// research lab's level.
	/// </summary>
	private void leftMenu_btnLab_EventDispatcher(CEvent e)
	{
		if(isButtonSelect || perspectCam.flying || overviewOpen)
			return;
		isButtonSelect = true;
		
		Debug.Log("Button 2 pressed");		
		
		closeFleetMenu();
		
		if (mainMenu.needHideGuiTarget != MainMovieClipBehaviour.MainGUIBuildings.ResearchLab && ((ResearchLabController)FindObjectOfType(typeof(ResearchLabController))).Model.Level > 0)
		{
			((MovieClip)e.currentTarget).gotoAndPlay("click");
			buttonsAudio.PlayOneShot(buttonClick);
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.ResearchLab;
			// The fly target is found by its scene name, so the object must be named exactly
			// "Research".
			mainMenu.objectToFly = GameObject.Find("Research").gameObject;
			mainMenu.leftButtonNum = -1;
			mainMenu.HideAll();
		}
		else
		{
			((MovieClip)e.currentTarget).gotoAndPlay("click");
			buttonsAudio.PlayOneShot(mainMenu.cancelButton);
			
		}
		InvokeSelectButton(1,1f);
		
	}
	
	/// <summary>
	/// Handler for btn0; unlike the other building buttons it has no level check, so only the
	/// hide-target test can reject the click.
	/// </summary>
	private void leftMenu_btnArk_EventDispatcher(CEvent e)
	{
		if(isButtonSelect || perspectCam.flying || overviewOpen)
			return;
		isButtonSelect = true;
		
		Debug.Log("Button 3 pressed");		
		
		closeFleetMenu();
		if (mainMenu.needHideGuiTarget != MainMovieClipBehaviour.MainGUIBuildings.ArkShip )
		{
			((MovieClip)e.currentTarget).gotoAndPlay("click");
			buttonsAudio.PlayOneShot(buttonClick);
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.ArkShip;
			mainMenu.objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<MainShipController>().gameObject;
			mainMenu.leftButtonNum = -1;
			mainMenu.HideAll();
		}
		else
		{
			((MovieClip)e.currentTarget).gotoAndPlay("click");
			buttonsAudio.PlayOneShot(mainMenu.cancelButton);
		}
		InvokeSelectButton(0,1f);
	}
	
	/// <summary>
	/// Handler for btn3; it applies no building check, plays the click and opens the fleet menu.
	/// The selection lands after 0.5 s, half the delay used by the other buttons.
	/// </summary>
	private void leftMenu_btnFleet_EventDispatcher(CEvent e)
	{
		if(isButtonSelect || perspectCam.flying || overviewOpen)
			return;
		isButtonSelect = true;
		buttonsAudio.PlayOneShot(buttonClick);
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		FleetScript.StartFleetMenu();
		InvokeSelectButton(3,0.5f);
	}
	private void rightMenu_Button1_EventDispatcher(CEvent e)
	{
		Debug.Log("Demo1");
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
		
		Application.LoadLevel("Tutor");
	}
	
	private void rightMenu_Button2_EventDispatcher(CEvent e)
	{
		Debug.Log("Demo2");
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
		
		Application.LoadLevel("Base 1");
	}
	
	private void View_Button_EventDispatcher(CEvent e)
	{
		// Not guarded by overviewOpen, because this button both opens and closes the overview.
		if(flyCorontineGo || isButtonSelect || perspectCam.flying)
			return;
		// On the opening path the debounce is cleared by InvokeSelectButton after one second; on
		// the closing path hideSelect clears it at once.
		isButtonSelect = true;
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
		if (overviewOpen)
		{
			// A building clicked in the overview less than 0.5 s ago no longer flies: this flight back wins.
			CancelInvoke("flyFlyFLY");
			// Flies back to the position and look target captured when the overview opened.
			StartCoroutine(flyFromViewPoint(startPos, startObject));
			hideSelect();
			print ("playback");
		}
		else
		{
			
			Debug.Log ("Fly motherFucker");
			closeFleetMenu();
			// Static flag on CameraFly that the flight coroutines also set and clear; the closing
			// flight resets it at its end.
			CameraFly.view = true;
			mainMenu.HideAll();
			InvokeSelectButton(4,1f);
			bottomLeft.play();
			// Position and target must be captured before the coroutine starts moving the camera,
			// since both the outbound lerp and the return flight use them.
			startPos = Camera.main.transform.position;
			startObject = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
			StartCoroutine(flyToViewPoint(startPos));
		}
		// The toggle comes after the coroutine starts, and the flight's first synchronous step
		// does not read overviewOpen, so the order has no effect on it.
		overviewOpen = !overviewOpen;
	}
	
	/// <summary>
	/// Cancelling before restarting keeps repeated calls from stacking a second repeat of each
	/// timer; ResourceUpdate fires at once, then every 10 s.
	/// </summary>
	private void initializeResource(CEvent e)
	{
		CancelInvoke("ResourceUpdate");
		CancelInvoke("EnergyUpdate");
		InvokeRepeating ("ResourceUpdate",0,10f);
		InvokeRepeating ("EnergyUpdate",0.1f, 9.3f);
		SetCredits();
	}
	
	/// <summary>
	/// Refreshes the three totals without the gain animation, and only while this GameObject is
	/// active.
	/// </summary>
	private void ResourceUpdate()
	{
		if(gameObject.activeSelf){
		resources.getChildByName<MovieClip>("Metall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR1InStorages);
		resources.getChildByName<MovieClip>("Crystall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR2InStorages);
		resources.getChildByName<MovieClip>("Deuteriumm").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR3InStorages);}
	}
	
	/// <summary>
	/// Frame 1 marks a surplus and frame 2 a deficit. The balance is truncated to int, so producing
	/// 10 and using 10.6 gives -0.6, which truncates to 0 and still shows frame 1.
	/// </summary>
	private void EnergyUpdate()
	{
		if(gameObject.activeSelf){
			MovieClip energy = resources.getChildByName<MovieClip>("energy");
			int energyBalance = (int)(EntityManager.GetInstance().TotalEnergyProduce - EntityManager.GetInstance().TotalEnergyUse);
			if(energyBalance >= 0)
			{
				energy.gotoAndStop(1);
			}
			else
			{
				energy.gotoAndStop(2);
			}
			// The "0%" format multiplies the ratio by 100, so production 150 over use 120 shows
			// "125%".
			energy.getChildByName<TextField>("resourceAmount").text =((EntityManager.GetInstance().TotalEnergyProduce/EntityManager.GetInstance().TotalEnergyUse).ToString("0%"));
		}
	}
	private void initializeCredit(CEvent e)
	{
		SetCredits();
	}
	
	/// <summary>
	/// Writes the coin total as plain text on the Credit clip's label.
	/// </summary>
	public void SetCredits()
	{
		resources.getChildByName<MovieClip>("Credit").getChildByName<TextField>("btnText").text = (""+EntityManager.GetInstance().TotalCoins);
	}
	/// <summary>
	/// Refreshes the coin text the same way as SetCredits, then plays the Credit clip's "click"
	/// label.
	/// </summary>
	public void SetCreditBonus(int creBonus)
	{
		resources.getChildByName<MovieClip>("Credit").getChildByName<TextField>("btnText").text = (""+EntityManager.GetInstance().TotalCoins);
		resources.getChildByName<MovieClip>("Credit").gotoAndPlay("click");
	}
	
	/// <summary>
	/// Flies the camera from startCord to pointOfView in 40 steps about 0.021 s apart, roughly 0.84
	/// s plus frame rounding. t/40 only reaches 39/40 inside the loop, so the camera is snapped to
	/// pointOfView afterwards. The overview is shown and the main menu deactivated only after
	/// arrival.
	/// </summary>
	IEnumerator flyToViewPoint(Vector3 startCord)
	{
		CameraFly.view = true;
		mainMenu.leftButtonNum = -1;
		flyCorontineGo = true;
		mainMenu.HideAll();
		yield return (new WaitForEndOfFrame());
		
		for(int t = 0; t != 40;)
		{
			// Re-aiming each step keeps lookingObject centred while the position moves.
			Camera.main.transform.LookAt(lookingObject.transform);
			Camera.main.transform.position = Vector3.Lerp(startCord,pointOfView.transform.position,t/40f);
			yield return (new WaitForSeconds(0.021f));
			t++;
		}
		Camera.main.transform.position = pointOfView.transform.position;
		Camera.main.transform.LookAt(lookingObject.transform);
		OverView(true);
		mainMenu.gameObject.SetActive(false);
		ShowAllGologramsForBuildingsAddListeners();
		// Cleared last, so the View button stays blocked until the building clips are live.
		flyCorontineGo = false;
	}
	
	/// <summary>
	/// Flies from pointOfView, not from the camera's current position, to endCord in 40 steps 0.02
	/// s apart, aiming at lookOnIt throughout. Both the View button and flyFlyFLY use it. The
	/// overview clip is removed before the first yield, so it disappears at once.
	/// </summary>
	IEnumerator flyFromViewPoint(Vector3 endCord,GameObject lookOnIt)
	{
		ShowAllGologramsForBuildingsAddListeners();
		flyCorontineGo = true;
		OverView(false);
		yield return (new WaitForEndOfFrame());
		
		for(int t = 0; t != 40;)
		{
			Camera.main.transform.position = Vector3.Lerp(pointOfView.transform.position,endCord,t/40f);
			Camera.main.transform.LookAt(lookOnIt.transform);
			yield return (new WaitForSeconds(0.02f));
			t++;
		}
		Camera.main.transform.position = endCord;
		Camera.main.transform.LookAt(lookOnIt.transform);
		// The main menu's GameObject is reactivated before ShowAll is called on it, reversing the
		// deactivation done at the end of flyToViewPoint.
		mainMenu.gameObject.SetActive(true);
		mainMenu.ShowAll();
		CameraFly.view = false;
		flyCorontineGo = false;
		
		// Replays the button bar from frame 1 once the camera has landed.
		bottomLeft.gotoAndPlay(1);
	}
	
	/// <summary>
	/// Shows the overview on frame 2 and hides it on frame 1. Hiding is skipped when the stage does
	/// not contain the clip, so a second hide does nothing.
	/// </summary>
	private void OverView(bool on)
	{
		if(on)
		{
			overView.gotoAndStop(2);
			stage.addChild(overView);
		}
		else if(stage.contains(overView))
		{
			overView.gotoAndStop(1);
			stage.removeChild(overView);
		}
	}
	
	/// <summary>
	/// Walks the build manager's prefabs and matches each prefab name to a controller type. For
	/// each building whose level is above 0, the overview child clip of the same name plays
	/// "start", gets a flyDispatcher click listener, and has its level and one statistic written.
	/// Buildings at level 0 are left untouched, and unknown names go to the default case.
	/// </summary>
	private void ShowAllGologramsForBuildingsAddListeners()
	{
		
		foreach(GameObject building in EntityManager.GetInstance()._buildManager.Prefabs)
		{
			AbstractEconomicsObjectController controller;
			MovieClip mc;
			switch(building.name)
			{
			case "EnergyBase2":
				controller = Container.GetComponentInChildren<EnergyBase2Controller>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					// Energy buildings show their production with a leading plus sign.
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = "+"+((AbstractEnergyBaseModel)controller.Model).EnergyProduction;
				}
				break;
			case "ResBase":
				controller = Container.GetComponentInChildren<ResourceBase1Controller>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					
					// Shows hourly production scaled by the global energy factor; the "+0.00"
					// format prints a plus sign, so 120 times 0.75 shows "+90.00". text2 shows the
					// building's energy use with a minus sign.
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = (((AbstractResourceBaseModel)(controller.Model)).ProductionPerHour * EntityManager.GetInstance().TotalEnergyFactor).ToString("+0.00");
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text2").text = "-"+((AbstractResourceBaseModel)controller.Model).EnergyConsumption;
				}
				break;
			case "ResBase2":
				controller = Container.GetComponentInChildren<ResourceBase2Controller>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = (((AbstractResourceBaseModel)(controller.Model)).ProductionPerHour * EntityManager.GetInstance().TotalEnergyFactor).ToString("+0.00");
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text2").text = "-"+((AbstractResourceBaseModel)controller.Model).EnergyConsumption;
				}
				break;
			case "ResBase3":
				controller = Container.GetComponentInChildren<ResourceBase3Controller>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = (((AbstractResourceBaseModel)(controller.Model)).ProductionPerHour * EntityManager.GetInstance().TotalEnergyFactor).ToString("+0.00");
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text2").text ="-"+((AbstractResourceBaseModel)controller.Model).EnergyConsumption;
				}
				break;
			case "Storage":
				controller = Container.GetComponentInChildren<Storage1Controller>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					// Each storage pairs with one resource total: Storage with the first, Storage2
					// with the second and Storage3 with the third, shown as total over this
					// storage's capacity.
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR1InStorages) + "/" + Converter.resourseFormat(((AbstractStorageModel)(controller.Model)).Capacity);
				}
				break;
			case "Storage2":
				controller = Container.GetComponentInChildren<Storage2Controller>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR2InStorages) + "/" + Converter.resourseFormat(((AbstractStorageModel)(controller.Model)).Capacity);
				}
				break;
			case "Storage3":
				controller = Container.GetComponentInChildren<Storage3Controller>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR3InStorages) + "/" + Converter.resourseFormat(((AbstractStorageModel)(controller.Model)).Capacity);
				}
				break;
			case "EnergyBase":
				controller = Container.GetComponentInChildren<EnergyBase1Controller>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = "+"+((AbstractEnergyBaseModel)controller.Model).EnergyProduction;
				}
				break;
			case "Fabric":
				controller = Container.GetComponentInChildren<Fabric1Controller>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					// Shows the drop from 1/(1+L) to 1/(2+L): level 1 gives 1/2 - 1/3 ≈ 0.1667 and
					// level 2 gives 1/3 - 1/4 ≈ 0.0833. The "P" format multiplies by 100, so level
					// 1 prints about 16.67% under the current culture.
					float buff = (1f/(1+controller.Model.Level) - 1f/(2+controller.Model.Level));
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = "-"+buff.ToString("P");
				}
				break;
			case "Fabric2":
				controller = Container.GetComponentInChildren<Fabric2Controller>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = ""+EntityManager.GetInstance().Fabric2Divider+("");
				}
				break;
			case "ResearchLab":
				controller = Container.GetComponentInChildren<ResearchLabController>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
					// The code treats -1 as no research queued; any other value indexes
					// _buildQueue to name the item being explored.
					int number = EntityManager.GetInstance().TaskQueue.getResearchInQueue();
					if(number != -1)
						mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = ("Explore "+EntityManager.GetInstance().TaskQueue._buildQueue[number].NodeObject.controll.Name);
					else 
						mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("text1").text = "Waiting for order";
				}
				break;
			case "ShipYard":
				controller = Container.GetComponentInChildren<ShipYardController>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
					//set text
					mc.getChildByName<MovieClip>("Text").getChildByName<TextField>("lvl").text = ""+(controller.Model.Level)+("");
				}
				break;
			// The mothership clip becomes clickable but gets no text.
			case "Mothership":
				controller = Container.GetComponentInChildren<MainShipController>();
				if(controller.Model.Level > 0) 
				{
					mc = overView.getChildByName<MovieClip>(building.name);
					mc.gotoAndPlay("start");
					//addListeners
					mc.addEventListener(MouseEvent.CLICK,flyDispatcher);
				}
				break;
			default:
				print ("WTF");
				break;
			}
		}
	}
	
	/// <summary>
	/// Each click replaces the stored clip and restarts the 0.5 s timer, so only the last click
	/// within that window starts a flight. The View button cancels the same timer when it closes
	/// the overview.
	/// </summary>
	private void flyDispatcher(CEvent e)
	{
		currentClip = (MovieClip)e.currentTarget;
		camScript = Camera.main.GetComponent<CameraFly>();
		currentClip.gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
		CancelInvoke("flyFlyFLY");
		Invoke("flyFlyFLY",0.5f);
		
	}
	/// <summary>
	/// Clears the highlights, then finds the controller matching the clicked clip's name, which
	/// uses the same names as in ShowAllGologramsForBuildingsAddListeners. The target is the
	/// building position plus CameraFly's AdditionalVector. It points the camera script and the
	/// main menu at the building, toggles overviewOpen, and flies back from the overview point.
	/// Most buildings get the StandartBuilding category; the research lab, shipyard and mothership
	/// get their own.
	/// </summary>
	public void flyFlyFLY()
	{
		hideSelect();
		switch(currentClip.name)
		{
		case "EnergyBase2":
			
			currentFlyTarget = Container.GetComponentInChildren<EnergyBase2Controller>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			// Toggling mirrors the View button: a flight started from the open overview switches
			// overviewOpen off, so the left buttons work again.
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "ResBase":
			currentFlyTarget = Container.GetComponentInChildren<ResourceBase1Controller>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "ResBase2":
			currentFlyTarget = Container.GetComponentInChildren<ResourceBase2Controller>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "ResBase3":
			currentFlyTarget = Container.GetComponentInChildren<ResourceBase3Controller>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "Storage":
			currentFlyTarget = Container.GetComponentInChildren<Storage1Controller>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "Storage2":
			currentFlyTarget = Container.GetComponentInChildren<Storage2Controller>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "Storage3":
			currentFlyTarget = Container.GetComponentInChildren<Storage3Controller>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "EnergyBase":
			currentFlyTarget = Container.GetComponentInChildren<EnergyBase1Controller>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "Fabric":
			currentFlyTarget = Container.GetComponentInChildren<Fabric1Controller>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "Fabric2":
			currentFlyTarget = Container.GetComponentInChildren<Fabric2Controller>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "ResearchLab":
			currentFlyTarget = Container.GetComponentInChildren<ResearchLabController>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.ResearchLab;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "ShipYard":
			currentFlyTarget = Container.GetComponentInChildren<ShipYardController>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.ShipYard;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		case "Mothership":
			currentFlyTarget = Container.GetComponentInChildren<MainShipController>();
			flyPosTarget = currentFlyTarget.gameObject.transform.position+camScript.AdditionalVector();
			camScript.target = currentFlyTarget.gameObject.transform;
			camScript.newTarget = currentFlyTarget.gameObject.transform;
			overviewOpen = !overviewOpen;
			mainMenu.gameObject.transform.position = currentFlyTarget.gameObject.transform.position;
			mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.ArkShip;
			StartCoroutine(flyFromViewPoint(flyPosTarget,currentFlyTarget.gameObject));
			break;
		default:
			print ("WTF");
			break;
		}
	}
	/// <summary>
	/// A click plays the sound but starts the shop only while the Credit clip is before frame 3.
	/// The shop opens 0.5 s later, and the cancel keeps repeated clicks from queuing a second open.
	/// </summary>
	private void openShop(CEvent e)
	{
		buttonsAudio.PlayOneShot(buttonClick);
		if(resources.getChildByName<MovieClip>("Credit").currentFrame<3)
		{
			resources.getChildByName<MovieClip>("Credit").gotoAndPlay("openShop");
			CancelInvoke("showCloseShop");
			Invoke("showCloseShop",0.5f);
		}
		
	}
	/// <summary>
	/// Opens the ShopMenu on this GameObject and parks the Credit clip on "closeShop"; activeShop
	/// later returns it to idle.
	/// </summary>
	private void showCloseShop()
	{
		GetComponent<ShopMenu>().OpenShop();
		resources.getChildByName<MovieClip>("Credit").gotoAndStop("closeShop");
	}
	/// <summary>
	/// Returns the Credit clip to "idle" after 0.2 s; another call within that time restarts the
	/// delay instead of adding a second one.
	/// </summary>
	public void activeShop()
	{
		CancelInvoke("buttonCreditActive");
		Invoke("buttonCreditActive",0.2f);
	}
	private void buttonCreditActive()
	{
		resources.getChildByName<MovieClip>("Credit").gotoAndPlay("idle");
	}
	
	public void switchToMap(bool on)
	{
		if(!on)
		{
			// Leaving for the map closes an open overview and resets overviewOpen. No camera flight back
			// is started.
			bottomLeft.gotoAndStop(1);
			// The button bar is stopped on frame 1 before removal, so the opening animation plays
			// again when it is re-added.
			stage.removeChild(bottomLeft);
			if(overviewOpen)
			{
				OverView(false);
				overviewOpen = false;
			}
		}
		else
		{
			
			// Adds the bar back and replays it from frame 1; the overview stays closed until the
			// View button is clicked again.
			stage.addChild(bottomLeft);
			bottomLeft.gotoAndPlay(1);
		}
	}
}
