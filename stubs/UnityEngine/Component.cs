// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (Invoke, coroutines) and the yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Components reach their GameObject through owner; Behaviour runs EngineEnable or
	/// EngineDisable only when enabled actually changes on an awoken, undestroyed component whose
	/// object is active, and MonoBehaviour turns these into OnEnable and OnDisable messages and
	/// passes its Invoke and coroutine calls to Engine.
	/// </summary>
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public Component()
		{
			// Made with `new` instead of AddComponent: no engine counterpart, so it compares == null.
			if (!Engine.TakeCreation(GetType()))
			{
				destroyed = true;
			}
		}

		internal override string GetName()
		{
			return owner == null ? "" : owner.name;
		}

		internal override void SetName(string value)
		{
			owner.name = value;
		}

		internal virtual bool IsEnabled
		{
			get { return true; }
		}

		// Called when the component comes to life or is enabled / disabled on an active object.
		internal virtual void EngineEnable()
		{
		}

		internal virtual void EngineDisable()
		{
		}

		// Copies the state of a component of the same type for Instantiate (map re-points references).
		internal virtual void CopyFrom(Component source, Func<object, object> map)
		{
			Engine.CopyFields(source, this, map, false);
		}

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Camera camera { get { return owner.camera; } }
		public Animation animation { get { return owner.animation; } }
		public Collider collider { get { return owner.collider; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				if (awoken && !destroyed && owner.activeInHierarchy)
				{
					if (value)
					{
						EngineEnable();
					}
					else
					{
						EngineDisable();
					}
				}
			}
		}

		internal void SetEnabledRaw(bool value)
		{
			isEnabled = value;
		}

		internal override bool IsEnabled
		{
			get { return isEnabled; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void EngineEnable()
		{
			Engine.Send(this, "OnEnable", null);
		}

		internal override void EngineDisable()
		{
			Engine.Send(this, "OnDisable", null);
		}

		// Only public and [SerializeField] fields are copied, as Unity serializes them.
		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			Engine.CopyFields(source, this, map, true);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = Engine.CallByName(this, methodName, null) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: " + GetType().Name + "." + methodName + " is no coroutine.");
				return null;
			}
			return Engine.StartRoutine(this, routine, methodName);
		}

		// Stops the coroutines of this script started by that name.
		public void StopCoroutine(string methodName)
		{
			Engine.StopRoutines(this, methodName);
		}
	}

	public class YieldInstruction
	{
	}

	// A running coroutine, and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int readyFrame;
		internal double resumeAt;
		internal bool atEndOfFrame;
		internal Coroutine waitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}
}
