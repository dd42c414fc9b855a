// Stand-in for the Unity engine: the player loop, scenes, object life, message dispatch, and the hooks of the start.
//
// Hooks for play/ and tests/ (the only API here that Unity does not have):
//   RegisterScene(name, builder)   the builder makes a scene's objects; Awake (and OnEnable) of the components it
//                                  adds run when it returns, in creation order (inactive ones when first activated)
//   RegisterResource(path, asset)  what Resources.Load(path) returns; the asset is marked as by Asset
//   Asset(obj)                     marks a prefab (GameObject with children) or a clip/material as an asset: not in
//                                  any scene, never awoken or updated, not found, never unloaded; Instantiate copies it
//                                  (mark a prefab before adding its components when outside a builder)
//   LoadFirstScene(name)           loads a scene now
//   Frame()                        one frame: 1/30 s * Time.timeScale of game time
//   Run(seconds)                   seconds * 30 frames
//   PressKey(key)                  Input.GetKeyDown(key) true in the next frame
//   PressGuiButton(text)           GUI.Button / GUILayout.Button with that text returns true in the next frame
//   GuiLabels, GuiButtons          texts of the labels/boxes and of the buttons that the last frame's OnGUI drew
//   Tap(target)                    mouse to the target's screen point (Camera.main, or else the enabled camera that
//                                  draws the target), brought there before the press (no mouse-axis movement in it),
//                                  down one frame (OnMouseDown to the collider under it), up the next
//   Drag(dx, dy)                   mouse held and moved by dx,dy pixels over a few frames
//   Wheel(amount)                  Input.GetAxis("Mouse ScrollWheel") is amount in the next frame
//   Pinch(d)                       two fingers land either side of the screen's centre and spread apart by d pixels
//                                  (closer for a negative d) over a few frames, then lift
//   Pause(paused)                  OnApplicationPause(paused) to every live script (awoken, on an active object)
//   LastError                      the last error logged (Debug.LogError, an exception in a script, unknown level)
// A frame: input; Start of scripts not yet started; FixedUpdate; OnMouseDown; Update; coroutines; Invoke;
// animations; LateUpdate; OnGUI; WaitForEndOfFrame coroutines; then Destroy and LoadLevel take effect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps all engine state in static lists that GameObject and the GUI classes share. The hooks
	/// queue input, which the next Frame consumes. Frame runs scripts by reflection through
	/// FindMethod and Send, and applies queued destroys and level loads last. While suspended is
	/// above zero (a scene builder or Instantiate is running), Awake is held back, and Resume then
	/// runs it in creation order.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Every frame here is exactly this long before Time.timeScale, unlike Unity, where
		/// Time.deltaTime follows the real time between frames.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		public static List<string> GuiLabels = new List<string>();
		public static List<string> GuiButtons = new List<string>();
		public static string LastError;

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		static List<Component> pending = new List<Component>();
		static int suspended;
		static Stack<Type> creating = new Stack<Type>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<Doomed> doomed = new List<Doomed>();
		static string levelToLoad;
		static bool inEndOfFrame;
		static HashSet<string> guiPressedNext = new HashSet<string>();
		static HashSet<string> guiPressed = new HashSet<string>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;
			public bool cancelled;
		}

		class Doomed
		{
			public Object obj;
			public double due;
		}

		// ---- hooks ----

		public static void RegisterScene(string name, Action builder)
		{
			scenes[name] = builder;
		}

		public static void RegisterResource(string path, Object asset)
		{
			resources[path] = Asset(asset);
		}

		public static T Asset<T>(T obj) where T : Object
		{
			obj.assetFlag = true;
			return obj;
		}

		public static void LoadFirstScene(string name)
		{
			if (Known(name))
			{
				LoadNow(name);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			if (frames < 1 && seconds > 0f)
			{
				frames = 1;
			}
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		public static void PressKey(KeyCode key)
		{
			Input.keysNext.Add(key);
		}

		public static void PressGuiButton(string text)
		{
			guiPressedNext.Add(text);
		}

		public static void Tap(GameObject target)
		{
			Camera cam = Renders(Camera.main, target) ? Camera.main : null;
			foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
			{
				if (cam == null && Renders((Camera)o, target))
				{
					cam = (Camera)o;
				}
			}
			if (cam == null)
			{
				Debug.LogError("Tap: no enabled camera renders " + target.name + ".");
				return;
			}
			Vector3 p = cam.WorldToScreenPoint(target.transform.position);
			Input.Hover(new Vector3(p.x, p.y, 0f));
			Input.pressNext = true;
			Frame();
			Input.releaseNext = true;
			Frame();
		}

		// The camera is on, on an active object, draws the target's layer and has the target in front of it.
		static bool Renders(Camera cam, GameObject target)
		{
			return cam != null && cam.enabled && cam.gameObject.activeInHierarchy && (cam.cullingMask & (1 << target.layer)) != 0
				&& cam.WorldToScreenPoint(target.transform.position).z > 0f;
		}

		public static void Drag(float dx, float dy)
		{
			const int steps = 5;
			Input.pressNext = true;
			Frame();
			for (int i = 0; i < steps; i++)
			{
				Input.mouse = Input.mouse + new Vector3(dx / steps, dy / steps, 0f);
				Frame();
			}
			Input.releaseNext = true;
			Frame();
		}

		public static void Wheel(float amount)
		{
			Input.wheelNext = amount;
		}

		public static void Pinch(float d)
		{
			const int steps = 5;
			Vector2 centre = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
			float gap = 150f + (d < 0f ? -d * 0.5f : 0f);
			Vector2 step = new Vector2(d * 0.5f / steps, 0f);
			Vector2 left = centre - new Vector2(gap, 0f);
			Vector2 right = centre + new Vector2(gap, 0f);
			Input.touchesNext = new Touch[] { new Touch(left, Vector2.zero, TouchPhase.Began), new Touch(right, Vector2.zero, TouchPhase.Began) };
			Frame();
			for (int i = 0; i < steps; i++)
			{
				left = left - step;
				right = right + step;
				Input.touchesNext = new Touch[] { new Touch(left, Vector2.zero - step, TouchPhase.Moved), new Touch(right, step, TouchPhase.Moved) };
				Frame();
			}
			Input.touchesNext = new Touch[] { new Touch(left, Vector2.zero, TouchPhase.Ended), new Touch(right, Vector2.zero, TouchPhase.Ended) };
			Frame();
		}

		public static void Pause(bool paused)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					Send(mb, "OnApplicationPause", paused);
				}
			}
		}

		// ---- the frame ----

		public static void Frame()
		{
			Input.BeginFrame();
			guiPressed = guiPressedNext;
			guiPressedNext = new HashSet<string>();
			Time.BeginFrame();

			for (int i = 0; i < components.Count; i++)
			{
				MonoBehaviour mb = components[i] as MonoBehaviour;
				if (mb != null && !mb.started && Live(mb))
				{
					mb.started = true;
					IEnumerator routine = CallByName(mb, "Start", null) as IEnumerator;
					if (routine != null)
					{
						StartRoutine(mb, routine, null);
					}
				}
			}
			// FixedUpdate runs once per frame here, unlike Unity, which calls it once per fixed
			// timestep (0.02 s by default) and so may call it zero or several times in one frame.
			Each("FixedUpdate");
			if (Input.GetMouseButtonDown(0))
			{
				MouseDown();
			}
			Each("Update");
			RunRoutines(false);
			RunInvokes();
			foreach (Component c in components.ToArray())
			{
				Animation a = c as Animation;
				if (a != null && Live(a))
				{
					a.Step(Time.deltaTime);
				}
			}
			Each("LateUpdate");
			GuiLabels = new List<string>();
			GuiButtons = new List<string>();
			Each("OnGUI");
			RunRoutines(true);

			foreach (Doomed d in doomed.ToArray())
			{
				if (Time.now >= d.due - 1E-06)
				{
					doomed.Remove(d);
					DestroyNow(d.obj);
				}
			}
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				LoadNow(level);
			}
			Cleanup();
		}

		static bool Live(Component c)
		{
			return !c.destroyed && c.awoken && c.IsEnabled && c.owner.activeInHierarchy;
		}

		static void Each(string message)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.started && Live(mb))
				{
					Send(mb, message, null);
				}
			}
		}

		/// <summary>
		/// Only OnMouseDown is sent, with a ray from Camera.main for the left button; Unity also
		/// sends OnMouseUp, OnMouseDrag, OnMouseEnter, OnMouseOver and OnMouseExit, which this stub
		/// never sends.
		/// </summary>
		static void MouseDown()
		{
			Camera cam = Camera.main;
			if (cam == null)
			{
				return;
			}
			RaycastHit hit;
			if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity) && hit.collider != null)
			{
				Send(hit.collider.gameObject, "OnMouseDown", null);
			}
		}

		static void Cleanup()
		{
			objects.RemoveAll(delegate (GameObject go) { return go.destroyed; });
			components.RemoveAll(delegate (Component c) { return c.destroyed; });
		}

		internal static bool GuiPressed(string text)
		{
			return text != null && guiPressed.Contains(text);
		}

		// ---- scenes ----

		internal static void RequestLevel(string name)
		{
			if (Known(name))
			{
				levelToLoad = name;
			}
		}

		// A level with a builder; another is refused with an error, as a level not in the build is.
		static bool Known(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("LoadLevel: no scene '" + name + "' in this build; nothing is loaded.");
				return false;
			}
			return true;
		}

		static void LoadNow(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.IsAsset)
				{
					DestroyNow(go);
				}
			}
			doomed.RemoveAll(delegate (Doomed d) { return Object.IsNull(d.obj); });
			Application.levelName = name;
			Time.levelStart = Time.now;
			suspended++;
			try
			{
				scenes[name]();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			Resume();
			Cleanup();
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects)
			{
				if (!go.destroyed && !go.IsAsset && go.activeInHierarchy)
				{
					list.Add(go);
				}
			}
			return list;
		}

		internal static Object LoadResource(string path)
		{
			Object o;
			return resources.TryGetValue(path, out o) ? o : null;
		}

		// ---- life of components ----

		internal static Component Create(Type type)
		{
			creating.Push(type);
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			finally
			{
				creating.Pop();
			}
		}

		internal static bool TakeCreation(Type type)
		{
			return creating.Count > 0 && creating.Peek() == type;
		}

		internal static void Added(Component c)
		{
			components.Add(c);
			WakeSoon(c);
		}

		// Awake now, or when the builder or Instantiate that is running returns.
		static void WakeSoon(Component c)
		{
			if (suspended > 0)
			{
				pending.Add(c);
			}
			else
			{
				Wake(c);
			}
		}

		static void Wake(Component c)
		{
			if (c.awoken || c.destroyed || c.owner.IsAsset || !c.owner.activeInHierarchy)
			{
				return;
			}
			c.awoken = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Send(mb, "Awake", null);
			}
			if (!c.destroyed && c.IsEnabled && c.owner.activeInHierarchy)
			{
				c.EngineEnable();
			}
		}

		static void Resume()
		{
			suspended--;
			if (suspended > 0)
			{
				return;
			}
			while (pending.Count > 0)
			{
				List<Component> list = pending;
				pending = new List<Component>();
				foreach (Component c in list)
				{
					Wake(c);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed)
				{
					continue;
				}
				if (active)
				{
					if (!c.awoken)
					{
						WakeSoon(c);
					}
					else if (c.IsEnabled)
					{
						c.EngineEnable();
					}
				}
				else
				{
					if (c.awoken && c.IsEnabled)
					{
						c.EngineDisable();
					}
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						StopRoutines(mb, null);
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					ActiveChanged(child.gameObject, active);
				}
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			GameObject go = obj as GameObject;
			if (obj is Component)
			{
				go = ((Component)obj).gameObject;
			}
			if (go != null ? go.IsAsset : obj.assetFlag)
			{
				Debug.LogError("Destroy: " + obj.name + " is an asset and stays.");
				return;
			}
			Doomed d = new Doomed();
			d.obj = obj;
			d.due = Time.now + t;
			doomed.Add(d);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				DestroyTree(go, go.activeInHierarchy);
				go.transform.SetParentRaw(null);
			}
			else if (c is Transform)
			{
				Debug.LogError("Destroy: the Transform of " + c.name + " goes only with its GameObject.");
			}
			else if (c != null)
			{
				Kill(c, c.owner.activeInHierarchy);
				c.owner.components.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go, bool active)
		{
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyTree(child.gameObject, active && child.gameObject.activeSelf);
			}
			foreach (Component c in go.components.ToArray())
			{
				Kill(c, active);
			}
			go.destroyed = true;
		}

		/// <summary>
		/// This method disables a live component and marks it destroyed, and nothing in it sends
		/// OnDestroy, which Unity calls on a destroyed script.
		/// </summary>
		static void Kill(Component c, bool active)
		{
			if (active && c.awoken && c.IsEnabled && !c.destroyed)
			{
				c.EngineDisable();
			}
			c.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original))
			{
				throw new ArgumentException("The thing you want to instantiate is null.");
			}
			Component comp = original as Component;
			GameObject go = comp != null ? comp.gameObject : original as GameObject;
			if (go == null)
			{
				Object copy = (Object)ShallowCopy(original);
				copy.name = original.name + "(Clone)";
				copy.assetFlag = false;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			Func<object, object> mapper = delegate (object v) { return MapValue(v, map, 0); };
			GameObject root;
			suspended++;
			try
			{
				root = CopyTree(go, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					Component src = pair.Key as Component;
					if (src != null)
					{
						((Component)pair.Value).CopyFrom(src, mapper);
					}
				}
				root.name = go.name + "(Clone)";
				root.transform.localScale = go.transform.lossyScale;
				root.transform.position = place ? position : go.transform.position;
				root.transform.rotation = place ? rotation : go.transform.rotation;
			}
			finally
			{
				Resume();
			}
			return comp != null ? map[comp] : root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.layer = src.layer;
			g.tag = src.tag;
			g.SetActiveRaw(src.activeSelf);
			g.transform.SetParentRaw(parent);
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
			{
				if (!(c is Transform) && !c.destroyed)
				{
					map[c] = g.Attach(c.GetType());
				}
			}
			foreach (Transform child in src.transform.children)
			{
				CopyTree(child.gameObject, g.transform, map);
			}
			return g;
		}

		// Copies the fields declared below Component/Behaviour/MonoBehaviour; for scripts only the serialized ones.
		internal static void CopyFields(Component source, Component target, Func<object, object> map, bool serializedOnly)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (serializedOnly && !IsSerialized(f))
					{
						continue;
					}
					f.SetValue(target, map(f.GetValue(source)));
				}
			}
			Behaviour b = source as Behaviour;
			if (b != null)
			{
				((Behaviour)target).SetEnabledRaw(b.enabled);
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)))
			{
				return false;
			}
			Type t = f.FieldType;
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializableElement(t.GetGenericArguments()[0]);
			}
			return IsSerializableElement(t);
		}

		static bool IsSerializableElement(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray || t.IsGenericType || t.IsInterface || t.IsAbstract)
			{
				return false;
			}
			if (t.Namespace == "UnityEngine")
			{
				return t.IsValueType || t == typeof(AnimationCurve);
			}
			return IsUserSerializable(t);
		}

		static bool IsUserSerializable(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object MapValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null)
			{
				return null;
			}
			Object o = v as Object;
			if (o != null)
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if (t.IsValueType || v is string)
			{
				return v;
			}
			Array a = v as Array;
			if (a != null)
			{
				if (a.Rank != 1)
				{
					return v;
				}
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					copy.SetValue(MapValue(a.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					copy.Add(MapValue(e, map, depth + 1));
				}
				return copy;
			}
			if (depth < 7 && IsUserSerializable(t) && !(v is Delegate))
			{
				object copy = ShallowCopy(v);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					f.SetValue(copy, MapValue(f.GetValue(copy), map, depth + 1));
				}
				return copy;
			}
			return v;
		}

		static object ShallowCopy(object v)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
		}

		// ---- messages ----

		// The method named so on the script's class or a base class, public or not; with a value, a
		// one-parameter method is preferred, else one without parameters.
		internal static MethodInfo FindMethod(Type type, string name, bool withValue)
		{
			string key = type.AssemblyQualifiedName + ":" + name + (withValue ? "/1" : "/0");
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			MethodInfo noArgs = null;
			MethodInfo oneArg = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					int n = m.GetParameters().Length;
					if (n == 0 && noArgs == null)
					{
						noArgs = m;
					}
					if (n == 1 && oneArg == null)
					{
						oneArg = m;
					}
				}
			}
			found = withValue && oneArg != null ? oneArg : noArgs;
			methods[key] = found;
			return found;
		}

		internal static object Call(Component target, MethodInfo m, object value)
		{
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// Calls a message on one script if it has it; false when it has not.
		internal static bool Send(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, value != null);
			if (m == null)
			{
				return false;
			}
			Call(mb, m, value);
			return true;
		}

		// Calls a message on every script of an object (disabled ones too, not on inactive objects).
		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy)
			{
				return true;
			}
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && Send(mb, name, value))
				{
					received = true;
				}
			}
			return received;
		}

		internal static object CallByName(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, value != null);
			return m == null ? null : Call(mb, m, value);
		}

		// A component class by its name: the game's scripts first, then the engine's.
		internal static Type ComponentType(string name)
		{
			Type found;
			if (componentTypes.TryGetValue(name, out found))
			{
				return found;
			}
			List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			assemblies.Sort(delegate (Assembly a, Assembly b) { return (a.GetName().Name == "Assembly-CSharp" ? 0 : 1) - (b.GetName().Name == "Assembly-CSharp" ? 0 : 1); });
			foreach (Assembly asm in assemblies)
			{
				Type[] types;
				try
				{
					types = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
					{
						componentTypes[name] = t;
						return t;
					}
				}
			}
			return null;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			Invocation inv = new Invocation();
			inv.owner = mb;
			inv.method = method;
			inv.due = Time.now + time;
			inv.rate = rate;
			invokes.Add(inv);
		}

		internal static void CancelInvokes(MonoBehaviour mb, string method)
		{
			foreach (Invocation inv in invokes)
			{
				if (ReferenceEquals(inv.owner, mb) && inv.method == method)
				{
					inv.cancelled = true;
				}
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				int guard = 0;
				while (!inv.cancelled && !Object.IsNull(inv.owner) && Time.now >= inv.due - 1E-06 && guard++ < 100)
				{
					if (inv.rate > 0f)
					{
						inv.due += inv.rate;
					}
					else
					{
						inv.cancelled = true;
					}
					MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, false);
					if (m == null)
					{
						Debug.LogError("Invoke: " + inv.owner.GetType().Name + " has no method " + inv.method + ".");
						inv.cancelled = true;
					}
					else
					{
						Call(inv.owner, m, null);
					}
				}
			}
			invokes.RemoveAll(delegate (Invocation inv) { return inv.cancelled || Object.IsNull(inv.owner); });
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null)
			{
				return null;
			}
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("StartCoroutine: " + mb.name + " is not active; the coroutine does not run.");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = mb;
			c.routine = routine;
			c.methodName = name;
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || c.done)
			{
				c.done = true;
				return;
			}
			// Any yielded value other than a Coroutine, WaitForEndOfFrame or WaitForSeconds (null,
			// WaitForFixedUpdate or anything else) resumes in the next frame after Update. In
			// Unity, WaitForFixedUpdate resumes after the next FixedUpdate instead.
			object y = c.routine.Current;
			c.waitFor = y as Coroutine;
			c.atEndOfFrame = y is WaitForEndOfFrame;
			c.readyFrame = c.atEndOfFrame && !inEndOfFrame ? Time.frameCount : Time.frameCount + 1;
			c.resumeAt = y is WaitForSeconds ? Time.now + ((WaitForSeconds)y).seconds : 0.0;
		}

		static void RunRoutines(bool endOfFrame)
		{
			inEndOfFrame = endOfFrame;
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done)
				{
					continue;
				}
				if (Object.IsNull(c.owner) || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if (c.atEndOfFrame != endOfFrame || Time.frameCount < c.readyFrame || Time.now < c.resumeAt - 1E-06)
				{
					continue;
				}
				if (c.waitFor != null && !c.waitFor.done)
				{
					continue;
				}
				Step(c);
			}
			routines.RemoveAll(delegate (Coroutine c) { return c.done; });
			inEndOfFrame = false;
		}

		internal static void StopRoutines(MonoBehaviour mb, string name)
		{
			foreach (Coroutine c in routines)
			{
				if (ReferenceEquals(c.owner, mb) && (name == null || c.methodName == name))
				{
					c.done = true;
				}
			}
		}
	}
}
