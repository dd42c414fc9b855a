// Stand-in for the uniSWF runtime: events (pumpkin.events) - CEvent, MouseEvent, EventDispatcher with its EventCallback.
using System.Collections.Generic;
using pumpkin.display;

namespace pumpkin.events
{
	/// <summary>
	/// An event: its type, the object it was dispatched on (target) and the object whose listener is
	/// running (currentTarget). The scripts also
	/// build one themselves and set currentTarget before calling a handler directly.
	/// </summary>
	public class CEvent
	{
		public const string ENTER_FRAME = "enterFrame";
		public const string REMOVED_FROM_STAGE = "removedFromStage";

		public string type;
		public object target { get; set; }
		public object currentTarget { get; set; }
		internal bool bubbles;

		public CEvent(string type)
		{
			this.type = type;
		}
	}

	/// <summary>
	/// Mouse event types. A MouseEvent bubbles from its target up through the parents.
	/// </summary>
	public class MouseEvent : CEvent
	{
		public const string CLICK = "click";
		public const string MOUSE_DOWN = "mouseDown";
		public const string MOUSE_UP = "mouseUp";
		public const string MOUSE_ENTER = "mouseEnter";
		public const string MOUSE_LEAVE = "mouseLeave";

		public MouseEvent(string type) : base(type)
		{
			bubbles = true;
		}
	}

	/// <summary>
	/// Listeners by event type. Adding the same listener twice for a type keeps one (as Flash does).
	/// </summary>
	public class EventDispatcher
	{
		public delegate void EventCallback(CEvent e);

		private Dictionary<string, List<EventCallback>> listeners;

		public void addEventListener(string type, EventCallback listener)
		{
			if (listeners == null)
				listeners = new Dictionary<string, List<EventCallback>>();
			List<EventCallback> list;
			if (!listeners.TryGetValue(type, out list))
			{
				list = new List<EventCallback>();
				listeners[type] = list;
			}
			if (!list.Contains(listener))
				list.Add(listener);
		}

		public void removeEventListener(string type, EventCallback listener)
		{
			List<EventCallback> list;
			if (listeners != null && listeners.TryGetValue(type, out list))
				list.Remove(listener);
		}

		internal bool hasEventListener(string type)
		{
			List<EventCallback> list;
			return listeners != null && listeners.TryGetValue(type, out list) && list.Count > 0;
		}

		/// <summary>
		/// Runs the listeners for e.type on this object; a bubbling event (a MouseEvent) then runs
		/// those of each parent in turn. currentTarget is the object whose listeners run.
		/// </summary>
		public bool dispatchEvent(CEvent e)
		{
			e.target = this;
			EventDispatcher node = this;
			while (node != null)
			{
				node.runListeners(e);
				if (!e.bubbles)
					break;
				DisplayObject d = node as DisplayObject;
				node = d != null ? d.parent : null;
			}
			return true;
		}

		internal void runListeners(CEvent e)
		{
			List<EventCallback> list;
			if (listeners == null || !listeners.TryGetValue(e.type, out list) || list.Count == 0)
				return;
			EventCallback[] snapshot = list.ToArray();
			for (int i = 0; i < snapshot.Length; i++)
			{
				e.currentTarget = this;
				snapshot[i](e);
			}
		}
	}
}
