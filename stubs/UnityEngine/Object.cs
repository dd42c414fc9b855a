// Stand-in for the Unity engine: UnityEngine.Object (null semantics, Destroy, Instantiate, FindObjectOfType).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		// True once destroyed, and for a script made with `new` (no engine counterpart): both compare == null.
		internal bool destroyed;
		internal bool assetFlag;
		string objectName = "";

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return objectName;
		}

		internal virtual void SetName(string value)
		{
			objectName = value;
		}

		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a);
			bool bn = IsNull(b);
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
			{
				return;
			}
			Engine.QueueDestroy(obj, t);
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, true, position, rotation);
		}

		// Keeps the whole hierarchy of obj (a GameObject or a component's GameObject) through LoadLevel.
		public static void DontDestroyOnLoad(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (obj is Component)
			{
				go = ((Component)obj).gameObject;
			}
			if (go != null)
			{
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		// Components (or GameObjects) of the given type on active scene objects, in creation order.
		public static Object FindObjectOfType(Type type)
		{
			List<Object> found = Find(type, true);
			return found.Count > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Find(type, false).ToArray();
		}

		static List<Object> Find(Type type, bool first)
		{
			List<Object> found = new List<Object>();
			// The test also matches typeof(Object), and then only GameObjects are returned,
			// whereas Unity's search for Object also yields components and other loaded objects.
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				foreach (GameObject go in Engine.SceneObjects())
				{
					found.Add(go);
				}
				return found;
			}
			foreach (Component c in Engine.components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c) && c.owner.activeInHierarchy && !c.owner.IsAsset)
				{
					found.Add(c);
					if (first)
					{
						break;
					}
				}
			}
			return found;
		}
	}
}
