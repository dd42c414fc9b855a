/*
 * Turns the object every frame so its forward axis points at the main camera.
 */
using UnityEngine;

public class RotateToCamera : MonoBehaviour {
    void Update()
    {
        this.transform.LookAt(Camera.main.transform.position);
    }
}
