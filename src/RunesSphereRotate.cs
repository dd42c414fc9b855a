using UnityEngine;

/// <summary>
/// Has no behaviour of its own, because both callbacks are empty.
/// </summary>
public class RunesSphereRotate : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
