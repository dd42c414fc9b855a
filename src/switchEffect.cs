using UnityEngine;

/// <summary>
/// The cover of the switch between the base and the map: a full-screen picture that Hide fades in
/// over the view and Show fades out again, so the cameras swap unseen. The map's home button asks
/// for the same through effectOn and effectOff, which are taken up on the next frame.
/// </summary>
public class switchEffect : MonoBehaviour
{
	public bool effectOn;
	public bool effectOff;
	// Share of full cover per second: at 2.5 the cover is full after the 0.4 s the switch waits.
	public float speed = 2.5f;

	private float cover;
	private float targetCover;

	void Start ()
	{
		// Fills the screen, e.g. (-512, -384, 1024, 768) at 1024x768.
		guiTexture.pixelInset = new Rect (-Screen.width * 0.5f, -Screen.height * 0.5f, Screen.width, Screen.height);
		guiTexture.color = new Color (0.5f, 0.5f, 0.5f, 0f);
	}

	void Update ()
	{
		if (effectOn)
		{
			effectOn = false;
			Hide ();
		}
		if (effectOff)
		{
			effectOff = false;
			Show ();
		}
		if (cover < targetCover)
		{
			cover = Mathf.Clamp (cover + speed * Time.deltaTime, 0f, targetCover);
		}
		else if (cover > targetCover)
		{
			cover = Mathf.Clamp (cover - speed * Time.deltaTime, targetCover, 1f);
		}
		// A GUITexture doubles its colour, so alpha 0.5 is fully opaque.
		guiTexture.color = new Color (0.5f, 0.5f, 0.5f, cover * 0.5f);
	}

	public void Hide ()
	{
		targetCover = 1f;
	}

	public void Show ()
	{
		targetCover = 0f;
	}
}
