/*
 * Draws a detail popup for one economic object and sends ship-build requests. While it is visible,
 * OnGUI reads the public properties of the model's base type through reflection and lists them as
 * name and value label pairs in the right half of the screen, with Downgrade, Close and Upgrade
 * buttons. BuildSheep builds a request URL and starts BuildSheepC unless a request is already
 * running. The coroutine downloads the answer and parses it as JSON. On acceptance it queues the
 * build and subtracts the resource cost, and in all cases it posts the answer text to
 * GUIMain.statusText.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using Tools;
using LitJson;

public class GenericPopup : MonoBehaviour
{
	public bool isVisible = false;
	/// <summary>
	/// Right half of the screen: on 1920x1080 that is x 960, width 960, height 1080.
	/// </summary>
	public Rect areaRect;
	public AbstractEconomicsObjectController Controller;	
	
	/// <summary>
	/// Rebuilt on every visible pass, so the values shown follow the model live.
	/// </summary>
	private Dictionary<string, string> properties;

	public GameObject container;
	
	protected virtual void Start ()
	{
		areaRect = new Rect(Screen.width/2, 0, Screen.width/2, Screen.height);
		container = GameObject.Find("InteractiveObjects");
	}
	
	protected virtual void OnGUI()
	{
		if(isVisible)
		{
			properties = new Dictionary<string, string>();
			// Only properties visible on the base type of the model's runtime type are listed;
			// properties added by the derived class itself are not shown.
			PropertyInfo[] info = Controller.Model.GetType().BaseType.GetProperties();
			
			foreach (PropertyInfo p in info)
			{
				// ToString is called on each value, so a property that returns null throws here.
				properties.Add(p.Name, p.GetValue(Controller.Model, null).ToString());
			}

			GUI.BeginGroup(areaRect);
			GUI.Label(new Rect(10, 10, areaRect.width/4, areaRect.height/8), this.gameObject.name);
			// Rows start at 1 because the object name takes row 0. On a 1080-high area each row is
			// 33.75 tall, row 1 sits at y 43.75 and row 2 at 87.5.
			int i = 1;
			
			foreach (KeyValuePair<string, string>kvp in properties)
			{
				GUI.Label(new Rect(10, 10 * i + areaRect.height/32 * i, areaRect.width/2, areaRect.height/32), kvp.Key);
				GUI.Label(new Rect(areaRect.width/2, 10 * i + areaRect.height/32 * i, areaRect.width/2, areaRect.height/32), kvp.Value);
				i++;
			}

			// The three buttons share the bottom sixth: on a 1080-high area they start at y 900
			// and are 170 tall.
			if(GUI.Button(new Rect(10, areaRect.height - areaRect.height/6, areaRect.width/4, areaRect.height/6 - 10), "Downgrade"))
			{
				// Action index 2 cancels the running upgrade, the downgrade, and index 1 starts one.
				Controller.PerformActionAtIndex(2);
			}
			if(GUI.Button(new Rect(20 + areaRect.width/4, areaRect.height - areaRect.height/6, areaRect.width/4, areaRect.height/6 - 10), "Close"))
			{
				isVisible = false;
			}
			if(GUI.Button(new Rect(areaRect.width - areaRect.width/4 - 10, areaRect.height - areaRect.height/6, areaRect.width/4, areaRect.height/6 - 10), "Upgrade"))
			{
				Controller.PerformActionAtIndex(1);
			}

			GUI.EndGroup();
		}
	}

	        /// <summary>
	        /// True while a build request is in flight; BuildSheep drops new orders during that
	        /// time instead of queueing them.
	        /// </summary>
	        public bool coroutineGoS;
	
	/// <summary>
	/// number carries the ship type's integer and type carries its name. For LightFighter and
	/// amount 2 the URL ends in "buildShip/&lt;UID&gt;/LightFighter/2".
	/// </summary>
	public void BuildSheep(string type,int number, int amount, int time)
	{
		
		
		
		string finalUrl = String.Empty;
		
		finalUrl = UniverseSystemInfo.server+"buildShip/"+UniverseSystemInfo.UID.ToString()+"/"+type.ToString()+"/"+amount.ToString();
		
		Debug.Log(finalUrl);
		
		if(!coroutineGoS)
			StartCoroutine(BuildSheepC(finalUrl, number, time, amount, type));
		
		
		
	}
	
	        /// <summary>
	        /// Sets the guard first so that orders made during the download are rejected.
	        /// </summary>
	        private System.Collections.IEnumerator BuildSheepC(string url,int number, int time, int amount, string type)
    {
		coroutineGoS = true;
		Debug.Log("Start load - " + coroutineGoS);
		try
		{
			WWW www = new WWW(url);
			// Suspends the coroutine until the download finishes or fails.
			yield return www;
		
			Debug.Log("End load - " + coroutineGoS);
			if(www.error == null)
			{
				UpgradeAnswerAdapter answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
				if(answ.mAnswer == true)
				
				{
				
					// Queues the amount the server granted, answ.shipAmount, rather than the
					// amount requested, together with the time computed for the original request.
					EntityManager.GetInstance ().TaskQueue.AddToBuildShipQueue(number,time, answ.shipAmount, time);

					// The price is recomputed for the granted amount, so the resources subtracted
					// match what was actually queued.
					Price price = AdaptersManager.Instance().UpgradePriceForShip (number, answ.shipAmount);
					EntityManager.GetInstance ().TotalR1InStorages -= price.R1Amount;
					EntityManager.GetInstance ().TotalR2InStorages -= price.R2Amount;
					EntityManager.GetInstance ().TotalR3InStorages -= price.R3Amount;

					Debug.Log("new Time - " + price.Time);
				
				}
				// Set on both acceptance and refusal; a network error is only logged and leaves
				// the status line unchanged.
				GUIMain.statusText = answ.mAnswerDescription.ToString();

			}else{
				Debug.Log(www.error);
			}
			www.Dispose();
			// The guard stays set for another 0.1 seconds, so orders made in that time are dropped
			// as well.
			yield return new WaitForSeconds(0.1f);
		}
		finally
		{
			// Also cleared when a malformed answer throws, so later orders are still sent.
			coroutineGoS = false;
		}
	}
}
