/*
 * Shows the research menu with the same layout as the main menu. Three category buttons pick one
 * column of technology buttons. Each technology button flies the main camera to the matching
 * controller under the "Research" object, then clears that column's flag and hides the menu, so
 * the menu reopens with no column selected. The main menu hides this one on each pass while it is
 * visible, so this menu only draws once the main menu is closed.
 */
using UnityEngine;

public class GUIScience : GenericPopup
{
	/// <summary>
	/// The category buttons set one of these and clear the others; a technology click clears the
	/// flag of its own column.
	/// </summary>
	public bool button1Pressed = false;
	public bool button2Pressed = false;
	public bool button3Pressed = false;

	/// <summary>
	/// Looked up again in Start, so any value set in the Inspector is overwritten.
	/// </summary>
	public CameraFly flyCam;

	/// <summary>
	/// Research controllers are searched under this object, not under the inherited container.
	/// </summary>
	private GameObject containerRes;
	private string _answer = string.Empty;

	public static string statusText = string.Empty;

	/// <summary>
	/// Does not call base.Start, so areaRect is left at its default.
	/// </summary>
	protected override void Start ()
	{
		flyCam = Camera.main.GetComponent<CameraFly>();
		container = GameObject.Find("InteractiveObjects");
		containerRes = GameObject.Find("Research");

	}

	protected override void OnGUI()
	{
		if (isVisible)
		{
			// Same origin as the main menu, one fifth of the screen in from the left and from the
			// top, so both menus occupy the same place on screen.
			GUI.BeginGroup(new Rect(Screen.width/5, Screen.height/5, 800, 800));

			if (GUI.Button(new Rect(50, 50, 160, 70), "Assault Researches"))
			{
				button1Pressed = true;
				button2Pressed = false;
				button3Pressed = false;
			}

			if (button1Pressed)
			{
				GUI.Box(new Rect(400, 30, 280, 480), "");
				
				if (GUI.Button(new Rect(420, 40, 240, 60), "Spy"))
				{
					// Throws on .gameObject if no active SpyTechnologyController exists under
					// "Research"; in that case the flag and the visibility change below are
					// skipped for that pass.
					flyCam.FlyTo(containerRes.GetComponentInChildren<SpyTechnologyController>()
					                         .gameObject);
					// Clearing the column before hiding means a later reopen shows only the three
					// category buttons.
					button1Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 120, 240, 60), "Weapon"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<WeaponsTechnologyController>()
					                         .gameObject);
					button1Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 200, 240, 60), "Laser"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<LaserTechnologyController>()
					                         .gameObject);
					button1Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 280, 240, 60), "Ion"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<IonTechnologyController>()
					                         .gameObject);
					button1Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 360, 240, 60), "Plasma"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<PlasmaTechnologyController>()
					                         .gameObject);
					button1Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 440, 240, 60), "Gravitron"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<GravitronTechnologyController>()
					                         .gameObject);
					button1Pressed = false;
					isVisible = false;
				}
			}

			if (GUI.Button(new Rect(50, 130, 160, 70), "Defence"))
			{
				button1Pressed = false;
				button2Pressed = true;
				button3Pressed = false;
			}
			if(button2Pressed)
			{
				GUI.Box(new Rect(400, 30, 280, 260), "");
				
				if (GUI.Button(new Rect(420, 40, 240, 60), "Computer"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<ComputerTechnologyController>()
					                         .gameObject);
					button2Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 120, 240, 60), "Shielding"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<ShieldingTechnologyController>()
					                         .gameObject);
					button2Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 200, 240, 60), "Armour"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<ArmourTechnologyController>()
					                         .gameObject);
					button2Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 280, 240, 60), "Energy"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<EnergyTechnologyController>()
					                         .gameObject);
					button2Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 360, 240, 60), "ResNet"))
				{
					// Same pattern as the other technology buttons, on a single line.
					flyCam.FlyTo(containerRes.GetComponentInChildren<IntergalacticalResearchNetworkController>().gameObject);
					button2Pressed = false;
					isVisible = false;
				}
			}
			if (GUI.Button(new Rect(50, 210, 160, 70), "Engine Technologies"))
			{
				button1Pressed = false;
				button2Pressed = false;
				button3Pressed = true;
			}
			if(button3Pressed)
			{
				GUI.Box(new Rect(400, 30, 280, 480), "");
				
				if (GUI.Button(new Rect(420, 40, 240, 60), "Hyperspace Tech"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<HyperspaceTechnologyController>()
					                         .gameObject);
					button3Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 120, 240, 60), "Hyperspace Drive"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<HyperspaceDriveController>()
					                         .gameObject);
					button3Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 200, 240, 60), "Combustion"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<CombustionDriveController>()
					                         .gameObject);
					button3Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 280, 240, 60), "Impulse"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<ImpulseDriveController>()
					                         .gameObject);
					button3Pressed = false;
					isVisible = false;
				}
				if (GUI.Button(new Rect(420, 360, 240, 60), "Astro"))
				{
					flyCam.FlyTo(containerRes.GetComponentInChildren<AstrophysicsController>()
					                         .gameObject);
					button3Pressed = false;
					isVisible = false;
				}
			}
			GUI.EndGroup();

			// GUILayout places controls in its own automatic layout, apart from the fixed group
			// above; this pushes the answer label 100 pixels down from the top-left of the screen.
			GUILayout.Space(100f);
			GUILayout.Label(_answer);
		}
	}
}
