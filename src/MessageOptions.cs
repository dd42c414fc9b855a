/*
 * Serializable container of lists holding message names, value kinds and values of each kind.
 * ValueType lists the kinds that the value lists cover.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MessageOptions
{
	public List<string>  message = new List<string>();
	public List<ValueType>  type = new List<ValueType>();
	public List<Object>  obj = new List<Object>();
	public List<string>  text = new List<string>();
	public List<float>  num = new List<float>();
	public List<Vector2>  vect2 = new List<Vector2>();
	public List<Vector3>  vect3 = new List<Vector3>();

	public enum ValueType
	{
		None,
		Object,
		Text,
		Numeric,
		Vector2,
		Vector3
	}
}  
