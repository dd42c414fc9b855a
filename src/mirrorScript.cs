using UnityEngine;

public class mirrorScript : MonoBehaviour
{

	public Transform reflectionObj;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (reflectionObj != null) {
			// Copies each child's local position to the same-named child of reflectionObj; those
			// names must exist there.
			for (int i = 0; i < transform.childCount; i++) {
				reflectionObj.FindChild(transform.GetChild(i).name).localPosition = transform.GetChild(i).localPosition;
			}
		}
	}
}
