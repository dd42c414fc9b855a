// Stand-in for the uniSWF runtime: helpers for the start and the tests (pumpkin.display.StageTools) - find a stage and its clips, click a clip, describe a stage.
//
//   List<GameObject> StageTools.Holders()                       live, active objects holding a stage, in the order they got one
//   List<Stage> StageTools.StagesOf(GameObject holder)          its MovieClipOverlayCameraBehaviour's stage, then its
//                                                               InteractiveMovieClipBehaviour's (only those it has)
//   MovieClip StageTools.FindClip(Stage stage, string path)     "clip/child/child": the first name is a top-level clip's name
//                                                               (the topmost of that name holding the path), each next name a child made so far
//                                                               by getChildByName; only visible clips (those Describe lists)
//                                                               are found; null if none
//   MovieClip StageTools.FindClip(GameObject holder, string path)   the same over each stage of the holder
//   void StageTools.Click(MovieClip clip)                       the pointer (Input.mousePosition) to the clip's registration
//                                                               point on the stage, then MOUSE_DOWN, MOUSE_UP, CLICK dispatched
//                                                               on the clip, bubbling up through its parents
//   bool StageTools.Click(GameObject holder, string path)       FindClip then Click; false when no clip has that path
//   List<string> StageTools.Describe(Stage stage)               one line per visible clip (children made so far indented by
//                                                               two spaces): name, "label", frame/total, "playing"; and one per
//                                                               visible TextField with a text: name: "text"
//   List<string> StageTools.Describe(GameObject holder)         the same for each stage of the holder
using System.Collections.Generic;
using pumpkin.text;
using UnityEngine;

namespace pumpkin.display
{
	public static class StageTools
	{
		private static List<MonoBehaviour> holders = new List<MonoBehaviour>();

		internal static void register(MonoBehaviour behaviour)
		{
			holders.Add(behaviour);
		}

		public static List<GameObject> Holders()
		{
			holders.RemoveAll(delegate(MonoBehaviour b) { return b == null; });
			List<GameObject> result = new List<GameObject>();
			for (int i = 0; i < holders.Count; i++)
			{
				GameObject go = holders[i].gameObject;
				if (go.activeSelf && holders[i].enabled && !result.Contains(go))
					result.Add(go);
			}
			return result;
		}

		public static List<Stage> StagesOf(GameObject holder)
		{
			List<Stage> result = new List<Stage>();
			if (holder == null)
				return result;
			MovieClipOverlayCameraBehaviour overlay = holder.GetComponent<MovieClipOverlayCameraBehaviour>();
			if (overlay != null)
				result.Add(overlay.stage);
			InteractiveMovieClipBehaviour interactive = holder.GetComponent<InteractiveMovieClipBehaviour>();
			if (interactive != null)
				result.Add(interactive.stage);
			return result;
		}

		public static MovieClip FindClip(Stage stage, string path)
		{
			if (stage == null || string.IsNullOrEmpty(path))
				return null;
			string[] names = path.Split('/');
			for (int i = stage.children.Count - 1; i >= 0; i--)
			{
				MovieClip clip = stage.children[i] as MovieClip;
				if (clip == null || !clip.visible || clip.name != names[0])
					continue;
				for (int n = 1; n < names.Length && clip != null; n++)
				{
					MovieClip next = null;
					for (int k = 0; k < clip.children.Count; k++)
					{
						MovieClip c = clip.children[k] as MovieClip;
						if (c != null && c.visible && !DisplayObjectContainer.absent(c) && c.name == names[n])
						{
							next = c;
							break;
						}
					}
					clip = next;
				}
				if (clip != null)
					return clip;
			}
			return null;
		}

		public static MovieClip FindClip(GameObject holder, string path)
		{
			List<Stage> stages = StagesOf(holder);
			for (int i = 0; i < stages.Count; i++)
			{
				MovieClip clip = FindClip(stages[i], path);
				if (clip != null)
					return clip;
			}
			return null;
		}

		public static void Click(MovieClip clip)
		{
			float x = clip.x;
			float y = clip.y;
			for (DisplayObjectContainer p = clip.parentContainer; p != null && !(p is Stage); p = p.parentContainer)
			{
				x = p.x + x * p.scaleX;
				y = p.y + y * p.scaleY;
			}
			Input.Hover(new Vector3(x, Screen.height - y, 0f));
			clip.dispatchEvent(new pumpkin.events.MouseEvent(pumpkin.events.MouseEvent.MOUSE_DOWN));
			clip.dispatchEvent(new pumpkin.events.MouseEvent(pumpkin.events.MouseEvent.MOUSE_UP));
			clip.dispatchEvent(new pumpkin.events.MouseEvent(pumpkin.events.MouseEvent.CLICK));
		}

		public static bool Click(GameObject holder, string path)
		{
			MovieClip clip = FindClip(holder, path);
			if (clip == null)
				return false;
			Click(clip);
			return true;
		}

		public static List<string> Describe(Stage stage)
		{
			List<string> lines = new List<string>();
			if (stage != null)
				describeChildren(stage, "", lines);
			return lines;
		}

		public static List<string> Describe(GameObject holder)
		{
			List<string> lines = new List<string>();
			List<Stage> stages = StagesOf(holder);
			for (int i = 0; i < stages.Count; i++)
				lines.AddRange(Describe(stages[i]));
			return lines;
		}

		private static void describeChildren(DisplayObjectContainer container, string indent, List<string> lines)
		{
			for (int i = 0; i < container.children.Count; i++)
			{
				DisplayObject d = container.children[i];
				if (!d.visible || DisplayObjectContainer.absent(d))
					continue;
				MovieClip clip = d as MovieClip;
				if (clip != null)
				{
					string line = indent + clip.name;
					string label = clip.currentLabel;
					if (label.Length > 0)
						line += " \"" + label + "\"";
					line += " " + clip.currentFrame + "/" + clip.totalFrames;
					if (clip.isPlaying)
						line += " playing";
					lines.Add(line);
					describeChildren(clip, indent + "  ", lines);
					continue;
				}
				TextField text = d as TextField;
				if (text != null && !string.IsNullOrEmpty(text.text))
					lines.Add(indent + text.name + ": \"" + text.text + "\"");
			}
		}
	}
}
