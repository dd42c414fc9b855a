/*
 * Tags a generated star with its constellation and slot. ToSystemSize hands the constellation
 * number, star number and local position to the scene's switchCameraForMap3D.toSystemSize.
 */
using UnityEngine;

public class SunIdenteficator : MonoBehaviour
{
	public Vector2 sozvezdCoord;
	public int sozvezdNum;
	public int numOfStar;
	public int positionOfStarInQuadrant;
	private switchCameraForMap3D Map3D;
	// Use this for initialization
	void Start ()
	{
	}
	
	void Update ()
	{
	}

	internal void ToSystemSize ()
	{
		Map3D = FindObjectOfType (typeof(switchCameraForMap3D)) as switchCameraForMap3D;
		Map3D.toSystemSize (sozvezdNum, numOfStar, gameObject.transform.localPosition);
	}
}
