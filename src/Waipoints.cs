/*
 * Holds the four storage path objects in the order ships visit them; ShipMoving fetches them
 * through the getters and branches on their GameObject names, so those names matter.
 */
using UnityEngine;

// This class stored all waipoints of the path.

public class Waipoints : MonoBehaviour {
    public Waipoints() {}

    public GameObject EnteringPoint;
    public GameObject Entering;
    public GameObject Exiting;
    public GameObject ExitingPoint;

    public GameObject GetEnteringPoint() { return EnteringPoint; }
    public GameObject GetEntering() { return Entering; }
    public GameObject GetExiting() { return Exiting; }
    public GameObject GetExitingPoint() { return ExitingPoint; }
}
