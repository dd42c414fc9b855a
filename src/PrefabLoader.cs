/*
 * LoadPrefab clones a prefab with its own rotation, moves the clone to the given position and
 * returns it.
 */
using UnityEngine;

public class PrefabLoader : MonoBehaviour {
	public PrefabLoader() {}
	
	public static GameObject LoadPrefab(GameObject prefab, Vector3 position) {

	    GameObject instance = Object.Instantiate(prefab) as GameObject;
	    instance.transform.position = position;

		return instance;
	}
}
