/*
 * Plays or stops this object's AudioSource; ShipMoving calls it around harvesting.
 */
using UnityEngine;

public class PlaySounds : MonoBehaviour {
    public PlaySounds() {}

    public void PlaySound()
    {
        audio.Play();
    }

    public void StopSound()
    {
        audio.Stop();
    }
}
