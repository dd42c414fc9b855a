/*
 * Switches between the live interface and this object's static guiTexture. One method deactivates
 * the map, quick menu and FlashGUI objects and shows the guiTexture, and the other reverses that.
 * Start must look the three objects up before either method runs, and it starts in the live state.
 */
using UnityEngine;

public class SwitchToPNGPrew : MonoBehaviour
{
	private bool change;
	private GameObject flashGUI;
	private MapHandlerScript map;
	private QuickMenuHandlerScript quick;

	// Use this for initialization
	void Start ()
	{
		change = true;
		flashGUI = GameObject.Find ("FlashGUI");
		quick = FindObjectOfType (typeof(QuickMenuHandlerScript)) as QuickMenuHandlerScript;
		map = FindObjectOfType (typeof(MapHandlerScript)) as MapHandlerScript;
		OnAllGUIOffPng ();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnGUI ()
	{
	}

	void OffAllGUIOnPng ()
	{
		map.gameObject.SetActive (false);
		quick.gameObject.SetActive (false);
		flashGUI.SetActive (false);
		guiTexture.enabled = true;

	}

	void OnAllGUIOffPng ()
	{
		map.gameObject.SetActive (true);
		quick.gameObject.SetActive (true);
		flashGUI.SetActive (true);
		guiTexture.enabled = false;
	}
}
