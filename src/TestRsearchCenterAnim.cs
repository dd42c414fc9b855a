/*
 * Test helper for a child Animation: X plays the start clip with the loop clip queued after it,
 * and C stops both and plays the out clip.
 */
using UnityEngine;


public class TestRsearchCenterAnim : MonoBehaviour
{
    public TestRsearchCenterAnim()
    {
    }

    private void Update()
    {
        // Z has no action.
        if (Input.GetKeyDown(KeyCode.Z))
        {
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            this.GetComponentInChildren<Animation>().Stop("RC_out");
            this.GetComponentInChildren<Animation>().Play("RC_Satrt");
            // Queued clips start when the clips playing now finish, so the loop clip follows the
            // start clip.
            this.GetComponentInChildren<Animation>().PlayQueued("RC_loop");
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            this.GetComponentInChildren<Animation>().Stop("RC_Satrt");
            this.GetComponentInChildren<Animation>().Stop("RC_loop");
            this.GetComponentInChildren<Animation>().Play("RC_out");
        }
    }
}
