using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads; this only takes effect on a root GameObject.
/// </summary>
public class DontDestroy : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
