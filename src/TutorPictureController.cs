using UnityEngine;

/// <summary>
/// The gesture hints of the demo's first visit: each picture is taken away once the player has
/// made its gesture.
/// </summary>
public class TutorPictureController : MonoBehaviour
{
	public GameObject swipe;
	public GameObject pinch;
	public GameObject tap;

	public void HideSwipe ()
	{
		swipe.SetActive (false);
	}

	public void HidePinch ()
	{
		pinch.SetActive (false);
	}

	public void HideTap ()
	{
		tap.SetActive (false);
	}
}
