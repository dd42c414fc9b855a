/*
 * Moves the object on start to one of two fixed local positions, chosen by the two flags.
 */
using UnityEngine;

public class AsteroidFieldCorrection : MonoBehaviour {
    public bool var1;
    public bool var2;
	// Use this for initialization
	void Start () {
        if (var1)
        {
            gameObject.transform.localPosition = new Vector3(-0.03183964f, -1.070147f, -0.003349152f);
        }

        // If both flags are set, var2 runs last and its position wins.
        if (var2)
        {
            gameObject.transform.localPosition = new Vector3(-1.044377f,-0.7358688f,0f);    
        }
	}
}
