/*
 * Turns this object toward Target each frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAtTarget : MonoBehaviour
{
	public GameObject Target;
	
	void Update ()
	{
		transform.LookAt(Target.transform);
	}
}
