using UnityEngine;

public class texOffset : MonoBehaviour {

	public Material tex;
	float offset;
	// Use this for initialization
	void Start () {
		offset = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Scrolls the texture half a unit per second on every user of this material.
		offset -= Time.deltaTime/2;
		tex.SetTextureOffset("_MainTex", new Vector2(0, offset));
	}
}
