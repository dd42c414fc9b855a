using UnityEngine;

public class RotateCloud : MonoBehaviour {     
	 
	public float angle;  

	// Use this for initialization     
	void Start () { 
	}        
	         
	// Update is called once per frame 
	void Update () {
		// Scrolls 1/1250 of the texture per second horizontally and 100 times slower vertically.
		// The shared material changes for every renderer that uses it.
		angle += Time.deltaTime/1250;
		renderer.sharedMaterial.mainTextureOffset = new Vector2(angle,angle/100);   
	}     
}
