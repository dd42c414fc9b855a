using UnityEngine;

public class PrefabLoader : MonoBehaviour {
	public PrefabLoader() {}
	
	public static GameObject LoadPrefab(GameObject prefab, Vector3 position) {

	    // Static, so it needs no instance; the object is moved after creation.
	    GameObject cube = Object.Instantiate(prefab) as GameObject;
	    cube.transform.position = position;

		return cube;
	}
}
