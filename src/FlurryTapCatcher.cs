using UnityEngine;

public class FlurryTapCatcher : MonoBehaviour {

	public string scene = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// Logged once per left press. The event name is the scene field followed by "_anytap".
			FlurryAnalytics.Instance().LogEvent(scene + "_anytap");
		}
	}
}
