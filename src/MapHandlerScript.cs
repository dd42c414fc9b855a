/*
 * Builds and runs a Flash-clip map overlay on the stage of this object's overlay camera: a toggle
 * button, home and galaxy buttons, a social panel, a system-info panel, a floating planet menu and
 * a touch ripple. Start must run before Update, because it fetches the sibling menu components and
 * creates every clip. A click on the map button runs MapButtonDispetcher, which adds or removes
 * the side clips together and flips mapOpen. Once a sector and planet are selected, Update
 * raycasts each press, and a hit collider's name becomes the mission type handed to
 * MissionDispetcher. That method fills the static FleetMissionController fields and opens the
 * matching menu.
 */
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
using pumpkin.signals;

public class MapHandlerScript : MonoBehaviour 
{
	public Stage stage;
	public MovieClip map;
	public MovieClip[] sectors;
	MovieClipOverlayCameraBehaviour overlay;
	public MainMovieClipBehaviour mainMenu;
	public AudioClip buttonClick;
	public AudioSource buttonsAudio;
	public AudioSource guiAudio;
	public bool playForward;
	public bool sectorWasSelected = false;
	public MovieClip curentSelectedSector;
	bool mouseDown = false;
	public GameObject curentSelectedColider;
	public MovieClip[] bigSector;
	/// <summary>
	/// Indexes currentSystem.sectors in MissionDispetcher and bigSector in clickOnPlanet; Update
	/// sets it to -1 when a tap misses every collider in maskForLayer.
	/// </summary>
	int curentSelectedNumber;
	
	public MovieClip menu;
	public MovieClip[] smallSector;
	public float scrollSpeed=10;
	bool wasSelectPlanet = false;
	public LayerMask maskForLayer;
	public GameObject planetMenu;
	
	MovieClip mapButton;
	bool mapOpen=false;
	switchEffect backgroundControll;
	public int system;
	float startGalaxyX;
	
	/// <summary>
	/// Zero-based planet index parsed by clickOnPlanet from the clicked clip's name; Update skips
	/// MissionDispetcher while it is -1.
	/// </summary>
	int numOfPlanetWasSelected;

	FleetMenu fleetMenu;
	TransportSendMenu transport;
	RecycleMenu recycler;
	SpyMenu spy;
	
	MovieClip myLocation;
	MovieClip social;
	MovieClip touchEffect;
	public MovieClip systemInfo;
	MovieClip mapGalaxy;
	MovieClip home;
	
	// Use this for initialization
	void Start () 
	{
		transport = GetComponent<TransportSendMenu>();
		recycler = GetComponent<RecycleMenu>();
		spy = GetComponent<SpyMenu>();
		sectorWasSelected=false;
		// Replaces both arrays with 10 empty slots, so clickOnPlanet needs
		// bigSector[curentSelectedNumber] filled before any planet is clicked.
		bigSector= new MovieClip[10];
		smallSector = new MovieClip[10];
		backgroundControll = FindObjectOfType(typeof(switchEffect)) as switchEffect;
		playForward = true;
		mainMenu = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>();
		fleetMenu = FindObjectOfType(typeof(FleetMenu)) as FleetMenu;
		
		buttonClick =  mainMenu.buttonClick;
		buttonsAudio = GameObject.Find("SoundForButtons").audio;
		guiAudio = GameObject.Find("SoundForGui").audio;
		overlay = GetComponent<MovieClipOverlayCameraBehaviour>();
		
		if(overlay == null)
			Debug.Log("Can`t find overlay behaviour ");
		stage = overlay.stage;
		
		menu = new MovieClip("FlashGUI/animationSources/map_new.swf:menu");
		menu.x = Screen.width/2;
		menu.y = Screen.height/2;
		// Every clip scales with screen height, and scaleY copies scaleX to keep proportions; on a
		// 768-pixel-tall screen the scale is 0.5.
		menu.scaleX = Screen.height/1536.0f;
		menu.scaleY = menu.scaleX;
		menu.looping= false;
		// The planet menu starts centred and held on frame 1; clickOnPlanet moves it next to a
		// planet and plays it.
		menu.parent = map;
		menu.gotoAndStop(1);
		menu.stopAll();
		
		home = new MovieClip("FlashGUI/animationSources/map_new.swf:map_home");
		home.x = 0;
		home.y = Screen.height;
		home.scaleX = Screen.height/1536.0f;
		home.scaleY = home.scaleX;
		home.looping= false;
		home.gotoAndStop(1);
		// The clip's "catcher" child, not the clip itself, receives the button's clicks.
		home.getChildByName<MovieClip>("catcher").addEventListener(MouseEvent.CLICK,homeButtonClick);
		// goHome runs when the home animation reaches its "endMap" label, so the view changes only
		// after the button animation has played.
		home.addFrameScript("endMap",goHome);
		
		mapGalaxy = new MovieClip("FlashGUI/animationSources/map_new.swf:map_galaxy");
		mapGalaxy.x = Screen.width;
		mapGalaxy.y = Screen.height;
		mapGalaxy.scaleX = Screen.height/1536.0f;
		mapGalaxy.scaleY = mapGalaxy.scaleX;
		mapGalaxy.looping= false;
		mapGalaxy.gotoAndStop(1);
		mapGalaxy.getChildByName<MovieClip>("catcher").addEventListener(MouseEvent.CLICK,galaxyButtonClick);
		// In the same way, swertMap waits for the galaxy animation's "endMap" label.
		mapGalaxy.addFrameScript("endMap",swertMap);
		
		// Social is not added to the stage here; SocialMenu adds and removes it.
		social = new MovieClip("FlashGUI/animationSources/map_new.swf:social");
		social.x = 0;
		social.y = Screen.height/2;
		social.scaleX = Screen.height/1536.0f;
		social.scaleY = social.scaleX;
		social.looping= false;
		
		mapButton = new MovieClip("FlashGUI/animationSources/map_new.swf:map_button");
		mapButton.x = Screen.width;
		mapButton.y = 0;
		mapButton.scaleX = Screen.height/1536.0f;
		mapButton.scaleY = mapButton.scaleX;
		mapButton.looping= false;
		mapButton.gotoAndStop(1);
		mapButton.stopAll();
		mapButton.addEventListener(MouseEvent.CLICK, MapButtonDispetcher);

		systemInfo = new MovieClip("FlashGUI/animationSources/map_new.swf:Systeminfo");
		systemInfo.x =  0;
		systemInfo.y =  0;
		systemInfo.scaleX = Screen.height/1536.0f;
		systemInfo.scaleY = systemInfo.scaleX;
		systemInfo.looping= false;
		systemInfo.gotoAndStop(1);
		touchEffect = new MovieClip("FlashGUI/animationSources/touch.swf:touch");
		// The ripple starts off-screen to the left until the first press moves it.
		touchEffect.x = -Screen.width;
		touchEffect.y = 0;
		touchEffect.scaleX = Screen.height/536.0f;
		touchEffect.scaleY = touchEffect.scaleX;
		touchEffect.looping= false;
		touchEffect.gotoAndStop(1);
		
		// Only the ripple and the map button go on the stage at start; the other clips are added
		// when the map opens.
		stage.addChild(touchEffect);
		
		stage.addChild(mapButton);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			// Stage y grows downward while Input.mousePosition starts at the bottom, so y is
			// flipped: on a 1080-pixel screen, a press at y 1000 puts the ripple at 80.
			touchEffect.gotoAndPlay("click");
			touchEffect.x = Input.mousePosition.x;
			touchEffect.y = (Screen.height - Input.mousePosition.y);
		}
		// Map presses are ignored while any of the four mission menus is open, and also until a
		// sector is selected.
		if(!transport.isMenuOpen && !fleetMenu.isMenuOpen && !spy.isMenuOpen && !recycler.isMenuOpen&&Input.GetMouseButtonDown(0)&&sectorWasSelected)
		{
			if(wasSelectPlanet)
			{
				 Ray ray = camera.ScreenPointToRay(Input.mousePosition);
     			 RaycastHit hit = new RaycastHit();
   	  	            
   	  	            
   	  	         // Unmasked raycast up to 1000 units; the hit collider's name is read as the
   	  	         // mission type.
   	  	         if (Physics.Raycast(ray, out hit, 1000)) {
  			            
   		            Debug.Log("Ray hit some - " + hit.collider.gameObject.name);
   		            if(numOfPlanetWasSelected!=-1)
						MissionDispetcher(hit.collider.gameObject.name,numOfPlanetWasSelected);
  		          }
				else
				{
					// A press that hits nothing hides the planet menu off-screen and re-enables
					// the sector collider that clickOnPlanet disabled.
					menu.gotoAndStop(1);
					menu.x = -Screen.width;
			    	menu.y = -Screen.height;
					wasSelectPlanet = false;
					planetMenu.SetActive(false);
					curentSelectedColider.SetActive(true);
				}
			}
			else
			{
				Ray ray = camera.ScreenPointToRay(Input.mousePosition);
     			 RaycastHit hit = new RaycastHit();
   	  	            
   	  	            
   	  	           // With no planet selected, a hit on maskForLayer changes nothing, while a miss
   	  	           // clears the sector selection.
   	  	           if (Physics.Raycast(ray, out hit, 1000,maskForLayer)) 
   	  	           {
  			            
   		           }
				else
   		           {
   		           	Debug.Log("Tap Some Not Flash");
   		           	curentSelectedNumber = -1;
				}
			}
		}
	}
	/// <summary>
	/// Each mission case sets missionType, makes the own UID the attacker and the user on planet
	/// planetNum of sector curentSelectedNumber the defender. "Info", "Message" and unknown names
	/// go straight to the closing steps.
	/// </summary>
	void MissionDispetcher(string missionType, int planetNum)
    {
    	switch(missionType)
		{    		
		    case "Info":
		    	
		        break;
		    case "ResSbor":
		    	print(missionType);
		        FleetMissionController.missionType = FleetMissionController.FleetMissionType.GarbageCollection;
				FleetMissionController.attakerId = UniverseSystemInfo.UID;
				FleetMissionController.defenderId = AdaptersManager.Instance().currentSystem.sectors[curentSelectedNumber].sectorInhabitants[planetNum].userId;
				
		        GetComponent<RecycleMenu>().OpenMenu();
		        break;
		    case "Attack":
		        FleetMissionController.missionType = FleetMissionController.FleetMissionType.Attack;
				FleetMissionController.attakerId = UniverseSystemInfo.UID;
				FleetMissionController.defenderId = AdaptersManager.Instance().currentSystem.sectors[curentSelectedNumber].sectorInhabitants[planetNum].userId;
				// Attack sends at once when CheckAllParam passes; otherwise it toggles the map
				// through the map-button path and then opens the fleet menu.
				if(FleetMissionController.CheckAllParam())
				{
		        	FleetMissionController.SendFleet();
		        }
		        else
		        {
		        	MapButtonDispetcher(new CEvent(MouseEvent.CLICK));
		        	fleetMenu.StartFleetMenu();
		        }		        
		        break;
		    case "Spy":
		    	print(missionType);
		    	FleetMissionController.missionType = FleetMissionController.FleetMissionType.Spying;
				FleetMissionController.attakerId = UniverseSystemInfo.UID;
				FleetMissionController.defenderId = AdaptersManager.Instance().currentSystem.sectors[curentSelectedNumber].sectorInhabitants[planetNum].userId;
		        GetComponent<SpyMenu>().OpenMenu();
		        break;
		    case "ResSend":
		    	FleetMissionController.missionType = FleetMissionController.FleetMissionType.Transport;
				FleetMissionController.attakerId = UniverseSystemInfo.UID;
				FleetMissionController.defenderId = AdaptersManager.Instance().currentSystem.sectors[curentSelectedNumber].sectorInhabitants[planetNum].userId;
		        GetComponent<TransportSendMenu>().OpenMenu();
		        break;
		    case "Message":
		        break;	    
		    default:
		        break;
		}
		// Runs after every mission type, including unknown names, to hide the planet menu and
		// restore the sector collider.
		menu.gotoAndStop(1);
		menu.x = -Screen.width;
		menu.y = -Screen.height;
		wasSelectPlanet = false;
		planetMenu.SetActive(false);
		curentSelectedColider.SetActive(true);
		
	}
	void galaxyButtonClick(CEvent e)
	{
		mapGalaxy.gotoAndPlay(1);
	}
	void homeButtonClick(CEvent e)
	{
		// The background effect turns on now, and showHome turns it off 0.6 seconds later; Invoke
		// finds that method by its string name.
		home.gotoAndPlay(1);
		backgroundControll.effectOn = true;
		Invoke("showHome",0.6f);
	}
	void showHome()
	{
		backgroundControll.effectOff = true;
	}
	void swertMap(CEvent e)
	{
		// Runs from the galaxy clip's "endMap" frame script.
		switchCameraForMap3D map3D = FindObjectOfType(typeof(switchCameraForMap3D)) as switchCameraForMap3D;
		map3D.Swert();
	}
	
	void goHome(CEvent e)
	{
		
		ConstellationInfo cons = FindObjectOfType(typeof(ConstellationInfo)) as ConstellationInfo;
		// Loads the user's own constellation first, then their star inside it, both taken from
		// InitialInfo.userPlanet.
		cons.LoadConsteletionForMe(AdaptersManager.Instance().InitialInfo.userPlanet.constellationNumber);
		cons.LoadPlanetForMe(AdaptersManager.Instance().InitialInfo.userPlanet.starNumber, AdaptersManager.Instance().InitialInfo.userPlanet.constellationNumber);
	}
	
	void MapGalaxyButton(bool show)
	{
		if(show==false)
		{
			// Rewinding to frame 1 before removal makes the button reappear unplayed the next time
			// it is added.
			mapGalaxy.gotoAndStop(1);
			stage.removeChild(mapGalaxy);
		}
		else
		{
			stage.addChild(mapGalaxy);
			mapGalaxy.gotoAndStop(1);
		}
	}
	
	void MapHomeButton(bool show)
	{
		if(show==false)
		{
			home.gotoAndStop(1);
			stage.removeChild(home);
		}
		else
		{
			stage.addChild(home);
			home.gotoAndStop(1);
		}
	}
	

	void CurrentLocation(bool show)
	{
		if(show==false)
		{
			// Unlike the other panels, systemInfo keeps whatever frame it is on.
			stage.removeChild(systemInfo);
		}
		else
		{
			stage.addChild(systemInfo);
			
		}
	}
	
	/// <summary>
	/// Public because PlanetMenu3D hides this panel while its planet menu is shown; showing it
	/// plays from frame 1.
	/// </summary>
	public void SocialMenu(bool show)
	{
		if(show==false)
		{
			social.gotoAndStop(1);
			stage.removeChild(social);
		}
		else
		{
			stage.addChild(social);
			social.gotoAndPlay(1);
		}
	}
	
	/// <summary>
	/// mapOpen records whether the map overlay is shown. It starts false, so the first call opens
	/// it. The camera switch effect runs on every call.
	/// </summary>
	public void MapButtonDispetcher(CEvent e)
	{
		switchCameraForMap3D map3D = FindObjectOfType(typeof(switchCameraForMap3D)) as switchCameraForMap3D;
		map3D.StartCoroutine(map3D.switchEffect());
		
		if(mapOpen==true)
		{
			
			mapButton.gotoAndPlay("startCloseMap");
			SocialMenu(false);
			CurrentLocation(false);
			MapGalaxyButton(false);
			MapHomeButton(false);
			// Opening and closing mirror each other, and CameraFly.view follows the map state.
			CameraFly.view = false;
		}
		else
		{
			mapButton.gotoAndPlay("startMap");
			SocialMenu(true);
			CurrentLocation(true);
			MapGalaxyButton(true);
			MapHomeButton(true);
			CameraFly.view = true;
		}
		mapOpen= !mapOpen;
	}
	
	void clickOnPlanet(CEvent e)
	{
		wasSelectPlanet = true;
		string name = ((MovieClip)e.currentTarget).name;
		Debug.Log(name.Substring(name.Length-1,1));
		// Only the final character is parsed, so planets are numbered 1 to 9 in clip names:
		// "planet3" gives index 2.
		numOfPlanetWasSelected = int.Parse(name.Substring(name.Length-1,1))-1;
		float scale = Screen.height/1536.0f;
		Vector2 sectorOffset =  new Vector2(bigSector[curentSelectedNumber].x*scale,bigSector[curentSelectedNumber].y*scale);
		Vector2 planetOffset =  new Vector2(((MovieClip)e.currentTarget).x*scale,((MovieClip)e.currentTarget).y*scale);
		// Sums the scaled sector and planet offsets with the screen centre, a tenth of the width
		// and 43 scaled units. On a 2048x1536 screen (scale 1), with the sector at (100,50) and
		// the planet at (20,10), this gives x 100+20+1024+204+43=1391 and y 50+10+768+43=871.
		menu.x = sectorOffset.x + planetOffset.x + Screen.width/2 + Screen.width/10 + 43.0f*scale;
		menu.y = sectorOffset.y + planetOffset.y + Screen.height/2 + 43.0f*scale;
		Debug.Log("scale - " + scale + " x - " + menu.x + ", y - " + menu.y);
		curentSelectedColider.SetActive(false);
		// Turns the stage y back into Unity screen y and places the 3D planet menu 6 units in
		// front of the camera, under the flat menu.
		planetMenu.transform.position = camera.ScreenToWorldPoint(new Vector3(menu.x,Screen.height - menu.y,6.0f));
		planetMenu.SetActive(true);
		// Frame 3 starts the menu's opening animation.
		menu.gotoAndPlay(3);
	}
	void OnGUI()
	{
	}
}
