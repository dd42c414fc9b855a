// Stand-in for the Unity engine: IMGUI (GUI, GUILayout) drawing nothing but recording each frame's labels and
// buttons in Engine.GuiLabels / Engine.GuiButtons; GUITexture as a plain holder.
namespace UnityEngine
{
	/// <summary>
	/// Buttons return true only for texts queued by Engine.PressGuiButton for this frame, and
	/// TextField returns its text unchanged, where Unity returns the text as the user edited it.
	/// </summary>
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			Engine.GuiButtons.Add(text);
			return Engine.GuiPressed(text);
		}

		public static void Label(Rect position, string text)
		{
			Engine.GuiLabels.Add(text);
		}

		public static void Box(Rect position, string text)
		{
			Engine.GuiLabels.Add(text);
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			return text;
		}

		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			Engine.GuiButtons.Add(text);
			return Engine.GuiPressed(text);
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			Engine.GuiLabels.Add(text);
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static void Space(float pixels)
		{
		}

		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static void EndVertical()
		{
		}
	}

	public sealed class GUILayoutOption
	{
	}

	public class GUIStyle
	{
		public static implicit operator GUIStyle(string name)
		{
			return new GUIStyle();
		}
	}

	public class GUIElement : Behaviour
	{
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
}
