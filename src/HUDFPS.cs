/*
 * Shows a frame-rate readout near the bottom-left of the screen and switches the main camera's
 * culling mask. Update adds one instantaneous rate per frame. The FPS coroutine, started in Start,
 * averages and resets that sum every frequency seconds into sFPS, which OnGUI then draws. mask
 * applies withOutWater at once for 1, or restores all after 0.08 s through GG for any other value.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

[AddComponentMenu("Utilities/HUDFPS")]
public class HUDFPS : MonoBehaviour
{
	
	public	Rect		startRect;
	public		bool		updateColor = true;
	public		bool		allowDrag 	= true;
	public	float		frequency	= 0.5f;
	public		int			nbDecimal	= 1;
	
	private float		accum		= 0; // FPS accumulated over the interval
	private int			frames		= 0; // Frames drawn over the interval
	private string		sFPS 		= "";
	private	GUIStyle	style;
	
	public LayerMask	withOutWater;
	public LayerMask	all;

	void Start()
	{
		startRect = new Rect(5,Screen.height - (Screen.height/10) - 5, Screen.width/9, Screen.height/10);
		StartCoroutine(FPS());
	}
	
    // Update is called once per frame
    void Update()
	{
		// Example at timeScale 1 and deltaTime 0.02: this adds 50, and 25 such frames in 0.5 s
		// give 1250 / 25 = 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
	}
	
    IEnumerator FPS() {
		// Infinite loop executed every "frenquency" secondes.
		while(true) {
			// Update the FPS
			float fps = accum/frames;
			sFPS = fps.ToString("f" + Mathf.Clamp(nbDecimal, 0, 10));
			accum = 0.0F;
			frames = 0;

			yield return new WaitForSeconds(frequency);
		}
	}
	
	void OnGUI () {
		startRect = new Rect(5,Screen.height - (Screen.height/5) - 5,Screen.width/9, Screen.height/5);

		GUI.Label(new Rect(0 + Screen.width/17,Screen.height - (Screen.height/5) + (Screen.height/5)/7f * 5f,Screen.width/2.5f, Screen.height/5/5), sFPS);
	}
	
	public void mask( int a ){
		if( a == 1 ){
			Camera.main.cullingMask = (int)withOutWater;
		}
		else{
			Invoke ( "GG" , 0.08f );
		}
	}
	
	private void GG(){
		Camera.main.cullingMask = (int)all;
	}
	
	public void camOn(){
		Application.LoadLevel( "Adapter" );
	}
}
