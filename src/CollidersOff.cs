/*
 * Adds a convex MeshCollider to its object a random 1.25 to 2 seconds after CollidersOn runs.
 */
using UnityEngine;

public class CollidersOff : MonoBehaviour
{
    private MeshCollider colider;
    void Start()
    { }
    void CollidersOn()
    { 
       Invoke("DeleyOn",Random.Range(1.25f, 2f));
    }
    void DeleyOn()
    {
        gameObject.AddComponent<MeshCollider>();
        GetComponent<MeshCollider>().convex = true;
    }
}
