using UnityEngine;

/// <summary>
/// The battle screen's interface sounds, set in the Inspector and played by others through their
/// AudioSource.
/// </summary>
public class audioListGUI : MonoBehaviour
{
	public AudioClip boom;
	public AudioClip buttonClick;
	public AudioClip woob;
	public AudioClip grid;
}
