using UnityEngine;

/// <summary>
/// One pointer for mouse and touch: the first finger when there is one, else the left mouse
/// button. position() is how far the pointer moved this frame, not where it is: the mouse axes,
/// or the finger's deltaPosition in pixels, about ten times larger, which is why the camera
/// scripts cut their sensitivity on iPhone.
/// </summary>
public static class UnifiedInput
{
	public static bool pressed ()
	{
		if (Input.touchCount > 0)
		{
			return true;
		}
		return Input.GetMouseButton (0);
	}

	public static Vector2 position ()
	{
		if (Input.touchCount > 0)
		{
			return Input.GetTouch (0).deltaPosition;
		}
		return new Vector2 (Input.GetAxis ("Mouse X"), Input.GetAxis ("Mouse Y"));
	}
}
