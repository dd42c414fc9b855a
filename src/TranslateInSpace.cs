/*
 * Moves the object by one tenth of the horizontal and vertical input axes each frame.
 */
using UnityEngine;


public class TranslateInSpace : MonoBehaviour
{
    private void Update()
    {
        this.transform.Translate(Input.GetAxis("Horizontal") / 10f, Input.GetAxis("Vertical") / 10f, 0f);
    }
}
