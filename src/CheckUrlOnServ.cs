/*
 * Asks the server about two optional features when the scene starts and records the answers in
 * UniverseSystemInfo. The two requests run as independent coroutines, so either one may finish
 * first. KSGO stays hidden unless the server reports the site link as available.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class CheckUrlOnServ : MonoBehaviour
{
	public GameObject KSGO;

	void Start()
	{
		KSGO.SetActive(false);

		StartCoroutine(requestForKS_URL());
		StartCoroutine(requestForBoomandPart_URL());
	}
	
	IEnumerator requestForKS_URL()
	{
		// On a request error, or when the flag is false, nothing is changed and KSGO remains
		// inactive.
		string url = UniverseSystemInfo.server + "availableSites";
		Debug.Log(url);
		WWW www = new WWW(url);
		
		yield return www;
		Debug.Log(www.text);
		if (www.error == null) 
		{
			// LitJson fills the adapter's public fields by matching them to the JSON key names.
			SupportSitesLinksAdapter links = JsonMapper.ToObject<SupportSitesLinksAdapter>(www.text);
			if (links.kickStarterAvailable)
			{
				UniverseSystemInfo.kickStarterUrl = links.kickStarterLink;
				UniverseSystemInfo.kickStarterAvaliable = true;
				KSGO.SetActive(true);
			}
		}
		
		yield break;
	}
	
	IEnumerator requestForBoomandPart_URL()
	{
		string url = UniverseSystemInfo.server + "shipDestruction";
		Debug.Log(url);
		WWW www = new WWW(url);
		
		yield return www;
		Debug.Log(www.text);
		if (www.error == null) 
		{
			SupportBoomAndPartAdapter links = JsonMapper.ToObject<SupportBoomAndPartAdapter>(www.text);
			if (links.parameterAvailable)
			{
				// Only a true answer sets the flag; a false answer or a failed request leaves its
				// existing value in place.
				UniverseSystemInfo.canDestroyCutShip = true;
			}
		}
		
		yield break;
	}

	
	void Update ()
	{
		
	}
}

public class SupportSitesLinksAdapter
{
	public bool kickStarterAvailable;
	public string kickStarterLink;
}

public class SupportBoomAndPartAdapter 
{
	public bool parameterAvailable;
}
