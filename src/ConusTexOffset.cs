using UnityEngine;

public class ConusTexOffset : MonoBehaviour 
{
    public float TextureOffset = 0;
	// Use this for initialization
	void Start () 
    {
        TextureOffset = 0;
	}

	// Update is called once per frame
	void Update () 
    {
        // The wrap happens before the step, so the applied offset can briefly exceed 1. The
        // texture scrolls three widths per second along x.
        if (TextureOffset >= 1.0f)
        {
            TextureOffset = TextureOffset % 1.0f;
        }
        TextureOffset += Time.deltaTime * 3f;
        gameObject.renderer.material.mainTextureOffset = new Vector2(TextureOffset, gameObject.renderer.material.mainTextureOffset.y);
	}
}
