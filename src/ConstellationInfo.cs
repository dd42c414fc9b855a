using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// The map's data from the server. LoadConsteletionForMe fetches the 3x3 block of constellations
/// around the given one (index 4 is the centre), which the galaxy view draws next time it opens.
/// LoadPlanetForMe fetches the chosen star's planets for the system view, and who lives in its
/// constellation for the missions (star: the chosen star, its sector there). It sits in the Adapter
/// scene and is kept across the load of Base, like AdaptersManager, which calls it just before Base
/// is built.
/// </summary>
public class ConstellationInfo : MonoBehaviour
{
	public ConstellationAdapter[] constellations;
	public int star;

	void Awake ()
	{
		DontDestroyOnLoad (this.gameObject);
	}

	public void LoadConsteletionForMe (int constellationNumber)
	{
		StartCoroutine (LoadConsteletion (constellationNumber));
	}

	public void LoadPlanetForMe (int starNumber, int constellationNumber)
	{
		StartCoroutine (LoadPlanet (starNumber, constellationNumber));
	}

	/// <summary>
	/// The server gives neighbours by grid cell. Constellations are numbered row by row over the
	/// grid, whose columns run from 0 to lastConstellation_xCoordinate: with 10 columns, number
	/// 23 is at (3, 2).
	/// </summary>
	IEnumerator LoadConsteletion (int constellationNumber)
	{
		int columns = AdaptersManager.Instance ().InitialInfo.userPlanet.lastConstellation_xCoordinate + 1;
		string url = UniverseSystemInfo.server + "getConstellationNeighbors/" + (constellationNumber % columns) + "/" + (constellationNumber / columns);
		Debug.Log (url);
		WWW www = new WWW (url);
		yield return www;
		Debug.Log (www.text);
		if (www.error == null)
		{
			constellations = JsonMapper.ToObject<ConstellationNeighborsAdapter> (www.text).constellations;
		}
	}

	/// <summary>
	/// A system is a constellation, numbered as above, and its nine sectors are its stars, so the
	/// systems left and right of it (AdaptersManager's) differ by one. The map's objects are looked
	/// up only once the answers are in: at the start of the game they belong to the Base scene, not
	/// yet built when this is called.
	/// </summary>
	IEnumerator LoadPlanet (int starNumber, int constellationNumber)
	{
		string url = UniverseSystemInfo.server + "getStarInhabitantAdapter/" + constellationNumber + "/" + starNumber;
		Debug.Log (url);
		WWW www = new WWW (url);
		yield return www;
		Debug.Log (www.text);
		if (www.error == null)
		{
			StarInhabitantAdapter planetInfo = JsonMapper.ToObject<StarInhabitantAdapter> (www.text);
			switchCameraForMap3D map = FindObjectOfType (typeof(switchCameraForMap3D)) as switchCameraForMap3D;
			map.initPlanetsInfo (planetInfo, starNumber, constellationNumber);
		}

		url = UniverseSystemInfo.server + "getSystemInhabitantsAdapter/" + constellationNumber;
		Debug.Log (url);
		www = new WWW (url);
		yield return www;
		Debug.Log (www.text);
		if (www.error == null)
		{
			AdaptersManager.Instance ().currentSystem = JsonMapper.ToObject<SystemInhabitantsAdapter> (www.text);
			star = starNumber;
		}
	}
}
