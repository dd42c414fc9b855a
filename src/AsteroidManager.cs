/*
 * Scatters asteroid prefabs in rings around the world origin, one ring for each entry in
 * LayerDistances, and can later pick a random asteroid near a point. Start copies the search
 * radius into a static field and then calls Generate. Generate fills each layer through
 * GenerateLayer, reparents every collected instance under Parent, attaches mesh combining and a
 * collider, and tilts the parent. GetTargetAsteroid searches Instances2, a separately assigned
 * list, not the generated instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class AsteroidManager : MonoBehaviour {
	public Material AsteroidMat;
	public GameObject Parent;
	[SerializeField]
	public float[] LayerDistances;
	[SerializeField]
	public GameObject[] Prefabs;
	[SerializeField]
	public GameObject[] Lods;
	public int AsteroidModelsCount;
	public int AsteroidsPerLayer;
	/// <summary>
	/// Static, so it collects instances from every AsteroidManager, and Generate reparents all of
	/// them.
	/// </summary>
	private static readonly List<GameObject> Instances = new List<GameObject>();
	[SerializeField]
	public List<GameObject> Instances2;
	public float SearchingDistance;
	/// <summary>
	/// Set from SearchingDistance in Start; when several managers exist, the last one to start
	/// decides the radius for all of them.
	/// </summary>
	private static float _searchingDistance;
	public bool tutorial;

	private void Start() {
		_searchingDistance = SearchingDistance;
		Generate(Parent);
	}

	private void Generate(GameObject parent) {
		for (int i = 0; i < LayerDistances.Length; i++) {
			GenerateLayer(i, parent);
		}
		for(int i=0;i<Instances.Count;i++) {
			if(Instances[i] != null && parent != null)
				Instances[i].transform.parent = parent.transform;
		}
		parent.AddComponent<CombineChildren>();
		parent.AddComponent<MeshCollider>();
		parent.transform.Rotate(new Vector3(0f,0f,5f));
	}

	private void GenerateLayer(int layer, GameObject parent) {
		for (int i = 0; i < AsteroidsPerLayer; i++) {
			int index = 0;
			float scale =  UnityEngine.Random.Range(0.7f,0.2f);
			if(scale < 5.1e-05f) index = 2;

			// The integer Range excludes its upper bound, so only the first Prefabs.Length-3
			// prefabs are picked, shifted by index; with 6 prefabs the pick is 0 to 2.
			GameObject instance = PrefabLoader.LoadPrefab(Prefabs[UnityEngine.Random.Range(0, Prefabs.Length-3)+index],
														  new Vector3(LayerDistances[layer],UnityEngine.Random.Range(-0.1f,0.1f),UnityEngine.Random.Range(-0.1f,0.1f)));
			instance.transform.position = new Vector3( Vector3.zero.x + LayerDistances[layer] + UnityEngine.Random.Range(-0.1f,0.1f), transform.position.y, transform.position.z);
			// Rotating about the world up axis through the origin moves the asteroid to a random
			// angle around that axis and keeps its distance from it.
			instance.transform.RotateAround(Vector3.zero,Vector3.up, UnityEngine.Random.Range(0,360));
			instance.transform.position = new Vector3(instance.transform.position.x,
													  instance.transform.position.y+UnityEngine.Random.Range(-0.1f,0.1f)+parent.transform.position.y,
													  instance.gameObject.transform.position.z+parent.transform.position.z);
			if(tutorial) {
				scale /= 100.0f;
				instance.transform.localScale = new Vector3(scale,scale,scale);
			}else {
				instance.transform.localScale = new Vector3(scale,scale,scale);
			}
			// Each prefab needs at least one child, because GetChild(0) throws otherwise.
			instance.gameObject.transform.GetChild(0).localPosition = Vector3.zero;
			instance.transform.rotation = Quaternion.Euler(new Vector3(UnityEngine.Random.Range(0,360),UnityEngine.Random.Range(0,360),UnityEngine.Random.Range(0,360)));
			instance.transform.GetChild(0).renderer.castShadows = false;
			instance.transform.GetChild(0).renderer.receiveShadows = false;
			instance.transform.GetChild(0).renderer.material = AsteroidMat;
			instance.transform.GetChild(0).gameObject.AddComponent<MeshCollider>();

			instance.name = "Asteroid";

			Instances.Add(instance);
		}
	}

	public GameObject GetTargetAsteroid(Vector3 searchLocation) {
		List<GameObject> suitable = new List<GameObject>();
		foreach(GameObject go in Instances2)
		{
			if(Vector3.Distance(go.transform.position, searchLocation) < _searchingDistance)
				suitable.Add(go);
		}
		return suitable.Count != 0? suitable[Random.Range(0, suitable.Count)] : null;
	}
}
