using UnityEngine;

/// <summary>
/// The tutorial's speech bubble, its text typed out letter by letter. setNextSpeach chooses what
/// it says next and playPopup shows that at once. hidePopup takes the bubble away; after hideTime
/// it comes back with the next speech, if one was chosen meanwhile.
/// </summary>
public class AnimatedTextScript : MonoBehaviour
{
	public float lettersPerSecond = 30f;
	public float hideTime = 1f;

	private string speach;
	private string nextSpeach;
	private bool visible;
	private float shownSince;

	public void setNextSpeach (string key)
	{
		nextSpeach = key;
	}

	public void playPopup ()
	{
		CancelInvoke ("showNextSpeach");
		if (nextSpeach != null)
		{
			speach = nextSpeach;
			nextSpeach = null;
		}
		visible = true;
		shownSince = Time.time;
	}

	public void hidePopup ()
	{
		visible = false;
		CancelInvoke ("showNextSpeach");
		Invoke ("showNextSpeach", hideTime);
	}

	void showNextSpeach ()
	{
		if (nextSpeach != null)
		{
			playPopup ();
		}
	}

	void OnGUI ()
	{
		if (visible && speach != null)
		{
			int letters = Mathf.Clamp ((int)((Time.time - shownSince) * lettersPerSecond), 0, speach.Length);
			// A bubble across the top middle of the screen.
			GUI.Label (new Rect (Screen.width * 0.25f, Screen.height * 0.05f, Screen.width * 0.5f, Screen.height * 0.2f), speach.Substring (0, letters));
		}
	}
}
