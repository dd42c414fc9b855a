using UnityEngine;

/// <summary>
/// Unity attaches this only while class and file names match.
/// </summary>
public class timeScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	void TimeScale(float scale) {
	}
}
