// Stand-in for the Unity engine: GameObject (components, activity, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds an object's components in the order they were attached, and its lookups skip
	/// components marked destroyed. Being active in the hierarchy means every active flag up the
	/// chain of parents is set. SetActive passes only real changes of that state to
	/// Engine.ActiveChanged, which wakes, enables or disables the components of the whole subtree.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		Transform transformComponent;
		bool active = true;
		internal bool keepOnLoad;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transformComponent = (Transform)Attach(typeof(Transform));
		}

		public Transform transform
		{
			get { return transformComponent; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformComponent; t != null; t = t.parentTransform)
				{
					if (!t.gameObject.active)
					{
						return false;
					}
				}
				return true;
			}
		}

		// Part of an asset (prefab): this object or a parent was given to Engine.Asset.
		internal bool IsAsset
		{
			get
			{
				for (Transform t = transformComponent; t != null; t = t.parentTransform)
				{
					if (t.gameObject.assetFlag)
					{
						return true;
					}
				}
				return false;
			}
		}

		internal void SetActiveRaw(bool value)
		{
			active = value;
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
			{
				Engine.ActiveChanged(this, !was);
			}
		}

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != path[0] || (name.StartsWith("/") && go.transform.parent != null))
				{
					continue;
				}
				if (path.Length == 1)
				{
					return go;
				}
				Transform t = go.transform.Find(name.TrimStart('/').Substring(path[0].Length + 1));
				if (t != null && t.gameObject.activeInHierarchy)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null)
				{
					AddComponent(r.m_Type0);
				}
			}
			return Attach(componentType);
		}

		internal Component Attach(Type componentType)
		{
			Component c = Engine.Create(componentType);
			c.owner = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// By class name: a game script (assembly "Assembly-CSharp") or an engine component.
		public Component AddComponent(string className)
		{
			Type t = Engine.ComponentType(className);
			if (t == null)
			{
				Debug.LogError("AddComponent: the class named '" + className + "' could not be found.");
				return null;
			}
			return AddComponent(t);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			Type t = Engine.ComponentType(type);
			return t == null ? null : GetComponent(t);
		}

		internal Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					list.Add(c);
				}
			}
			return list.ToArray();
		}

		// Depth first, this object first; only active objects are searched (as Unity 4).
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
			{
				return null;
			}
			Component c = GetComponent(type);
			if (c != null)
			{
				return c;
			}
			foreach (Transform child in transform.children.ToArray())
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(type, list);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<Component> list = new List<Component>();
			CollectInChildren(typeof(T), list);
			T[] result = new T[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				result[i] = (T)list[i];
			}
			return result;
		}

		void CollectInChildren(Type type, List<Component> list)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			list.AddRange(GetComponents(type));
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.CollectInChildren(type, list);
			}
		}

		// Calls methodName on every script of this object (disabled ones too); an error if none has it.
		public void SendMessage(string methodName, object value)
		{
			if (!Engine.Send(this, methodName, value))
			{
				Debug.LogError("SendMessage: no script of " + name + " takes " + methodName + ".");
			}
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}
}
