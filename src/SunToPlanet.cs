using UnityEngine;

public class SunToPlanet : MonoBehaviour {
    public SunToPlanet() { }

    void Start()
    {
        // Aims once at the world origin; later moves aren't followed.
        transform.LookAt(Vector3.zero);
    }
}
