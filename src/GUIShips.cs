/*
 * Shows a ship-order popup for the shipyard. Only the Light Fighter button acts: it reads the
 * amount typed in the text field, looks up the build time for that amount, and hands the order to
 * BuildSheep in GenericPopup, which sends it to the server and handles the answer.
 */
using UnityEngine;
using LitJson;
using static Enumchic;
using Tools;

public class GUIShips : GenericPopup
{
	public bool button1Pressed = false;
	public bool button2Pressed = false;
	public bool button3Pressed = false;
	public bool button4Pressed = false;
	public bool button5Pressed = false;

	/// <summary>
	/// Amount text for an order, edited by the text field; starts at "2".
	/// </summary>
	public string stringToEdit = "2";

	protected override void Start ()
	{
		// Replaces base.Start, so areaRect is not set and container points at "ShipYard".
		container = GameObject.Find("ShipYard");
	}
	
	protected override void OnGUI()
	{
		if(isVisible)
		{
			GUI.BeginGroup(new Rect(Screen.width/5,Screen.height/5,800,800));
			
			if(GUI.Button(new Rect(50,50,160,70),"Fight \nship"))
			{
				button1Pressed = true;
				button2Pressed = false;
				button3Pressed = false;
				button4Pressed = false;
				button5Pressed = false;
			}
			if(button1Pressed)
			{
				GUI.Box(new Rect(400, 30, 280, 480), "");
			    // TextField returns the edited text on each pass and caps it at 25 characters; the
			    // field sits at x 680, just right of the box's edge at 400+280.
			    stringToEdit = GUI.TextField(new Rect(680, 40, 60, 60), stringToEdit, 25);

				int amount;
				// Empty, non-numeric or out-of-range text sends no order.
				if(GUI.Button(new Rect(420, 40, 240, 60),"Light \nFighter") && int.TryParse(stringToEdit, out amount))
				{


					// The enum value is used twice: its name goes into the request URL, and its
					// integer is used for the price lookup and the build queue.
					AvailableShipTypes shipType = AvailableShipTypes.LightFighter;
					string buildName = shipType.ToString();
					 
					// Only Time is used here; resources are subtracted later, and only after the
					// server accepts the order.
					Price price = AdaptersManager.Instance().UpgradePriceForShip ((int)shipType, amount);

					Debug.Log("Time - " + price.Time);

					// Time is cast to int, so a fractional build time is truncated, for example
					// 12.8 becomes 12.
					BuildSheep(buildName, (int)shipType, amount, (int)price.Time);
				}
				if(GUI.Button(new Rect(420,120,240,60),"Heavy \nFighter"))
				{
				}
				if(GUI.Button(new Rect(420,200,240,60),"Cruiser"))
				{
				}
				if(GUI.Button(new Rect(420,280,240,60),"Battleship"))
				{
				}
				if(GUI.Button(new Rect(420,360,240,60),"BattleCruiser"))
				{
				}
				if(GUI.Button(new Rect(420,440,240,60),"Bomber"))
				{
				}
			}
			
			GUI.EndGroup();
		}
	}
}
