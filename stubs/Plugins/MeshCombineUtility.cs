// Stand-in for the Unity Standard Assets' MeshCombineUtility: joins meshes, each moved by its matrix, into one mesh.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	/// <summary>
	/// One mesh holding every instance's vertices (moved by its matrix), normals and uv when every mesh has
	/// them, and the triangles of its sub-mesh (indices shifted to the joined vertices). The meshes are joined
	/// as triangle lists whatever generateStrips says.
	/// </summary>
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		List<Vector3> vertices = new List<Vector3>();
		List<Vector3> normals = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		bool allNormals = true;
		bool allUv = true;

		for (int i = 0; i < combines.Length; i++)
		{
			MeshInstance combine = combines[i];
			Vector3[] meshVertices = combine.mesh.vertices;
			int offset = vertices.Count;
			for (int v = 0; v < meshVertices.Length; v++)
				vertices.Add(combine.transform.MultiplyPoint(meshVertices[v]));

			Vector3[] meshNormals = combine.mesh.normals;
			if (meshNormals != null && meshNormals.Length == meshVertices.Length)
			{
				// A direction is moved by the matrix without its translation.
				Vector3 origin = combine.transform.MultiplyPoint(Vector3.zero);
				for (int n = 0; n < meshNormals.Length; n++)
					normals.Add((combine.transform.MultiplyPoint(meshNormals[n]) - origin).normalized);
			}
			else
				allNormals = false;

			Vector2[] meshUv = combine.mesh.uv;
			if (meshUv != null && meshUv.Length == meshVertices.Length)
				uv.AddRange(meshUv);
			else
				allUv = false;

			int[] meshTriangles = combine.mesh.GetTriangles(combine.subMeshIndex);
			for (int t = 0; t < meshTriangles.Length; t++)
				triangles.Add(meshTriangles[t] + offset);
		}

		Mesh mesh = new Mesh();
		mesh.name = "Combined Mesh";
		mesh.vertices = vertices.ToArray();
		if (allNormals && normals.Count > 0)
			mesh.normals = normals.ToArray();
		if (allUv && uv.Count > 0)
			mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
