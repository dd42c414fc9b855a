// Stand-in for the Unity engine: legacy Animation playing clips that the start gives it (lengths and events only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	// At `time` seconds into its clip, the animation sends functionName to the scripts of its object.
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public sealed class AnimationClip : Object
	{
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		// Settable here: the start gives each clip its length.
		public float length;
		public WrapMode wrapMode;

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
			events.Sort(delegate (AnimationEvent a, AnimationEvent b) { return a.time.CompareTo(b.time); });
		}
	}

	public sealed class AnimationState
	{
		internal string stateName;
		internal AnimationClip clipRef;
		internal string baseName;
		internal bool fresh;

		public bool enabled;
		public float time;
		public float speed = 1f;
		public WrapMode wrapMode;

		public string name { get { return stateName; } }
		public AnimationClip clip { get { return clipRef; } }
		public float length { get { return clipRef.length; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		List<AnimationState> clones = new List<AnimationState>();
		List<AnimationState> queued = new List<AnimationState>();

		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		internal override void EngineEnable()
		{
			if (playAutomatically && clip != null)
			{
				Play();
			}
		}

		internal override void EngineDisable()
		{
			Stop();
		}

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			Animation a = (Animation)source;
			clip = a.clip;
			playAutomatically = a.playAutomatically;
			wrapMode = a.wrapMode;
			SetEnabledRaw(a.enabled);
			foreach (AnimationState s in a.states)
			{
				AddClip(s.clipRef, s.stateName);
				this[s.stateName].speed = s.speed;
				this[s.stateName].wrapMode = s.wrapMode;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveState(newName);
			AnimationState s = new AnimationState();
			s.stateName = newName;
			s.baseName = newName;
			s.clipRef = clip;
			states.Add(s);
		}

		void RemoveState(string name)
		{
			states.RemoveAll(delegate (AnimationState s) { return s.stateName == name; });
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
				{
					if (s.stateName == name)
					{
						return s;
					}
				}
				return null;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in AllStates())
				{
					if (s.enabled)
					{
						return true;
					}
				}
				return queued.Count > 0;
			}
		}

		List<AnimationState> AllStates()
		{
			List<AnimationState> all = new List<AnimationState>(states);
			all.AddRange(clones);
			return all;
		}

		static void Begin(AnimationState s)
		{
			s.enabled = true;
			s.time = 0f;
			s.fresh = true;
		}

		static void Halt(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		// The default clip.
		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			foreach (AnimationState s in states)
			{
				if (s.clipRef == clip)
				{
					return Play(s.stateName);
				}
			}
			AddClip(clip, clip.name);
			return Play(clip.name);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		// Plays at once, stopping the others (all are on one layer); a state already playing goes on.
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState o in AllStates())
			{
				if (o != s)
				{
					Halt(o);
				}
			}
			clones.Clear();
			if (!s.enabled)
			{
				Begin(s);
			}
			return true;
		}

		// Plays alongside the others.
		public void Blend(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return;
			}
			if (!s.enabled)
			{
				Begin(s);
			}
		}

		public AnimationState PlayQueued(string animation)
		{
			return PlayQueued(animation, QueueMode.CompleteOthers);
		}

		// A copy of the state plays when the others have finished, or at once with PlayNow.
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return null;
			}
			AnimationState q = new AnimationState();
			q.stateName = animation + " - Queued Clone";
			q.baseName = animation;
			q.clipRef = s.clipRef;
			q.speed = s.speed;
			q.wrapMode = s.wrapMode;
			if (queue == QueueMode.PlayNow)
			{
				clones.Add(q);
				Begin(q);
			}
			else
			{
				queued.Add(q);
			}
			return q;
		}

		public void Stop()
		{
			foreach (AnimationState s in AllStates())
			{
				Halt(s);
			}
			clones.Clear();
			queued.Clear();
		}

		public void Stop(string name)
		{
			foreach (AnimationState s in AllStates())
			{
				if (s.baseName == name)
				{
					Halt(s);
				}
			}
			clones.RemoveAll(delegate (AnimationState s) { return !s.enabled; });
		}

		WrapMode ModeOf(AnimationState s)
		{
			if (s.wrapMode != WrapMode.Default)
			{
				return s.wrapMode;
			}
			if (s.clipRef.wrapMode != WrapMode.Default)
			{
				return s.clipRef.wrapMode;
			}
			return wrapMode != WrapMode.Default ? wrapMode : WrapMode.Once;
		}

		// Advances the playing states by dt seconds, sending the events they pass.
		internal void Step(float dt)
		{
			foreach (AnimationState s in AllStates())
			{
				if (!s.enabled || Object.IsNull(this) || !gameObject.activeInHierarchy)
				{
					continue;
				}
				float len = s.clipRef.length;
				WrapMode mode = ModeOf(s);
				float from = s.time;
				bool inclusive = s.fresh;
				s.fresh = false;
				s.time += dt * s.speed;
				if ((mode == WrapMode.Loop || mode == WrapMode.PingPong) && len > 0f)
				{
					while (s.time >= len && s.enabled)
					{
						FireEvents(s, from, len, inclusive);
						s.time -= len;
						from = 0f;
						inclusive = true;
					}
					FireEvents(s, from, s.time, inclusive);
				}
				else
				{
					FireEvents(s, from, Math.Min(s.time, len), inclusive);
					if (s.time >= len && s.enabled)
					{
						if (mode == WrapMode.ClampForever)
						{
							s.time = len;
						}
						else
						{
							Halt(s);
						}
					}
				}
			}
			clones.RemoveAll(delegate (AnimationState s) { return !s.enabled; });
			if (queued.Count > 0 && !AnyPlaying())
			{
				AnimationState next = queued[0];
				queued.RemoveAt(0);
				clones.Add(next);
				Begin(next);
			}
		}

		bool AnyPlaying()
		{
			foreach (AnimationState s in AllStates())
			{
				if (s.enabled)
				{
					return true;
				}
			}
			return false;
		}

		void FireEvents(AnimationState s, float from, float to, bool inclusive)
		{
			foreach (AnimationEvent e in s.clipRef.events.ToArray())
			{
				if ((e.time > from || (inclusive && e.time >= from)) && e.time <= to && s.enabled)
				{
					Fire(e);
				}
			}
		}

		void Fire(AnimationEvent e)
		{
			bool received = false;
			foreach (Component c in gameObject.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
				{
					continue;
				}
				MethodInfo m = Engine.FindMethod(mb.GetType(), e.functionName, true);
				if (m == null)
				{
					continue;
				}
				received = true;
				object arg = null;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1)
				{
					Type t = ps[0].ParameterType;
					if (t == typeof(string))
					{
						arg = e.stringParameter;
					}
					else if (t == typeof(float))
					{
						arg = e.floatParameter;
					}
					else if (t == typeof(int))
					{
						arg = e.intParameter;
					}
					else if (t == typeof(AnimationEvent))
					{
						arg = e;
					}
					else
					{
						arg = e.objectReferenceParameter;
					}
				}
				Engine.Call(mb, m, arg);
			}
			if (!received)
			{
				Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
			}
		}
	}

	// A curve through keys, eased between them with flat tangents (all that EaseInOut makes).
	public sealed class AnimationCurve
	{
		float[] times = new float[0];
		float[] values = new float[0];

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			AnimationCurve c = new AnimationCurve();
			c.times = new float[] { timeStart, timeEnd };
			c.values = new float[] { valueStart, valueEnd };
			return c;
		}

		public float Evaluate(float time)
		{
			int n = times.Length;
			if (n == 0)
			{
				return 0f;
			}
			if (time <= times[0])
			{
				return values[0];
			}
			for (int i = 1; i < n; i++)
			{
				if (time < times[i])
				{
					float t = (time - times[i - 1]) / (times[i] - times[i - 1]);
					return values[i - 1] + (values[i] - values[i - 1]) * t * t * (3f - 2f * t);
				}
			}
			return values[n - 1];
		}
	}
}
