using UnityEngine;


public class UnparentScript : MonoBehaviour
{
    public Transform curObj;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Detaches curObj to the scene root, then disables the LensFlare on each of its direct
    /// children. Every direct child is expected to have one.
    /// </summary>
    private void Unparent()
    {
        this.curObj.parent = null;
        foreach (Transform child in this.curObj)
        {
            child.GetComponent<LensFlare>().enabled = false;
        }
    }
}
