// Stand-in for the Unity engine: Time, Application, Resources, Debug, Screen and SystemInfo.
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static double levelStart;
		static float delta;
		static float scale = 1f;
		internal static int frameCount;

		internal static void BeginFrame()
		{
			frameCount++;
			delta = Engine.FrameTime * scale;
			now += delta;
		}

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return delta; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static float fixedDeltaTime = 0.02f;

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8
	}

	public static class Application
	{
		internal static string levelName = "";

		public static string loadedLevelName { get { return levelName; } }

		// A desktop player: the scripts take the mouse, not touches.
		public static RuntimePlatform platform { get { return RuntimePlatform.OSXPlayer; } }

		public static int targetFrameRate = -1;

		// Acts at the end of the frame; a level with no builder is refused, as Unity refuses one not in the build.
		public static void LoadLevel(string name)
		{
			Engine.RequestLevel(name);
		}

		/// <summary>
		/// Only logs the address here; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Engine.LoadResource(path);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogError(object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Engine.LastError = text;
			Console.WriteLine("Error: " + text);
		}

		public static void LogException(Exception exception)
		{
			Engine.LastError = exception.GetType().Name + ": " + exception.Message;
			Console.WriteLine(exception.ToString());
		}

		/// <summary>
		/// Draws nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes in this stub; Unity reports the actual window or display size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }

		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = width;
				r.height = height;
				return r;
			}
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef01234567"; } }
	}
}
