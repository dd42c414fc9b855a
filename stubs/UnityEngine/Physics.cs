// Stand-in for the Unity engine: rays cast against each live collider's axis-aligned box; colliders and rigidbodies as plain holders.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public override string ToString()
		{
			return "Origin: " + origin + ", Dir: " + direction;
		}
	}

	public struct RaycastHit
	{
		Collider hitCollider;
		Vector3 hitPoint;

		internal RaycastHit(Collider collider, Vector3 point)
		{
			hitCollider = collider;
			hitPoint = point;
		}

		public Collider collider { get { return hitCollider; } }
		public Vector3 point { get { return hitPoint; } }
	}

	public struct LayerMask
	{
		int mask;

		public int value
		{
			get { return mask; }
			set { mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m = new LayerMask();
			m.mask = intVal;
			return m;
		}
	}

	public static class Physics
	{
		// Every layer but 2, "Ignore Raycast".
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Cast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Cast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		/// <summary>
		/// Does nothing in this stub; Unity makes its physics ignore contacts between objects on
		/// the two layers.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
		}

		// The nearest box that the ray enters within distance; as in Unity, a ray starting inside a box does not hit it.
		static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			if (direction == Vector3.zero)
			{
				return false;
			}
			bool found = false;
			float nearest = distance;
			Object[] colliders = Object.FindObjectsOfType(typeof(Collider));
			for (int i = 0; i < colliders.Length; i++)
			{
				Collider c = (Collider)colliders[i];
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				Vector3 center;
				Vector3 size;
				c.GetBox(out center, out size);
				float enter;
				if (Enter(origin, direction, center - size * 0.5f, center + size * 0.5f, out enter) && enter <= nearest)
				{
					nearest = enter;
					hitInfo = new RaycastHit(c, origin + direction * enter);
					found = true;
				}
			}
			return found;
		}

		// Slab test: the distance at which the ray enters the box [min, max], if it enters it ahead of the origin.
		static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float enter)
		{
			float tMin = float.NegativeInfinity;
			float tMax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z };
			float[] ds = { d.x, d.y, d.z };
			float[] mins = { min.x, min.y, min.z };
			float[] maxs = { max.x, max.y, max.z };
			for (int a = 0; a < 3; a++)
			{
				if (Mathf.Abs(ds[a]) < 1E-09f)
				{
					if (os[a] < mins[a] || os[a] > maxs[a])
					{
						enter = 0f;
						return false;
					}
					continue;
				}
				float t1 = (mins[a] - os[a]) / ds[a];
				float t2 = (maxs[a] - os[a]) / ds[a];
				tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
				tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
			}
			enter = tMin;
			return tMin <= tMax && tMin >= 0f;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		// The box that rays test: the transform's position and scale (its own times its parents').
		internal virtual void GetBox(out Vector3 center, out Vector3 size)
		{
			center = transform.position;
			size = WorldScale(Vector3.one);
		}

		internal Vector3 WorldScale(Vector3 v)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				v = Vector3.Scale(v, t.localScale);
			}
			return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override void GetBox(out Vector3 center, out Vector3 size)
		{
			center = transform.position;
			size = WorldScale(this.size);
		}
	}

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	/// <summary>
	/// Only holds values in this stub: nothing applies velocity or gravity, whereas Unity moves a
	/// non-kinematic body each physics step.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float angularDrag = 0.05f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}
}
