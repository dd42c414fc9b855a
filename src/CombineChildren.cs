/*
 * Merges the meshes of this object and its children when play starts. Each enabled renderer's mesh
 * is grouped by shared material, its original renderer is disabled, and MeshCombineUtility builds
 * one mesh per material. A single material goes onto this object; several materials each get a new
 * "Combined mesh" child.
 */
using UnityEngine;
using System.Collections;
using System;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
	public bool generateTriangleStrips = true;
	
	// Use this for initialization
	void Start()
	{
		Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		Hashtable materialToMesh = new Hashtable();
	
		for (int i=0;i<filters.Length;i++)
		{
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance();
			instance.mesh = filter.sharedMesh;
			
			if (curRenderer!=null && curRenderer.enabled && instance.mesh!=null) {
				// Child-to-world then world-to-this maps vertices into this object's space, which
				// is why each combined child gets an identity local transform.
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
			
				Material[] materials = curRenderer.sharedMaterials;
				for (int j=0;j<materials.Length;j++)
				{
					// Materials beyond the submesh count reuse the last submesh: three materials
					// on two submeshes put material 2 on submesh 1.
					instance.subMeshIndex = System.Math.Min(j, instance.mesh.subMeshCount - 1);
			
					ArrayList objects = (ArrayList)materialToMesh[materials[j]];
					if (objects != null)
					{
						objects.Add(instance);
					}
					else
					{
						objects = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add(materials[j], objects);
					}
				}
				
				// Only renderers that were enabled and had a mesh are hidden, so nothing is drawn
				// twice.
				curRenderer.enabled = false;
			}
		}
	
		foreach (DictionaryEntry de in materialToMesh)
		{
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
		
			// When only one material is present, the result goes on this object and its renderer
			// is enabled.
			if (materialToMesh.Count == 1)
			{			
				if (GetComponent(typeof(MeshFilter))==null) 
				{
					gameObject.AddComponent(typeof(MeshFilter));
				}
				
				if (!GetComponent("MeshRenderer")) 
				{
					gameObject.AddComponent("MeshRenderer");
				}
	
				MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				renderer.material = (Material)de.Key;
				renderer.enabled = true;
			}
			
			else // combine into meshes that use only one material
			{
				GameObject go = new GameObject("Combined mesh");
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (Material)de.Key;
				MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
			}
		}
	}
}
