/*
 * Fades one side's glow colour toward a target and restores it when the component is disabled.
 */
using UnityEngine;
public class ChangeColorSlow : MonoBehaviour
{
	public Color target;
	public Color startRed;
	public Color startBlue;
	public Material _material;
	public Army root;

	
	void Start ()
	{
	
		// This is the shared material, so every renderer using it changes colour together. The
		// reset in OnDisable undoes the fade.
		_material = transform.GetChild(0).renderer.sharedMaterial;
			if (root.Attaker) {
				_material.SetColor("_ColorIllum", startRed);
			} else { 
				_material.SetColor("_ColorIllum", startBlue);
			}
	}
	
	void Update ()
	{
			// Each frame covers deltaTime/5 of the remaining gap, so the colour approaches target
			// gradually and never quite reaches it.
			_material.SetColor("_ColorIllum", Color.Lerp(_material.GetColor("_ColorIllum"), target, Time.deltaTime / 5));
	}
	
	void OnDisable ()
	{
		if (root.Attaker) {
			_material.SetColor("_ColorIllum", startRed);
		} else { 
			_material.SetColor("_ColorIllum", startBlue);
		}
	}
}
