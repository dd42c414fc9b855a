/*
 * Shows a selection marker and a flat action menu over a planet picked in the 3D map view, and
 * turns releases over the menu's 3D buttons into fleet missions. Update raycasts through cam3D. A
 * press on a maskForPlanet collider calls SetOnPlanet, which shows the menu, spawns the marker and
 * hides MapHandlerScript's social panel. A later press outside the left tenth of the screen that
 * hits neither layer removes all of this and shows the social panel again. selectPlanetNum is -1
 * while nothing is selected.
 */
using System;

using UnityEngine;

using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using pumpkin.filters;
using pumpkin.util;
using pumpkin.geom;
using pumpkin.data;
using pumpkin.swf;
using pumpkin.media;
using pumpkin.system;



public class PlanetMenu3D : MonoBehaviour 
{
	Stage stage;
	MovieClip menu;
	/// <summary>
	/// Set by SetOnPlanet; -1 blocks both closing the menu and sending missions.
	/// </summary>
	public int selectPlanetNum;
	
	public LayerMask maskForPlanetMenu;
	public LayerMask maskForPlanet;
	public Camera cam3D;
	public GameObject selectPref;
	GameObject selectPlanet;
	
	void Start () 
	{
		selectPlanetNum=-1;
		
		// Every raycast in this class goes through the camera found on switchCameraForMap3D.
		cam3D = ((switchCameraForMap3D)FindObjectOfType(typeof(switchCameraForMap3D))).camera;
		
		stage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;
		// The menu is added to the stage only by SetOnPlanet.
		menu = new MovieClip("FlashGUI/animationSources/map_new.swf:menu");
		menu.x = 0;
		menu.y = Screen.height/2;
		menu.scaleX = Screen.height/1536.0f;
		menu.scaleY = menu.scaleX;
		menu.looping= false;
		menu.gotoAndStop(1);
		menu.stopAll();
	}
	
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray rayForPlanet = cam3D.ScreenPointToRay(Input.mousePosition);
     		RaycastHit hitPlanet = new RaycastHit();
   	  	            
   	  	            
   	  	        if (Physics.Raycast(rayForPlanet, out hitPlanet, 1000,maskForPlanet)) 
   	  	        {
  			            Debug.Log("Hit Planet");
  			            // Destroying the old marker first means a second press on a planet
  			            // replaces the marker instead of adding another.
  			            if(selectPlanet)
	  			        	Destroy(selectPlanet);
  			            // The planet index passed here is always 0.
  			            SetOnPlanet(hitPlanet.collider.gameObject.transform,0);
  			            Debug.Log("Planet - Select");
   		        }
   		        
   		        // The close check also runs on the press that just selected a planet; that press
   		        // hit a planet, so the menu stays open.
   		        if(selectPlanetNum!=-1)
   		        {
	   		        // Presses in the left tenth of the screen never close the menu: on a 1920-wide
	   		        // screen, that is x below 192.
	   		        if(!new Rect(0,0,Screen.width/10,Screen.height).Contains(Input.mousePosition))
	   		        {
			   		    Ray rayForPlanetMenu = cam3D.ScreenPointToRay(Input.mousePosition);
			     		RaycastHit hitPlanetMenu = new RaycastHit();
			   	  	    // A press on the planet or on one of its menu's buttons keeps the menu open.
			   	  	    if (Physics.Raycast(rayForPlanetMenu, out hitPlanetMenu, 1000,maskForPlanet | maskForPlanetMenu)) 
			   	  	    {
			   	  	    }
			   	  	    else
			   	  	    {
			   	  	    	menu.gotoAndStop(1);
			   	  	    	Destroy(selectPlanet);
			   	  	    	selectPlanetNum=-1;
			   	  	    	stage.removeChild(menu);
				        	MapHandlerScript map = FindObjectOfType(typeof(MapHandlerScript)) as MapHandlerScript;
				        	map.SocialMenu(true);
			   	  	    }
		   	    }
		   	}
   	    }
		
		// Missions fire on release, only over maskForPlanetMenu colliders and only while a planet
		// is selected, always with planet index 0.
		if(Input.GetMouseButtonUp(0))
		{
			Ray rayForPlanetMenu = cam3D.ScreenPointToRay(Input.mousePosition);
     		RaycastHit hitPlanetMenu = new RaycastHit();
   	  	    if (Physics.Raycast(rayForPlanetMenu, out hitPlanetMenu, 1000,maskForPlanetMenu)) 
   	  	    {
  			            Debug.Log("Ray hit some - " + hitPlanetMenu.collider.gameObject.name);
  			            if(selectPlanetNum!=-1)
  			            MissionDispetcher(hitPlanetMenu.collider.gameObject.name,0);
   		          }
		}
		

	}
	public void SetOnPlanet(Transform positionOfPlanet, int planetNum)
	{
		// Adds the menu to the stage on every call; Update's close path removes it.
		stage.addChild(menu);
		// Back from where MissionDispetcher moved it off-screen.
		menu.x = 0;
		menu.y = Screen.height/2;
		selectPlanetNum= planetNum;
		gameObject.transform.position = positionOfPlanet.position;
		// The marker is parented to the planet so it follows it, and its LookAtTarget points it at
		// cam3D.
		selectPlanet = Instantiate(selectPref,positionOfPlanet.position,positionOfPlanet.rotation) as GameObject;
		selectPlanet.GetComponent<LookAtTarget>().Target = cam3D.gameObject;
		selectPlanet.transform.parent = positionOfPlanet;
		// Frame 2 starts the menu animation.
		menu.gotoAndPlay(2);
		
        MapHandlerScript map = FindObjectOfType(typeof(MapHandlerScript)) as MapHandlerScript;
        map.SocialMenu(false);
	}
	/// <summary>
	/// The defender is the user on planet planetNum of the shown star, a sector of the current system.
	/// </summary>
	void MissionDispetcher(string missionType,int planetNum)
    {
    	Debug.Log("MissionDispetcher");
    	ConstellationInfo cons = FindObjectOfType(typeof(ConstellationInfo)) as ConstellationInfo;
    	// The defender is looked up before the switch, so it runs for every name, including "Info"
    	// and unknown ones.
    	FleetMissionController.defenderId = AdaptersManager.Instance().currentSystem.sectors[cons.star].sectorInhabitants[planetNum].userId;
    	switch(missionType)
		{    		
		    case "Info":
		    	
		        break;
		    case "ResSbor":
		    	print(missionType);
		        FleetMissionController.missionType = FleetMissionController.FleetMissionType.GarbageCollection;
				FleetMissionController.attakerId = UniverseSystemInfo.UID;
		        GetComponent<RecycleMenu>().OpenMenu();
		        break;
		    case "Attack":
		        FleetMissionController.missionType = FleetMissionController.FleetMissionType.Attack;
				FleetMissionController.attakerId = UniverseSystemInfo.UID;
				// Attack sends only when CheckAllParam passes; otherwise nothing more happens
				// before the menu is hidden.
				if(FleetMissionController.CheckAllParam())
				{
		        	FleetMissionController.SendFleet();
		        }
		        else
		        {
		        	
		        }
		        break;
		    case "Spy":
		    	print(missionType);
		    	FleetMissionController.missionType = FleetMissionController.FleetMissionType.Spying;
				FleetMissionController.attakerId = UniverseSystemInfo.UID;
		        GetComponent<SpyMenu>().OpenMenu();
		        break;
		    case "ResSend":
		    	FleetMissionController.missionType = FleetMissionController.FleetMissionType.Transport;
				FleetMissionController.attakerId = UniverseSystemInfo.UID;
		        GetComponent<TransportSendMenu>().OpenMenu();
		        break;
		    case "Message":
		        break;	    
		    default:
		        break;
		}
		// The menu moves off-screen but stays on the stage until SetOnPlanet brings it back, and
		// selectPlanetNum is left unchanged.
		menu.gotoAndStop(1);
		menu.x = -Screen.width;
		menu.y = -Screen.height;

	}
}
