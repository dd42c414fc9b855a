using UnityEngine;

/// <summary>
/// Holds two inspector-assigned arrays of sector objects and has no behaviour of its own.
/// </summary>
public class KostilContainer : MonoBehaviour {

	public GameObject[] sectors;
	public GameObject[] sectorsBig;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
