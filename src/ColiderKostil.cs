using UnityEngine;

public class ColiderKostil : MonoBehaviour 
{
    public pumpkin.display.MovieClip sect;
    public MapHandlerScript mapScript;
    public int number = 0;
    public bool big = false;
	// Use this for initialization
	void Start () 
    {
        // Overwrites any inspector value, and stays null when the scene has no MapHandlerScript.
        mapScript = FindObjectOfType(typeof(MapHandlerScript)) as MapHandlerScript;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
