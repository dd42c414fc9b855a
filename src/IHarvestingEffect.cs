using UnityEngine;

/// <summary>
/// An effect of a harvester holding at an asteroid. ShipMoving gives it the distance and the
/// target and turns it on while it holds, and turns it off when it leaves.
/// </summary>
public interface IHarvestingEffect
{
	void SetDistance (float distance);

	void Activate ();

	void SetTargetPosition (Transform target);

	void Deactivate ();
}
