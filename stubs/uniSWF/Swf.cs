// Stand-in for the uniSWF runtime: the .swf player side (pumpkin.swf) - MovieClipPlayer.FrameCallback and the reader of the blank .swf placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using pumpkin.events;

namespace pumpkin.swf
{
	/// <summary>
	/// Holds the delegate type of frame scripts (MovieClip.addFrameScript).
	/// </summary>
	public class MovieClipPlayer
	{
		public delegate void FrameCallback(CEvent e);
	}

	/// <summary>
	/// A timeline from a placeholder: its frame count, its labels (frame, name) in timeline order, and for a
	/// named child the position the art gives it in its parent (x, y; 0, 0 unless the placeholder says).
	/// </summary>
	internal class Timeline
	{
		public int frames = 1;
		// The frames of its parent a named child is on ("on:FROM-TO"); 0: every frame.
		public int shownFrom;
		public int shownTo;
		public float x;
		public float y;
		public List<KeyValuePair<int, string>> labels = new List<KeyValuePair<int, string>>();
		// The frames whose missing art holds a stop() action.
		public List<int> stops = new List<int>();

		public static readonly Timeline Blank = new Timeline();
	}

	/// <summary>
	/// Reads "<path>.swf" as the text file "<AppContext.BaseDirectory>/<path>.swf.txt" (format: one
	/// "<Symbol> <frameCount>" line per timeline, "<Symbol>/<child>/... <frameCount> [<x> <y>] [on:<from>-<to>]" for a named
	/// child's timeline (a text field's: 1 frame), its position and the frames of its parent it is on, "<frame> <label>" lines for the labels of the timeline above,
	/// "<frame> stop()" for a frame of it where the art stops the playhead; '#' comments).
	/// Each file is read once.
	/// </summary>
	internal static class SwfPlaceholders
	{
		private static Dictionary<string, Dictionary<string, Timeline>> files = new Dictionary<string, Dictionary<string, Timeline>>();
		private static HashSet<string> warned = new HashSet<string>();

		/// <summary>
		/// The timeline of a symbol ("Symbol") or of a child ("Symbol/child/child") in a file, or
		/// null when the file or the entry is missing.
		/// </summary>
		public static Timeline Find(string swfPath, string key)
		{
			Dictionary<string, Timeline> file = Load(swfPath);
			Timeline t;
			if (file != null && file.TryGetValue(key, out t))
				return t;
			return null;
		}

		public static bool FileExists(string swfPath)
		{
			return Load(swfPath) != null;
		}

		/// <summary>Prints a warning the first time it is given a message.</summary>
		public static void WarnOnce(string message)
		{
			if (warned.Add(message))
				UnityEngine.Debug.Log("uniSWF stand-in: " + message);
		}

		private static Dictionary<string, Timeline> Load(string swfPath)
		{
			Dictionary<string, Timeline> file;
			if (files.TryGetValue(swfPath, out file))
				return file;
			string fullPath = Path.Combine(AppContext.BaseDirectory, swfPath + ".txt");
			if (File.Exists(fullPath))
			{
				file = new Dictionary<string, Timeline>();
				Timeline current = null;
				foreach (string raw in File.ReadAllLines(fullPath))
				{
					string line = raw.Trim();
					if (line.Length == 0 || line.StartsWith("#"))
						continue;
					int space = line.IndexOfAny(new char[] { ' ', '\t' });
					if (space < 0)
						continue;
					string first = line.Substring(0, space);
					string rest = line.Substring(space + 1).Trim();
					int frame;
					if (int.TryParse(first, out frame))
					{
						if (current != null && rest == "stop()")
							current.stops.Add(frame);
						else if (current != null)
							current.labels.Add(new KeyValuePair<int, string>(frame, rest));
					}
					else
					{
						current = new Timeline();
						List<string> tokens = new List<string>(rest.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
						string on = tokens.Find(delegate(string t) { return t.StartsWith("on:"); });
						if (on != null)
						{
							tokens.Remove(on);
							string[] span = on.Substring(3).Split('-');
							int.TryParse(span[0], out current.shownFrom);
							int.TryParse(span[span.Length - 1], out current.shownTo);
						}
						string[] numbers = tokens.ToArray();
						int count;
						if (int.TryParse(numbers[0], out count) && count > 0)
							current.frames = count;
						if (numbers.Length >= 3)
						{
							float.TryParse(numbers[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out current.x);
							float.TryParse(numbers[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out current.y);
						}
						file[first] = current;
					}
				}
			}
			files[swfPath] = file;
			return file;
		}
	}
}
