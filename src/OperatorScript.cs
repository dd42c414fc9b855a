/*
 * Runs a timed cutscene by changing which of thirteen cameras is active. Update adds deltaTime to
 * timeCode, then tests a series of time windows in order. The first frame inside a window whose
 * flag is still false turns off every camera but one, sometimes starts an animation blend, and
 * sets that flag so the shot fires only once. Between windows nothing changes, so the last camera
 * switched on stays active. eff1 is shown once from 16.5 s, and from 53 s on each frame asks for
 * the Adapter scene.
 */
using UnityEngine;

/// <summary>
/// This script handles camera swithing
/// </summary>

public class OperatorScript : MonoBehaviour {
	
	/// <summary>
	/// timeCode: global time in seconds
	/// </summary>
	public float timeCode;
	
	/// <summary>
	/// Game scene cameras
	/// </summary>
	public Camera cam0;
	public Camera cam1;
	public Camera cam2;
	public Camera cam3;
	public Camera cam4;
	public Camera cam5;
	public Camera cam6;
	public Camera cam7;
	public Camera cam8;
	public Camera cam9;
	public Camera cam10;
	public Camera cam11;
	public Camera cam12;
	
	/// <summary>
	/// Temporary variable to show that corresponding camera was showed at least once
	/// </summary>
	public bool otigralLiTiPetushok_cam1;
	public bool otigralLiTiPetushok_cam2;
	public bool otigralLiTiPetushok_cam3;
	public bool otigralLiTiPetushok_cam4;
	public bool otigralLiTiPetushok_cam5;
	public bool otigralLiTiPetushok_cam6;
	public bool otigralLiTiPetushok_cam7;
	public bool otigralLiTiPetushok_cam8;
	public bool otigralLiTiPetushok_cam9;
	public bool otigralLiTiPetushok_cam10;
	public bool otigralLiTiPetushok_cam11;
	public bool otigralLiTiPetushok_cam12;
	
	/// <summary>
	/// Resources map appear/disappear sprites
	/// </summary>
	public GameObject eff1;
	public GameObject eff2;
	public GameObject eff3;
	
    ///
    /// Temporary variables to run resources mup once
    ///
    public bool onceResEffect;

	// Use this for initialization
	void Start () {
	    // Resets all one-shot state so the sequence plays from zero even if inspector values were
	    // saved as true or non-zero.
	    onceResEffect = false;	
		timeCode = 0.0f;
		
		// cam0 is the only camera on before the first Update; that frame normally already falls in
		// the cam9 window, so cam0 is replaced at once.
		cam0.gameObject.SetActive(true);
		cam1.gameObject.SetActive(false);
		cam2.gameObject.SetActive(false);
		cam3.gameObject.SetActive(false);
		cam4.gameObject.SetActive(false);
		cam5.gameObject.SetActive(false);
		cam6.gameObject.SetActive(false);
		cam7.gameObject.SetActive(false);
		cam8.gameObject.SetActive(false);
		cam9.gameObject.SetActive(false);
		cam10.gameObject.SetActive(false);
		cam11.gameObject.SetActive(false);
		cam12.gameObject.SetActive(false);
		
		otigralLiTiPetushok_cam1 = false;
		otigralLiTiPetushok_cam2 = false;
		otigralLiTiPetushok_cam3 = false;
		otigralLiTiPetushok_cam4 = false;
		otigralLiTiPetushok_cam5 = false;
		otigralLiTiPetushok_cam6 = false;
		otigralLiTiPetushok_cam7 = false;
		otigralLiTiPetushok_cam8 = false;
		otigralLiTiPetushok_cam9 = false;
		otigralLiTiPetushok_cam10 = false;
		otigralLiTiPetushok_cam11 = false;
		otigralLiTiPetushok_cam12 = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		// timeCode is the only clock the windows read; it follows scaled time, so changing
		// Time.timeScale stretches or compresses the whole sequence.
		timeCode += Time.deltaTime;
		
		#region char wake up
		
		// Opens the sequence: a frame before 4.5 s that has not shown cam9 switches to it,
		// normally the very first frame. From 4.5 s to 4.7 s no window matches and cam9 stays on.
		if (timeCode < 4.5 && otigralLiTiPetushok_cam9 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(false);
			cam9.gameObject.SetActive(true);
			cam10.gameObject.SetActive(false);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(false);
			
			// Starts the clip of that name on cam9's Animation component at the moment the shot
			// begins.
			cam9.animation.Blend("FasdeOut");
			
			otigralLiTiPetushok_cam9 = true;
		}
		
		#endregion
		
		#region room moving
		
		// Cam10 covers 4.7 s to 9.0 s; a single frame that steps from before 4.7 s straight past
		// 9.0 s skips this shot, since windows are tested only at frame times.
		if (timeCode >= 4.7f && timeCode < 9.0f && otigralLiTiPetushok_cam10 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(false);
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(true);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(false);
			
			otigralLiTiPetushok_cam10 = true;
		}
		
		#endregion
		
		#region switching resources
		
		// Cam1 holds from 9.1 s, then stays on through the 13.4 s to 13.7 s gap until cam2 takes
		// over.
		if (timeCode >= 9.1f && timeCode < 13.4f && otigralLiTiPetushok_cam1 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(true);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(false);
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(false);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(false);
			
			otigralLiTiPetushok_cam1 = true;
		}
		
		// The windows don't overlap, except cam3's, which has no end: a frame matching it and a
		// later one sets the later shot last.
		if (timeCode >= 13.7f && timeCode < 15.0f && otigralLiTiPetushok_cam2 == false) {
			// Cam2 shows only if a frame lands inside 13.7 s to 15.0 s; it then stays on past 15.0
			// s until cam3 at 18.1 s.
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(true);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(false);
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(false);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(false);
			
			otigralLiTiPetushok_cam2 = true;
		}
		
		// eff1 appears once from 16.5 s while cam2's shot is still on; nothing in this class hides
		// it again.
		if (timeCode >= 16.5 && onceResEffect == false) {
			eff1.SetActive(true);
			onceResEffect = true;
		}
		
		// This window has no end, so a frame longer than 0.3 s past 18.1 s still shows cam3.
		if (timeCode >= 18.1f && otigralLiTiPetushok_cam3 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(true);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(false);
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(false);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(false);
			
			cam3.animation.Blend("FadeIn");
			
			otigralLiTiPetushok_cam3 = true;
		}
		
		// Cam4's window is only 0.5 s wide; cam3 stays active from 18.1 s up to this point.
		if (timeCode >= 22.7f && timeCode < 23.2f && otigralLiTiPetushok_cam4 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(true);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(false);
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(false);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(false);
			
			cam4.animation.Blend("FadeIn");
			
			otigralLiTiPetushok_cam4 = true;
		}
		
		// Ends in the same state as the other blocks, with only cam5 active; here cam9 and cam10
		// are simply switched off last.
		if (timeCode >= 27.2f && timeCode < 28f && otigralLiTiPetushok_cam5 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(true);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(false);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(false);
			
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(false);
			
			otigralLiTiPetushok_cam5 = true;
		}
		
		// Cam7's shot comes before cam6's: in time the windows run 9, 10, 1, 2, 3, 4, 5, 7, 6, 11,
		// 12, 8.
		if (timeCode >= 29.5f && timeCode < 30.4f && otigralLiTiPetushok_cam7 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(true);
			cam8.gameObject.SetActive(false);
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(false);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(false);
			
			otigralLiTiPetushok_cam7 = true;
		}
		
		if (timeCode >= 31.8f && timeCode < 33.4f && otigralLiTiPetushok_cam6 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(true);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(false);
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(false);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(false);
			
			otigralLiTiPetushok_cam6 = true;
		}
		
		// Cam11 starts at 34.0 s, after a 0.6 s gap in which cam6 remains on.
		if (timeCode >= 34.0f && timeCode < 35.4f && otigralLiTiPetushok_cam11 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(false);
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(false);
			cam11.gameObject.SetActive(true);
			cam12.gameObject.SetActive(false);
			
			otigralLiTiPetushok_cam11 = true;
		}
		
		// Cam12 runs from 36.2 s and, through the gap after 39.4 s, stays on until cam8 at 40.5 s.
		if (timeCode >= 36.2f && timeCode < 39.4f && otigralLiTiPetushok_cam12 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(false);
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(false);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(true);
			
			otigralLiTiPetushok_cam12 = true;
		}
		
		#endregion
		
		#region room to map
		
		// Final shot with no upper bound: any frame at or after 40.5 s that has not yet shown cam8
		// switches to it, even one that jumped past earlier windows.
		if (timeCode >= 40.5f && otigralLiTiPetushok_cam8 == false) {
			cam0.gameObject.SetActive(false);
			cam1.gameObject.SetActive(false);
			cam2.gameObject.SetActive(false);
			cam3.gameObject.SetActive(false);
			cam4.gameObject.SetActive(false);
			cam5.gameObject.SetActive(false);
			cam6.gameObject.SetActive(false);
			cam7.gameObject.SetActive(false);
			cam8.gameObject.SetActive(true);
			cam9.gameObject.SetActive(false);
			cam10.gameObject.SetActive(false);
			cam11.gameObject.SetActive(false);
			cam12.gameObject.SetActive(false);
			
			otigralLiTiPetushok_cam8 = true;
			// Cam8 stays the active camera for the remaining 12.5 s until the scene load at 53 s.
			cam8.animation.Blend("FasdeOut_1");
		}
		#endregion
		
		// Time for switching scenes
		if (timeCode >= 53f) {
			// No flag guards this call, so it is made again on every frame from 53 s until the new
			// scene replaces this one.
			Application.LoadLevel("Adapter");
		}
	}
}
