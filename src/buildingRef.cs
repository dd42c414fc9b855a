using UnityEngine;

/// <summary>
/// Sits on a tappable collider and names the building the camera flies to when it is tapped.
/// </summary>
public class buildingRef : MonoBehaviour
{
	public GameObject BuildingObject;
}
