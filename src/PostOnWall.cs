/*
 * On any frame where F3 goes down, calls Logout on the shared Instance().
 */
using UnityEngine;

public class PostOnWall : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.F3)) {
			FacebookSNS.Instance().Logout();
		}
	}
	
	void OnGUI () {
	}
}
