/*
 * Runs a transport panel loaded from a SWF through the pumpkin display library, where the player
 * picks how many ships of types 2 and 5 to send and how much of three resources to load, then
 * passes the picks to FleetMissionController. Start builds the panel. OpenMenu puts it on stage
 * and plays it, and once its "end" frame runs, endFrameMenu clears earlier picks, creates knob
 * clips for two ship tracks and three resource tracks, and works out each track's ends in stage
 * coordinates. While the mouse is held, Update moves the knob being dragged and recomputes counts,
 * loads and capacity; jump does the same for a click on a ship track. sendButton commits the
 * picks, and a click outside the panel closes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using pumpkin.swf;
using pumpkin.display;
using pumpkin.events;
using pumpkin.geom;
using pumpkin.ui;
using pumpkin.ui.interfaces;
using pumpkin.text;

public class TransportSendMenu :MonoBehaviour {
	MapHandlerScript map;
	/// <summary>
	/// Taken from MapHandlerScript in Start, so that component must sit on the same GameObject.
	/// </summary>
	Stage stage;
	AudioClip buttonClick;
	AudioSource buttonsAudio;
	
	MovieClip TransportMenu;
	public bool isMenuOpen;
	/// <summary>
	/// Screen height over a 1536 reference height, so a 768-pixel-high screen draws the panel and
	/// knobs at 0.5.
	/// </summary>
	private float scale;
	MovieClip button;
	
	/// <summary>
	/// Ship knobs: index 0 drives ship type 2 and index 1 ship type 5, through scrollerNums.
	/// </summary>
	MovieClip[] scroller;
	/// <summary>
	/// Resource knobs, one per resource; the index is also the resAmount slot.
	/// </summary>
	MovieClip[] scrollerRes;
	
	/// <summary>
	/// Track ends in stage coordinates, filled in endFrameMenu and read by jump and Update.
	/// </summary>
	Vector2[] sumEnd; 
	Vector2[] sumStart;
	
	MovieClip currentScroll;
	MovieClip scrollerDrag;
	
	public int RecyclerFleet;
	int curRecycleFleet;
	
	/// <summary>
	/// The track clip being wired up inside the endFrameMenu loops.
	/// </summary>
	MovieClip curentScroll;
	
	/// <summary>
	/// Maps a ship track clip to its knob so jump can find the knob from the clicked track.
	/// </summary>
	Dictionary<MovieClip,MovieClip> scrollScroller;
	Dictionary<MovieClip,MovieClip> scrollScrollerRes;
	
	/// <summary>
	/// Maps a ship knob to the ship type it counts.
	/// </summary>
	Dictionary<MovieClip, int> scrollerNums;
	
	int[] allShipCurFleet;
	
	MovieClip scrollerDragRes;
	
	/// <summary>
	/// A ship count: dividing it by the available ships gives the fraction of the track where a
	/// ship knob starts.
	/// </summary>
	float transCount;
	
	Dictionary<MovieClip, int> scrollerNumsRes;
	
	/// <summary>
	/// Loads of the three resources; the dragging code in Update keeps their sum within
	/// TotalCapacity.
	/// </summary>
	int[] resAmount;
	
	/// <summary>
	/// Cargo room of the chosen ships: 5000 per type-2 ship plus 25000 per type-5 ship.
	/// </summary>
	float TotalCapacity;
	
	Vector2[] sumEndRes;
	Vector2[] sumStartRes;
	
	
	void Start () {
		// The containers are allocated here so they exist before any opening, and endFrameMenu
		// refills them.
		resAmount=new int[3];
		scrollerNums=new Dictionary<MovieClip, int>();
		scrollerNumsRes=new Dictionary<MovieClip, int>();
		scrollScroller=new Dictionary<MovieClip, MovieClip>();
		scrollScrollerRes=new Dictionary<MovieClip, MovieClip>();
		scroller =new MovieClip[2];
		scrollerRes= new MovieClip[3];
		sumEnd = new Vector2[2];
		sumStart =new Vector2[2];
		sumEndRes= new Vector2[3];
		sumStartRes=new Vector2[3];
		map = GetComponent<MapHandlerScript>();
		stage = map.stage;
		buttonClick = map.buttonClick;
		buttonsAudio = map.buttonsAudio;
		
		TransportMenu=new MovieClip("FlashGUI/animationSources/transport.swf:main");
		// Centering the panel on the screen is what lets endFrameMenu add the screen center to
		// panel-local track offsets.
		TransportMenu.x=Screen.width/2;
		TransportMenu.y=Screen.height/2;
		scale=Screen.height/1536.0f;		
		TransportMenu.scaleX = scale;
		TransportMenu.scaleY = TransportMenu.scaleX;
		
		TransportMenu.looping=false;
		// The panel plays once, and the knobs are only built by endFrameMenu when playback reaches
		// the "end" label.
		TransportMenu.addFrameScript("end",endFrameMenu);
	}
	
	
	
	
	public void OpenMenu()
	{
		print ("open recycler menu");
		// Restarting from frame 1 replays the opening animation; isMenuOpen only turns true at its
		// end.
		stage.addChild(TransportMenu);
		TransportMenu.gotoAndPlay(1);
	}
	
	void endFrameMenu(CEvent e)
	{
		// The array is indexed by ship type. Only slots 2 and 5 are written here, and it is
		// recreated on each opening so earlier picks are cleared, as are the cargo and its capacity.
		allShipCurFleet=new int[22];
		resAmount=new int[3];
		TotalCapacity=0;
		scrollerNums=new Dictionary<MovieClip,int>();
		scrollerNumsRes=new Dictionary<MovieClip, int>();
		scrollScroller = new Dictionary<MovieClip, MovieClip>();
		scrollScrollerRes=new Dictionary<MovieClip, MovieClip>();
		isMenuOpen=true;
		// The Send button clip is looked up again on each opening.
		button=TransportMenu.getChildByName<MovieClip>("Send");	
		button.addEventListener(MouseEvent.CLICK,sendButton);
		
		for(int i=0; i<2; i++)
		{
			scroller[i]=new MovieClip("FlashGUI/animationSources/transport.swf:scroller");
			scroller[i].scaleX=Screen.height/1536.0f; 
			scroller[i].scaleY = scroller[i].scaleX;
			scroller[i].gotoAndStop(1);
			scroller[i].looping=false;
			// A drag starts on hover, not on press; Update only moves the knob while the left
			// button is held. Leaving, releasing or taking the knob off the stage ends the drag.
			scroller[i].addEventListener(MouseEvent.MOUSE_ENTER,startDrag);
			scroller[i].addEventListener(MouseEvent.MOUSE_LEAVE,stopDrag);
			scroller[i].addEventListener(MouseEvent.MOUSE_UP,stopDrag);
			scroller[i].addEventListener(CEvent.REMOVED_FROM_STAGE,stopDrag);	

			
		
			curentScroll=null;
			// Knob index to ship type: 0 gives 2 and 1 gives 5, so the tracks are named "scroll2"
			// and "scroll5".
			switch(i)
			{
			case 0:
			scrollerNums.Add (scroller[i],2);
			break;
			case 1:
			scrollerNums.Add (scroller[i],5);
			break;
			}
			curentScroll=TransportMenu.getChildByName<MovieClip>("scroll"+scrollerNums[scroller[i]]);
			if (curentScroll!=null)
			{
				scrollScroller.Add(curentScroll, scroller[i]);
				curentScroll.addEventListener(MouseEvent.MOUSE_DOWN, jump);
				// The label reads chosen over available, starting at zero chosen.
				curentScroll.getChildByName<TextField>("NameTxt").text=0+"/"+UniverseSystemInfo.Ships[scrollerNums[scroller[i]]];
				
				MovieClip start=curentScroll.getChildByName<MovieClip>("start");
				MovieClip end=curentScroll.getChildByName<MovieClip>("end");
				
				// Track ends are panel-local, so they are scaled and then shifted by the track's
				// scaled offset and the screen center. With scale 0.5, start.x -100, track x 200
				// and width 1024: -50 + 100 + 512 = 562.
				Vector2 startOffset= new Vector2(start.x*scale,start.y*scale);
				Vector2 endOffset= new Vector2(end.x*scale, end.y*scale);
				Vector2 scrollOffset=new Vector2(curentScroll.x*scale,curentScroll.y*scale);
				Vector2 screenCenter=new Vector2(Screen.width/2.0f,Screen.height/2.0f);
				
				sumStart[i]=startOffset+scrollOffset+screenCenter;
				sumEnd[i]= endOffset+scrollOffset+screenCenter;
				
				scroller[i].y=sumStart[i].y;
				// With no ships of this type the knob stays at the start, which also avoids
				// dividing by zero.
				if (UniverseSystemInfo.Ships[scrollerNums[scroller[i]]]==0)
				scroller[i].x=sumStart[i].x;
				else
				scroller[i].x=sumStart[i].x+transCount/UniverseSystemInfo.Ships[scrollerNums[scroller[i]]]*(sumEnd[i].x-sumStart[i].x);
			}
			stage.addChild(scroller[i]);
		}
		
		// Resource tracks are named "scrollRes0" to "scrollRes2", and each knob maps to its own
		// index.
		for(int i=0; i<3; i++)
		{
			scrollerRes[i]=new MovieClip("FlashGUI/animationSources/transport.swf:scroller");
			scrollerRes[i].scaleX=Screen.height/1536.0f; 
			scrollerRes[i].scaleY = scrollerRes[i].scaleX;
			scrollerRes[i].gotoAndStop(1);
			scrollerRes[i].looping=false;
			scrollerRes[i].addEventListener(MouseEvent.MOUSE_ENTER,startDragRes);
			scrollerRes[i].addEventListener(MouseEvent.MOUSE_LEAVE,stopDragRes);
			scrollerRes[i].addEventListener(MouseEvent.MOUSE_UP,stopDragRes);
			scrollerRes[i].addEventListener(CEvent.REMOVED_FROM_STAGE,stopDragRes);	
			
			curentScroll=null;
			curentScroll=TransportMenu.getChildByName<MovieClip>("scrollRes"+i);
			
			if (curentScroll!=null)
			{
				scrollScrollerRes.Add(curentScroll, scrollerRes[i]);
				scrollerNumsRes.Add(scrollerRes[i], i);
				curentScroll.addEventListener(MouseEvent.MOUSE_DOWN, jumpRes);
				// Both sides read zero, because the capacity is zero until ships are chosen.
				curentScroll.getChildByName<TextField>("NameTxt").text=0+"/"+0;
				
				MovieClip start=curentScroll.getChildByName<MovieClip>("start");
				MovieClip end=curentScroll.getChildByName<MovieClip>("end");
				
				Vector2 startOffset= new Vector2(start.x*scale,start.y*scale);
				Vector2 endOffset= new Vector2(end.x*scale, end.y*scale);
				Vector2 scrollOffset=new Vector2(curentScroll.x*scale,curentScroll.y*scale);
				Vector2 screenCenter=new Vector2(Screen.width/2.0f,Screen.height/2.0f);
				
				sumStartRes[i]=startOffset+scrollOffset+screenCenter;
				sumEndRes[i]= endOffset+scrollOffset+screenCenter;
				
				scrollerRes[i].y=sumStartRes[i].y;
				// Every resource knob starts at its track's start, matching the cleared loads.
				switch(i)
				{
					case 0:
						scrollerRes[i].x=sumStartRes[i].x;
					break;
					case 1:
						scrollerRes[i].x=sumStartRes[i].x;
					break;
					case 2:
						scrollerRes[i].x=sumStartRes[i].x;
					break;
				}
			}
			stage.addChild(scrollerRes[i]);
		}
		
		
	}
	
	public void CloseMenu ()
	{
		print ("close recycler menu");
		button.gotoAndPlay("idle");
		TransportMenu.gotoAndStop(1);
		isMenuOpen=false;
		
		// Each knob is removed only if it is on stage, and its REMOVED_FROM_STAGE listener clears
		// any drag in progress.
		for (int  i=0; i<2; i++)
		{
			if (stage.contains(scroller[i])) stage.removeChild(scroller[i]);
		}
		for (int i=0; i<3; i++)
		{
			if (stage.contains(scrollerRes[i]))	stage.removeChild(scrollerRes[i]);
		}
		stage.removeChild(TransportMenu);
	}
	
	void sendButton (CEvent e)
	{
		Debug.Log("Send and Confirm");
		// The button's current label drives the flow: only when the clip is at "stop" are the
		// picks committed.
		if (((MovieClip)e.currentTarget).currentLabel=="stop") 
		{
			FleetMissionController.SetTransportFleet(allShipCurFleet);
			FleetMissionController.SetResources(resAmount[0], resAmount[1], resAmount[2]);
			// The local ship counts and storage totals are lowered only when the controller
			// accepts the parameters and sends; the menu closes either way.
			if (FleetMissionController.CheckAllParam())
			{
				FleetMissionController.SendFleet();
				// Subtracting the chosen counts keeps the ship tracks' maximums in line with the
				// ships still at home.
				UniverseSystemInfo.Ships[2]=UniverseSystemInfo.Ships[2]-allShipCurFleet[2];
				UniverseSystemInfo.Ships[5]=UniverseSystemInfo.Ships[5]-allShipCurFleet[5];
				EntityManager.GetInstance().TotalR1InStorages-=resAmount[0];
				EntityManager.GetInstance().TotalR2InStorages-=resAmount[1];
				EntityManager.GetInstance().TotalR3InStorages-=resAmount[2];
			}
			else
			{
				print ("Recycler can't fly");
			}
			CloseMenu();
		}
		else
		if (resAmount[0]+resAmount[1]+resAmount[2]>0)
		{
			((MovieClip)e.currentTarget).gotoAndPlay("confirm");
		}
		else
		{
			((MovieClip)e.currentTarget).gotoAndPlay("click");
		}
	}		
	
	public void startDrag(CEvent e)
	{
		// The first knob entered owns the drag until stopDrag clears it, so only one ship knob
		// moves at a time.
		if (scrollerDrag==null)		
		{
			scrollerDrag=(MovieClip)e.currentTarget;
			scrollerDrag.gotoAndStop(2);
			print ("start drag ");
		}
	}
	
	public void startDragRes(CEvent e)
	{
		// Same single-owner rule as startDrag, kept separately for the resource knobs.
		if (scrollerDragRes==null)		
		{
			scrollerDragRes=(MovieClip)e.currentTarget;
			scrollerDragRes.gotoAndStop(2);
			print ("start drag rec");
		}
	}
	
	public void stopDrag(CEvent e)
	{
		if (scrollerDrag!=null)
		{
			scrollerDrag.gotoAndStop(1);
			scrollerDrag=null;
		}
	}
	
	public void stopDragRes(CEvent e)
	{
		if (scrollerDragRes!=null)
		{
			scrollerDragRes.gotoAndStop(1);
			scrollerDragRes=null;
		}
	}
	
	public void jump(CEvent e)
	{
		// Clicking a track moves its knob to the pointer, kept between the track's ends, and recomputes
		// the count. Only x is used.
		scrollScroller[(MovieClip)e.currentTarget].x=Mathf.Clamp(Input.mousePosition.x, sumStart[0].x, sumEnd[0].x);
		// Both lengths are start minus end, so the negative signs cancel. With start 100, end 300,
		// knob 200 and 10 ships: (-100 * 10) / -200 = 5.
		float scrollLength=sumStart[0].x-sumEnd[0].x;
		float scrollerLength=sumStart[0].x-scrollScroller[(MovieClip)e.currentTarget].x;
		
		int fleetCount=Mathf.RoundToInt((scrollerLength*UniverseSystemInfo.Ships[scrollerNums[scrollScroller[(MovieClip)e.currentTarget]]])/scrollLength);
		
		
		allShipCurFleet[scrollerNums[scrollScroller[(MovieClip)e.currentTarget]]]=fleetCount;
		
		// For example, 3 type-2 ships and 1 type-5 ship give 15000 + 25000 = 40000.
		TotalCapacity=allShipCurFleet[2]*5000+allShipCurFleet[5]*25000;
		
		// If the current load still fits the new capacity, the resource knobs are moved to their
		// new share of it. Otherwise, or with no capacity, every load is reset to zero.
		if (TotalCapacity>0 && (resAmount[0]+resAmount[1]+resAmount[2])<=TotalCapacity)
		{ 
			for (int i=0; i<3; i++)
			{
				// Each knob sits at its load's share of the capacity: 10000 of 40000 puts it a
				// quarter of the way along.
				scrollerRes[i].x=sumStartRes[i].x+resAmount[i]/TotalCapacity*(sumEndRes[i].x-sumStartRes[i].x);	
			}
		}
		else
		{
			for (int i=0; i<3; i++)
			{
				resAmount[i]=0;		
				scrollerRes[i].x=sumStartRes[i].x;
			}
		}				
		
		
		// Refreshes the ship label and all three resource labels, since the capacity shown on each
		// may have changed.
		TransportMenu.getChildByName<MovieClip>("scroll"+scrollerNums[scrollScroller[(MovieClip)e.currentTarget]]).getChildByName<TextField>("NameTxt").text=fleetCount+"/"+UniverseSystemInfo.Ships[scrollerNums[scrollScroller[(MovieClip)e.currentTarget]]];
		TransportMenu.getChildByName<MovieClip>("scrollRes0").getChildByName<TextField>("NameTxt").text=resAmount[0]+"/"+TotalCapacity;
		TransportMenu.getChildByName<MovieClip>("scrollRes1").getChildByName<TextField>("NameTxt").text=resAmount[1]+"/"+TotalCapacity;
		TransportMenu.getChildByName<MovieClip>("scrollRes2").getChildByName<TextField>("NameTxt").text=resAmount[2]+"/"+TotalCapacity;
	}
	
	public void jumpRes(CEvent e)
	{
		// Only the knob moves here; resAmount and the labels change only when a resource knob is
		// dragged in Update.
		scrollScrollerRes[(MovieClip)e.currentTarget].x=Input.mousePosition.x;
	}
	// Update is called once per frame
	void Update () {
		// While the left button is held, the knob being dragged follows the pointer only when the
		// pointer is between the track ends; outside them the knob stays where it last was.
		if (Input.GetMouseButton(0))
		{
			if (scrollerDrag!=null)
			{
			if ((Input.mousePosition.x>= sumStart[0].x))
				
			{	
				if((Input.mousePosition.x<=sumEnd[0].x))
			
				{
					scrollerDrag.x=Input.mousePosition.x;	
					
					float scrollLength=sumStart[0].x-sumEnd[0].x;
					float scrollerLength=sumStart[0].x-scrollerDrag.x;
						
					// The same position-to-count rule as in jump, rounded to the nearest whole
					// ship.
					int fleetCount=Mathf.RoundToInt((scrollerLength*UniverseSystemInfo.Ships[scrollerNums[scrollerDrag]])/scrollLength);
				
					allShipCurFleet[scrollerNums[scrollerDrag]]=fleetCount;
					
					TotalCapacity=allShipCurFleet[2]*5000+allShipCurFleet[5]*25000;
					// A load that no longer fits the lower capacity is reset to zero, as in jump.
					if ((resAmount[0]+resAmount[1]+resAmount[2])>TotalCapacity)
					{
						for (int i=0; i<3; i++)
						{
							resAmount[i]=0;
							scrollerRes[i].x=sumStartRes[i].x;
						}
					}
					
					TransportMenu.getChildByName<MovieClip>("scroll"+scrollerNums[scrollerDrag]).getChildByName<TextField>("NameTxt").text=fleetCount+"/"+UniverseSystemInfo.Ships[scrollerNums[scrollerDrag]];
					TransportMenu.getChildByName<MovieClip>("scrollRes0").getChildByName<TextField>("NameTxt").text=resAmount[0]+"/"+TotalCapacity;
					TransportMenu.getChildByName<MovieClip>("scrollRes1").getChildByName<TextField>("NameTxt").text=resAmount[1]+"/"+TotalCapacity;
					TransportMenu.getChildByName<MovieClip>("scrollRes2").getChildByName<TextField>("NameTxt").text=resAmount[2]+"/"+TotalCapacity;
						
				}
			}
			}
			
			// A resource knob is turned into an amount of the capacity, then capped first by the
			// room left and then by what is in storage.
			if (scrollerDragRes!=null)
			{
				if ((Input.mousePosition.x>= sumStartRes[0].x))
				{	
					if((Input.mousePosition.x<=sumEndRes[0].x))
			
					{
						scrollerDragRes.x=Input.mousePosition.x;	
						// maxAmount is the capacity minus the other two loads, so the three loads
						// together never exceed TotalCapacity.
						float maxAmount=0;
						int amount=0;
						
						float scrollLength=sumStartRes[0].x-sumEndRes[0].x;
						float scrollerLength=sumStartRes[0].x-scrollerDragRes.x;
						
					// The three cases differ only in which loads are subtracted and which storage
					// total caps the amount.
					switch (scrollerNumsRes[scrollerDragRes])
					{
						case 0:
						maxAmount=TotalCapacity-(resAmount[1]+resAmount[2]);
						// With capacity 40000 and a knob halfway along, the amount is 20000. If
						// the other loads are 30000, maxAmount is 10000, so the load becomes 10000
						// and the knob is pulled back to a quarter of the track.
						amount=Mathf.RoundToInt((scrollerLength*TotalCapacity)/scrollLength);
						if (amount<=maxAmount)
						{
							if (amount<=EntityManager.GetInstance().TotalR1InStorages)
							{
								resAmount[scrollerNumsRes[scrollerDragRes]]=amount;
							}
							else
							{
								// Storage is cast to int, dropping any fraction, and the knob is
								// pulled back to where that amount sits on the track.
								resAmount[scrollerNumsRes[scrollerDragRes]]=(int)EntityManager.GetInstance().TotalR1InStorages;
								scrollerDragRes.x=sumStartRes[scrollerNumsRes[scrollerDragRes]].x + (float)EntityManager.GetInstance().TotalR1InStorages / TotalCapacity * (sumEndRes[scrollerNumsRes[scrollerDragRes]].x - sumStartRes[scrollerNumsRes[scrollerDragRes]].x);
							}
						}
						else
						{
							resAmount[scrollerNumsRes[scrollerDragRes]]=(int)maxAmount;
							scrollerDragRes.x=sumStartRes[scrollerNumsRes[scrollerDragRes]].x + maxAmount/TotalCapacity * (sumEndRes[scrollerNumsRes[scrollerDragRes]].x - sumStartRes[scrollerNumsRes[scrollerDragRes]].x);
						}
						break;
						case 1:
						maxAmount=TotalCapacity-(resAmount[0]+resAmount[2]);
						amount=Mathf.RoundToInt((scrollerLength*TotalCapacity)/scrollLength);
						if (amount<=maxAmount)
						{
							if (amount<=EntityManager.GetInstance().TotalR2InStorages)
							{
								resAmount[scrollerNumsRes[scrollerDragRes]]=amount;
							}
							else
							{
								resAmount[scrollerNumsRes[scrollerDragRes]]=(int)EntityManager.GetInstance().TotalR2InStorages;
								scrollerDragRes.x=sumStartRes[scrollerNumsRes[scrollerDragRes]].x + (float)EntityManager.GetInstance().TotalR2InStorages / TotalCapacity * (sumEndRes[scrollerNumsRes[scrollerDragRes]].x - sumStartRes[scrollerNumsRes[scrollerDragRes]].x);
							}
						}
						else
						{
							resAmount[scrollerNumsRes[scrollerDragRes]]=(int)maxAmount;
							scrollerDragRes.x=sumStartRes[scrollerNumsRes[scrollerDragRes]].x + maxAmount/TotalCapacity * (sumEndRes[scrollerNumsRes[scrollerDragRes]].x - sumStartRes[scrollerNumsRes[scrollerDragRes]].x);
						}
						break;
						case 2: 
						maxAmount=TotalCapacity-(resAmount[1]+resAmount[0]);
						amount=Mathf.RoundToInt((scrollerLength*TotalCapacity)/scrollLength);
						if (amount<=maxAmount)
						{
							if (amount<=EntityManager.GetInstance().TotalR3InStorages)
							{
								resAmount[scrollerNumsRes[scrollerDragRes]]=amount;
							}
							else
							{
								resAmount[scrollerNumsRes[scrollerDragRes]]=(int)EntityManager.GetInstance().TotalR3InStorages;
								scrollerDragRes.x=sumStartRes[scrollerNumsRes[scrollerDragRes]].x + (float)EntityManager.GetInstance().TotalR3InStorages / TotalCapacity * (sumEndRes[scrollerNumsRes[scrollerDragRes]].x - sumStartRes[scrollerNumsRes[scrollerDragRes]].x);
							}
						}
						else
						{
							resAmount[scrollerNumsRes[scrollerDragRes]]=(int)maxAmount;
							scrollerDragRes.x=sumStartRes[scrollerNumsRes[scrollerDragRes]].x + maxAmount/TotalCapacity * (sumEndRes[scrollerNumsRes[scrollerDragRes]].x - sumStartRes[scrollerNumsRes[scrollerDragRes]].x);
						}
						break;
					}
					TransportMenu.getChildByName<MovieClip>("scrollRes0").getChildByName<TextField>("NameTxt").text=resAmount[0]+"/"+TotalCapacity;
					TransportMenu.getChildByName<MovieClip>("scrollRes1").getChildByName<TextField>("NameTxt").text=resAmount[1]+"/"+TotalCapacity;
					TransportMenu.getChildByName<MovieClip>("scrollRes2").getChildByName<TextField>("NameTxt").text=resAmount[2]+"/"+TotalCapacity;
					}
				}
			}
		}
		
		
		
		// A new click outside the panel's area closes the menu.
		if (isMenuOpen && Input.GetMouseButtonDown(0))
		{
			// The area is 1542 by 1026 reference pixels, starting 772 left of and 587.5 above the
			// screen center, all scaled. The mouse y is flipped because Input.mousePosition counts
			// y up from the bottom, while the rect is built from the top.
			Rect areaRect = new Rect (Screen.width/2-772*scale, Screen.height/2-587.5f*scale, 1542*scale, 1026*scale);
			if(!areaRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				CloseMenu();
			}
			
		}
	}
}
