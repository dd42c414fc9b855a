/*
 * Draws a Run button in the top-right corner and holds two assignable object references.
 */
using UnityEngine;

public class DemoMenu : MonoBehaviour
{
	public GameObject Mothership;
	public GameObject MothershipClone;
	
	bool change = false;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(Screen.width - 100,0,100,50), "Run"))
		{
			
		}
	}
}
