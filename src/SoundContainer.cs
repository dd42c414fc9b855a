using UnityEngine;

/// <summary>
/// The intro's sounds, played by number from the intro's animation events.
/// </summary>
public class SoundContainer : MonoBehaviour
{
	public AudioClip[] sound;
}
