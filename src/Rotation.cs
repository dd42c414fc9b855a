/*
 * Spins the object each frame at speed degrees per second, around its local x axis when forward is
 * set and otherwise around local y.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
    public float speed;
    public bool forward = false;
    
    // Update is called once per frame
    void Update () {
        if (forward) {
            transform.Rotate(Vector3.right, speed * Time.deltaTime);
        }
        
        else {
            transform.Rotate(Vector3.up, speed * Time.deltaTime);
        }
    }
}
