using UnityEngine;

public class Rotest : MonoBehaviour {
// Use this for initialization
void Start () {
}
// Update is called once per frame
void Update () {
// The rotation is applied once per frame and not scaled by frame time.
gameObject.transform.Rotate (Vector3.up, Input.GetAxis("Horizontal"));
}
}
