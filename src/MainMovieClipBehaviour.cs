/*
 * Runs a Flash-style overlay GUI, built from pumpkin.swf movie clips on the stage of the sibling
 * InteractiveMovieClipBehaviour, for the ark ship, the research lab, the shipyard and single
 * buildings. Start loads every clip once, wires click handlers, and registers frame scripts that
 * run code when an animation reaches a labelled frame. ShowAll adds the menu set picked by
 * currentBuildingTarget to the stage, and HideAll plays back the set recorded in
 * needHideGuiTarget. A button that leads elsewhere stores objectToFly and calls HideAll; the fly
 * frame script then moves the camera and clears the stage. Upgrade, cancel, finish and ship-build
 * clicks start work on the economics controllers or EntityManager, and Update polls their busy
 * flags to move the menus to their result frames.
 */
using System;
using System.Collections.Generic;
using upgradeinfo;
using pumpkin.swf;
using Code.Monodevelop;
using Code.Manager;
using static Enumchic;
using pumpkin.display;
using pumpkin.text;
using pumpkin.events;
using UnityEngine;
using Events;

/// <summary>
/// MonoBehaviour that needs an InteractiveMovieClipBehaviour on the same GameObject, because Start
/// takes its stage, and a main camera carrying CameraFly, whose newTarget and
/// InteractiveObjectsContainer most handlers read.
/// </summary>
public class MainMovieClipBehaviour : MonoBehaviour
{

    /// <summary>
    /// Aim circle drawn under every menu set; its "show" frame runs fly, so playing it backwards
    /// from "idle" in HideAll is what carries a pending camera flight.
    /// </summary>
    private MovieClip circle;

    private MovieClip rightThreeButtons;
    private MovieClip rightFourButtons;
    private MovieClip rightFiveButtons;
    private MovieClip rightSixButtons;
    /// <summary>
    /// The right-hand menu now on the stage, or null when none is open; left-button dispatchers
    /// swap it and HideAll plays it backwards only when it has moved off frame 1.
    /// </summary>
    private MovieClip currentRightMenuState;

    /// <summary>
    /// The left menu in use: leftFourButtons for the ark ship, leftThreeButtons for the research
    /// lab. ShowAll sets it, and HideAll and the left dispatchers use it without a null check.
    /// </summary>
    private MovieClip currentLeftMenuState;
    private MovieClip leftThreeButtons;
    private MovieClip leftFourButtons;
    private MovieClip buildMenu;

    /// <summary>
    /// The menu set the next ShowAll will open. Dispatchers set it before calling HideAll, and the
    /// right-button and left-button tables branch on it.
    /// </summary>
    public MainGUIBuildings currentBuildingTarget;
    /// <summary>
    /// The menu set now shown, written only by ShowAll. HideAll branches on this one, so that after
    /// a dispatcher changes currentBuildingTarget the old set is still torn down.
    /// </summary>
    public MainGUIBuildings needHideGuiTarget;

    /// <summary>
    /// Non-null means a camera flight is pending. fly consumes it and resets it to null, and while
    /// it is set the label frame scripts for the left and right menus do nothing.
    /// </summary>
    public GameObject objectToFly;

    GUIResearchLabLabels researchLabLabelsHandler;
    ShipYardMenusLabels shipYardLabelsHandler;
    GUIArkMenusLabels arkLablesHandler;
    
    public AudioSource buttonsAudio;
    public AudioSource guiAudio;
    /// <summary>
    /// Scratch label array shared by the left, right and shipyard menus; each caller fills it just
    /// before passing it to initializeLables.
    /// </summary>
    string[] labels;


    /// <summary>
    /// Zero-based index of the selected left button, or -1 when none is selected; the right-button
    /// dispatchers read it to choose which building to fly to.
    /// </summary>
    public int leftButtonNum;

    private Stage OurStage;
    /// <summary>
    /// objectOwr and controll cache the camera's current target and its economics controller. Most
    /// handlers reload them from CameraFly.newTarget, while Update, checkResourse and SetTimer use
    /// the cached values.
    /// </summary>
    GameObject objectOwr;
    AbstractEconomicsObjectController controll;
    /// <summary>
    /// Picks the result frame in Update: false after an upgrade click and true after cancel or
    /// finish.
    /// </summary>
    bool hideAddButton;
    /// <summary>
    /// Set by the upgrade, cancel and finish handlers; Update waits for it and for
    /// controll.coroutineGo to clear before it shows the result, and fly clears it.
    /// </summary>
    bool needWaitServ;
    /// <summary>
    /// When true, the listener frame scripts remove the back (and cancel and finish) handlers
    /// instead of adding them, and reset the flag.
    /// </summary>
    bool playBack;
    public AudioClip buttonClick;
    public AudioClip openMenu;
    public AudioClip upgradeButton;
    public AudioClip cancelButton;
    /// <summary>
    /// Filled by the dependency popups with the clicked dependency's GameObject and level just
    /// before the flight to it.
    /// </summary>
    GameObject selectedInPopupRestObject;
    int levelOfPopupRestObject;
    string nameOfPopupRestObject;
    /// <summary>
    /// Set by HideAll when a single-building menu closes, and reset by the build and upgrade label
    /// frame scripts.
    /// </summary>
    public bool dontPlayBackAudio;
    /// <summary>
    /// True when the last hideButton check found the upgrade conditions unmet; it blocks
    /// buildMenuGradeButton_Dispatcher until a later check passes.
    /// </summary>
    bool upgradeButtonHide;

    /// <summary>
    /// Menu sets this behaviour can show; StandartBuilding is the build or upgrade panel of a
    /// single economics object.
    /// </summary>
    public enum MainGUIBuildings
    {
        ArkShip,
        ResearchLab,
        ShipYard,
        StandartBuilding
    }

    //ShipYark var
    private MovieClip shipYardTop;
    /// <summary>
    /// Group chosen by the shipyard top tabs: btn1 gives 0, btn2 gives 1, btn3 gives 2. The left
    /// dispatcher maps this group and the button name to a ship type.
    /// </summary>
    private int curentShipYardTopButtonNum;

    /// <summary>
    /// shipYardLeft has four type buttons and shipYardLeft3 has three; both send clicks to
    /// ShipYardLeftButtonDispatcher.
    /// </summary>
    private MovieClip shipYardLeft;
    private MovieClip shipYardLeft3;
    private MovieClip curentShipYardTopButton;
    public MovieClip curentShipYardLeftButton;
    /// <summary>
    /// Whichever shipyard left menu is open, so HideAll can play it backwards; it is reset to null
    /// afterwards.
    /// </summary>
    private MovieClip curentShipYardLeftMenu;
    private int curentShipYardLeftButtonNum;

    /// <summary>
    /// Right-hand shipyard panel with the count stepper, cost, dependency slots and build button.
    /// </summary>
    public MovieClip shipYardRight;
    private MovieClip shipYardLeft6;
    /// <summary>
    /// Ship type being configured; it is cast to int for the price, dependency and build calls and
    /// turned into text for the name field.
    /// </summary>
    private AvailableShipTypes curentBuildShips;
 

    /// <summary>
    /// Holds the build count as text and is re-read with int.Parse on every use, so it must always
    /// hold plain digits. The stepper clamps it to 0..999, choosing a type resets it to "1" and
    /// opening the shipyard resets it to "0".
    /// </summary>
    public TextField shipBuildNum;
    private MovieClip depends;
    /// <summary>
    /// Set by the build click; Update polls EntityManager.coroutineGoS while it is true.
    /// </summary>
    private bool needWaitServShip;
    private QuickMenuHandlerScript quick;
    /// <summary>
    /// Root under which dependency controllers are found by type with GetComponentInChildren.
    /// </summary>
    private GameObject container;
    /// <summary>
    /// Pairs of a required building type and its minimum level for the current ship; entry i fills
    /// slot "depend" + (i + 1).
    /// </summary>
    private List<KeyValuePair<Type, int>> DependenseForShip;
    /// <summary>
    /// Result of the last ship condition check; the build button does nothing while it is false.
    /// </summary>
    private bool canBuildSheep;
    /// <summary>
    /// Variant of the build menu shown when the target's dependencies are not met; its "end1" frame
    /// fills the dependency slots.
    /// </summary>
    private MovieClip buildMenuReq;
    /// <summary>
    /// Loads and wires every clip once. Clips other than the circle and the four-button left menu
    /// are only added to the stage later, by ShowAll or the dispatchers.
    /// </summary>
    public void Start()
    {
        quick = FindObjectOfType(typeof(QuickMenuHandlerScript)) as QuickMenuHandlerScript;
        // No left button is selected yet.
        leftButtonNum = -1;
        container = Camera.main.GetComponent<CameraFly>().InteractiveObjectsContainer;
        buttonsAudio = GameObject.Find("SoundForButtons").audio;
        guiAudio = GameObject.Find("SoundForGui").audio;
        // Stops any SetTimer repeat still scheduled on this component.
        CancelInvoke("SetTimer");

        // The ark ship is the starting set, which matches the left four-button menu and circle
        // added at the end of Start.
        currentBuildingTarget = MainGUIBuildings.ArkShip;
        needHideGuiTarget = MainGUIBuildings.ArkShip;

        arkLablesHandler = new GUIArkMenusLabels();
        shipYardLabelsHandler = new ShipYardMenusLabels();
        researchLabLabelsHandler = new GUIResearchLabLabels();

        // Places this object at the camera's current target.
        transform.position = Camera.main.GetComponent<CameraFly>().newTarget.position;
        OurStage = GetComponent<InteractiveMovieClipBehaviour>().stage;

        circle = new MovieClip("FlashGUI/animationSources/scene_3fla.swf:Aim_Circle");
        // Registers fly on the circle's "show" frame label.
        circle.addFrameScript("show", fly);

        shipYardTop = new MovieClip("FlashGUI/animationSources/Shipyard.swf:ShipYardTop");
        // The loop runs i from 1 to 3, wiring btn1 to btn3.
        for (int i = 1; i < 4; i++) shipYardTop.getChildByName<MovieClip>("btn" + i).addEventListener(MouseEvent.CLICK, ShipYardTopButtonDispatcher);
        shipYardTop.gotoAndStop(1);
        // Frame 1 of the top bar also runs fly, so playing it backwards to its start completes a
        // pending flight; its "end" frame starts the queue display and selects the first tab.
        shipYardTop.addFrameScript(1, fly);
        shipYardTop.addFrameScript("end", shipQueueGUIInit);

        shipYardLeft = new MovieClip("FlashGUI/animationSources/Shipyard_left.swf:shipyardLeft");
        // Shipyard left menus stop on their last frame rather than loop.
        shipYardLeft.looping = false;
        shipYardLeft.gotoAndStop(1);
        for (int i = 1; i <= 4; i++) shipYardLeft.getChildByName<MovieClip>("button" + i).addEventListener(MouseEvent.CLICK, ShipYardLeftButtonDispatcher);

        shipYardLeft3 = new MovieClip("FlashGUI/animationSources/Shipyard_left.swf:shipyardLeft3");
        shipYardLeft3.looping = false;
        shipYardLeft3.gotoAndStop(1);
        // Both left menus share one dispatcher, which tells buttons apart by clip name and by the
        // current top tab.
        for (int i = 1; i <= 3; i++) shipYardLeft3.getChildByName<MovieClip>("button" + i).addEventListener(MouseEvent.CLICK, ShipYardLeftButtonDispatcher);

        shipYardRight = new MovieClip("FlashGUI/animationSources/Shipyard_right.swf:Shipyard_right");
        shipYardRight.getChildByName<MovieClip>("buttonBuild").addEventListener(MouseEvent.CLICK, ShipYardBuildButtonDispatcher);
        // The count text field lives inside the "amount" child of the right panel.
        shipBuildNum = shipYardRight.getChildByName<MovieClip>("amount").getChildByName<TextField>("num");
        shipYardRight.getChildByName<MovieClip>("plus1").addEventListener(MouseEvent.CLICK, ShipYardArrowPlus1);
        shipYardRight.getChildByName<MovieClip>("plus10").addEventListener(MouseEvent.CLICK, ShipYardArrowPlus10);
        shipYardRight.getChildByName<MovieClip>("minus1").addEventListener(MouseEvent.CLICK, ShipYardArrowMinus1);
        shipYardRight.getChildByName<MovieClip>("minus10").addEventListener(MouseEvent.CLICK, ShipYardArrowMinus10);
        // Each time the right panel reaches "check", the price, dependencies and build button
        // state are recomputed.
        shipYardRight.addFrameScript("check", initiateInfoForShipBuild);
        // Building handler

        
        buildMenu = new MovieClip("FlashGUI/animationSources/BuildMenu.swf:BuildMenu");
        // Build-menu frame labels: the show labels write the price and name fields, the hideButton
        // labels recheck upgrade conditions, and the initializeListeners labels add or remove the
        // back, cancel and finish handlers.
        buildMenu.addFrameScript("showBuildMenu", initializeBuildMenuLables);
        buildMenu.addFrameScript("hideButton1", hideButton);
        buildMenu.addFrameScript("hideButton2", hideButton);
        buildMenu.addFrameScript("showAddButtons", initializeGradeMenuLables);
        buildMenu.addFrameScript("showGradeMenu", initializeGradeMenuLables);
        buildMenu.addFrameScript("initializeListeners", initializeLisener);
        buildMenu.addFrameScript("initializeListeners2", initializeLisener2);

        // Parks the build menu on its add-buttons frame before its children are looked up below.
        buildMenu.gotoAndStop("showAddButtons");
        
        // Upgrade, cancel and finish handlers are wired once here; initializeLisener2 adds and
        // removes cancel and finish again at its frame.
        buildMenu.getChildByName<MovieClip>("buttonActiveGrade").addEventListener(MouseEvent.CLICK, buildMenuGradeButton_Dispatcher);
        buildMenu.getChildByName<MovieClip>("buttonCancel").addEventListener(MouseEvent.CLICK, buildMenuCancelButton_Dispatcher);
        buildMenu.getChildByName<MovieClip>("buttonFinish").addEventListener(MouseEvent.CLICK, buildMenuFinishButton_Dispatcher);

         
        buildMenuReq = new MovieClip("FlashGUI/animationSources/BuildMenu.swf:BuildMenu_req");
        // The dependency variant gets its own back-button wiring, labels and dependency slots.
        buildMenuReq.addFrameScript("initializeListeners", initializeLisenerReq);
        buildMenuReq.addFrameScript("showBuildMenu", initializeBuildWithReqMenuLables);
        buildMenuReq.addFrameScript("end1", initDependecies);

        depends = new MovieClip("FlashGUI/animationSources/requirments.swf:Depend");
        // Dependency clip parked on its "start" frame.
        depends.gotoAndStop("start");


        leftThreeButtons = new MovieClip("FlashGUI/animationSources/left_right_menus.swf:LeftMenuThreeButtons");

        leftFourButtons = new MovieClip("FlashGUI/animationSources/left_right_menus.swf:LeftMenuFourButtons");
        // Frame 2 of each left menu fills the button labels; ShowAll restarts the menu at frame 2
        // so the labels are rewritten each time it opens.
        leftFourButtons.gotoAndStop("4end");
        leftFourButtons.addFrameScript(2, initializeLeftButtonsLables);

        leftFourButtons.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.CLICK, leftButton1_Dispatcher);
        leftFourButtons.getChildByName<MovieClip>("button2").addEventListener(MouseEvent.CLICK, leftButton2_Dispatcher);
        leftFourButtons.getChildByName<MovieClip>("button3").addEventListener(MouseEvent.CLICK, leftButton3_Dispatcher);
        leftFourButtons.getChildByName<MovieClip>("button4").addEventListener(MouseEvent.CLICK, leftButton4_Dispatcher);


        leftThreeButtons.gotoAndStop("3end");
        leftThreeButtons.addFrameScript(2, initializeLeftButtonsLables);

        leftThreeButtons.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.CLICK, leftButton1_Dispatcher);
        leftThreeButtons.getChildByName<MovieClip>("button2").addEventListener(MouseEvent.CLICK, leftButton2_Dispatcher);
        leftThreeButtons.getChildByName<MovieClip>("button3").addEventListener(MouseEvent.CLICK, leftButton3_Dispatcher);

        // Four right menus with three to six buttons; the left dispatchers choose which one a left
        // button opens.
        rightThreeButtons = new MovieClip("FlashGUI/animationSources/left_right_menus.swf:RightMenuThreeButtons");
        rightFourButtons = new MovieClip("FlashGUI/animationSources/left_right_menus.swf:RightMenuFourButtons");
        rightFiveButtons = new MovieClip("FlashGUI/animationSources/left_right_menus.swf:RightMenuFiveButtons");
        rightSixButtons = new MovieClip("FlashGUI/animationSources/left_right_menus.swf:RightMenuSixButtons");

        // On "idle" each right menu runs refreshRightMenu, which makes the current right menu
        // visible again.
        rightThreeButtons.addFrameScript("idle", refreshRightMenu);
        rightFourButtons.addFrameScript("idle", refreshRightMenu);
        rightFiveButtons.addFrameScript("idle", refreshRightMenu);
        rightSixButtons.addFrameScript("idle", refreshRightMenu);

        rightThreeButtons.gotoAndStop("3end");
        // Button N of every right menu goes to rightButtonN_Dispatcher, which decides the
        // destination from currentBuildingTarget and leftButtonNum rather than from the clip.
        rightThreeButtons.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.CLICK, rightButton1_Dispatcher);
        rightThreeButtons.getChildByName<MovieClip>("button2").addEventListener(MouseEvent.CLICK, rightButton2_Dispatcher);
        rightThreeButtons.getChildByName<MovieClip>("button3").addEventListener(MouseEvent.CLICK, rightButton3_Dispatcher);

        rightFourButtons.gotoAndStop("4end");
        rightFourButtons.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.CLICK, rightButton1_Dispatcher);
        rightFourButtons.getChildByName<MovieClip>("button2").addEventListener(MouseEvent.CLICK, rightButton2_Dispatcher);
        rightFourButtons.getChildByName<MovieClip>("button3").addEventListener(MouseEvent.CLICK, rightButton3_Dispatcher);
        rightFourButtons.getChildByName<MovieClip>("button4").addEventListener(MouseEvent.CLICK, rightButton4_Dispatcher);

        rightFiveButtons.gotoAndStop("5end");
        rightFiveButtons.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.CLICK, rightButton1_Dispatcher);
        rightFiveButtons.getChildByName<MovieClip>("button2").addEventListener(MouseEvent.CLICK, rightButton2_Dispatcher);
        rightFiveButtons.getChildByName<MovieClip>("button3").addEventListener(MouseEvent.CLICK, rightButton3_Dispatcher);
        rightFiveButtons.getChildByName<MovieClip>("button4").addEventListener(MouseEvent.CLICK, rightButton4_Dispatcher);
        rightFiveButtons.getChildByName<MovieClip>("button5").addEventListener(MouseEvent.CLICK, rightButton5_Dispatcher);

        rightSixButtons.gotoAndStop("6end");
        rightSixButtons.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.CLICK, rightButton1_Dispatcher);
        rightSixButtons.getChildByName<MovieClip>("button2").addEventListener(MouseEvent.CLICK, rightButton2_Dispatcher);
        rightSixButtons.getChildByName<MovieClip>("button3").addEventListener(MouseEvent.CLICK, rightButton3_Dispatcher);
        rightSixButtons.getChildByName<MovieClip>("button4").addEventListener(MouseEvent.CLICK, rightButton4_Dispatcher);
        rightSixButtons.getChildByName<MovieClip>("button5").addEventListener(MouseEvent.CLICK, rightButton5_Dispatcher);
        rightSixButtons.getChildByName<MovieClip>("button6").addEventListener(MouseEvent.CLICK, rightButton6_Dispatcher);

        // The ark set starts with no right menu and with the four-button left menu active.
        currentRightMenuState = null;
        currentLeftMenuState = leftFourButtons;
        OurStage.addChild(circle);
        OurStage.addChild(leftFourButtons);
        // Runs the hide-and-intro method below 0.005 s later instead of at once.
        Invoke("BugFix", 0.005f);
    }

    /// <summary>
    /// Hides every right menu and the build menu, resets the right menu reference, plays the
    /// four-button left menu intro and starts the circle from "idle".
    /// </summary>
    private void BugFix()
    {
        rightThreeButtons.visible = false;
        rightFourButtons.visible = false;
        rightFiveButtons.visible = false;
        rightSixButtons.visible = false;
        buildMenu.visible = false;
        leftFourButtons.gotoAndPlay("showLeftMenuFourButtons");
        currentRightMenuState = null;
        leftThreeButtons.visible = false;
        circle.gotoAndPlay("idle");
    }
    #region buildMenu 
    /// <summary>
    /// Checks whether the camera target can be upgraded from its current level and shows either the
    /// active or the inactive upgrade button. When it cannot, the inactive button shows the reason
    /// text and checkResourse starts polling once per second, beginning now.
    /// </summary>
    void hideButton(CEvent e)
    {
        // Camera.main is null when no camera is tagged MainCamera; the whole check is then
        // skipped.
        if (Camera.main)
        {
            objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
            controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();
            // The answer carries both the verdict (mAnswer) and the text shown to the player
            // (mAnswerDescription).
            UpgradeAnswerAdapter res = ConditionsChecker.CheckAllConditions(controll.Model,controll.Model.Level);
            if (res.mAnswer) 
            {
                upgradeButtonHide = false;
                var activeButton = buildMenu.getChildByName<MovieClip>("buttonActiveGrade");
                // Either button clip may be missing on the current build-menu frame, so each
                // lookup is null-checked before it is moved.
                if (activeButton != null)
                    activeButton.gotoAndPlay(1);
                var inactiveButton = buildMenu.getChildByName<MovieClip>("buttonNotActiveGrade");
                if (inactiveButton != null)
                    inactiveButton.gotoAndStop(1);
            }
            else 
            {
                upgradeButtonHide = true;
                var inactiveButton = buildMenu.getChildByName<MovieClip>("buttonNotActiveGrade");
                if (inactiveButton != null)
                {
                    inactiveButton.gotoAndPlay(1);
                    inactiveButton.getChildByName<MovieClip>("btnText").getChildByName<TextField>("btnText").text = res.mAnswerDescription;
                }
                var activeButton = buildMenu.getChildByName<MovieClip>("buttonActiveGrade");
                if (activeButton != null)
                    activeButton.gotoAndStop(1);

                // The poll is cancelled only by checkResourse itself once the conditions pass.
                InvokeRepeating("checkResourse", 0f, 1f);
            
            }
        }
    }

    /// <summary>
    /// Polled every second after a failed check. It acts only while the target is a single building
    /// and a controller is cached; once the conditions pass it swaps in the active button and
    /// cancels its own repeat. While another menu set is current it does nothing but stays
    /// scheduled.
    /// </summary>
    private void checkResourse()
    {
        if (currentBuildingTarget == MainGUIBuildings.StandartBuilding)
        {
            if (controll != null)
            {
                if (ConditionsChecker.CheckAllConditions(controll.Model, controll.Model.Level).mAnswer)
                {
                    if (buildMenu.getChildByName<MovieClip>("buttonActiveGrade") != null)
                    {
                        // Only the active button is null-checked; the inactive one is moved
                        // without a check.
                        buildMenu.getChildByName<MovieClip>("buttonActiveGrade").gotoAndPlay(1);
                        buildMenu.getChildByName<MovieClip>("buttonNotActiveGrade").gotoAndStop(1);
                    }
                    CancelInvoke("checkResourse");
                }
            }
        }
            
    }

    /// <summary>
    /// Runs at buildMenuReq's "end1" frame. It jumps the "depend" clip to the frame equal to the
    /// dependency count so that many slots show, then gives each slot its click handler, the
    /// required level, and colour frame 2 when met or 1 when not. For example, with [(A, 3), (B,
    /// 1)], A at level 2 and B at level 4, the clip stops on frame 2, slot 1 reads "3" on frame 1
    /// and slot 2 reads "1" on frame 2.
    /// </summary>
    private void initDependecies(CEvent e)
    {
        container = Camera.main.GetComponent<CameraFly>().InteractiveObjectsContainer;
        objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
        controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();
        buildMenuReq.getChildByName<MovieClip>("depend").gotoAndStop(controll.Model.Dependencies.Count);

        for (int i = 0; i < controll.Model.Dependencies.Count;i++ )
        {
            bool met;
            // Finds the first component of the required type under the interactive container; the
            // level check below expects an AbstractEconomicsObjectController on the same object.
            Component dependency = container.GetComponentInChildren(controll.Model.Dependencies[i].Key);
             int checkLevel = dependency.GetComponent<AbstractEconomicsObjectController>().Model.Level;

             // A dependency is met when the existing building's level is at least the required
             // value.
             met = checkLevel >= controll.Model.Dependencies[i].Value; 
            // The click handler is added each time this frame runs.
            buildMenuReq.getChildByName<MovieClip>("depend").getChildByName<MovieClip>("depend" + (i+1)).addEventListener(MouseEvent.CLICK, dependPopup);
            buildMenuReq.getChildByName<MovieClip>("depend").getChildByName<MovieClip>("depend" + (i+1)).getChildByName<TextField>("lvl").text = controll.Model.Dependencies[i].Value.ToString();
            if (met)
            {
                buildMenuReq.getChildByName<MovieClip>("depend").getChildByName<MovieClip>("depend" + (i+1)).getChildByName<MovieClip>("color").gotoAndStop(2);
            }
            else
            {
                buildMenuReq.getChildByName<MovieClip>("depend").getChildByName<MovieClip>("depend" + (i+1)).getChildByName<MovieClip>("color").gotoAndStop(1);
            }
        }
    }


    /// <summary>
    /// Click on a dependency slot of the build menu: flies the camera to the building that slot
    /// refers to and opens its own build menu.
    /// </summary>
    void dependPopup(CEvent e)
    {
        buttonsAudio.PlayOneShot(buttonClick);
        String clipText = e.currentTarget.ToString();

        // The slot number is read from the second-to-last character of the clicked clip's string
        // form and parsed as one 1-based digit; int.Parse throws if that character is not a digit.
        String slotDigit = clipText.Substring(clipText.Length - 2, 1);
        int slot = int.Parse(slotDigit);

        GameObject container = Camera.main.GetComponent<CameraFly>().InteractiveObjectsContainer;

        // Resolves the slot against the cached controller's dependency list, entry slot - 1.
        AbstractEconomicsObjectController dependency = container.GetComponentInChildren(controll.Model.Dependencies[slot-1].Key).GetComponent<AbstractEconomicsObjectController>();
        selectedInPopupRestObject = dependency.gameObject;
        levelOfPopupRestObject = dependency.Model.Level;
        // Marks the flight and the next menu set, then HideAll plays the current set back so the
        // fly frame script can take over.
        objectToFly = selectedInPopupRestObject;
        currentBuildingTarget = MainGUIBuildings.StandartBuilding;
        HideAll();
    }

    /// <summary>
    /// Same as dependPopup, but it indexes the ship dependency list filled by
    /// initiateInfoForShipBuild.
    /// </summary>
    private void dependPopupForShip(CEvent e)
    {
        buttonsAudio.PlayOneShot(buttonClick);
        String clipText = e.currentTarget.ToString();

        String slotDigit = clipText.Substring(clipText.Length - 2, 1);
        int slot = int.Parse(slotDigit);

        GameObject container = Camera.main.GetComponent<CameraFly>().InteractiveObjectsContainer;

        AbstractEconomicsObjectController dependency = container.GetComponentInChildren(DependenseForShip[slot - 1].Key).GetComponent<AbstractEconomicsObjectController>();
        selectedInPopupRestObject = dependency.gameObject;
        levelOfPopupRestObject = dependency.Model.Level;
        objectToFly = selectedInPopupRestObject;
        currentBuildingTarget = MainGUIBuildings.StandartBuilding;
        HideAll();
    }

    /// <summary>
    /// Frame script that wires the build menu's back button. It is also called directly from
    /// initializeGradeMenuLables, so when playBack is false each call adds the handler again.
    /// </summary>
    void initializeLisener(CEvent e)
    {
        if (playBack)
        {
            playBack = false;
            buildMenu.getChildByName<MovieClip>("buttonBack").removeEventListener(MouseEvent.CLICK, buildMenuBackButton_Dispatcher);
        }
        else
        {
            buildMenu.getChildByName<MovieClip>("buttonBack").addEventListener(MouseEvent.CLICK, buildMenuBackButton_Dispatcher);
        }
        
    }


    /// <summary>
    /// The same toggle for the back button of the dependency variant of the build menu.
    /// </summary>
    void initializeLisenerReq(CEvent e)
    {
        if (playBack)
        {
            playBack = false;
            buildMenuReq.getChildByName<MovieClip>("buttonBack").removeEventListener(MouseEvent.CLICK, buildMenuBackButton_Dispatcher);
        }
        else
        {
            buildMenuReq.getChildByName<MovieClip>("buttonBack").addEventListener(MouseEvent.CLICK, buildMenuBackButton_Dispatcher);
        }
    }

    /// <summary>
    /// Like initializeLisener but it also toggles the cancel and finish handlers, for the
    /// build-menu frame that carries all three buttons.
    /// </summary>
    void initializeLisener2(CEvent e)
    {
        if (playBack)
        {
            playBack = false;
            buildMenu.getChildByName<MovieClip>("buttonBack").removeEventListener(MouseEvent.CLICK, buildMenuBackButton_Dispatcher);
            buildMenu.getChildByName<MovieClip>("buttonCancel").removeEventListener(MouseEvent.CLICK, buildMenuCancelButton_Dispatcher);
            buildMenu.getChildByName<MovieClip>("buttonFinish").removeEventListener(MouseEvent.CLICK, buildMenuFinishButton_Dispatcher);
            
        }
        else
        {
            buildMenu.getChildByName<MovieClip>("buttonBack").addEventListener(MouseEvent.CLICK, buildMenuBackButton_Dispatcher);
            buildMenu.getChildByName<MovieClip>("buttonCancel").addEventListener(MouseEvent.CLICK, buildMenuCancelButton_Dispatcher);
            buildMenu.getChildByName<MovieClip>("buttonFinish").addEventListener(MouseEvent.CLICK, buildMenuFinishButton_Dispatcher);
        }
    }

    /// <summary>
    /// Fills the build menu for the current camera target: metal, crystal and deuterium costs, an
    /// energy line, build time, name, description and level. The controller is marked visible and
    /// asked to recompute its price before any cost is read.
    /// </summary>
    void initializeBuildMenuLables(CEvent e)
    {
        objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
        controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();
        if (dontPlayBackAudio)
        {
            dontPlayBackAudio = false;
        }
        if (controll != null)
        {
            controll.isVisible = true;
            // Called before the cost fields below are read, so they reflect the controller's
            // current values.
            controll.PriceRepeate();
            string timeText = Converter.timeFormat(controll.timeCost);
            MovieClip price = buildMenu.getChildByName<MovieClip>("Price");
            price.getChildByName<TextField>("PriceTxt1").text = Converter.resourseFormat(controll.metalCost);
            price.getChildByName<TextField>("PriceTxt2").text = Converter.resourseFormat(controll.crystalCost);
            price.getChildByName<TextField>("PriceTxt3").text = Converter.resourseFormat(controll.deitrCost);
            // EnergyPersentsInfo gives an empty string for models that are neither energy nor
            // resource producers; any formatted percentage has at least two characters, so "Length
            // > 1" separates the two cases.
            String energyText = EnergyPersentsInfo(controll.Model);
            if (energyText.Length > 1)
            {
                // Energy producers show their gain in PriceTxt4_1, resource producers show their
                // cost in PriceTxt4_2, and the field not used is blanked.
                if (controll.Model.GetType().IsSubclassOf(typeof(AbstractEnergyBaseModel)))
                {
                    price.getChildByName<TextField>("PriceTxt4").text = string.Empty;
                    price.getChildByName<TextField>("PriceTxt4_1").text = energyText;
                    price.getChildByName<TextField>("PriceTxt4_2").text = string.Empty;
                }
                else
                {
                    price.getChildByName<TextField>("PriceTxt4").text = string.Empty;
                    price.getChildByName<TextField>("PriceTxt4_1").text = string.Empty;
                    price.getChildByName<TextField>("PriceTxt4_2").text = energyText;
                }

            }
            else
            {
                // With no energy effect the plain field shows "0" and both percentage fields are
                // cleared.
                price.getChildByName<TextField>("PriceTxt4").text = "0";
                price.getChildByName<TextField>("PriceTxt4_1").text = string.Empty;
                price.getChildByName<TextField>("PriceTxt4_2").text = string.Empty;
            }
            price.getChildByName<TextField>("Time").text = timeText;
            buildMenu.getChildByName<MovieClip>("Name").getChildByName<TextField>("NameTxt").text = controll.Name;
            buildMenu.getChildByName<MovieClip>("Name").getChildByName<TextField>("NameD").text = controll.Description;
            buildMenu.getChildByName<MovieClip>("Level").getChildByName<TextField>("LevelTxt").text = "Level:" + controll.Model.Level;

        }
    }

    /// <summary>
    /// Same fields as initializeBuildMenuLables, written into buildMenuReq for a target whose
    /// dependencies are unmet.
    /// </summary>
    void initializeBuildWithReqMenuLables(CEvent e)
    {
        objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
        controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();
        if (dontPlayBackAudio)
        {
            dontPlayBackAudio = false;
        }
        if (controll != null)
        {
            controll.isVisible = true;
            controll.PriceRepeate();
            string timeText = Converter.timeFormat(controll.timeCost);
            MovieClip price = buildMenuReq.getChildByName<MovieClip>("Price");
            price.getChildByName<TextField>("PriceTxt1").text = Converter.resourseFormat(controll.metalCost);
            price.getChildByName<TextField>("PriceTxt2").text = Converter.resourseFormat(controll.crystalCost);
            price.getChildByName<TextField>("PriceTxt3").text = Converter.resourseFormat(controll.deitrCost);
            String energyText = EnergyPersentsInfo(controll.Model);
            if (energyText.Length > 1)
            {
                if (controll.Model.GetType().IsSubclassOf(typeof(AbstractEnergyBaseModel)))
                {
                    price.getChildByName<TextField>("PriceTxt4").text = string.Empty;
                    price.getChildByName<TextField>("PriceTxt4_1").text = energyText;
                    price.getChildByName<TextField>("PriceTxt4_2").text = string.Empty;
                }
                else
                {
                    price.getChildByName<TextField>("PriceTxt4").text = string.Empty;
                    price.getChildByName<TextField>("PriceTxt4_1").text = string.Empty;
                    price.getChildByName<TextField>("PriceTxt4_2").text = energyText;
                }

            }
            else
            {
                price.getChildByName<TextField>("PriceTxt4").text = "0";
                price.getChildByName<TextField>("PriceTxt4_1").text = string.Empty;
                price.getChildByName<TextField>("PriceTxt4_2").text = string.Empty;
            }
            price.getChildByName<TextField>("Time").text = timeText;
            buildMenuReq.getChildByName<MovieClip>("Name").getChildByName<TextField>("NameTxt").text = controll.Name;
            buildMenuReq.getChildByName<MovieClip>("Name").getChildByName<TextField>("NameD").text = controll.Description;
            buildMenuReq.getChildByName<MovieClip>("Level").getChildByName<TextField>("LevelTxt").text = "Level:" + controll.Model.Level;

        }
    }

    /// <summary>
    /// Refreshes the upgrade view of the build menu. It reloads the target, toggles the back-button
    /// handler, writes cost fields, name, level and the boost price of the finish button, and
    /// starts or stops the per-second SetTimer depending on whether the model is upgrading. Update
    /// calls it after every server reply.
    /// </summary>
    void initializeGradeMenuLables(CEvent e)
    {
        if (Camera.main)
        {
            objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
            controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();
            initializeLisener(e);
            if (dontPlayBackAudio)
            {
                dontPlayBackAudio = false;
            }
            
            if (controll != null)
            {
                controll.isVisible = true;
                controll.PriceRepeate();
                MovieClip price = buildMenu.getChildByName<MovieClip>("Price");
                if (price != null)
                {
                    // During the first three seconds after the level loads the price block is left
                    // unchanged; name, level and boost are still written.
                    if (Time.timeSinceLevelLoad > 3f)
                    {
                        string timeText = Converter.timeFormat(controll.timeCost);
                        price.getChildByName<TextField>("PriceTxt1").text = Converter.resourseFormat(controll.metalCost);
                        price.getChildByName<TextField>("PriceTxt2").text = Converter.resourseFormat(controll.crystalCost);
                        price.getChildByName<TextField>("PriceTxt3").text = Converter.resourseFormat(controll.deitrCost);
                        
                        String energyText = EnergyPersentsInfo(controll.Model);
                        if (energyText.Length > 1)
                        {
                            if (controll.Model.GetType().IsSubclassOf(typeof(AbstractEnergyBaseModel)))
                            {
                                price.getChildByName<TextField>("PriceTxt4").text = string.Empty;
                                price.getChildByName<TextField>("PriceTxt4_1").text = energyText;
                                price.getChildByName<TextField>("PriceTxt4_2").text = string.Empty;
                            }
                            else
                            {

                                price.getChildByName<TextField>("PriceTxt4").text = string.Empty;
                                price.getChildByName<TextField>("PriceTxt4_1").text = string.Empty;
                                price.getChildByName<TextField>("PriceTxt4_2").text = energyText;
                            }

                        }
                        else
                        {
                            price.getChildByName<TextField>("PriceTxt4").text = "0";
                            price.getChildByName<TextField>("PriceTxt4_1").text = string.Empty;
                            price.getChildByName<TextField>("PriceTxt4_2").text = string.Empty;
                        }
                        price.getChildByName<TextField>("Time").text = timeText;
                    }
                    
                }
                buildMenu.getChildByName<MovieClip>("Name").getChildByName<TextField>("NameTxt").text = controll.Name;
                buildMenu.getChildByName<MovieClip>("Name").getChildByName<TextField>("NameD").text = controll.Description;
                buildMenu.getChildByName<MovieClip>("Level").getChildByName<TextField>("LevelTxt").text = "Level:" + controll.Model.Level;
                // The finish button shows the credit price of the full upgrade time; SetTimer
                // later replaces it with the price of the remaining time.
                buildMenu.getChildByName<MovieClip>("buttonFinish").getChildByName<TextField>("boost").text = Converter.timeToCredit(controll.timeCost).ToString();
                // Only an upgrading model gets the countdown; any other state cancels a running
                // one.
                if (controll.Model.state == State.UPGRADING)
                    InvokeRepeating("SetTimer", 0f, 1f);
                else
                    CancelInvoke("SetTimer");
            }
        }
    }


    /// <summary>
    /// Builds the signed energy percentage for one more level. For an energy producer it is the
    /// production gain over total energy use: 100 to 150 with use 500 gives 50 / 500 = 0.1, shown
    /// "+10%". For a resource producer with extra consumption s it is produce * s / (use * (use +
    /// s)), which equals produce / use minus produce / (use + s): produce 600, use 500, s 100 gives
    /// 60000 / 300000 = 0.2, shown "-20%". Other models give an empty string.
    /// </summary>
    private String EnergyPersentsInfo(AbstractEconomicsObjectModel model)
    {

        string energyText = string.Empty;
        if (model.GetType().IsSubclassOf(typeof(AbstractEnergyBaseModel)))
        {
            // The next level's values come from the blueprint for the model's type at Level + 1.
            AbstractEnergyBaseModel next = (AbstractEnergyBaseModel)AdaptersManager.Instance().UpgradeBlueprintForObjectLevel(model.GetType(), model.Level + 1);
            float subProduce = next.EnergyProduction - ((AbstractEnergyBaseModel)model).EnergyProduction;
            energyText = (subProduce / EntityManager.GetInstance().TotalEnergyUse).ToString("+0%");

        }
        // A resource producer's text replaces an energy producer's when a model's type derives
        // from both bases.
        if (model.GetType().IsSubclassOf(typeof(AbstractResourceBaseModel)))
        {
            AbstractResourceBaseModel next = (AbstractResourceBaseModel)AdaptersManager.Instance().UpgradeBlueprintForObjectLevel(model.GetType(), model.Level + 1);
            float subConsume = next.EnergyConsumption - ((AbstractResourceBaseModel)model).EnergyConsumption;
            energyText = (EntityManager.GetInstance().TotalEnergyProduce * subConsume / (EntityManager.GetInstance().TotalEnergyUse * (EntityManager.GetInstance().TotalEnergyUse + subConsume))).ToString("-0%");

        }
        return energyText;
    }

    /// <summary>
    /// Runs every second while the target is upgrading. It finds the target's entry in the build
    /// queue, computes the seconds left from the entry's time minus the time since the queue
    /// iteration began, and shows it as hours, minutes and seconds with a matching boost price.
    /// Once the model is back in NORMAL state it plays the build menu backwards from "end3" and
    /// stops.
    /// </summary>
    public void SetTimer()
    {
        if (controll != null)
        {
            int queueIndex = EntityManager.GetInstance().TaskQueue.getNumberInQueue(controll.Model);
            // -1 means the model has no entry in the build queue, and the countdown is skipped.
            if (queueIndex != -1)
            {
                int remainingSeconds = (int)(EntityManager.GetInstance().TaskQueue._buildQueue[queueIndex].Time - (Time.time - EntityManager.GetInstance().TaskQueue._buildIterationStartTime));

                int hours = remainingSeconds;
                int minutes = 0;
                int seconds = 0;

                // 3725 seconds gives 3725 / 3600 = 1 hour, 3725 % 3600 / 60 = 2 minutes and 3725 %
                // 60 = 5 seconds, shown "1h:2m:5s".
                hours = hours / 3600;
                minutes = remainingSeconds % 3600 / 60;
                seconds = remainingSeconds % 60;

                if (buildMenu != null && buildMenu.getChildByName<MovieClip>("timer") != null)
                {
                    buildMenu.getChildByName<MovieClip>("timer").getChildByName<TextField>("PriceTxt").text = hours + "h:" + minutes + "m:" + seconds + "s";
                    buildMenu.getChildByName<MovieClip>("buttonFinish").getChildByName<TextField>("boost").text = Converter.timeToCredit(remainingSeconds).ToString();
                }
                else
                {

                    // With the timer clip absent from the current frame, the repeat is stopped.
                    CancelInvoke("SetTimer");
                }
            }

            // Checked even when the model is not in the queue, so the menu closes once the upgrade
            // has finished.
            if (controll.Model.state == State.NORMAL)
            {
                buildMenu.gotoAndPlay("end3");
                buildMenu.playBackwards();
                CancelInvoke("SetTimer");
            }
        }
    }

    #endregion


    #region behaviuors
    /// <summary>
    /// Frame-2 script of both left menus: plays the open sound and writes the left labels for the
    /// ark ship or the research lab. It does nothing while a flight is pending, and a single
    /// building has no left labels.
    /// </summary>
    void initializeLeftButtonsLables(CEvent e)
    {
        labels = null;
        if (objectToFly == null)
        {
            guiAudio.PlayOneShot(openMenu);
            switch (currentBuildingTarget)
            {
                case MainGUIBuildings.ArkShip:
                    labels = arkLablesHandler.getLeftLables();
                    initializeLables(leftFourButtons, labels);

                    break;
                case MainGUIBuildings.ResearchLab:
                    labels = researchLabLabelsHandler.getLeftLables();
                    initializeLables(leftThreeButtons, labels);
                    break;
                case MainGUIBuildings.StandartBuilding:
                    break;
                default:
                    Debug.Log(currentBuildingTarget + " labels doesn`t implemented");
                    break;
            }
        }
    }

    /// <summary>
    /// Writes labels[i] into "button" + (i + 1), skipping buttons the clip lacks. A label of up to
    /// 10 characters goes into btnText and blanks btnText2; a longer one blanks btnText and is
    /// split at its first space into two lines in btnText2, so "Energy Technology" becomes "Energy"
    /// over "Technology". A longer label must contain a space, since IndexOf returns -1 without one
    /// and Substring then throws.
    /// </summary>
    void initializeLables(MovieClip targetObject, String[] labels)
    {
        for (int i = 0; i < labels.Length; i++)
        {
            if (targetObject.getChildByName<MovieClip>("button" + (i + 1)) != null)
            {
                if (labels[i].Length <= 10)
                {
                    targetObject.getChildByName<MovieClip>("button" + (i + 1)).getChildByName<TextField>("btnText").text = labels[i];

                    if (targetObject.getChildByName<MovieClip>("button" + (i + 1)).getChildByName<TextField>("btnText2") != null)
                        targetObject.getChildByName<MovieClip>("button" + (i + 1)).getChildByName<TextField>("btnText2").text = ' '.ToString();

                }
                else
                {
                    targetObject.getChildByName<MovieClip>("button" + (i + 1)).getChildByName<TextField>("btnText").text = ' '.ToString();

                    if (targetObject.getChildByName<MovieClip>("button" + (i + 1)).getChildByName<TextField>("btnText2") != null)
                        targetObject.getChildByName<MovieClip>("button" + (i + 1)).getChildByName<TextField>("btnText2").text = labels[i].Substring(0, labels[i].IndexOf(' ')) + '\n' + labels[i].Substring(labels[i].IndexOf(' ') + 1);
                }
            }
        }
    }

    /// <summary>
    /// Loads the right labels for the selected left button into the shared array, shows the current
    /// right menu if there is one, and plays the open sound.
    /// </summary>
    public void refreshRightMenuSwitcher()
    {
        labels = null;
        if (leftButtonNum != -1)
        {
            switch (currentBuildingTarget)
            {
                case MainGUIBuildings.ArkShip:
                    labels = arkLablesHandler.getRigthLables(leftButtonNum);

                    break;
                case MainGUIBuildings.ResearchLab:
                    labels = researchLabLabelsHandler.getRigthLables(leftButtonNum);
                    break;

                default:
                    break;
            }

        }

        if (currentRightMenuState != null)
        {
            currentRightMenuState.visible = true;

        }
        guiAudio.PlayOneShot(openMenu);
    }

    /// <summary>
    /// "idle" frame script of every right menu; it runs the refresh unless a flight is pending.
    /// </summary>
    void refreshRightMenu(CEvent e)
    {
        if (objectToFly == null)
        {
            refreshRightMenuSwitcher();
        }
    }

    /// <summary>
    /// Frame script on the circle and on the shipyard top bar. When a flight is pending it sends
    /// the camera to that object, clears the pending target, the right menu and both server-wait
    /// flags, and empties the stage, so the next ShowAll must add its clips again.
    /// </summary>
    void fly(CEvent e)
    {

        if (objectToFly != null)
        {
            Camera.main.GetComponent<CameraFly>().FlyTo(objectToFly);
            objectToFly = null;
            currentRightMenuState = null;
            needWaitServShip = false;
            needWaitServ = false;
            DeleteFromStage();
        }
    }

    void DeleteFromStage()
    {
        // Removes every clip, including the circle, from the stage.
        OurStage.removeAllChildren();
    }
    #endregion


    #region shipyardGUI

    /// <summary>
    /// Runs at the top bar's "end" frame: starts the once-per-second queue display and opens the
    /// first tab by sending the dispatcher a synthetic click whose currentTarget is btn1.
    /// </summary>
    private void shipQueueGUIInit(CEvent e)
    {
        InvokeRepeating("updateShipQueue", 0f, 1f);
        CEvent ev = new CEvent(MouseEvent.CLICK);
        ev.currentTarget = shipYardTop.getChildByName<MovieClip>("btn1");
        ShipYardTopButtonDispatcher(ev);
    }

    /// <summary>
    /// Draws up to three queue slots. An empty slot stops on frame 2 and a waiting entry on frame 3
    /// with the total time for its whole batch. The entry being built stops on frame 2 plus a
    /// progress step, which is one plus the finished fraction of the current ship scaled to tenths,
    /// so frame 3 at its start; its time is the batch total minus the elapsed part, so 4 ships of
    /// 60 with 45 left on the first show 4 * 60 - 15 = 225.
    /// </summary>
    private void updateShipQueue()
    {
        if (EntityManager.GetInstance().TaskQueue._buildShipQueue.Count > 0)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i < EntityManager.GetInstance().TaskQueue._buildShipQueue.Count)
                {
                    MovieClip queueItem = shipYardTop.getChildByName<MovieClip>("queue" + (i + 1));
                    if (queueItem != null)
                    {
                        ShipNode node = EntityManager.GetInstance().TaskQueue._buildShipQueue[i];
                        if (i == 0)
                        {
                            // Seconds left on the ship now being built, measured from when the
                            // ship queue iteration began.
                            int needTimeForCurrentShip = (int)(node.Time - (Time.time - EntityManager.GetInstance().TaskQueue._buildShipIterationStartTime));
                            int state = Mathf.FloorToInt((node.needTime - needTimeForCurrentShip) / node.needTime * 10f) + 1;
                            int timeForAllShips = (int)(node.amount * node.needTime - (node.needTime - needTimeForCurrentShip));
                            queueItem.gotoAndStop(2 + state);
                            queueItem.getChildByName<MovieClip>("time").getChildByName<TextField>("timer").text = Converter.timeFormatForShipQueue(timeForAllShips);
                            queueItem.getChildByName<MovieClip>("num").getChildByName<TextField>("amount").text = node.amount + string.Empty;
                        }
                        else
                        {
                            int timeForAllShips = (int)(node.amount * node.needTime);
                            queueItem.gotoAndStop(3);
                            queueItem.getChildByName<MovieClip>("time").getChildByName<TextField>("timer").text = Converter.timeFormatForShipQueue(timeForAllShips);
                            queueItem.getChildByName<MovieClip>("num").getChildByName<TextField>("amount").text = node.amount + string.Empty;
                        }
                    }
                }
                else
                {
                    MovieClip queueItem = shipYardTop.getChildByName<MovieClip>("queue" + (i + 1));
                    if (queueItem != null)
                    {
                        queueItem.gotoAndStop(2);
                    }
                }

            }
        }
        else
        {
            // With an empty queue all three slots show the empty frame; only the first slot is
            // null-checked.
            MovieClip queueItem = shipYardTop.getChildByName<MovieClip>("queue" + (1));
            if (queueItem != null)
            {
                queueItem.gotoAndStop(2);
                queueItem = shipYardTop.getChildByName<MovieClip>("queue" + (2));
                queueItem.gotoAndStop(2);
                queueItem = shipYardTop.getChildByName<MovieClip>("queue" + (3));
                queueItem.gotoAndStop(2);
            }
           
        }
    }

    /// <summary>
    /// Recomputes the right panel for the chosen type and count: name, price for that many ships,
    /// the dependency list, whether the build is allowed (button frame 1) or not (frame 2 with the
    /// reason), the costs and the total time, then the dependency slots. It runs at the "check"
    /// frame, after every stepper click and after the server replies.
    /// </summary>
    private void initiateInfoForShipBuild(CEvent e)
    {
        // Throws if the count field ever holds anything other than an integer.
        int shipCount = int.Parse(shipBuildNum.text);

        shipYardRight.getChildByName<MovieClip>("Name").getChildByName<TextField>("NameTxt").text = curentBuildShips.ToString();
        // The price is asked for the full count, so the resource amounts below are totals for the
        // batch.
        Price price = AdaptersManager.Instance().UpgradePriceForShip((int)curentBuildShips, shipCount);
        DependenseForShip = AdaptersManager.Instance().FormDependForShip((int)curentBuildShips);

        // The same answer drives the button frame and the canBuildSheep gate read by the build
        // click.
        UpgradeAnswerAdapter ans = ConditionsChecker.CheckAllConditionsForShip(price, DependenseForShip);
        canBuildSheep = ans.mAnswer;
        if (ans.mAnswer)
        {
            shipYardRight.getChildByName<MovieClip>("buttonBuild").gotoAndStop(1);
        }
        else
        {
            shipYardRight.getChildByName<MovieClip>("buttonBuild").gotoAndStop(2);
            shipYardRight.getChildByName<MovieClip>("buttonBuild").getChildByName<TextField>("text").text = ans.mAnswerDescription;
        }

        // price.Time is truncated to whole units before multiplying by the count. For example, 12.7
        // for 5 ships shows 12 × 5 = 60.
        int totalTime = (int)price.Time * shipCount;

        MovieClip cost = shipYardRight.getChildByName<MovieClip>("cost");

        // Resource amounts are written as raw numbers, without the resource formatter used by the
        // building menus.
        cost.getChildByName<TextField>("Price").text = string.Empty + price.R1Amount;
        cost.getChildByName<TextField>("Price2").text = string.Empty + price.R2Amount;
        cost.getChildByName<TextField>("Price3").text = string.Empty + price.R3Amount;
        cost.getChildByName<TextField>("Price4").text = Converter.timeFormatForShipQueue(totalTime);
        container = Camera.main.GetComponent<CameraFly>().InteractiveObjectsContainer;
        // With no ship dependencies, the depend clip is hidden, so no slot of an earlier type stays.
        shipYardRight.getChildByName<MovieClip>("depend").visible = DependenseForShip.Count > 0;
        if (DependenseForShip.Count > 0)
        {
            // As in initDependecies, the slot clip's frame number equals the number of
            // dependencies shown.
            shipYardRight.getChildByName<MovieClip>("depend").gotoAndStop(DependenseForShip.Count);

            for (int i = 0; i < DependenseForShip.Count; i++)
            {
                bool met;
                Component dependency = container.GetComponentInChildren(DependenseForShip[i].Key);
                int checkLevel = dependency.GetComponent<AbstractEconomicsObjectController>().Model.Level;

                met = checkLevel >= DependenseForShip[i].Value; 
                // The popup handler is added each time this runs.
                shipYardRight.getChildByName<MovieClip>("depend").getChildByName<MovieClip>("depend" + (i + 1)).addEventListener(MouseEvent.CLICK, dependPopupForShip);
                shipYardRight.getChildByName<MovieClip>("depend").getChildByName<MovieClip>("depend" + (i + 1)).getChildByName<TextField>("lvl").text = DependenseForShip[i].Value.ToString();
                if (met)
                {
                    shipYardRight.getChildByName<MovieClip>("depend").getChildByName<MovieClip>("depend" + (i + 1)).getChildByName<MovieClip>("color").gotoAndStop(2);
                }
                else
                {
                    shipYardRight.getChildByName<MovieClip>("depend").getChildByName<MovieClip>("depend" + (i + 1)).getChildByName<MovieClip>("color").gotoAndStop(1);
                }
            }
        }
    }

    /// <summary>
    /// Adds one ship, clamped to 0..999, then recomputes the panel; the click event is passed on
    /// but not read there.
    /// </summary>
    public void ShipYardArrowPlus1(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        int count = int.Parse(shipBuildNum.text);
        count += 1;
        count = Mathf.Clamp(count, 0, 999);
        shipBuildNum.text = count + string.Empty;
        initiateInfoForShipBuild(e);
    }

    /// <summary>
    /// Adds ten ships, clamped: 995 becomes 999 rather than 1005.
    /// </summary>
    public void ShipYardArrowPlus10(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        int count = int.Parse(shipBuildNum.text);
        count += 10;
        count = Mathf.Clamp(count, 0, 999);
        shipBuildNum.text = count + string.Empty;
        initiateInfoForShipBuild(e);
    }

    /// <summary>
    /// Removes one ship; the clamp keeps the count from going below 0.
    /// </summary>
    public void ShipYardArrowMinus1(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        int count = int.Parse(shipBuildNum.text);
        count -= 1;
        count = Mathf.Clamp(count, 0, 999);
        shipBuildNum.text = count + string.Empty;
        initiateInfoForShipBuild(e);
    }

    /// <summary>
    /// Removes ten ships: 3 becomes 0, not -7.
    /// </summary>
    public void ShipYardArrowMinus10(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        int count = int.Parse(shipBuildNum.text);
        count -= 10;
        count = Mathf.Clamp(count, 0, 999);
        shipBuildNum.text = count + string.Empty;
        initiateInfoForShipBuild(e);
    }

    /// <summary>
    /// Tab click on the shipyard top bar. It resets the previous tab to "idle", highlights the new
    /// one, turns off the cone and the shown hologram, takes all three side panels off the stage,
    /// then opens the left menu for the tab: btn1 opens the three-button menu for group 0, btn2 and
    /// btn3 the four-button menu for groups 1 and 2.
    /// </summary>
    private void ShipYardTopButtonDispatcher(CEvent e)
    {
        if (curentShipYardTopButton != null)
        {
            curentShipYardTopButton.gotoAndStop("idle");
        }

        curentShipYardTopButton = (MovieClip)e.currentTarget;
        curentShipYardTopButton.gotoAndStop("selected");

        buttonsAudio.PlayOneShot(buttonClick);
        // Holograms are looked up under the "InteractiveObjects" object on every click.
        ShipGologramContainer holograms = GameObject.Find("InteractiveObjects").GetComponentInChildren<ShipGologramContainer>();

        holograms.conus.SetActive(false);

        if (holograms.curentActive != null)
        {
            holograms.curentActive.SetActive(false);
        }

        // Any type already chosen is dropped together with its right panel; it returns only when a
        // left button is clicked again.
        OurStage.removeChild(shipYardLeft);
        OurStage.removeChild(shipYardLeft3);
        OurStage.removeChild(shipYardRight);

        guiAudio.PlayOneShot(openMenu);
        switch (curentShipYardTopButton.name)
        {

            case "btn1":
                curentShipYardTopButtonNum = 0;
                labels = shipYardLabelsHandler.getRigthLables(curentShipYardTopButtonNum);
                initializeLables(shipYardLeft3, labels);
                OurStage.addChild(shipYardLeft3);
                shipYardLeft3.gotoAndPlay("start");
                curentShipYardLeftMenu = shipYardLeft3;
                break;
            case "btn2":
                curentShipYardTopButtonNum = 1;
                labels = shipYardLabelsHandler.getRigthLables(curentShipYardTopButtonNum);
                initializeLables(shipYardLeft, labels);
                OurStage.addChild(shipYardLeft);
                shipYardLeft.gotoAndPlay("start");
                curentShipYardLeftMenu = shipYardLeft;
                break;
            case "btn3":
                curentShipYardTopButtonNum = 2;
                labels = shipYardLabelsHandler.getRigthLables(curentShipYardTopButtonNum);
                initializeLables(shipYardLeft, labels);
                OurStage.addChild(shipYardLeft);
                shipYardLeft.gotoAndPlay("start");
                curentShipYardLeftMenu = shipYardLeft;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ship-type click in a shipyard left menu. It resets the count to "1", clears the shown
    /// hologram, adds the right panel, and picks the ship type from the current group and the
    /// button name. When that type has a hologram it shows it with the cone, then plays the right
    /// panel from "start" so its "check" frame fills in the details.
    /// </summary>
    private void ShipYardLeftButtonDispatcher(CEvent e)
    {
        curentShipYardLeftButton = (MovieClip)e.currentTarget;
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        shipBuildNum.text = "1";

        ShipGologramContainer holograms = GameObject.Find("InteractiveObjects").GetComponentInChildren<ShipGologramContainer>();

        holograms.conus.SetActive(false);
        if (holograms.curentActive != null)
        {
            holograms.curentActive.SetActive(false);
        }
        OurStage.addChild(shipYardRight);

        guiAudio.PlayOneShot(openMenu);
        // Groups 0, 1 and 2 come from the top tabs; group 3 lists six turret types for buttons 1
        // to 6.
        switch (curentShipYardTopButtonNum)
        {
            case 0:
                switch (curentShipYardLeftButton.name)
                {

                    case "button1":
                        curentShipYardLeftButtonNum = 0;
                        curentBuildShips = AvailableShipTypes.LightFighter;
                        holograms.curentActive = holograms.LightFighter;
                        // The hologram for a type may be missing; the panel still opens without
                        // it.
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button2":
                        curentShipYardLeftButtonNum = 1;
                        curentBuildShips = AvailableShipTypes.HeavyFighter;
                        holograms.curentActive = holograms.HeavyFighter;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button3":
                        curentShipYardLeftButtonNum = 2;
                        curentBuildShips = AvailableShipTypes.Cruiser;
                        holograms.curentActive = holograms.Cruiser;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    default:
                        break;
                }
                break;
            case 1:
                switch (curentShipYardLeftButton.name)
                {

                    case "button1":
                        curentShipYardLeftButtonNum = 0;
                        curentBuildShips = AvailableShipTypes.Battleship;
                        holograms.curentActive = holograms.Battleship;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button2":
                        curentShipYardLeftButtonNum = 1;
                        curentBuildShips = AvailableShipTypes.BattleCruiser;
                        holograms.curentActive = holograms.BattleCruiser;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button3":
                        curentShipYardLeftButtonNum = 2;
                        curentBuildShips = AvailableShipTypes.Bomber;
                        holograms.curentActive = holograms.Bomber;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button4":
                        curentShipYardLeftButtonNum = 3;
                        curentBuildShips = AvailableShipTypes.Destroyer;
                        holograms.curentActive = holograms.Destroyer;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    default:
                        break;
                }
                break;
            case 2:
                switch (curentShipYardLeftButton.name)
                {

                    case "button1":
                        curentShipYardLeftButtonNum = 0;
                        curentBuildShips = AvailableShipTypes.SmallCargoShip;
                        holograms.curentActive = holograms.SmallCargoShip;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button2":
                        curentShipYardLeftButtonNum = 1;
                        curentBuildShips = AvailableShipTypes.LargeGargoShip;
                        holograms.curentActive = holograms.LargeGargoShip;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button3":
                        curentShipYardLeftButtonNum = 2;
                        curentBuildShips = AvailableShipTypes.EspionageProbe;
                        holograms.curentActive = holograms.EspionageProbe;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button4":
                        curentShipYardLeftButtonNum = 3;
                        curentBuildShips = AvailableShipTypes.Recycler;
                        holograms.curentActive = holograms.Recycler;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    default:
                        break;
                }
                break;
            case 3:
                switch (curentShipYardLeftButton.name)
                {

                    case "button1":
                        curentShipYardLeftButtonNum = 0;
                        curentBuildShips = AvailableShipTypes.RocketLauncher;
                        holograms.curentActive = holograms.RocketLauncher;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button2":
                        curentShipYardLeftButtonNum = 1;
                        curentBuildShips = AvailableShipTypes.LightLaser;
                        holograms.curentActive = holograms.LightLaser;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button3":
                        curentShipYardLeftButtonNum = 2;
                        curentBuildShips = AvailableShipTypes.HeavyLaser;
                        holograms.curentActive = holograms.HeavyLaser;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button4":
                        curentShipYardLeftButtonNum = 3;
                        curentBuildShips = AvailableShipTypes.IonCannon;
                        holograms.curentActive = holograms.IonCannon;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button5":
                        curentShipYardLeftButtonNum = 4;
                        curentBuildShips = AvailableShipTypes.GaussCannon;
                        holograms.curentActive = holograms.GaussCannon;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    case "button6":
                        curentShipYardLeftButtonNum = 5;
                        curentBuildShips = AvailableShipTypes.PlasmaTurret;
                        holograms.curentActive = holograms.PlasmaTurret;
                        if (holograms.curentActive != null)
                        {
                            holograms.curentActive.SetActive(true);
                            holograms.conus.SetActive(true);
                        }
                        shipYardRight.gotoAndPlay("start");
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Build click: does nothing unless the last check allowed it. Otherwise it re-reads the count,
    /// prices the batch, asks EntityManager to build it with the price time cut to an integer, and
    /// parks the panel on "loading" until Update sees the request finish.
    /// </summary>
    private void ShipYardBuildButtonDispatcher(CEvent e)
    {
        if (canBuildSheep)
        {
            int shipCount = int.Parse(shipBuildNum.text);
            ((MovieClip)e.currentTarget).gotoAndPlay("click");
            buttonsAudio.PlayOneShot(buttonClick);
            Price price = AdaptersManager.Instance().UpgradePriceForShip((int)curentBuildShips, shipCount);
            EntityManager.GetInstance().BuildSheep(curentBuildShips.ToString(), (int)curentBuildShips, shipCount, (int)price.Time);
            needWaitServShip = true;
            shipYardRight.gotoAndStop("loading");
        }
    }


    #endregion


    #region left buttons

    /// <summary>
    /// Right button 1. The destination depends on the set shown and the left button chosen: ark
    /// group 0 gives the first resource base, group 1 the first energy base, group 3 the research
    /// lab, and the research lab groups give three technologies. A chosen destination sets the
    /// pending flight, switches the next set to a single building and hides the current menus; an
    /// empty case only plays the click.
    /// </summary>
    void rightButton1_Dispatcher(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        switch (currentBuildingTarget)
        {
            case MainGUIBuildings.ArkShip:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<ResourceBase1Controller>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<EnergyBase1Controller>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 2:
                            break;

                        case 3:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<ResearchLabController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        default:
                            break;
                    }
                }
                break;
            case MainGUIBuildings.ResearchLab:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<HyperspaceTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<ComputerTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 2:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<SpyTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        default:
                            break;
                    }
                }
                break;

            default:
                break;

        }
    }

    /// <summary>
    /// Right button 2: same table, second column, for example the second resource base for ark
    /// group 0 and the first factory for ark group 3.
    /// </summary>
    void rightButton2_Dispatcher(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        switch (currentBuildingTarget)
        {
            case MainGUIBuildings.ArkShip:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<ResourceBase2Controller>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<EnergyBase2Controller>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 2:
                            break;

                        case 3:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<Fabric1Controller>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        default:
                            break;
                    }
                }
                break;
            case MainGUIBuildings.ResearchLab:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<HyperspaceDriveController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<ShieldingTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 2:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<WeaponsTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        default:
                            break;
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Right button 3: third column of the same table; ark group 1 has no third entry and only
    /// plays the click.
    /// </summary>
    void rightButton3_Dispatcher(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        switch (currentBuildingTarget)
        {
            case MainGUIBuildings.ArkShip:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<ResourceBase3Controller>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:

                            break;
                        case 2:
                            break;

                        case 3:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<Fabric2Controller>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        default:
                            break;
                    }
                }
                break;
            case MainGUIBuildings.ResearchLab:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<CombustionDriveController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<ArmourTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 2:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<LaserTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        default:
                            break;
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Right button 4: ark group 0 leads to the first storage and group 3 to the shipyard building.
    /// </summary>
    void rightButton4_Dispatcher(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);

        switch (currentBuildingTarget)
        {
            case MainGUIBuildings.ArkShip:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<Storage1Controller>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:

                            break;
                        case 2:
                            break;

                        case 3:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<ShipYardController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        default:
                            break;
                    }
                }
                break;
            case MainGUIBuildings.ResearchLab:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<ImpulseDriveController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<EnergyTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 2:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<IonTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        default:
                            break;
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Right button 5: on the ark only group 0 has a fifth entry; the research lab has one for each
    /// of its three groups.
    /// </summary>
    void rightButton5_Dispatcher(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        switch (currentBuildingTarget)
        {
            case MainGUIBuildings.ArkShip:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<Storage2Controller>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:

                            break;
                        case 2:
                            break;

                        case 3:
                            break;
                        default:
                            break;
                    }
                }
                break;
            case MainGUIBuildings.ResearchLab:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<AstrophysicsController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<IntergalacticalResearchNetworkController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 2:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<PlasmaTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        default:
                            break;
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Right button 6: the third storage for ark group 0, and for the research lab only group 2 has
    /// a sixth entry.
    /// </summary>
    void rightButton6_Dispatcher(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        switch (currentBuildingTarget)
        {
            case MainGUIBuildings.ArkShip:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<Storage3Controller>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        case 1:

                            break;
                        case 2:
                            break;

                        case 3:
                            break;
                        default:
                            break;
                    }
                }
                break;
            case MainGUIBuildings.ResearchLab:
                if (leftButtonNum != -1)
                {
                    switch (leftButtonNum)
                    {

                        case 0:
                            break;
                        case 1:
                            break;
                        case 2:
                            objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<GravitronTechnologyController>().gameObject;
                            currentBuildingTarget = MainGUIBuildings.StandartBuilding;
                            HideAll();
                            break;
                        default:
                            break;
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Left button 1. It resets the previously selected left button to "idle", then for the ark or
    /// research lab records index 0, stops and removes the old right menu, adds and shows the new
    /// one (six buttons for the ark, five for the research lab), writes its labels and plays the
    /// open sound.
    /// </summary>
    void leftButton1_Dispatcher(CEvent e)
    {
        if (currentLeftMenuState != null && leftButtonNum != -1)
        {
            currentLeftMenuState.getChildByName<MovieClip>("button" + (leftButtonNum + 1)).gotoAndPlay("idle");
        }
        // Cleared first, so for any other menu set the selection stays -1 and the right buttons do
        // nothing.
        leftButtonNum = -1;
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);

        switch (currentBuildingTarget)
        {
            case MainGUIBuildings.ArkShip:
                labels = arkLablesHandler.getRigthLables(0);
                leftButtonNum = 0;
                if (currentRightMenuState != null)
                {
                    currentRightMenuState.gotoAndStop("idle");
                    OurStage.removeChild(currentRightMenuState);
                }
                OurStage.addChild(rightSixButtons);
                rightSixButtons.visible = true;
                rightSixButtons.gotoAndPlay("showRightMenu");
                initializeLables(rightSixButtons, labels);
                guiAudio.PlayOneShot(openMenu);
                currentRightMenuState = rightSixButtons;
                break;
            case MainGUIBuildings.ResearchLab:
                labels = researchLabLabelsHandler.getRigthLables(0);
                leftButtonNum = 0;
                if (currentRightMenuState != null)
                {
                    currentRightMenuState.gotoAndStop("idle");
                    OurStage.removeChild(currentRightMenuState);
                }
                OurStage.addChild(rightFiveButtons);
                rightFiveButtons.visible = true;
                rightFiveButtons.gotoAndPlay("showRightMenu");
                initializeLables(rightFiveButtons, labels);
                guiAudio.PlayOneShot(openMenu);
                currentRightMenuState = rightFiveButtons;
                break;

            default:
                break;

        }
    }

    /// <summary>
    /// Left button 2: index 1 opens the three-button right menu for the ark and the five-button one
    /// for the research lab.
    /// </summary>
    void leftButton2_Dispatcher(CEvent e)
    {
        if (currentLeftMenuState != null && leftButtonNum != -1)
        {
            currentLeftMenuState.getChildByName<MovieClip>("button" + (leftButtonNum + 1)).gotoAndPlay("idle");
        }
        leftButtonNum = -1;
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        switch (currentBuildingTarget)
        {
            case MainGUIBuildings.ArkShip:
                labels = arkLablesHandler.getRigthLables(1);
                leftButtonNum = 1;
                if (currentRightMenuState != null)
                {
                    currentRightMenuState.gotoAndStop("idle");
                    OurStage.removeChild(currentRightMenuState);
                }
                OurStage.addChild(rightThreeButtons);
                rightThreeButtons.visible = true;
                rightThreeButtons.gotoAndPlay("showRightMenu");
                initializeLables(rightThreeButtons, labels);
                guiAudio.PlayOneShot(openMenu);
                currentRightMenuState = rightThreeButtons;

                break;
            case MainGUIBuildings.ResearchLab:
                labels = researchLabLabelsHandler.getRigthLables(1);
                leftButtonNum = 1;
                if (currentRightMenuState != null)
                {
                    currentRightMenuState.gotoAndStop("idle");
                    OurStage.removeChild(currentRightMenuState);
                }
                OurStage.addChild(rightFiveButtons);
                rightFiveButtons.visible = true;
                rightFiveButtons.gotoAndPlay("showRightMenu");
                initializeLables(rightFiveButtons, labels);
                guiAudio.PlayOneShot(openMenu);
                currentRightMenuState = rightFiveButtons;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Left button 3: index 2 opens the five-button right menu for the ark and the six-button one
    /// for the research lab.
    /// </summary>
    void leftButton3_Dispatcher(CEvent e)
    {
        if (currentLeftMenuState != null && leftButtonNum != -1)
        {
            currentLeftMenuState.getChildByName<MovieClip>("button" + (leftButtonNum + 1)).gotoAndPlay("idle");
        }
        leftButtonNum = -1;
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        switch (currentBuildingTarget)
        {
            case MainGUIBuildings.ArkShip:
                labels = arkLablesHandler.getRigthLables(2);
                leftButtonNum = 2;
                if (currentRightMenuState != null)
                {
                    currentRightMenuState.gotoAndStop("idle");
                    OurStage.removeChild(currentRightMenuState);
                }
                OurStage.addChild(rightFiveButtons);
                rightFiveButtons.visible = true;
                rightFiveButtons.gotoAndPlay("showRightMenu");
                initializeLables(rightFiveButtons, labels);
                guiAudio.PlayOneShot(openMenu);
                currentRightMenuState = rightFiveButtons;

                break;
            case MainGUIBuildings.ResearchLab:
                labels = researchLabLabelsHandler.getRigthLables(2);
                leftButtonNum = 2;
                if (currentRightMenuState != null)
                {
                    currentRightMenuState.gotoAndStop("idle");
                    OurStage.removeChild(currentRightMenuState);
                }
                OurStage.addChild(rightSixButtons);
                rightSixButtons.visible = true;
                rightSixButtons.gotoAndPlay("showRightMenu");
                initializeLables(rightSixButtons, labels);
                guiAudio.PlayOneShot(openMenu);
                currentRightMenuState = rightSixButtons;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Left button 4: index 3 opens the four-button right menu for the ark; for the research lab no
    /// right menu opens and the selection stays -1.
    /// </summary>
    void leftButton4_Dispatcher(CEvent e)
    {
        if (currentLeftMenuState != null && leftButtonNum != -1)
        {
            currentLeftMenuState.getChildByName<MovieClip>("button" + (leftButtonNum + 1)).gotoAndPlay("idle");
        }
        leftButtonNum = -1;
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        switch (currentBuildingTarget)
        {
            case MainGUIBuildings.ArkShip:
                labels = arkLablesHandler.getRigthLables(3);
                leftButtonNum = 3;
                if (currentRightMenuState != null)
                {
                    currentRightMenuState.gotoAndStop("idle");
                    OurStage.removeChild(currentRightMenuState);
                }
                OurStage.addChild(rightFourButtons);
                rightFourButtons.visible = true;
                rightFourButtons.gotoAndPlay("showRightMenu");
                initializeLables(rightFourButtons, labels);
                guiAudio.PlayOneShot(openMenu);
                currentRightMenuState = rightFourButtons;

                break;
            case MainGUIBuildings.ResearchLab:

                break;

            default:
                break;

        }
    }

    /// <summary>
    /// Back button of a building menu: a science model returns to the "Research" object and the
    /// research lab menus, any other model to the main ship and the ark menus. With no controller
    /// on the target, HideAll runs with no pending flight.
    /// </summary>
    void buildMenuBackButton_Dispatcher(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(buttonClick);
        objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
        controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();

        if (controll != null)
        {
            if (controll.Model.GetType().IsSubclassOf(typeof(AbstractScienceEntity)))
            {
                objectToFly = GameObject.Find("Research");
                currentBuildingTarget = MainGUIBuildings.ResearchLab;
            }
            else
            {
                objectToFly = GameObject.Find("InteractiveObjects").GetComponentInChildren<MainShipController>().gameObject;
                currentBuildingTarget = MainGUIBuildings.ArkShip;
            }
        }

        HideAll();
    }

    /// <summary>
    /// Upgrade click: refused while the controller is still busy or while the last check found the
    /// conditions unmet. Otherwise it starts the upgrade, marks a server wait with hideAddButton
    /// false, and parks the menu on "wait".
    /// </summary>
    void buildMenuGradeButton_Dispatcher(CEvent e)
    {
        objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
        controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();
        if (!controll.coroutineGo && !upgradeButtonHide)
        {
            ((MovieClip)e.currentTarget).gotoAndPlay("click");
            controll.Upgrade();
            buttonsAudio.PlayOneShot(upgradeButton);
            needWaitServ = true;
            hideAddButton = false;
            buildMenu.gotoAndStop("wait");
        }
    }

    /// <summary>
    /// Cancel click: cancels the upgrade unless the controller is busy, waits for the server with
    /// hideAddButton true, and parks the menu on "wait".
    /// </summary>
    void buildMenuCancelButton_Dispatcher(CEvent e)
    {
        objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
        controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();
        if (!controll.coroutineGo)
        {
            ((MovieClip)e.currentTarget).gotoAndPlay("click");
            buttonsAudio.PlayOneShot(cancelButton);
            controll.CancelUpgrade();
            needWaitServ = true;
            hideAddButton = true;
            buildMenu.gotoAndStop("wait");
        }
    }

    /// <summary>
    /// Finish click: completes the upgrade at once unless the controller is busy, with the same
    /// wait as cancel.
    /// </summary>
    void buildMenuFinishButton_Dispatcher(CEvent e)
    {
        objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
        controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();
        if (!controll.coroutineGo)
        {
            ((MovieClip)e.currentTarget).gotoAndPlay("click");
            controll.FinishUpgrade();
            buttonsAudio.PlayOneShot(upgradeButton);
            needWaitServ = true;
            hideAddButton = true;
            buildMenu.gotoAndStop("wait");
        }
    }

    /// <summary>
    /// Polls the two pending requests each frame. When the building request is done, the answer and
    /// the button pressed choose the frame: a successful upgrade or a failed cancel or finish gives
    /// "end3", while a failed upgrade or a successful cancel or finish gives "end1". Both then
    /// recheck the conditions and refresh the labels. A finished ship request returns the panel to
    /// "end" and recomputes it whatever the answer.
    /// </summary>
    void Update()
    {
        if (needWaitServ && controll != null && !controll.coroutineGo)
        {
            needWaitServ = false;
            if (controll.answ.mAnswer)
            {
                if (hideAddButton)
                {
                    buildMenu.gotoAndStop("end1");
                    hideButton(new CEvent(MouseEvent.CLICK));
                    initializeGradeMenuLables(new CEvent(MouseEvent.CLICK));
                }
                else
                {
                    buildMenu.gotoAndStop("end3");
                    hideButton(new CEvent(MouseEvent.CLICK));
                    initializeGradeMenuLables(new CEvent(MouseEvent.CLICK));
                }
            }
            else
            {
                if (hideAddButton)
                {
                    buildMenu.gotoAndStop("end3");
                    hideButton(new CEvent(MouseEvent.CLICK));
                    initializeGradeMenuLables(new CEvent(MouseEvent.CLICK));
                }
                else
                {
                    buildMenu.gotoAndStop("end1");
                    hideButton(new CEvent(MouseEvent.CLICK));
                    initializeGradeMenuLables(new CEvent(MouseEvent.CLICK));
                }
            }
        }

        if (needWaitServShip)
        {
            if (!EntityManager.GetInstance().coroutineGoS)
            {
                needWaitServShip = false;
                if (EntityManager.GetInstance().answ.mAnswer)
                {
                    shipYardRight.gotoAndStop("end");
                    initiateInfoForShipBuild(new CEvent(MouseEvent.CLICK));
                }
                else
                {
                    shipYardRight.gotoAndStop("end");
                    initiateInfoForShipBuild(new CEvent(MouseEvent.CLICK));
                }
            }
        }
    }

    /// <summary>
    /// Plays out the set recorded in needHideGuiTarget. The ark and research sets play the left
    /// menu backwards, the right menu only when it has left frame 1, and the circle backwards from
    /// "idle". The single-building set turns off the shipyard hologram, resets both build menus and
    /// takes them off the stage. The shipyard set stops the queue display and plays its bars
    /// backwards. Menus are removed from the stage only later, by fly.
    /// </summary>
    public void HideAll()
    {

        switch (needHideGuiTarget)
        {
            case MainGUIBuildings.ArkShip:
                // Expects a left menu to be set, which ShowAll does for both of these sets.
                currentLeftMenuState.playBackwards();
                if (currentRightMenuState != null && currentRightMenuState.currentFrame != 1)
                {
                    currentRightMenuState.playBackwards();
                }
                circle.gotoAndPlay("idle");
                circle.playBackwards();

                break;
            case MainGUIBuildings.ResearchLab:

                currentLeftMenuState.playBackwards();
                if (currentRightMenuState != null && currentRightMenuState.currentFrame != 1)
                {
                    currentRightMenuState.playBackwards();
                }
                circle.gotoAndPlay("idle");
                circle.playBackwards();
                break;
            case MainGUIBuildings.StandartBuilding:
                objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
                controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();
                // An exact type comparison, so only ShipYardController itself has its cone and
                // first hologram turned off.
                if (controll.GetType().Equals(typeof(ShipYardController)))
                {
                    controll.GetComponentInChildren<ShipGologramContainer>().conus.SetActive(false);
                    controll.GetComponentInChildren<ShipGologramContainer>().LightFighter.SetActive(false);
                }
                buildMenu.gotoAndStop(1);
                buildMenuReq.gotoAndStop(1);
                OurStage.removeChild(buildMenu);
                OurStage.removeChild(buildMenuReq);
                circle.gotoAndPlay("idle");
                circle.playBackwards();
                dontPlayBackAudio = true;
                break;
            case MainGUIBuildings.ShipYard:

                CancelInvoke("updateShipQueue");

                shipYardTop.gotoAndPlay("end");
                shipYardTop.playBackwards();
                shipYardRight.gotoAndStop(1);

                if (curentShipYardLeftMenu != null)
                {
                    curentShipYardLeftMenu.playBackwards();
                    curentShipYardLeftMenu = null;
                }

                ShipGologramContainer holograms = GameObject.Find("InteractiveObjects").GetComponentInChildren<ShipGologramContainer>();

                holograms.conus.SetActive(false);
                if (holograms.curentActive != null)
                {
                    holograms.curentActive.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opens the set picked by currentBuildingTarget and records it in needHideGuiTarget for the
    /// next HideAll. Each branch first adds the circle and its menus back to the stage, which fly
    /// emptied. It also tells the quick menu which entry to select: 0 for the ark, 1 for the
    /// research lab and 2 for the shipyard, while a single building hides the selection.
    /// </summary>
    public void ShowAll()
    {
        guiAudio.PlayOneShot(openMenu);
        if (Camera.main)
        {


            switch (currentBuildingTarget)
            {
                case MainGUIBuildings.ArkShip:

                    OurStage.addChild(circle);
                    OurStage.addChild(leftFourButtons);
                    quick.InvokeSelectButton(0, 1f);
                    currentLeftMenuState = leftFourButtons;

                    currentLeftMenuState.visible = true;
                    // Frame 2 carries the label frame script, so the left labels are rewritten as
                    // the menu replays.
                    currentLeftMenuState.gotoAndPlay(2);

                    // Resets the four left buttons to "idle" so no earlier selection stays
                    // highlighted.
                    for (int i = 1; i < 5; i++)
                    {
                        currentLeftMenuState.getChildByName<MovieClip>("button" + i).gotoAndStop("idle");
                    }
                    if (currentRightMenuState != null)
                    {
                        // A right menu left from before is rewound to frame 1, so HideAll will not
                        // play it backwards until a left button opens it again.
                        currentRightMenuState.gotoAndStop(1);

                    }

                    circle.gotoAndPlay(2);
                    needHideGuiTarget = MainGUIBuildings.ArkShip;
                    break;
                case MainGUIBuildings.ResearchLab:

                    OurStage.addChild(circle);
                    OurStage.addChild(leftThreeButtons);
                    quick.InvokeSelectButton(1, 1f);
                    currentLeftMenuState = leftThreeButtons;

                    currentLeftMenuState.visible = true;
                    researchLabLabelsHandler.getRigthLables(0);
                    currentLeftMenuState.gotoAndPlay(2);

                    // The three research buttons are reset.
                    for (int i = 1; i < 4; i++)
                    {
                        currentLeftMenuState.getChildByName<MovieClip>("button" + i).gotoAndStop("idle");
                    }

                    if (currentRightMenuState != null)
                    {
                        currentRightMenuState.gotoAndStop(1);
                    }

                    needHideGuiTarget = MainGUIBuildings.ResearchLab;
                    circle.gotoAndPlay(2);
                    break;
                case MainGUIBuildings.StandartBuilding:
                    objectOwr = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;

                    quick.hideSelect();
                    controll = objectOwr.GetComponent<AbstractEconomicsObjectController>();
                    // The shipyard building shows its cone and first hologram while its build menu
                    // is open.
                    if (controll.GetType().Equals(typeof(ShipYardController)))
                    {
                        controll.GetComponentInChildren<ShipGologramContainer>().conus.SetActive(true);
                        controll.GetComponentInChildren<ShipGologramContainer>().LightFighter.SetActive(true);
                    }

                    if (controll.GetType().Equals(typeof(EnergyBase2Controller)))
                    {
                        // For the second energy base, the prefab named in the call is loaded from
                        // Resources and instantiated at the target's position and rotation each
                        // time this menu opens.
                        Instantiate(Resources.Load("e_ResBase2_3"), objectOwr.transform.position, objectOwr.transform.rotation);
                    }
                    // True when there are no dependencies; the loop stops at the first building
                    // whose level is below the requirement.
                    bool dependenciesMet = true;

                    if (controll.Model.Dependencies.Count > 0)
                    {
                        for (int i = 0; i < controll.Model.Dependencies.Count; i++)
                        {
                            Component dependency = container.GetComponentInChildren(controll.Model.Dependencies[i].Key);
                            int checkLevel = dependency.GetComponent<AbstractEconomicsObjectController>().Model.Level;
                            if (checkLevel < controll.Model.Dependencies[i].Value)
                            {
                                dependenciesMet = false;
                                break;
                            }
                        }
                    }


                    OurStage.addChild(circle);
                    // Met dependencies open buildMenu, on "showBuildMenu" when the model is in
                    // NORMAL state and on "showGradeMenu" otherwise; unmet ones open buildMenuReq,
                    // whose "end1" frame fills the slots.
                    if (dependenciesMet)
                    {
                        OurStage.addChild(buildMenu);
                        buildMenu.visible = true;
                        if (controll.Model.state == State.NORMAL)
                        {
                            buildMenu.gotoAndPlay("showBuildMenu");
                        }
                        else
                        {
                            buildMenu.gotoAndPlay("showGradeMenu");
                        }
                    }
                    else
                    {
                        OurStage.addChild(buildMenuReq);
                        buildMenuReq.visible = true;
                        buildMenuReq.gotoAndPlay("showBuildMenu");
                    }
                   
                    circle.gotoAndPlay(2);
                    needHideGuiTarget = MainGUIBuildings.StandartBuilding;

                    break;
                // Adds only the top bar; its "end" frame opens the first tab and starts the queue
                // display. The count is reset to "0" and the last selected tab is returned to
                // "idle".
                case MainGUIBuildings.ShipYard:
                    OurStage.addChild(shipYardTop);
                    quick.InvokeSelectButton(2, 1f);
                    shipYardTop.gotoAndPlay("start");
                    shipBuildNum.text = "0";
                    if (curentShipYardTopButton != null)
                    {
                        curentShipYardTopButton.gotoAndPlay("idle");
                    }

                    needHideGuiTarget = MainGUIBuildings.ShipYard;

                    break;
                default:
                    break;
            }
        }
    }
    #endregion

}
