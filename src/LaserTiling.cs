using UnityEngine;

public class LaserTiling : MonoBehaviour
{
	public Material laser;
	private float offset;
	public float speed = 5f;
	
	
	// Use this for initialization
	void Start ()
	{
		offset = 0.0f;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		offset -= Time.deltaTime * speed;
		// Keeps the offset in (-1, 0]. This changes the shared material, so every renderer using
		// it scrolls.
		offset = offset % 1.0f;
		laser.SetTextureOffset("_MainTex", new Vector2(offset, 0));
	}
}
