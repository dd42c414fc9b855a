// Stand-in for the Unity engine: Input (mouse, keys, touches) as the start sets it, and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 mouse = new Vector3(512f, 384f, 0f);
		internal static bool pressNext;
		internal static bool releaseNext;
		internal static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool down;
		static bool up;
		static bool held;
		static Vector3 mouseBefore = mouse;
		static Vector3 mouseDelta;
		internal static float wheelNext;
		static float wheel;
		internal static Touch[] touchesNext = new Touch[0];
		static Touch[] touchList = new Touch[0];

		// The mouse brought to p before a press (a tap): no axis movement in the frame of the press.
		internal static void Hover(Vector3 p)
		{
			mouse = p;
			mouseBefore = p;
		}

		internal static void BeginFrame()
		{
			mouseDelta = mouse - mouseBefore;
			mouseBefore = mouse;
			down = pressNext;
			up = releaseNext;
			if (down)
			{
				held = true;
			}
			if (up)
			{
				held = false;
			}
			pressNext = false;
			releaseNext = false;
			keys = keysNext;
			keysNext = new HashSet<KeyCode>();
			wheel = wheelNext;
			wheelNext = 0f;
			touchList = touchesNext;
			touchesNext = new Touch[0];
		}

		// Pixels from the bottom-left corner of the screen.
		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		// "Mouse X" and "Mouse Y" follow the mouse's movement in the frame (Unity's sensitivity 0.1 a pixel),
		// "Mouse ScrollWheel" the wheel's turn in the frame; no other axis is driven by the start.
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse ScrollWheel")
			{
				return wheel;
			}
			if (axisName == "Mouse X")
			{
				return mouseDelta.x * 0.1f;
			}
			if (axisName == "Mouse Y")
			{
				return mouseDelta.y * 0.1f;
			}
			return 0f;
		}

		// The fingers on the screen in this frame (the start's pinch); none otherwise.
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

		public static Touch GetTouch(int index)
		{
			return index < touchList.Length ? touchList[index] : new Touch();
		}
	}

	public struct Touch
	{
		Vector2 at;
		Vector2 moved;
		TouchPhase state;

		internal Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			at = position;
			moved = deltaPosition;
			state = phase;
		}

		public Vector2 position { get { return at; } }
		public Vector2 deltaPosition { get { return moved; } }
		public TouchPhase phase { get { return state; } }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3,
		Canceled = 4
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293
	}
}
