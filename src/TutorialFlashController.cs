/*
 * Runs a scripted tutorial in which the player builds a metal mine, a solar plant and a research
 * lab, then a combustion drive, using MovieClip menus drawn on a pumpkin stage. Start creates and
 * wires every menu clip, and a short Invoke hides them all until startArkGUI shows the first
 * menus. From then on the single tutorialStep field is the shared state: each click handler and
 * each frame script on the clips switches on it, so the same button or animation frame does
 * different things at different stages. Closing menus play backwards into frames whose scripts
 * rewind the aim circle, and the circle's frame-1 script, fly, moves the camera to the next target
 * and reopens a menu there. The build menu's Upgrade and Finish buttons start the building effect
 * and, through prepareCameraFly, advance tutorialStep and queue the next narration line, until a
 * coroutine loads the "Adapter" scene.
 */
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using System.Timers;

public class TutorialFlashController : MonoBehaviour
{
	public enum MainGUIBuildings {ArkShip, ResearchLab, StandartBuilding, ShipYard};
	/// <summary>
	/// Tutorial stages. The click handlers below act only on the values they list and do nothing
	/// for the rest, so a click made at the wrong stage is ignored; the build menu's Finish button
	/// is the exception and always plays its click before prepareCameraFly checks the stage.
	/// </summary>
	public enum TutorialSteps {
		Greetings,
		MetallMine,
		CrystallMine_Main,
		CrystallMine_Grade,
		Energy,
		Energy_BuildMenu,
		DeuteriumMine,
		DeuteriumBuildMenu,
		ResearchLab,
		ResearchLabBuildMenu,
		CombustionDrive,
		CombustionDriveBuildMenu,
		CombustionDrivePrepare,
		Congratulations
	};
	/// <summary>
	/// Holds the AnimatedTextScript used for narration. Start does not assign it, so it has to be
	/// set on the component before the first popup call.
	/// </summary>
	public GameObject cameraOverlayHandler;
	/// <summary>
	/// Shared state read by every handler and frame script. Start overwrites it with Greetings, so
	/// a value set in the Inspector does not survive.
	/// </summary>
	public TutorialSteps tutorialStep;
	/// <summary>
	/// These building references are replaced in Start by GameObject.Find results.
	/// </summary>
	public GameObject metallMine;
	public GameObject arkShip;
	public GameObject crystallMine;
	public GameObject solarPlant;
	public GameObject deuteriumPlant;
	public GameObject researchLab;

	private MovieClip circle;

	private MovieClip rightThreeButtons;
	private MovieClip rightFourButtons;
	private MovieClip rightFiveButtons;
	private MovieClip rightSixButtons;

	/// <summary>
	/// Right-hand menu that the Greetings click plays backwards. Start seeds it with
	/// rightThreeButtons, so that click has a menu to close.
	/// </summary>
	private MovieClip currentRightMenuState;

	private MovieClip leftThreeButtons;
	private MovieClip leftFourButtons;

	private MovieClip buildMenu;

	public MainGUIBuildings currentBuildingTarget;
	public MainGUIBuildings needHideGuiTarget;

	private GUIArkMenusLabels arkLablesHandler;
	private GUIResearchLabLabels researchLabLabelsHandler;


	/// <summary>
	/// Scratch array reused by several methods. Each caller fills it just before passing it to
	/// initializeLables.
	/// </summary>
	private string[] labels;

	private Stage OurStage;

	private GameObject objectOwner;
	private AbstractEconomicsObjectController abstractControll;
	private bool hideAddButton;
	private bool needWaitServ;

	//sounds
	public AudioClip buttonClick;
	public AudioClip openMenu;
	public AudioClip upgradeButton;
	public AudioClip cancelButton;
	
	public AudioSource buttonsAudio;
	public AudioSource guiAudio;
	/// <summary>
	/// Build-effect instance spawned by InstantiateWorkers and removed by DestroyWorkers.
	/// </summary>
	GameObject workersEffect;

	// Use this for initialization
	void Start ()
	{
		buttonsAudio = GameObject.Find("SoundForButtons").audio;
		guiAudio = GameObject.Find("SoundForGui").audio;
		
		// GameObject.Find returns only active objects, so each building is looked up before
		// SetActive(false). The stored references are the only way to reactivate these buildings
		// later in prepareCameraFly.
		arkShip = GameObject.Find ("Mothership");
		
		crystallMine = GameObject.Find ("ResBase2");
		crystallMine.SetActive(false);
		
		metallMine = GameObject.Find ("ResBase");
		tutorialStep = TutorialSteps.Greetings;
		
		solarPlant = GameObject.Find ("EnergyBase");
		
		deuteriumPlant = GameObject.Find ("ResBase3");
		deuteriumPlant.SetActive(false);
		
		researchLab = GameObject.Find ("ResearchLab");
		researchLab.SetActive(false);

		currentBuildingTarget = MainGUIBuildings.ArkShip;

		arkLablesHandler = new GUIArkMenusLabels ();
		researchLabLabelsHandler = new GUIResearchLabLabels ();

		// Stage comes from the InteractiveMovieClipBehaviour on the same GameObject; Start throws
		// if that component is missing.
		OurStage = GetComponent<InteractiveMovieClipBehaviour> ().stage;

		circle = new MovieClip ("FlashGUI/animationSources/scene_3fla.swf:Aim_Circle");
		// fly is bound to frame 1 of the circle, so it runs whenever the circle plays back to that
		// frame, as it does after backCircle rewinds it.
		circle.addFrameScript (1, fly);

		buildMenu = new MovieClip ("FlashGUI/animationSources/scene_3fla.swf:RightMenu");
		// Frame labels on the build menu act as callbacks. end1 and end3 start blinks, idle and
		// backCircle rewind the circle, and the show and grade labels fill the price text for the
		// current stage.
		buildMenu.addFrameScript ("end1", enableTutorialBuildMenuUpgradeButtonBlink);
		buildMenu.addFrameScript ("end3", enableTutorialBuildMenuFinishButtonBlink);
		buildMenu.addFrameScript ("idle", backCircle);
		buildMenu.addFrameScript ("backCircle", backCircle);
		buildMenu.addFrameScript ("showBuildMenu", initializeBuildMenuLables);

		buildMenu.addFrameScript ("hideButton1", hideButton);
		buildMenu.addFrameScript ("hideButton2", hideButton);

		buildMenu.addFrameScript ("showAddButtons", initializeGradeMenuLables);
		buildMenu.addFrameScript ("showGradeMenu", initializeGradeMenuLables);

		// The Back caption is written while the clip stands on the showAddButtons frame, where
		// buttonBack is looked up.
		buildMenu.gotoAndStop ("showAddButtons");

		buildMenu.getChildByName<MovieClip> ("buttonBack")
			.getChildByName<TextField> ("btnText").text = "Back";

		buildMenu.getChildByName<MovieClip> ("buttonActiveGrade").addEventListener (MouseEvent.CLICK, buildMenuGradeButton_DispatcherTutor);

		buildMenu.getChildByName<MovieClip> ("buttonFinish").addEventListener (MouseEvent.CLICK, buildMenuFinishButton_DispatcherTutor);

		leftThreeButtons = new MovieClip ("FlashGUI/animationSources/scene_3fla.swf:LeftMenuThreeButtons");
		leftFourButtons = new MovieClip ("FlashGUI/animationSources/scene_3fla.swf:LeftMenuFourButtons");

		leftThreeButtons.addFrameScript ("idle", backCircle);
		leftFourButtons.addFrameScript ("idle", backCircle);
		
		// Each menu is parked on its end frame while its buttons are looked up. The script on that
		// end label fires later, each time the menu plays forward to it.
		leftFourButtons.gotoAndStop ("4end");
		leftFourButtons.addFrameScript (2, initializeLeftFourButtonsLables); 
		// button2 and button4 share leftButton2_DispatcherTutor, which tells them apart only by
		// tutorialStep (Energy for button2, ResearchLab for button4).
		leftFourButtons.getChildByName<MovieClip> ("button1").addEventListener (MouseEvent.CLICK, leftButton1_DispatcherTutor);
		leftFourButtons.getChildByName<MovieClip> ("button2").addEventListener (MouseEvent.CLICK, leftButton2_DispatcherTutor);
		leftFourButtons.getChildByName<MovieClip> ("button4").addEventListener (MouseEvent.CLICK, leftButton2_DispatcherTutor);
		leftFourButtons.addFrameScript ("4end", enableLeftButtonTutorialBlink);

		leftThreeButtons.gotoAndStop ("3end");
		leftThreeButtons.addFrameScript (2, initializeLeftThreeButtonsLables);
		// The research-lab left menu's button1 also goes to leftButton2_DispatcherTutor, handled
		// there by the CombustionDrive case.
		leftThreeButtons.getChildByName<MovieClip> ("button1").addEventListener (MouseEvent.CLICK, leftButton2_DispatcherTutor);

		rightThreeButtons = new MovieClip ("FlashGUI/animationSources/scene_3fla.swf:RightMenuThreeButtons");
		rightFourButtons = new MovieClip ("FlashGUI/animationSources/scene_3fla.swf:RightMenuFourButtons");
		rightFiveButtons = new MovieClip ("FlashGUI/animationSources/scene_3fla.swf:RightMenuFiveButtons");
		rightSixButtons = new MovieClip ("FlashGUI/animationSources/scene_3fla.swf:RightMenuSixButtons");

		rightFiveButtons.addFrameScript ("idle", refreshRightMenuSwitcher);
		rightFiveButtons.gotoAndStop ("5end");
		// rightFive button3 and rightSix button3 share rightButton3_DispatcherTutor
		// (CombustionDriveBuildMenu and DeuteriumBuildMenu respectively).
		rightFiveButtons.getChildByName<MovieClip> ("button3").addEventListener (MouseEvent.CLICK, rightButton3_DispatcherTutor);

		rightSixButtons.addFrameScript ("idle", refreshRightMenuSwitcher);
		rightFourButtons.gotoAndStop ("4end");
		rightSixButtons.gotoAndStop ("6end");
		rightSixButtons.addFrameScript ("6end", enableTutorialButtonBlink);
		rightSixButtons.getChildByName<MovieClip> ("button1").addEventListener (MouseEvent.CLICK, rightButton1_DispatcherTutor);
		rightSixButtons.getChildByName<MovieClip> ("button2").addEventListener (MouseEvent.CLICK, rightButton2_DispatcherTutor);
		rightSixButtons.getChildByName<MovieClip> ("button3").addEventListener (MouseEvent.CLICK, rightButton3_DispatcherTutor);

		rightThreeButtons.gotoAndStop ("3end");
		// Unlike rightSix's buttons, this one skips a per-button filter and goes straight to
		// HideAllTutor, which does its own stage check.
		rightThreeButtons.getChildByName<MovieClip> ("button1").addEventListener (MouseEvent.CLICK, rightButton_DispatcherTutor);
		rightThreeButtons.addFrameScript ("idle", rightThreeButtons_tutorialLogic);
		rightThreeButtons.addFrameScript ("3end", enableTutorialButtonBlink);

		rightThreeButtons.addFrameScript ("showRightMenu", playOpenningSound);

		currentRightMenuState = rightThreeButtons;

		OurStage.addChild (circle);

		OurStage.addChild (rightThreeButtons); 
		OurStage.addChild (rightFourButtons);
		OurStage.addChild (rightFiveButtons);
		OurStage.addChild (rightSixButtons);

		OurStage.addChild (leftThreeButtons);
		OurStage.addChild (leftFourButtons);
		OurStage.addChild (buildMenu);

		// Both run 0.01 s later, after every clip has been added to the stage. BugFix hides all
		// menus, and the other writes the Finish and Cancel captions on the build menu's end2
		// frame.
		Invoke("BugFix", 0.01f);
		Invoke("bugFix_Button_END_Finish_Labels", 0.01f);
	}

	void playOpenningSound (CEvent e)
	{
		guiAudio.PlayOneShot(openMenu);
	}

	/// <summary>
	/// Leaves the build menu stopped on end2 with its Finish and Cancel captions set. BugFix keeps
	/// the menu hidden until a later step shows it.
	/// </summary>
	void bugFix_Button_END_Finish_Labels ()
	{
		buildMenu.gotoAndStop ("end2");
		buildMenu.getChildByName<MovieClip> ("buttonFinish").getChildByName<TextField> ("btnText").text = "Finish";
		buildMenu.getChildByName<MovieClip> ("buttonCancel").getChildByName<TextField> ("btnText").text = "Cancel";
	}
	
	/// <summary>
	/// Starts the left-four menu and the circle, then hides every menu clip. The stage stays empty
	/// until startArkGUI or a later step makes a menu visible again.
	/// </summary>
	public void BugFix ()
	{
		leftFourButtons.gotoAndPlay ("showLeftMenuFourButtons");
		circle.gotoAndPlay ("idle");

		rightThreeButtons.visible = false;						
		rightFourButtons.visible = false;
		rightFiveButtons.visible = false;
		rightSixButtons.visible = false;

		buildMenu.visible = false;

		leftThreeButtons.visible = false;
		leftFourButtons.visible = false;
	}
	
	/// <summary>
	/// Entry point for the ark-ship menus. It moves the controller onto the Mothership and opens
	/// the left four-button menu, which blinks button1 in Greetings once it reaches 4end. It also
	/// opens the right three-button menu with ark label set 3 and shows the circle.
	/// </summary>
	public void startArkGUI ()
	{
		transform.position = GameObject.Find ("Mothership").transform.position;
		
		leftFourButtons.visible = true;
		leftFourButtons.gotoAndPlay ("showLeftMenuFourButtons");
	
		labels = arkLablesHandler.getRigthLables (3);
		rightThreeButtons.visible = true;
		rightThreeButtons.gotoAndPlay ("showRightMenu");
		initializeLables (rightThreeButtons, labels);
		circle.gotoAndPlay ("show");
	}

	/// <summary>
	/// Runs when the left four-button menu reaches 4end. It blinks the button the current stage
	/// expects, and these are exactly the three buttons that have click listeners.
	/// </summary>
	void enableLeftButtonTutorialBlink (CEvent e)
	{
		switch (tutorialStep)
		{
		case TutorialSteps.Greetings:
			leftFourButtons.getChildByName<MovieClip> ("button1").gotoAndPlay ("tutorialBlink");
			break;
		case TutorialSteps.Energy:
			leftFourButtons.getChildByName<MovieClip> ("button2").gotoAndPlay ("tutorialBlink");
			break;
		case TutorialSteps.ResearchLab:
			leftFourButtons.getChildByName<MovieClip> ("button4").gotoAndPlay ("tutorialBlink");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Runs on the three-button menu's idle frame. Only in MetallMine, after the Greetings click
	/// has closed that menu, does it open the six-button menu with ark label set 0 and make it the
	/// current right menu.
	/// </summary>
	void rightThreeButtons_tutorialLogic (CEvent e)
	{
		if (tutorialStep == TutorialSteps.MetallMine)
		{
			labels = arkLablesHandler.getRigthLables (0);			
			rightSixButtons.visible = true;
			rightSixButtons.gotoAndPlay ("showRightMenu");
			initializeLables (rightSixButtons, labels);		
			currentRightMenuState = rightSixButtons;
		}
	}

	/// <summary>
	/// Greetings click: plays the click, closes the open right menu, swaps the narration line and
	/// advances to MetallMine. The closing animation reaches its idle frame on later frames, after
	/// the stage has changed, so rightThreeButtons_tutorialLogic and fly see MetallMine.
	/// </summary>
	void leftButton1_DispatcherTutor (CEvent e)
	{
		switch (tutorialStep)
		{
		case TutorialSteps.Greetings:
			buttonsAudio.PlayOneShot(buttonClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			if (currentRightMenuState != null)
				currentRightMenuState.playBackwards ();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().hidePopup();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().setNextSpeach("Metall mine");
			tutorialStep = TutorialSteps.MetallMine;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Energy and ResearchLab reopen the right three-button menu with ark label sets 1 and 3, but
	/// they do not change the stage. enableTutorialButtonBlink advances it when that menu reaches
	/// 3end. CombustionDrive opens the five-button research menu and advances the stage at once.
	/// </summary>
	void leftButton2_DispatcherTutor (CEvent e)
	{
		switch (tutorialStep)
		{
		case TutorialSteps.Energy:
			buttonsAudio.PlayOneShot(buttonClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			labels = arkLablesHandler.getRigthLables (1);
			
			rightThreeButtons.gotoAndPlay ("showRightMenu");
			initializeLables (rightThreeButtons, labels);
			
			currentRightMenuState = rightThreeButtons;
			break;
		case TutorialSteps.ResearchLab:
			buttonsAudio.PlayOneShot(buttonClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			labels = arkLablesHandler.getRigthLables (3);			
			rightThreeButtons.gotoAndPlay ("showRightMenu");
			initializeLables (rightThreeButtons, labels);			
			currentRightMenuState = rightThreeButtons;
			break;
		case TutorialSteps.CombustionDrive:
			buttonsAudio.PlayOneShot(buttonClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			labels = researchLabLabelsHandler.getRigthLables (0);			
			rightFiveButtons.visible = true;
			
			rightFiveButtons.gotoAndPlay ("showRightMenu");
			initializeLables (rightFiveButtons, labels);
			
			// The blink starts 0.5 s later, after the five-button menu has started its show
			// animation.
			Invoke("enableRightButtonBlink_CombustionStep", 0.5f);
			
			tutorialStep = TutorialSteps.CombustionDriveBuildMenu;			
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Stops the left button1 blink by sending it to idle, then blinks rightFive button3, the
	/// button wired to rightButton3_DispatcherTutor.
	/// </summary>
	void enableRightButtonBlink_CombustionStep ()
	{
		leftThreeButtons.getChildByName<MovieClip>("button1").gotoAndPlay("idle");
		rightFiveButtons.getChildByName<MovieClip> ("button3").gotoAndPlay ("tutorialBlink");
	}

	/// <summary>
	/// Frame-2 script: plays the open sound and fills the captions each time the menu passes frame
	/// 2 on its way in.
	/// </summary>
	void initializeLeftFourButtonsLables (CEvent e)
	{
		guiAudio.PlayOneShot(openMenu);
		labels = arkLablesHandler.getLeftLables ();
		initializeLables (leftFourButtons, labels);
	}

	void initializeLeftThreeButtonsLables (CEvent e)
	{
		guiAudio.PlayOneShot(openMenu);
		labels = researchLabLabelsHandler.getLeftLables ();
		initializeLables (leftThreeButtons, labels);
	}

	/// <summary>
	/// Writes labels[i] into the btnText of child "button" + (i + 1). For example, three labels
	/// fill button1 to button3 and leave any button4 as it was. labels must be non-null, and the
	/// clip must have a child for each entry.
	/// </summary>
	void initializeLables (MovieClip targetObject, string[] labels)
	{
		for (int i = 0; i < labels.Length; i++)
		{
			Debug.Log (targetObject + " label " + labels [i]);
			targetObject.getChildByName<MovieClip> ("button" + (i + 1))
				.getChildByName<TextField> ("btnText").text = labels [i];
		}
	}

	/// <summary>
	/// Idle-frame script of the five- and six-button menus. It plays the open sound and loads ark
	/// label set 0 for MetallMine or set 1 for Energy; Energy also points currentRightMenuState at
	/// rightThreeButtons. Any other stage leaves labels null.
	/// </summary>
	public void refreshRightMenuSwitcher (CEvent e)
	{
		guiAudio.PlayOneShot(openMenu);
		
		int labelsLength = 0;
		
		labels = null;
		
		switch (tutorialStep)
		{
		case TutorialSteps.MetallMine:
			labelsLength = 0;
			labels = arkLablesHandler.getRigthLables (labelsLength);
			break;
		case TutorialSteps.Energy:
			labelsLength = 1;
			labels = arkLablesHandler.getRigthLables (labelsLength);
		
			currentRightMenuState = rightThreeButtons;
			break;
		default:
			Debug.Log ("refresh right menu tutor ste is -" + tutorialStep);
			break;
		}
	}

	void rightButton_DispatcherTutor (CEvent e)
	{
		HideAllTutor (e);
	}	

	/// <summary>
	/// Runs at the build menu's end1 frame. In CombustionDrivePrepare the blink is handed to
	/// QuickMenuForTutorialScript and the local upgrade button is sent to idle; every other stage
	/// blinks the local upgrade button.
	/// </summary>
	void enableTutorialBuildMenuUpgradeButtonBlink (CEvent e)
	{
		if (tutorialStep == TutorialSteps.CombustionDrivePrepare)
		{			
			QuickMenuForTutorialScript.setTutorialStatus(true);			
			buildMenu.getChildByName<MovieClip> ("buttonActiveGrade").gotoAndPlay ("idle");
			QuickMenuForTutorialScript.enableTutorialBlink();
		}
		else
		{		
			buildMenu.getChildByName<MovieClip> ("buttonActiveGrade").gotoAndPlay ("tutorialBlink");
		}
	}

	/// <summary>
	/// Runs at 6end and 3end. For Energy, DeuteriumMine and ResearchLab it also advances to the
	/// matching BuildMenu stage, which is the value HideAllTutor accepts on the next click.
	/// MetallMine and CrystallMine_Main only blink, because HideAllTutor handles those stages
	/// directly.
	/// </summary>
	void enableTutorialButtonBlink (CEvent e)
	{
		switch (tutorialStep)
		{
		case TutorialSteps.MetallMine:
			rightSixButtons.getChildByName<MovieClip> ("button1").gotoAndPlay ("tutorialBlink");
			break;
		case TutorialSteps.CrystallMine_Main:
			rightSixButtons.getChildByName<MovieClip> ("button2").gotoAndPlay ("tutorialBlink");
			break;
		case TutorialSteps.Energy:
			rightThreeButtons.getChildByName<MovieClip> ("button1").gotoAndPlay ("tutorialBlink");
			tutorialStep = TutorialSteps.Energy_BuildMenu;
			break;
		case TutorialSteps.DeuteriumMine:
			rightSixButtons.getChildByName<MovieClip> ("button3").gotoAndPlay ("tutorialBlink");
			tutorialStep = TutorialSteps.DeuteriumBuildMenu;
			break;
		case TutorialSteps.ResearchLab:
			rightThreeButtons.getChildByName<MovieClip> ("button1").gotoAndPlay ("tutorialBlink");
			tutorialStep = TutorialSteps.ResearchLabBuildMenu;
			break;
		default:
			Debug.Log ("enable tut blink menu tutor ste is -" + tutorialStep);
			break;
		}
	}

	/// <summary>
	/// Six-button menu button1 passes the click on only for MetallMine, Energy or ResearchLab;
	/// HideAllTutor then ignores the last two.
	/// </summary>
	void rightButton1_DispatcherTutor (CEvent e)
	{
		switch (tutorialStep)
		{
		case TutorialSteps.MetallMine:
			HideAllTutor(e);
			break;
		case TutorialSteps.Energy:
			HideAllTutor(e);
			break;
		case TutorialSteps.ResearchLab:
			HideAllTutor(e);
			break;
		}	
	}	

	/// <summary>
	/// Six-button menu button2 passes the click on only in CrystallMine_Main.
	/// </summary>
	void rightButton2_DispatcherTutor (CEvent e)
	{
		switch (tutorialStep)
		{
		case TutorialSteps.CrystallMine_Main:
			HideAllTutor(e);			
			break;
		}
	}

	/// <summary>
	/// Passes the click on only in the two BuildMenu stages that use a button3.
	/// </summary>
	void rightButton3_DispatcherTutor (CEvent e)
	{
		switch (tutorialStep)
		{
		case TutorialSteps.DeuteriumBuildMenu:
			HideAllTutor(e);
			break;
		case TutorialSteps.CombustionDriveBuildMenu:
			HideAllTutor(e);
			break;
		}
	}

	/// <summary>
	/// Plays the click and plays backwards whichever menus are open at this stage. When those menus
	/// reach their idle frames, backCircle runs and rewinds the circle toward fly.
	/// CrystallMine_Main also advances to CrystallMine_Grade. CombustionDriveBuildMenu instead
	/// makes the build menu visible and closes the research menus.
	/// </summary>
	public void HideAllTutor (CEvent e)
	{
		switch (tutorialStep)
		{
		case TutorialSteps.MetallMine:
			buttonsAudio.PlayOneShot(buttonClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			
			leftFourButtons.playBackwards ();
			rightSixButtons.playBackwards ();
			break;
		case TutorialSteps.CrystallMine_Main:
			buttonsAudio.PlayOneShot(buttonClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			
			leftFourButtons.playBackwards ();
			rightSixButtons.playBackwards ();
			tutorialStep = TutorialSteps.CrystallMine_Grade;
			break;
		case TutorialSteps.Energy_BuildMenu:
			buttonsAudio.PlayOneShot(buttonClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			
			leftFourButtons.playBackwards ();
			rightThreeButtons.playBackwards ();
			break;
		case TutorialSteps.DeuteriumBuildMenu:
			buttonsAudio.PlayOneShot(buttonClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			
			leftFourButtons.playBackwards ();
			rightSixButtons.playBackwards ();
			break;
		case TutorialSteps.ResearchLabBuildMenu:
			buttonsAudio.PlayOneShot(buttonClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			
			leftFourButtons.playBackwards ();
			rightThreeButtons.playBackwards ();
			break;
		case TutorialSteps.CombustionDriveBuildMenu:
			buttonsAudio.PlayOneShot(buttonClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");	
			
			buildMenu.visible = true;
			
			leftThreeButtons.playBackwards ();
			rightFiveButtons.playBackwards();
			
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Idle-frame script of the left menus, and of the build menu's idle and backCircle labels. In
	/// CombustionDrive, set by tutorialResearchPart, it swaps the build menu for the research left
	/// menu with button1 blinking and reshows the circle. Otherwise it plays the circle backwards
	/// from idle, which leads it toward frame 1 and fly.
	/// </summary>
	void backCircle (CEvent e)
	{		
		if (tutorialStep == TutorialSteps.CombustionDrive)
		{			
			buildMenu.visible = false;
			leftThreeButtons.visible = true;
			
			leftThreeButtons.gotoAndStop ("3end");
			
			leftThreeButtons.getChildByName<MovieClip> ("button1").gotoAndPlay ("tutorialBlink");
			
			leftThreeButtons.gotoAndPlay ("showLeftMenuThreeButtons");
			circle.gotoAndPlay ("show");
		}
		else
		{
			circle.gotoAndPlay ("idle");
			circle.playBackwards ();
		}
	}

	/// <summary>
	/// Circle frame-1 script. Ark-ship stages fly the camera to the ship and reopen the left menus
	/// 1 s later. Building stages fly to the building and open the build menu there 1 s later.
	/// MetallMine opens its menu at once, and the two combustion stages reopen the circle and build
	/// menu where they are.
	/// </summary>
	void fly (CEvent e)
	{
		switch (tutorialStep)
		{
		case TutorialSteps.MetallMine:
			Camera.main.GetComponent<CameraFly>().FlyTo (metallMine);
			transform.position = metallMine.transform.position;
			
			metallMine.gameObject.GetComponentInChildren<Build_Upgrade>().setLevelTutor(0);
			
			circle.gotoAndPlay ("show");
			buildMenu.visible = true;
			buildMenu.gotoAndPlay ("showBuildMenu");
			break;
		case TutorialSteps.CrystallMine_Main:
			Camera.main.GetComponent<CameraFly>().FlyTo (arkShip);
			Invoke ("showMainShipAfterCrystallMine", 1f);
			break;
		case TutorialSteps.CrystallMine_Grade:
			Camera.main.GetComponent<CameraFly>().FlyTo (crystallMine);
			Invoke ("showCrystallTutorialMenu", 1f);
			break;
		case TutorialSteps.Energy:
			Camera.main.GetComponent<CameraFly>().FlyTo (arkShip);
			Invoke ("showEnergyArkShipTutorial", 1f);
			break;
		case TutorialSteps.Energy_BuildMenu:
			Camera.main.GetComponent<CameraFly>().FlyTo (solarPlant);
			solarPlant.gameObject.GetComponentInChildren<Build_Upgrade>().setLevelTutor(0);
			Invoke ("showEnergyBuildTutorial", 1f);
			break;
		case TutorialSteps.DeuteriumMine:
			Camera.main.GetComponent<CameraFly>().FlyTo (arkShip);
			Invoke ("showMainShipAfterCrystallMine", 1f);
			break;
		case TutorialSteps.DeuteriumBuildMenu:
			Camera.main.GetComponent<CameraFly>().FlyTo (deuteriumPlant);
			Invoke ("showDeuteriumBuildTutorial", 1f);
			break;
		case TutorialSteps.ResearchLab:
			Camera.main.GetComponent<CameraFly>().FlyTo (arkShip);
			Invoke ("showEnergyArkShipTutorial", 1f);
			break;
		case TutorialSteps.ResearchLabBuildMenu:
			Camera.main.GetComponent<CameraFly>().FlyTo (researchLab);
			Invoke ("showResearchLabTutorialMenu", 1f);
			break;
		case TutorialSteps.CombustionDrivePrepare:
			circle.gotoAndPlay ("show");
			buildMenu.gotoAndPlay ("showBuildMenu");
			break;
		case TutorialSteps.CombustionDriveBuildMenu:
			circle.gotoAndPlay ("show");
			buildMenu.gotoAndPlay ("showBuildMenu");
			break;
		default:		
			break;
		}
	}
	
	/// <summary>
	/// These delayed helpers first move the controller onto the target, so the circle, the menu and
	/// any workers spawned later appear over that building.
	/// </summary>
	void showResearchLabTutorialMenu ()
	{
		transform.position = researchLab.transform.position;
		circle.gotoAndPlay ("show");
		buildMenu.visible = true;
		buildMenu.gotoAndPlay ("showBuildMenu");
	}

	void showDeuteriumBuildTutorial ()
	{
		transform.position = deuteriumPlant.transform.position;
		circle.gotoAndPlay ("show");
		buildMenu.visible = true;
		buildMenu.gotoAndPlay ("showBuildMenu");		
	}

	void showEnergyBuildTutorial ()
	{
		transform.position = solarPlant.transform.position;
		circle.gotoAndPlay ("show");
		buildMenu.visible = true;
		buildMenu.gotoAndPlay ("showBuildMenu");		
	}

	/// <summary>
	/// Used for both Energy and ResearchLab. The left four-button menu reaching 4end then blinks
	/// button2 or button4.
	/// </summary>
	void showEnergyArkShipTutorial ()
	{
		transform.position = arkShip.transform.position;
		circle.gotoAndPlay ("show");
		leftFourButtons.gotoAndPlay ("showLeftMenuFourButtons");
	}
	
	void showCrystallTutorialMenu ()
	{
		transform.position = crystallMine.transform.position;
		circle.gotoAndPlay ("show");
		buildMenu.visible = true;
		buildMenu.gotoAndPlay ("showBuildMenu");
	}
	
	void showMainShipAfterCrystallMine ()
	{
		transform.position = arkShip.transform.position;
		circle.gotoAndPlay ("show");
		leftFourButtons.gotoAndPlay ("showLeftMenuFourButtons");
		rightSixButtons.gotoAndPlay ("showRightMenu");
	}

	/// <summary>
	/// showBuildMenu frame script: fills the build menu's price, time, name and level for the
	/// current stage. For example, ResearchLabBuildMenu takes 120 s, giving 0 h, 2 min, 0 s and
	/// costs of 1200, 650 and 250. Level reads 0 except in CombustionDrivePrepare, where it reads
	/// 1. A stage not listed keeps zeros and an empty title.
	/// </summary>
	void initializeBuildMenuLables (CEvent e)
	{
		int duration = 0, hours = 0;
		duration = 0;
		int mins, secs = 0;
		int metall = 0, crystal = 0, deuterium = 0;
		mins = 0;
		int level = 0;
		string title = string.Empty;
		
		switch (tutorialStep)
		{
		case TutorialSteps.MetallMine:
			// duration is a number of seconds. 39 gives hours 0, mins 0, secs 39, shown as
			// "0h:0m:39s". 240 in the later case gives "0h:4m:0s".
			duration = 39;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;

			
			metall = 100;
			crystal = 50;
			deuterium = 0;
			title = "Metal Mine";
			break;
		case TutorialSteps.CrystallMine_Grade:
			duration = 44;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;

			
			metall = 200;
			crystal = 100;
			deuterium = 0;
			title = "CrystalMine";
			break;
		case TutorialSteps.Energy_BuildMenu:
			duration = 54;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;

			metall = 250;
			crystal = 100;
			deuterium = 0;
			title = "Solar Plant";
			break;
		case TutorialSteps.DeuteriumBuildMenu:
			duration = 60;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;

			
			metall = 500;
			crystal = 350;
			deuterium = 0;
			title = "Deuterium Collector";
			break;
		case TutorialSteps.ResearchLabBuildMenu:
			duration = 120;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;

			
			metall = 1200;
			crystal = 650;
			deuterium = 250;
			title = "Research Laboratory";
			break;		
		case TutorialSteps.CombustionDrivePrepare:
			duration = 240;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;
			
			
			metall = 2400;
			crystal = 1300;
			deuterium = 500;			
			level = 1;
			title = "Research Laboratory";
			break;
		case TutorialSteps.CombustionDriveBuildMenu:
			duration = 240;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;

			
			metall = 2400;
			crystal = 1300;
			deuterium = 500;
			title = "Combustion Drive";
			break;
		default:
			Debug.Log ("pizdos");
			break;
		}		
			
		// Layout is three resource lines, a blank line, then the time. MetallMine gives "Me: 100",
		// "Cr: 50", "De: 0", an empty line, then "0h:0m:39s".
		buildMenu.getChildByName<MovieClip> ("Price")
			.getChildByName<TextField> ("PriceTxt").text = "Me: " + metall + "\nCr: " + crystal + "\nDe: " + deuterium + '\n' + '\n' + hours + "h:" + mins + "m:" + secs + "s";
		buildMenu.getChildByName<MovieClip> ("Name")
			.getChildByName<TextField> ("NameTxt").text = title;
		
		buildMenu.getChildByName<MovieClip> ("Level")
			.getChildByName<TextField> ("LevelTxt").text = "Level: " + level;
	}

	/// <summary>
	/// Frame script for showAddButtons and showGradeMenu. It fills the same fields from its own
	/// table, always shows Level 0 and rewrites the Finish and Cancel captions each time the clip
	/// reaches those frames. For example, CrystallMine_Grade uses 54 s, which shows as "0h:0m:54s".
	/// </summary>
	void initializeGradeMenuLables (CEvent e)
	{
		int duration = 0, hours = 0;
		duration = 0;
		int mins, secs = 0;
		int metall = 0, crystal = 0, deuterium = 0;
		mins = 0;
		string title = string.Empty;

		switch (tutorialStep)
		{
		case TutorialSteps.MetallMine:
			duration = 39;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;

			
			metall = 100;
			crystal = 50;
			deuterium = 0;
			title = "Metal Mine";
			break;
		case TutorialSteps.CrystallMine_Grade:
			duration = 54;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;

				
			metall = 200;
			crystal = 100;
			deuterium = 0;
			title = "CrystalMine";
			break;
		case TutorialSteps.Energy_BuildMenu:
			duration = 54;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;

			metall = 250;
			crystal = 100;
			deuterium = 0;
			title = "Solar Plant";
			break;
		case TutorialSteps.DeuteriumBuildMenu:
			duration = 60;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;


			metall = 500;
			crystal = 350;
			deuterium = 0;
			title = "Deuterium Collector";
			break;
		case TutorialSteps.ResearchLabBuildMenu:
			duration = 120;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;
			
			
			metall = 1200;
			crystal = 650;
			deuterium = 250;
			title = "Research Laboratory";
			break;
		case TutorialSteps.CombustionDriveBuildMenu:
			duration = 120;
			hours = duration / 3600;
			duration %= 3600;
			mins = duration / 60;
			secs = duration % 60;
			
			
			metall = 1200;
			crystal = 650;
			deuterium = 250;
			title = "Combustion Drive";
			break;
		default:
			Debug.Log ("pizdos");
			break;
		}

		buildMenu.getChildByName<MovieClip> ("Price")
			.getChildByName<TextField> ("PriceTxt").text = "Me: " + metall + "\nCr: " + crystal + "\nDe: " + deuterium + '\n' + '\n' + hours + "h:" + mins + "m:" + secs + "s";
		buildMenu.getChildByName<MovieClip> ("Name")
			.getChildByName<TextField> ("NameTxt").text = title;
	
		buildMenu.getChildByName<MovieClip> ("Level")
			.getChildByName<TextField> ("LevelTxt").text = "Level: 0";
		
		buildMenu.getChildByName<MovieClip> ("buttonFinish")
			.getChildByName<TextField> ("btnText").text = "Finish";
		
		buildMenu.getChildByName<MovieClip> ("buttonCancel")
			.getChildByName<TextField> ("btnText").text = "Cancel";
	}

	/// <summary>
	/// hideButton1 and hideButton2 frame script: resets buttonNotActiveGrade to frame 1 and hides
	/// its first2 child and its caption.
	/// </summary>
	void hideButton (CEvent e)
	{
		buildMenu.getChildByName<MovieClip> ("buttonNotActiveGrade").gotoAndStop (1);
		buildMenu.getChildByName<MovieClip> ("buttonNotActiveGrade").getChildByName<MovieClip> ("first2").visible = false;
		buildMenu.getChildByName<MovieClip> ("buttonNotActiveGrade").getChildByName<TextField> ("btnText").visible = false;
	}

	/// <summary>
	/// Clears the field after destroying, so a second call does nothing.
	/// </summary>
	public void DestroyWorkers ()
	{		
		if (workersEffect != null)
		{
			Destroy (workersEffect);
			workersEffect = null;
		}
	}

	/// <summary>
	/// Spawns BuildEffect at the controller's current position and points every LaserBuild target,
	/// workerFly center and LookAtTarget Target at the given object. workersEffect is overwritten,
	/// so only the most recent instance is tracked for DestroyWorkers.
	/// </summary>
	public void InstantiateWorkers (GameObject targetFORworkersAndLazerAndRotationLookAtInTutorBuildEffect)
	{		
		workersEffect = Instantiate (Resources.Load ("BuildEffect"), transform.position, Quaternion.identity)as GameObject;

		LaserBuild[] lazers = workersEffect.GetComponentsInChildren<LaserBuild> ();
		workerFly[] workers = workersEffect.GetComponentsInChildren<workerFly> ();
		LookAtTarget[] rotors = workersEffect.GetComponentsInChildren<LookAtTarget>();

		foreach (LaserBuild lazer in lazers)
		{
			lazer.target = targetFORworkersAndLazerAndRotationLookAtInTutorBuildEffect;
		}

		foreach (workerFly worker in workers)
		{
			worker.center = targetFORworkersAndLazerAndRotationLookAtInTutorBuildEffect;
		}

		foreach (LookAtTarget rotor in rotors)
		{
			rotor.Target = targetFORworkersAndLazerAndRotationLookAtInTutorBuildEffect;
		}
	}

	/// <summary>
	/// Upgrade button: in each listed stage it plays the upgrade sound and click, then moves the
	/// build menu to showAddButtons, which runs initializeGradeMenuLables. The metal mine and the
	/// solar plant also start Build_Upgrade and spawn workers, and the research lab only spawns
	/// workers.
	/// </summary>
	void buildMenuGradeButton_DispatcherTutor (CEvent e)
	{
		switch (tutorialStep)
		{
		case TutorialSteps.MetallMine:
			buttonsAudio.PlayOneShot(upgradeButton);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");

			buildMenu.gotoAndPlay ("showAddButtons");

			metallMine.GetComponentInChildren<Build_Upgrade>().build_and_upgrade(30f, 30f);

			InstantiateWorkers (metallMine);
			break;
		case TutorialSteps.DeuteriumBuildMenu:
			buttonsAudio.PlayOneShot(upgradeButton);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			
			buildMenu.gotoAndPlay ("showAddButtons");
			break;
		case TutorialSteps.CrystallMine_Grade:
			buttonsAudio.PlayOneShot(upgradeButton);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			
			buildMenu.gotoAndPlay ("showAddButtons");
			break;
		case TutorialSteps.Energy_BuildMenu:
			buttonsAudio.PlayOneShot(upgradeButton);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			
			buildMenu.gotoAndPlay ("showAddButtons");

			solarPlant.GetComponentInChildren<Build_Upgrade>().build_and_upgrade(30f, 30f);
			InstantiateWorkers (solarPlant);
			break;
		case TutorialSteps.ResearchLabBuildMenu:
			buttonsAudio.PlayOneShot(upgradeButton);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			
			buildMenu.gotoAndPlay ("showAddButtons");
			
			InstantiateWorkers (researchLab);
			break;
		case TutorialSteps.CombustionDriveBuildMenu:
			buttonsAudio.PlayOneShot(upgradeButton);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			
			buildMenu.gotoAndPlay ("showAddButtons");
			
			break;
		}
	}

	/// <summary>
	/// Runs at the build menu's end3 frame.
	/// </summary>
	void enableTutorialBuildMenuFinishButtonBlink (CEvent e)
	{
		buildMenu.getChildByName<MovieClip> ("buttonFinish").gotoAndPlay ("tutorialBlink");
	}

	/// <summary>
	/// Finish button: no stage check here. prepareCameraFly runs 0.3 s later and reads the stage at
	/// that moment.
	/// </summary>
	void buildMenuFinishButton_DispatcherTutor (CEvent e)
	{
		((MovieClip)e.currentTarget).gotoAndPlay ("click");
		buttonsAudio.PlayOneShot(upgradeButton);
		Invoke ("prepareCameraFly", 0.3f);
	}

	/// <summary>
	/// Advances the stage first: MetallMine and CrystallMine_Grade go to Energy, Energy_BuildMenu
	/// and DeuteriumBuildMenu go to ResearchLab, ResearchLabBuildMenu goes to
	/// CombustionDrivePrepare, and CombustionDriveBuildMenu goes to Congratulations. Each case then
	/// jumps the build menu to end2 and plays it backwards, so the frame scripts reached on the way
	/// back already see the new stage.
	/// </summary>
	void prepareCameraFly ()
	{
		switch (tutorialStep)
		{
		case TutorialSteps.MetallMine:
			tutorialStep = TutorialSteps.Energy;
		
			DestroyWorkers ();
			metallMine.GetComponentInChildren<Build_Upgrade>().cancel();
			metallMine.GetComponentInChildren<Build_Upgrade>().setLevelTutor(1);
			buildMenu.gotoAndPlay ("end2");
			buildMenu.playBackwards ();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().hidePopup();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().setNextSpeach("Energy");
			break;
		case TutorialSteps.CrystallMine_Grade:
			tutorialStep = TutorialSteps.Energy;	
			// Reactivates a building that Start deactivated, through the reference stored before
			// SetActive(false).
			crystallMine.SetActive(true);

			buildMenu.gotoAndPlay ("end2");
			buildMenu.playBackwards ();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().hidePopup();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().setNextSpeach("Energy");
			break;
		case TutorialSteps.Energy_BuildMenu:
			tutorialStep = TutorialSteps.ResearchLab;
			
			DestroyWorkers ();
			solarPlant.GetComponentInChildren<Build_Upgrade>().cancel();
			solarPlant.GetComponentInChildren<Build_Upgrade>().setLevelTutor(1);
			buildMenu.gotoAndPlay ("end2");
			buildMenu.playBackwards ();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().hidePopup();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().setNextSpeach("Research Lab");
			break;
		case TutorialSteps.DeuteriumBuildMenu:
			tutorialStep = TutorialSteps.ResearchLab;
			deuteriumPlant.SetActive(true);

			buildMenu.gotoAndPlay ("end2");
			buildMenu.playBackwards ();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().hidePopup();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().setNextSpeach("Research Lab");
			break;
		case TutorialSteps.ResearchLabBuildMenu:
			tutorialStep = TutorialSteps.CombustionDrivePrepare;
			
			DestroyWorkers ();
			researchLab.SetActive(true);

			buildMenu.gotoAndPlay ("end2");
			buildMenu.playBackwards ();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().hidePopup();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().setNextSpeach("Combustion Drive");
			break;
		case TutorialSteps.CombustionDriveBuildMenu:
			tutorialStep = TutorialSteps.Congratulations;

			researchLab.SetActive(true);
			
			buildMenu.gotoAndPlay ("end2");
			buildMenu.playBackwards ();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().hidePopup();
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().setNextSpeach("Congratulations");

			// Shows the final popup and starts the delayed scene load.
			cameraOverlayHandler.GetComponent<AnimatedTextScript>().playPopup();
			StartCoroutine(loadScene());
			break;
		default:
			Debug.Log ("i snova pizdos");
			break;
		}
	}
	
	/// <summary>
	/// Public hook that moves the tutorial into CombustionDrive. It rewinds the build menu from
	/// end1, and when the menu passes its idle or backCircle frame, backCircle opens the research
	/// left menu with button1 blinking.
	/// </summary>
	public void tutorialResearchPart ()
	{
		//research
		tutorialStep = TutorialSteps.CombustionDrive;
		buildMenu.gotoAndPlay ("end1");
		buildMenu.playBackwards ();
	}

	/// <summary>
	/// Waits 5.5 s so the congratulations popup stays up, then loads the "Adapter" scene by name.
	/// That scene must be included in the build settings for LoadLevel to find it.
	/// </summary>
	private IEnumerator loadScene()
	{
		yield return new WaitForSeconds(5.5f);
		Application.LoadLevel("Adapter");
	}
}
