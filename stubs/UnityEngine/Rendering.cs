// Stand-in for the Unity engine: cameras (one simple perspective projection) and plain holders for renderers, materials, particles, meshes and textures.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public int cullingMask = -1;

		// The enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				Object[] cameras = Object.FindObjectsOfType(typeof(Camera));
				for (int i = 0; i < cameras.Length; i++)
				{
					Camera c = (Camera)cameras[i];
					if (c.enabled && c.gameObject.tag == "MainCamera")
					{
						return c;
					}
				}
				return null;
			}
		}

		// Half the screen height in pixels matches tan(fieldOfView / 2) at depth 1 in front of the camera.
		float PixelsPerUnit(float depth)
		{
			return Screen.height * 0.5f / (Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth);
		}

		Vector3 ScreenToLocal(Vector3 position, float depth)
		{
			float k = PixelsPerUnit(depth);
			return new Vector3((position.x - Screen.width * 0.5f) / k, (position.y - Screen.height * 0.5f) / k, depth);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = ScreenToLocal(position, 1f);
			// The ray starts at the camera's position here; Unity starts it on the near clip
			// plane.
			return new Ray(transform.position, transform.rotation * local);
		}

		// position.z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * ScreenToLocal(position, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float depth = Mathf.Abs(local.z) < 1E-06f ? 1E-06f : local.z;
			float k = PixelsPerUnit(depth);
			return new Vector3(Screen.width * 0.5f + local.x * k, Screen.height * 0.5f + local.y * k, local.z);
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		internal Renderer owner;

		/// <summary>
		/// The text is ignored, so the material is blank; Unity builds its shader from that source.
		/// </summary>
		public Material(string contents)
		{
		}

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			colors.TryGetValue(propertyName, out c);
			return c;
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 mainTextureOffset
		{
			get
			{
				Vector2 v;
				offsets.TryGetValue("_MainTex", out v);
				return v;
			}
			set { SetTextureOffset("_MainTex", value); }
		}
	}

	public class Renderer : Component
	{
		Material shared;

		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;

		// As Unity: the first read of material gives this renderer its own copy of the shared one
		// (of a blank default material when none is set).
		public Material material
		{
			get
			{
				if (shared == null || shared.owner != this)
				{
					shared = shared != null ? new Material(shared) : new Material("");
					shared.name = (string.IsNullOrEmpty(shared.name) ? "Default-Material" : shared.name) + " (Instance)";
					shared.owner = this;
				}
				return shared;
			}
			set { shared = value; }
		}

		public Material sharedMaterial
		{
			get { return shared; }
			set { shared = value; }
		}

		public Material[] sharedMaterials
		{
			get { return shared != null ? new Material[] { shared } : new Material[0]; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth = 1f;
		public float endWidth = 1f;
		public Color startColor = Color.white;
		public Color endColor = Color.white;
		public bool useWorldSpace = true;

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= 0 && index < positions.Length)
			{
				positions[index] = position;
			}
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}
	}

	public enum ParticleSystemSimulationSpace
	{
		Local,
		World
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float emissionRate = 10f;
		public ParticleSystemSimulationSpace simulationSpace;

		/// <summary>
		/// Play and Clear do nothing in this stub; Unity starts emission and removes the live
		/// particles.
		/// </summary>
		public void Play()
		{
		}

		public void Clear()
		{
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
		public float velocityScale;
	}

	public class Mesh : Object
	{
		/// <summary>
		/// A plain array field here, so changing its elements changes the mesh; Unity's getter
		/// returns a copy each time.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		List<int[]> subMeshes = new List<int[]> { new int[0] };

		// All submeshes' triangles together; setting it makes one submesh.
		public int[] triangles
		{
			get
			{
				List<int> all = new List<int>();
				foreach (int[] t in subMeshes)
				{
					all.AddRange(t);
				}
				return all.ToArray();
			}
			set
			{
				subMeshes = new List<int[]> { value };
			}
		}

		public int subMeshCount
		{
			get { return subMeshes.Count; }
		}

		public int[] GetTriangles(int submesh)
		{
			return (int[])subMeshes[submesh].Clone();
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		/// <summary>
		/// Gives the shared mesh itself; Unity's mesh getter first gives this filter its own copy,
		/// as Renderer.material does here.
		/// </summary>
		public Mesh mesh
		{
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class LensFlare : Behaviour
	{
	}
}
