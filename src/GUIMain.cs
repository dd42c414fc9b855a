/*
 * Shows an immediate-mode building menu and a status line. While the menu is visible, five
 * category buttons on the left pick one column of building buttons, which is drawn on the right.
 * Clicking a building makes the main camera fly to the matching controller found under the
 * "InteractiveObjects" object, then calls Controller.HideHUD. Showing this menu hides the science
 * menu that Start attaches to the same GameObject. The static status line is written by the
 * ship-build request in GenericPopup and is drawn whether or not the menu is visible.
 */
using UnityEngine;
using Tools;
using LitJson;

public class GUIMain : GenericPopup
{

	/// <summary>
	/// The category buttons work as a radio group: each one sets its own flag and clears the other
	/// four, so after any click at most one column is drawn.
	/// </summary>
	public bool button1Pressed = false;
	public bool button2Pressed = false;
	public bool button3Pressed = false;
	public bool button4Pressed = false;
	public bool button5Pressed = false;

	/// <summary>
	/// Created and fetched in Start; OnGUI uses it only to switch the science menu off.
	/// </summary>
	private GUIScience sciencePopup;
	private CameraFly flyCam;
	/// <summary>
	/// Cleared on every pass while the menu is visible and set by Hide All, so it stays true from
	/// Hide All until the menu is next shown.
	/// </summary>
	public bool hideAll;

	/// <summary>
	/// Static so the ship-build coroutine in GenericPopup can post the server's answer here without
	/// a reference to this component.
	/// </summary>
	public static string statusText = string.Empty;
	
	/// <summary>
	/// Does not call base.Start, so areaRect keeps its default value; container is set here
	/// instead.
	/// </summary>
	protected override void Start ()
	{
		flyCam = Camera.main.GetComponent<CameraFly>();
		container = GameObject.Find("InteractiveObjects");
		// The science menu is created as a sibling component at runtime rather than being wired up
		// in the scene.
		this.gameObject.AddComponent<GUIScience>();
		sciencePopup = this.gameObject.GetComponent<GUIScience>();
	}
	
	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event; GUI.Button returns true
	/// only on the pass that handles the click.
	/// </summary>
	protected override void OnGUI()
	{
		// Drawn before the visibility check, so server answers stay on screen after Hide All.
		GUILayout.Label(statusText);

		if(isVisible)
		{
			hideAll = false;
			// Forced off on every pass, so the science menu can only draw while this menu is
			// hidden.
			sciencePopup.isVisible = false;

			// All following rects are relative to this group. On a 1920x1080 screen the group
			// starts at (384,216), which puts the category column at x 434 and the building column
			// at x 804 on screen.
			GUI.BeginGroup(new Rect(Screen.width/5,Screen.height/5,800,800));

			if(GUI.Button(new Rect(50,50,160,70),"Resource \nbuildings"))
			{
				button1Pressed = true;
				button2Pressed = false;
				button3Pressed = false;
				button4Pressed = false;
				button5Pressed = false;
			}
			// Checked right after its button in the same pass, so the column appears on the same
			// pass as the click.
			if(button1Pressed)
			{
				// Buttons are 60 high on an 80-pixel pitch from y 40, so six buttons end at 500,
				// inside a box that runs from 30 to 510.
				GUI.Box(new Rect(400, 30, 280, 480), "");
				
				if(GUI.Button(new Rect(420,40,240,60),"Metal Mine"))
				{
					// GetComponentInChildren returns the first active match under container; if
					// there is none, reading .gameObject throws and the camera does not move.
					flyCam.FlyTo(container.GetComponentInChildren<ResourceBase1Controller>().gameObject);
					Controller.HideHUD();
				}
				if(GUI.Button(new Rect(420,120,240,60),"Crystal Mine"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<ResourceBase2Controller>().gameObject);
					Controller.HideHUD();
				}
				if(GUI.Button(new Rect(420,200,240,60),"Deuterium \nSynthesizer"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<ResourceBase3Controller>().gameObject);
					Controller.HideHUD();
				}
				if(GUI.Button(new Rect(420,280,240,60),"Metal Storage"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<Storage1Controller>().gameObject);
					Controller.HideHUD();
				}
				if(GUI.Button(new Rect(420,360,240,60),"Crystal Storage"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<Storage2Controller>().gameObject);
					Controller.HideHUD();
				}
				if(GUI.Button(new Rect(420,440,240,60),"Deytherium Storage"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<Storage3Controller>().gameObject);
					Controller.HideHUD();
				}
			}
			if(GUI.Button(new Rect(50,130,160,70),"Energy"))
			{
				button1Pressed = false;
				button2Pressed = true;
				button3Pressed = false;
				button4Pressed = false;
				button5Pressed = false;
			}
			if(button2Pressed)
			{
				// Sized for three buttons: the last one ends at 260, and the box ends at 290.
				GUI.Box(new Rect(400, 30, 280, 260), "");
				
				if(GUI.Button(new Rect(420,40,240,60),"Solar Plant"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<EnergyBase1Controller>().gameObject);
					Controller.HideHUD();	
				}
				if(GUI.Button(new Rect(420,120,240,60),"Fusion Reactor"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<EnergyBase2Controller>().gameObject);
					Controller.HideHUD();
				}
				GUI.Button(new Rect(420,200,240,60),"Solar Satellite");
			}
			if(GUI.Button(new Rect(50,210,160,70),"Facilities"))
			{
				button1Pressed = false;
				button2Pressed = false;
				button3Pressed = true;
				button4Pressed = false;
				button5Pressed = false;
			}
			if(button3Pressed)
			{
				GUI.Box(new Rect(400, 30, 280, 480), "");
				
				if(GUI.Button(new Rect(420,40,240,60),"Robotics Factory"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<Fabric1Controller>().gameObject);
					Controller.HideHUD();
				}
				if(GUI.Button(new Rect(420,120,240,60),"Nanite Factory"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<Fabric2Controller>().gameObject);
					Controller.HideHUD();
				}
				if(GUI.Button(new Rect(420,200,240,60),"Shipyard"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<ShipYardController>().gameObject);
					Controller.HideHUD();
				}
				if(GUI.Button(new Rect(420,280,240,60),"Research Lab"))
				{
					flyCam.FlyTo(container.GetComponentInChildren<ResearchLabController>().gameObject);
					Controller.HideHUD();
				}
				GUI.Button(new Rect(420,360,240,60),"Terraformer");
				GUI.Button(new Rect(420,440,240,60),"Missile Silo");

			}
			if(GUI.Button(new Rect(50,290,160,70),"Defence \nstructures"))
			{
				button1Pressed = false;
				button2Pressed = false;
				button3Pressed = false;
				button4Pressed = true;
				button5Pressed = false;
			}
			if(button4Pressed)
			{
				GUI.Box(new Rect(400, 30, 280, 480), "");
				
				GUI.Button(new Rect(420,40,240,60),"Rocket Launcher");
				GUI.Button(new Rect(420,120,240,60),"Light Laser");
				GUI.Button(new Rect(420,200,240,60),"Heavy Laser");
				GUI.Button(new Rect(420,280,240,60),"Gauss Cannon");
				GUI.Button(new Rect(420,360,240,60),"Ion Cannon");
				GUI.Button(new Rect(420,440,240,60),"Plasma Turret");
			}

			if(GUI.Button(new Rect(50,370,160,70),"Warfare"))
			{
				button1Pressed = false;
				button2Pressed = false;
				button3Pressed = false;
				button4Pressed = false;
				button5Pressed = true;
			}
			if(button5Pressed)
			{
				GUI.Box(new Rect(400, 30, 280, 420), "");
				
				GUI.Button(new Rect(420,40,240,60),"Small Shield \nDome");
				GUI.Button(new Rect(420,120,240,60),"Large Shield \nDome");
				GUI.Button(new Rect(420,200,240,60),"Shipyard");
				GUI.Button(new Rect(420,280,240,60),"Anti-ballistic \nMissiles");
				GUI.Button(new Rect(420,360,240,60),"Interplanetary \nMissiles");
			}
			// Clears every category as well, so the next time the menu is shown no column is open.
			if(GUI.Button(new Rect(50,450,160,70),"Hide All"))
			{
				button1Pressed = false;
				button2Pressed = false;
				button3Pressed = false;
				button4Pressed = false;
				button5Pressed = false;
				isVisible = false;
				hideAll = true;
			}

			GUI.EndGroup();
		}
	}
}
