/*
 * Drives a fleet panel built from one swf timeline, created once in Start, whose named frame
 * labels call back into this component as the animation plays. At "openFleet" the first fleet's
 * bar becomes either a flight countdown or edit and send buttons. The edit button plays the "edit"
 * segment, and the "end" label lays draggable sliders over the panel, one per ship type. Update
 * turns slider drags into pending counts in allShipCurFleet, and Done moves ships between the free
 * pool in UniverseSystemInfo.Ships and the fleet before the timeline plays backwards. Clicks
 * outside the panel close it through closeMenu.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;
using Hashtable = System.Collections.Hashtable;

public class FleetMenu : MonoBehaviour
{

    AudioSource buttonsAudio;
    AudioClip currentMenuClick;
    AudioClip finishNow;

    //flash play object
    Stage myStage;
    /// <summary>
    /// Root clip of the panel; its named children (bar1, scroll plus a type, slot plus an index)
    /// are looked up by name each time they are used.
    /// </summary>
    public MovieClip Fleet;
    /// <summary>
    /// Slider clips, one per edited ship type; they are added to the stage itself, not to Fleet, so
    /// their x and y are screen pixels with a top-left origin.
    /// </summary>
    MovieClip[] scroller;
    /// <summary>
    /// Screen-space ends of each slider track; end lies above start, so a slider at start means
    /// zero ships and at end means the whole available total.
    /// </summary>
    Vector2[] sumEnd;
    Vector2[] sumStart;

    /// <summary>
    /// Track clip being wired in the current pass of the endFrameFleet loop.
    /// </summary>
    MovieClip curentScroll;
    /// <summary>
    /// The one slider being dragged, or null; startDrag sets it on hover and stopDrag clears it.
    /// </summary>
    MovieClip scrollerDrag;

    MovieClip timeBarMovie;
    TextField timeField;

    //is a Menu opened
    public bool isMenuOpen;

    /// <summary>
    /// Maps each slider to the ship-type index it edits, which indexes AttackFleets rows, Ships and
    /// allShipCurFleet alike.
    /// </summary>
    Dictionary<MovieClip, int> scrollerNums;
    /// <summary>
    /// Maps a track clip to its slider so a press on the track (jump) moves the right slider.
    /// </summary>
    Dictionary<MovieClip, MovieClip> scrollScroller;
    /// <summary>
    /// True from startEditFleet until closeEditWind.
    /// </summary>
    bool edit;

    public float allTime;
    public float curtimeMission;

    public bool likePetr;

    MapHandlerScript map;

    /// <summary>
    /// One-based fleet number being edited; every lookup subtracts one to index AttackFleets.
    /// </summary>
    int numOfFleetSelectToEdit;
    /// <summary>
    /// The arrays get ten entries, but endFrameFleet builds only slotCount - 1 sliders.
    /// </summary>
    private int slotCount = 10;

    /// <summary>
    /// Two-step send gate: while false, a Send click registers the fleet and asks for confirmation
    /// instead of sending.
    /// </summary>
    bool confirm;

    /// <summary>
    /// Pending ship count per type for the fleet being edited, indexed by ship type.
    /// </summary>
    public int[] allShipCurFleet = new int[22];

    /// <summary>
    /// Builds the panel once and registers its frame scripts; StartFleetMenu relies on Fleet
    /// existing, so it must run after this.
    /// </summary>
    void Start()
    {
        scroller = new MovieClip[slotCount];
        sumEnd = new Vector2[slotCount];
        sumStart = new Vector2[slotCount];
        buttonsAudio = GameObject.Find("SoundForButtons").audio;
        currentMenuClick = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>().buttonClick;
        finishNow = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>().upgradeButton;
        map = FindObjectOfType(typeof(MapHandlerScript)) as MapHandlerScript;
        //get stage where the swf add
        myStage = GetComponent<QuickMenuHandlerScript>().stage;
        /*
* create flash GUI player,every menu open swf at afresh 
*/
        //get swf and play in Stage
        Fleet = new MovieClip("FlashGUI/animationSources/fleet.swf:main");
        Fleet.x = Screen.width / 2;
        Fleet.y = Screen.height / 2;
        // Scales so 1536 design units span the screen height; on a 768-pixel-tall screen the scale
        // is 0.5.
        Fleet.scaleX = (float)Screen.height / 1536;
        Fleet.scaleY = Fleet.scaleX;

        // Frame 1 stands for closed: Update ignores presses while Fleet is on frame 1, and
        // closeMenu returns it here.
        Fleet.gotoAndStop(1);
        Fleet.looping = false;
        myStage.addChild(Fleet);
        //add trigers for frames
        Fleet.addFrameScript("openFleet", openFleetMenu);
        Fleet.addFrameScript("end", endFrameFleet);
        Fleet.addFrameScript("edit", editFrameFleet);
        Fleet.addFrameScript("fleetPlayBack", returnToListFleet);
    }

    public void StartFleetMenu()
    {
        //open window
        isMenuOpen = true;
        // Playing from frame 1 carries the opening animation to the "openFleet" label, where
        // openFleetMenu runs.
        Fleet.gotoAndPlay(1);
    }
    //#openFleetMenu
    public void openFleetMenu(CEvent e)
    {
        Debug.Log("Open");
        // A pending attack mission survives reopening the panel; any other mission type is
        // cleared.
        if (FleetMissionController.missionType != FleetMissionController.FleetMissionType.Attack)
        {
            FleetMissionController.ClearMission();
        }
        
        
        GetComponent<QuickMenuHandlerScript>().mainMenu.gameObject.SetActive(false);

        // Fleet 0 already in flight: show the countdown and recall button instead of edit
        // controls, refreshing the time every second starting now.
        if (UniverseSystemInfo.AttackFleetsFly[0])
        {
            Fleet.getChildByName<MovieClip>("bar1").gotoAndStop("fleetAway");
            Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("btnCancel").addEventListener(MouseEvent.CLICK, returnFleetButtonDown);
            timeBarMovie = Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("timeBar");
            timeField = Fleet.getChildByName<MovieClip>("bar1").getChildByName<TextField>("time");
            InvokeRepeating("updateTimeMission", 0, 1f);
        }
        else
        {
            // Sending is offered only when CheckCurrentFleet(0) passes; otherwise the bar offers
            // editing alone.
            if (UniverseSystemInfo.CheckCurrentFleet(0))
            {

                Fleet.getChildByName<MovieClip>("bar1").gotoAndStop("editAndSend");
                Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("buttonActiveGrade").getChildByName<TextField>("btnText").text = "Edit fleet";
                Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("buttonActiveGrade").addEventListener(MouseEvent.CLICK, editAttackFleet1ButtonDown);
                Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("Send").addEventListener(MouseEvent.CLICK, sendFleet1ForMission);
                // confirm turns true only when the Send clip's timeline reaches its "stop" label;
                // until then Send clicks do not dispatch the fleet.
                Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("Send").addFrameScript("stop", setFlagForConfirm);
                Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("Send").gotoAndPlay("idle");
                confirm = false;
                
            }
            else
            {
                Fleet.getChildByName<MovieClip>("bar1").gotoAndStop("edit");
                Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("buttonActiveGrade").getChildByName<TextField>("btnText").text = "Edit fleet";
                Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("buttonActiveGrade").addEventListener(MouseEvent.CLICK, editAttackFleet1ButtonDown);


            }
            Fleet.getChildByName<MovieClip>("bar666").gotoAndStop(1);
            Fleet.getChildByName<MovieClip>("bar777").gotoAndStop(1);
        }

        // Fleet 0 is drawn into bar1, because fillFleet uses bar(number + 1).
        fillFleet(0);

    }

    void setFlagForConfirm(CEvent e)
    {
        confirm = true;
    }

    void sendFleet1ForMission(CEvent e)
    {
        sendFleetForMissionAbstract((MovieClip)e.currentTarget, 0);

    }

    /// <summary>
    /// Before confirmation the fleet's ships are handed to the mission controller; once confirmed
    /// they are not set again, so the send uses what the earlier click registered. If CheckAllParam
    /// fails, the menu closes and a synthetic click goes to the map's button handler.
    /// </summary>
    void sendFleetForMissionAbstract(MovieClip e, int numOfFleet)
    {
        buttonsAudio.PlayOneShot(currentMenuClick);
        if (!confirm)
        {
            FleetMissionController.SetAttackFleet(UniverseSystemInfo.AttackFleets[numOfFleet], 0);
        }
        if (FleetMissionController.CheckAllParam())
        {
            
                if (confirm)
                {
                    e.gotoAndPlay("idle");
                
                  FleetMissionController.SendFleet();
                } else
                {
                   e.gotoAndPlay("confirm");
                }
   
            
           
        }
        else
        {
            e.gotoAndPlay("click");
            closeMenu();
            map.MapButtonDispetcher(new CEvent(MouseEvent.CLICK));
        }
    }

    void editFrameFleet(CEvent e)
    {
        Debug.Log("Edit");
    }

    /// <summary>
    /// Runs at the "fleetPlayBack" label and parks the playhead on "openFleet".
    /// </summary>
    void returnToListFleet(CEvent e)
    {
        Debug.Log("PlayBack");
        Fleet.play();
        Fleet.gotoAndStop("openFleet");
    }

    /// <summary>
    /// Stops the countdown and recalls after 0.5 s so the click animation can play; CancelInvoke
    /// first keeps repeated clicks from queuing more than one recall.
    /// </summary>
    void returnFleetButtonDown(CEvent e)
    {
        
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(currentMenuClick);
        CancelInvoke("updateTimeMission");
        CancelInvoke("cancelFly");
        Invoke("cancelFly", 0.5f);
    }

    /// <summary>
    /// Recalls fleet 0 and returns bar1 to its edit-only state.
    /// </summary>
    void cancelFly()
    {
        likePetr = false;
        EntityManager.GetInstance().TaskQueue.recallFleet(0);
        Fleet.getChildByName<MovieClip>("bar1").gotoAndStop("edit");
    }

    void updateTimeMission()
    {
        // Once the mission queue is empty the repeating refresh cancels itself.
        if (EntityManager.GetInstance().TaskQueue._fleetMissionQueue.Count > 0)
        {
            for (int i = 0; i < EntityManager.GetInstance().TaskQueue._fleetMissionQueue.Count; i++)
            {
                // Remaining seconds are the mission's Time minus the seconds since the queue's
                // iteration start; the frame is the elapsed share of AllTime scaled to 30 frames
                // plus one, so curtime equal to AllTime gives frame 1. Every entry writes the same
                // bar and text, so the last entry is what stays shown.
                int curtime = (int)(EntityManager.GetInstance().TaskQueue._fleetMissionQueue[i].Time - (Time.time - EntityManager.GetInstance().TaskQueue._fleetMissionIterationStartTime));
                int frame = (int)((EntityManager.GetInstance().TaskQueue._fleetMissionQueue[i].AllTime - curtime) / EntityManager.GetInstance().TaskQueue._fleetMissionQueue[i].AllTime * 30) + 1;
                timeBarMovie.gotoAndStop(frame);
                timeField.text = Converter.timeFormat(curtime);
            }
        }
        else
        {
            CancelInvoke("updateTimeMission");
        }
    }

    /// <summary>
    /// Removing its own listener stops a second click during the 0.5 s delay from starting another
    /// edit; numOfFleetSelectToEdit 1 selects AttackFleets[0].
    /// </summary>
    void editAttackFleet1ButtonDown(CEvent e)
    {
        Debug.Log("StartEditFleet");
        ((MovieClip)e.currentTarget).removeEventListener(MouseEvent.CLICK, editAttackFleet1ButtonDown);
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(currentMenuClick);
        numOfFleetSelectToEdit = 1;
        CancelInvoke("startEditFleet");
        Invoke("startEditFleet", 0.5f);
    }

    void startEditFleet()
    {
        // CameraFly.view stays true until closeEditWind or closeMenu resets it.
        CameraFly.view = true;
        edit = true;
        // Pending counts start from the fleet being edited. buttonDone writes all 22 entries into
        // the fleet, so a type whose slider is never dragged keeps its count.
        allShipCurFleet = (int[])UniverseSystemInfo.AttackFleets[numOfFleetSelectToEdit - 1].Clone();
        Fleet.gotoAndPlay("edit");
    }

    /// <summary>
    /// Runs at the "end" label: turns the edit button into Done, redraws bar1 and builds the
    /// sliders.
    /// </summary>
    void endFrameFleet(CEvent e)
    {

        Debug.Log("End");

        Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("buttonActiveGrade").getChildByName<TextField>("btnText").text = "Done";
        Fleet.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("buttonActiveGrade").addEventListener(MouseEvent.CLICK, buttonDone);

        fillFleet(0);

        scrollerNums = new Dictionary<MovieClip, int>();
        scrollScroller = new Dictionary<MovieClip, MovieClip>();
        float scaler = ((float)Screen.height) / 1536;
        
        // Nine sliders; the switch ties each to a ship type (0, 4, 8, 9, 10, 11, 12, 2, 5) and to
        // the track named "scroll" plus that type, the same name Update uses to relabel it.
        for (int i = 0; i < slotCount - 1; i++)
        {
            scroller[i] = new MovieClip("FlashGUI/animationSources/fleet.swf:scroller");
            scroller[i].scaleX = ((float)Screen.height) / 1536;
            scroller[i].scaleY = scroller[i].scaleX;
            scroller[i].gotoAndStop(1);
            scroller[i].looping = false;
            // Dragging starts on hover, not on press; Update moves the slider only while the left
            // button is held, and leaving, release or removal from the stage ends it.
            scroller[i].addEventListener(MouseEvent.MOUSE_ENTER, startDrag);
            scroller[i].addEventListener(MouseEvent.MOUSE_LEAVE, stopDrag);
            scroller[i].addEventListener(MouseEvent.MOUSE_UP, stopDrag);
            scroller[i].addEventListener(CEvent.REMOVED_FROM_STAGE, stopDrag);
            curentScroll = null;
            switch (i)
            {
                case 0:
                    curentScroll = Fleet.getChildByName<MovieClip>("scroll0");
                    scrollerNums.Add(scroller[i], 0);
                    break;
                case 1:
                    curentScroll = Fleet.getChildByName<MovieClip>("scroll4");
                    scrollerNums.Add(scroller[i], 4);
                    break;
                case 2:
                    curentScroll = Fleet.getChildByName<MovieClip>("scroll8");
                    scrollerNums.Add(scroller[i], 8);
                    break;
                case 3:
                    curentScroll = Fleet.getChildByName<MovieClip>("scroll9");
                    scrollerNums.Add(scroller[i], 9);
                    break;
                case 4:
                    curentScroll = Fleet.getChildByName<MovieClip>("scroll10");
                    scrollerNums.Add(scroller[i], 10);
                    break;
                case 5:
                    curentScroll = Fleet.getChildByName<MovieClip>("scroll11");
                    scrollerNums.Add(scroller[i], 11);
                    break;
                case 6:
                    curentScroll = Fleet.getChildByName<MovieClip>("scroll12");
                    scrollerNums.Add(scroller[i], 12);
                    break;
                case 7:
                    curentScroll = Fleet.getChildByName<MovieClip>("scroll2");
                    scrollerNums.Add(scroller[i], 2);
                    break;
                case 8:
                    curentScroll = Fleet.getChildByName<MovieClip>("scroll5");
                    scrollerNums.Add(scroller[i], 5);
                    break;
            }
            if (curentScroll != null)
            {
                scrollScroller.Add(curentScroll, scroller[i]);
                curentScroll.addEventListener(MouseEvent.MOUSE_DOWN, jump);
                // Label reads in-fleet count over total, the total being the fleet count plus free
                // ships of that type.
                curentScroll.getChildByName<TextField>("NameTxt").text = UniverseSystemInfo.AttackFleets[numOfFleetSelectToEdit - 1][scrollerNums[scroller[i]]] + "/" + (UniverseSystemInfo.AttackFleets[numOfFleetSelectToEdit - 1][scrollerNums[scroller[i]]] + UniverseSystemInfo.Ships[scrollerNums[scroller[i]]]);

                MovieClip start = curentScroll.getChildByName<MovieClip>("start");
                MovieClip end = curentScroll.getChildByName<MovieClip>("end");

                // Track markers are in Fleet's design units; scaling them and the track offset,
                // then adding the screen centre where Fleet sits, gives stage pixels.
                Vector2 startPos = new Vector2(start.x * scaler, start.y * scaler);
                Vector2 endPos = new Vector2(end.x * scaler, end.y * scaler);

                Vector2 scalerPos = new Vector2(curentScroll.x * scaler, curentScroll.y * scaler);
                Vector2 screenPos = new Vector2(Screen.width / 2f, Screen.height / 2f);

                sumStart[i] = (startPos + scalerPos + screenPos);
                sumEnd[i] = (endPos + scalerPos + screenPos);
                scroller[i].x = sumStart[i].x;
                scroller[i].y = sumStart[i].y;
                // Places the slider at the fleet's share of the total, e.g. 3 in the fleet and 7
                // free puts it 30% of the way from start toward end; a total of 0 leaves it at
                // start and skips the division.
                if (UniverseSystemInfo.AttackFleets[numOfFleetSelectToEdit - 1][scrollerNums[scroller[i]]] + UniverseSystemInfo.Ships[scrollerNums[scroller[i]]] > 0)
                {
                    scroller[i].y += (float)UniverseSystemInfo.AttackFleets[numOfFleetSelectToEdit - 1][scrollerNums[scroller[i]]] /
                        (UniverseSystemInfo.AttackFleets[numOfFleetSelectToEdit - 1][scrollerNums[scroller[i]]] + UniverseSystemInfo.Ships[scrollerNums[scroller[i]]]) *
                        (sumEnd[i].y - sumStart[i].y);
                }
            }
            myStage.addChild(scroller[i]);
        }
    }

    void buttonDone(CEvent e)
    {
        Debug.Log("Done");
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        buttonsAudio.PlayOneShot(currentMenuClick);
        ((MovieClip)e.currentTarget).removeEventListener(MouseEvent.CLICK, buttonDone);
        // Sliders leave the stage before the pending counts are applied.
        for (int i = 0; i < slotCount - 1; i++)
        {
            myStage.removeChild(scroller[i]);
        }
        // The free pool gains old minus new, e.g. old 5, new 8 and 10 free leaves 7 free and 8 in
        // the fleet; a type never dragged keeps its old count, so its pool is unchanged. Fleet
        // numbers 1 to 3 are handled.
        switch (numOfFleetSelectToEdit)
        {
            case 1:
                for (int i = 0; i < 22; i++)
                {
                    UniverseSystemInfo.Ships[i] += UniverseSystemInfo.AttackFleets[0][i] - allShipCurFleet[i];
                    UniverseSystemInfo.AttackFleets[0][i] = allShipCurFleet[i];
                }
                break;
            case 2:
                for (int i = 0; i < 22; i++)
                {
                    UniverseSystemInfo.Ships[i] += UniverseSystemInfo.AttackFleets[1][i] - allShipCurFleet[i];
                    UniverseSystemInfo.AttackFleets[1][i] = allShipCurFleet[i];
                }
                break;
            case 3:
                for (int i = 0; i < 22; i++)
                {
                    UniverseSystemInfo.Ships[i] += UniverseSystemInfo.AttackFleets[2][i] - allShipCurFleet[i];
                    UniverseSystemInfo.AttackFleets[2][i] = allShipCurFleet[i];
                }
                break;
        }
        // The delay lets the click animation play before the timeline reverses.
        CancelInvoke("closeEditWind");
        Invoke("closeEditWind", 0.5f);
    }

    void closeEditWind()
    {
        CameraFly.view = false;
        edit = false;
        // Reverses the timeline out of the edit segment.
        Fleet.playBackwards();
    }

    public void startDrag(CEvent e)
    {
        // Only one slider drags at a time; frame 2 shows its active look.
        if (scrollerDrag == null)
        {
            scrollerDrag = (MovieClip)e.currentTarget;
            scrollerDrag.gotoAndStop(2);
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
        // Snaps the track's slider to the pointer, flipping Input's bottom-left y to the stage's
        // top-left; the count is recomputed only by Update during a drag.
        scrollScroller[(MovieClip)e.currentTarget].y = Screen.height - Input.mousePosition.y;
    }

    /// <summary>
    /// Nine slots are reset to frame 1, then each ship type with a nonzero count fills the next
    /// slot from 0 in type order, on frame "ship" plus the type, with the count as text.
    /// </summary>
    void fillFleet(int number)
    {
        List<int> fleetShipTypes = new List<int>();
        for (int i = 0; i < UniverseSystemInfo.AttackFleets[number].Length; i++)
        {
            if (UniverseSystemInfo.AttackFleets[number][i] != 0) fleetShipTypes.Add(i);
        }

        int curBar = number + 1;

        //off all slot
        for (int i = 0; i < 9; i++)
        {
            Fleet.getChildByName<MovieClip>("bar" + curBar).getChildByName<MovieClip>("slot" + i).gotoAndStop(1);
        }

        for (int i = 0; i < fleetShipTypes.Count; i++)
        {
            Fleet.getChildByName<MovieClip>("bar" + curBar).getChildByName<MovieClip>("slot" + i).gotoAndStop("ship" + fleetShipTypes[i]);
            Fleet.getChildByName<MovieClip>("bar" + curBar).getChildByName<MovieClip>("slot" + i).getChildByName<TextField>("amount").text = "" + UniverseSystemInfo.AttackFleets[number][fleetShipTypes[i]];
        }
    }

    /// <summary>
    /// Does nothing unless open. Sliders are removed only if still on the stage, since the menu can
    /// close with or without an edit running; the countdown stops and the main menu returns.
    /// </summary>
    public void closeMenu()
    {
        if (isMenuOpen)
        {
            CameraFly.view = false;
            for (int i = 0; i < slotCount; i++)
            {
                if (myStage.contains(scroller[i]))
                {
                    myStage.removeChild(scroller[i]);
                }
            }
            var menuBehaviour = GetComponent<QuickMenuHandlerScript>();
            menuBehaviour.hideSelect();
            CancelInvoke("updateTimeMission");
            QuickMenuHandlerScript handlerScript = FindObjectOfType(typeof(QuickMenuHandlerScript)) as QuickMenuHandlerScript;
            handlerScript.mainMenu.gameObject.SetActive(true);
            MainMovieClipBehaviour mainMovieClip = FindObjectOfType(typeof(MainMovieClipBehaviour)) as MainMovieClipBehaviour;
            mainMovieClip.ShowAll();
            // Back on frame 1, Update stops reacting to presses until the menu is opened again.
            Fleet.gotoAndStop(1);
            isMenuOpen = false;
        }
    }

    void Update()
    {
        if (Input.GetMouseButton(0) && scrollerDrag != null)
        {
            // Bounds come from track 0 for every slider, so all tracks must span the same screen
            // rows; outside them the slider and count stay unchanged.
            if (Screen.height - Input.mousePosition.y >= sumEnd[0].y)
            {
                if (Screen.height - Input.mousePosition.y <= sumStart[0].y)
                {
                    scrollerDrag.y = Screen.height - Input.mousePosition.y;
                    float restLenght = sumStart[0].y - sumEnd[0].y;
                    float curLenght = sumStart[0].y - scrollerDrag.y;
                    // Count is the dragged share of the track times the total, rounded: 40% of the
                    // way with a total of 10 gives 4, start gives 0, end the full total.
                    int conutShip = Mathf.RoundToInt(curLenght * (UniverseSystemInfo.AttackFleets[numOfFleetSelectToEdit - 1][scrollerNums[scrollerDrag]] + UniverseSystemInfo.Ships[scrollerNums[scrollerDrag]]) / restLenght);
                    allShipCurFleet[scrollerNums[scrollerDrag]] = conutShip;
                    Fleet.getChildByName<MovieClip>("scroll" + scrollerNums[scrollerDrag]).getChildByName<TextField>("NameTxt").text = conutShip + "/" + (UniverseSystemInfo.AttackFleets[numOfFleetSelectToEdit - 1][scrollerNums[scrollerDrag]] + UniverseSystemInfo.Ships[scrollerNums[scrollerDrag]]);
                }
            }
        }
        // A press outside a 1542 by 1250 design-unit box, starting 772.35 and 587.25 units left of
        // and above the screen centre, closes the menu whether or not editing; y is flipped to a
        // top-left origin for the test.
        if (Input.GetMouseButtonDown(0) && Fleet.currentFrame != 1)
        {
            if (!edit)
            {

                float scaler = ((float)Screen.height) / 1536;
                Rect boundBox = new Rect(Screen.width / 2 - 772.35f * scaler, Screen.height / 2 - 587.25f * scaler, 1542 * scaler, 1250 * scaler);
                if (!boundBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                {
                    closeMenu();
                }
            }
            else
            {
                float scaler = ((float)Screen.height) / 1536;
                Rect boundBox = new Rect(Screen.width / 2 - 772.35f * scaler, Screen.height / 2 - 587.25f * scaler, 1542 * scaler, 1250 * scaler);
                if (!boundBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                {
                    closeMenu();
                }
            }
        }

    }
}
