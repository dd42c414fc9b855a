/*
 * Test helper: the Z, X and C keys switch the mothership's child Animation between its loop clips.
 */
using UnityEngine;


public class TestMothershipAnimation : MonoBehaviour
{
    private void Update()
    {
        // Blend fades the named clip in at full weight without stopping the others. That is why X
        // and C first stop the clip they replace.
        if (Input.GetKeyDown(KeyCode.Z))
        {
            this.GetComponentInChildren<Animation>().Play("MS_loopDisabled");
            this.GetComponentInChildren<Animation>().Blend("MS_loopLong");
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            this.GetComponentInChildren<Animation>().Stop("MS_loopDisabled");
            this.GetComponentInChildren<Animation>().Blend("MS_loop");
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            this.GetComponentInChildren<Animation>().Stop("MS_loop");
            this.GetComponentInChildren<Animation>().Blend("MS_loopDisabled");
        }
    }
}
