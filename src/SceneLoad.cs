/*
 * Loads the Adapter, Battlefield or Demo Kick scene. After the adapter step, demo mode loads Demo
 * Kick and otherwise only activates the adapter object.
 */
using UnityEngine;

public class SceneLoad : MonoBehaviour
{
	public GameObject adapter;

	void Load (int i)
	{
		Debug.Log ("sdf");
		Application.LoadLevel ("Adapter");
	}

	void LoadSceneAfterAdapter ()
	{
        if (UniverseSystemInfo.Demo)
        {
            Application.LoadLevel("Demo Kick");
        }
        else   adapter.SetActive(true);
	}

	void LoadSceneAfterBattle ()
	{
		Application.LoadLevel ("Demo Kick");
	}

	void LoadBattle ()
	{
        Application.LoadLevel("Battlefield");
    }

    void Intro4 ()
    {
        FlurryAnalytics.Instance().LogEvent("intro4");
    }
}
