/*
 * Destroys the object assigned to DestroyGameObj when Die runs.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour 
{
    public GameObject DestroyGameObj;
	// Use this for initialization
	void Start () 
    {
	}

    void Die()
    {
        Destroy(DestroyGameObj);
    }
}
