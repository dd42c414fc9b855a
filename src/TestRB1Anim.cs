/*
 * Test helper: the Z key plays the loop clip, and X and C swap between the start and out clips by
 * stopping one and blending in the other.
 */
using UnityEngine;


public class TestRB1Anim : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            Debug.Log("FFFFFFFFFFFFFFFFFFFFF");
            this.animation.Play("RB_loop");
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            this.animation.Stop("RB_out");
            this.animation.Blend("RB_Start");
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            this.animation.Stop("RB_Start");
            this.animation.Blend("RB_out");
        }
    }
}
