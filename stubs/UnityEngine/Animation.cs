// Stand-in for the Unity engine: legacy Animation playing clips that the start gives it (lengths and events only, each played once).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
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
		public int intParameter;
	}

	public sealed class AnimationClip : Object
	{
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		// Settable here: the start gives each clip its length.
		public float length;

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

		public string name { get { return stateName; } }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		List<AnimationState> clones = new List<AnimationState>();
		List<AnimationState> queued = new List<AnimationState>();

		public AnimationClip clip;
		public bool playAutomatically = true;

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
			SetEnabledRaw(a.enabled);
			foreach (AnimationState s in a.states)
			{
				AddClip(s.clipRef, s.stateName);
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

		// The clips' states, then the queued copies: those playing, then those waiting.
		public IEnumerator GetEnumerator()
		{
			List<AnimationState> all = AllStates();
			all.AddRange(queued);
			return all.ToArray().GetEnumerator();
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
				Debug.LogWarning("Animation: no clip " + animation + " on " + name + ".");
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
				Debug.LogWarning("Animation: no clip " + animation + " on " + name + ".");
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
				Debug.LogWarning("Animation: no clip " + animation + " on " + name + ".");
				return null;
			}
			AnimationState q = new AnimationState();
			q.stateName = animation + " - Queued Clone";
			q.baseName = animation;
			q.clipRef = s.clipRef;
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

		// Advances the playing states by dt seconds, sending the events they pass; a state stops at its clip's end.
		internal void Step(float dt)
		{
			foreach (AnimationState s in AllStates())
			{
				if (!s.enabled || Object.IsNull(this) || !gameObject.activeInHierarchy)
				{
					continue;
				}
				float len = s.clipRef.length;
				float from = s.time;
				bool inclusive = s.fresh;
				s.fresh = false;
				s.time += dt;
				FireEvents(s, from, Math.Min(s.time, len), inclusive);
				if (s.time >= len && s.enabled)
				{
					Halt(s);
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

		// SendMessage with the event's int: a receiver with one parameter gets it.
		void Fire(AnimationEvent e)
		{
			if (!Engine.Send(gameObject, e.functionName, e.intParameter))
			{
				Debug.LogError("Animation event " + e.functionName + ": no script of " + name + " takes it.");
			}
		}
	}

	// The curve that EaseInOut makes: from the start key to the end key, eased with flat tangents.
	public sealed class AnimationCurve
	{
		float timeStart;
		float valueStart;
		float timeEnd;
		float valueEnd;

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			AnimationCurve c = new AnimationCurve();
			c.timeStart = timeStart;
			c.valueStart = valueStart;
			c.timeEnd = timeEnd;
			c.valueEnd = valueEnd;
			return c;
		}

		public float Evaluate(float time)
		{
			if (time <= timeStart)
			{
				return valueStart;
			}
			if (time < timeEnd)
			{
				float t = (time - timeStart) / (timeEnd - timeStart);
				return valueStart + (valueEnd - valueStart) * t * t * (3f - 2f * t);
			}
			return valueEnd;
		}
	}
}
