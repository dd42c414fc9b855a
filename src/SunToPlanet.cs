/*
 * Turns the object once, at start, to face the world origin.
 */
using UnityEngine;

public class SunToPlanet : MonoBehaviour {
    void Start()
    {
        transform.LookAt(Vector3.zero);
    }
}
