// Stand-in for the uniSWF runtime: the display list (pumpkin.display) - DisplayObject, DisplayObjectContainer, MovieClip, Stage - playing timelines read from the blank .swf placeholders.
//
// Timeline rules of this stand-in:
// - new MovieClip("<path>.swf:<Symbol>") reads the symbol's frame count and labels from
//   "<AppContext.BaseDirectory>/<path>.swf.txt"; the clip is named <Symbol>. A missing file or symbol gives a
//   one-frame blank clip (a warning is printed once).
// - A clip made with new MovieClip starts playing at frame 1 (as Flash does); a child made by getChildByName
//   starts stopped at frame 1. A clip playing forwards stops on entering a frame that its placeholder marks
//   "stop()" (the art's stop() action; a gotoAndPlay to such a frame stops there too), or else at its last
//   frame; playing backwards it runs to frame 1. `looping` is false until a script sets it; with looping = true
//   it goes on from frame 1 after its last frame.
// - A named child is on every frame of its parent, unless its placeholder line says "on:FROM-TO": off those
//   frames getChildByName gives null and `show` leaves it out, as Flash does with a child not on the frame.
// - Clips on a stage advance one frame per engine frame while playing (the stage's behaviour Update), and
//   their children created so far advance with them.
// - addFrameScript(label or frame, script) runs the script each time the playhead ENTERS that frame: by a
//   goto, by playing forwards or backwards, or by looping back to frame 1. A goto to the frame the playhead
//   is already on is no move and runs nothing (as in Flash); neither does adding a script for the current
//   frame. Several scripts may sit on one frame (added for its label and for its number, or by different
//   scripts); the same script twice on one frame runs once. A label unknown to the timeline: gotos do
//   nothing and addFrameScript adds nothing (a warning is printed once).
// - currentLabel is the label of the span the playhead is in ("" before the first label).
// - A named child takes the position (x, y) that its placeholder entry gives, if any (0, 0 otherwise).
// - The pointer (the mouse of the engine stand-in): after the scripts' Update (the behaviour's LateUpdate) the
//   stage finds the topmost visible clip on it whose area holds the pointer; the art is missing, so a clip's
//   area is a square of HitSize units round its registration point, scaled by the clip. A clip the pointer
//   comes onto gets MOUSE_ENTER, one it leaves MOUSE_LEAVE, and the one under it when the button is
//   released MOUSE_UP. Only the stage's own clips (not their children) are hit this way.
using System.Collections.Generic;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;

namespace pumpkin.display
{
	public class DisplayObject : EventDispatcher
	{
		public float x { get; set; }
		public float y { get; set; }
		public float scaleX { get; set; }
		public float scaleY { get; set; }
		public bool visible { get; set; }
		public string name { get; set; }

		internal DisplayObjectContainer parentContainer;

		public DisplayObject()
		{
			scaleX = 1f;
			scaleY = 1f;
			visible = true;
		}

		/// <summary>
		/// The container holding this object. Setting it moves the object into that container (or out of
		/// its container when null).
		/// </summary>
		public DisplayObjectContainer parent
		{
			get { return parentContainer; }
			set
			{
				if (value == parentContainer)
					return;
				if (parentContainer != null)
					parentContainer.removeChild(this);
				if (value != null)
					value.addChild(this);
			}
		}

		/// <summary>The stage this object is on (through its parents), or null.</summary>
		internal Stage onStage()
		{
			DisplayObject node = this;
			while (node != null)
			{
				Stage s = node as Stage;
				if (s != null)
					return s;
				node = node.parentContainer;
			}
			return null;
		}

		/// <summary>"[MovieClip name]", "[TextField name]"...: a script reads a slot digit from its second-last character.</summary>
		public override string ToString()
		{
			return "[" + GetType().Name + " " + name + "]";
		}
	}

	public class DisplayObjectContainer : DisplayObject
	{
		internal List<DisplayObject> children = new List<DisplayObject>();

		/// <summary>
		/// The child of that name (and type). A MovieClip makes it on the first call and returns the same
		/// one after; other containers return only what was added to them.
		/// </summary>
		public T getChildByName<T>(string name) where T : DisplayObject
		{
			for (int i = 0; i < children.Count; i++)
			{
				T found = children[i] as T;
				if (found != null && children[i].name == name)
					return absent(found) ? null : found;
			}
			DisplayObject made = makeChild(name, typeof(TextField).IsAssignableFrom(typeof(T)));
			if (made == null)
				return null;
			made.parentContainer = this;
			children.Add(made);
			return absent(made) ? null : made as T;
		}

		/// <summary>
		/// True for a child (clip or text field) that the placeholder puts on some frames of its parent only ("on:FROM-TO")
		/// while the parent is on another frame: as in Flash, it is then not there (getChildByName gives null).
		/// </summary>
		internal static bool absent(DisplayObject child)
		{
			MovieClip owner = child.parentContainer as MovieClip;
			return owner != null && owner.hides(child.name);
		}

		internal virtual DisplayObject makeChild(string name, bool textField)
		{
			return null;
		}

		public DisplayObject addChild(DisplayObject child)
		{
			if (child.parentContainer == this)
			{
				// Already here: brought to the top.
				children.Remove(child);
				children.Add(child);
				return child;
			}
			if (child.parentContainer != null)
				child.parentContainer.removeChild(child);
			child.parentContainer = this;
			children.Add(child);
			return child;
		}

		/// <summary>
		/// Takes the child out (nothing happens if it is not a child of this one). When it was on a stage,
		/// it and each of its children get REMOVED_FROM_STAGE.
		/// </summary>
		public DisplayObject removeChild(DisplayObject child)
		{
			if (child == null || child.parentContainer != this)
				return child;
			bool wasOnStage = child.onStage() != null;
			children.Remove(child);
			child.parentContainer = null;
			if (wasOnStage)
				sendRemovedFromStage(child);
			return child;
		}

		private static void sendRemovedFromStage(DisplayObject obj)
		{
			obj.runListeners(new CEvent(CEvent.REMOVED_FROM_STAGE));
			DisplayObjectContainer c = obj as DisplayObjectContainer;
			if (c != null)
			{
				DisplayObject[] snapshot = c.children.ToArray();
				for (int i = 0; i < snapshot.Length; i++)
					sendRemovedFromStage(snapshot[i]);
			}
		}

		/// <summary>True for this object itself and everything inside it.</summary>
		public bool contains(DisplayObject child)
		{
			DisplayObject node = child;
			while (node != null)
			{
				if (node == this)
					return true;
				node = node.parentContainer;
			}
			return false;
		}

		public void removeAllChildren()
		{
			DisplayObject[] snapshot = children.ToArray();
			for (int i = 0; i < snapshot.Length; i++)
				removeChild(snapshot[i]);
		}
	}

	public class MovieClip : DisplayObjectContainer
	{
		private string swfPath;
		private string timelineKey;
		private Timeline timeline;
		private int frame = 1;
		private bool playing;
		private bool backwards;
		private Dictionary<int, List<MovieClipPlayer.FrameCallback>> scripts;

		public bool looping { get; set; }

		/// <summary>"FlashGUI/animationSources/file.swf:Symbol": that symbol's timeline, named Symbol.</summary>
		public MovieClip(string symbolPath)
		{
			int colon = symbolPath.LastIndexOf(':');
			swfPath = symbolPath.Substring(0, colon);
			timelineKey = symbolPath.Substring(colon + 1);
			name = timelineKey;
			timeline = SwfPlaceholders.Find(swfPath, timelineKey);
			if (timeline == null)
			{
				if (!SwfPlaceholders.FileExists(swfPath))
					SwfPlaceholders.WarnOnce("no placeholder file for " + swfPath + ": its clips are blank");
				else
					SwfPlaceholders.WarnOnce("no symbol " + timelineKey + " in " + swfPath + ": a blank clip");
				timeline = Timeline.Blank;
			}
			playing = true;
		}

		/// <summary>A named child of a clip: its own timeline is "<Symbol>/<path>" in the same file, if given.</summary>
		private MovieClip(MovieClip owner, string childName)
		{
			swfPath = owner.swfPath;
			timelineKey = owner.timelineKey + "/" + childName;
			name = childName;
			timeline = SwfPlaceholders.Find(swfPath, timelineKey);
			if (timeline == null)
				timeline = Timeline.Blank;
			x = timeline.x;
			y = timeline.y;
		}

		/// <summary>True when the placeholder puts the named child (a clip or a text field) off this clip's current frame.</summary>
		internal bool hides(string childName)
		{
			Timeline t = SwfPlaceholders.Find(swfPath, timelineKey + "/" + childName);
			return t != null && t.shownFrom > 0 && (frame < t.shownFrom || frame > t.shownTo);
		}

		internal override DisplayObject makeChild(string name, bool textField)
		{
			if (textField)
			{
				TextField t = new TextField();
				t.name = name;
				return t;
			}
			return new MovieClip(this, name);
		}

		public int currentFrame
		{
			get { return frame; }
		}

		public int totalFrames
		{
			get { return timeline.frames; }
		}

		public string currentLabel
		{
			get
			{
				string label = "";
				for (int i = 0; i < timeline.labels.Count; i++)
				{
					if (timeline.labels[i].Key <= frame)
						label = timeline.labels[i].Value;
				}
				return label;
			}
		}

		public void gotoAndStop(int frame)
		{
			playing = false;
			moveTo(frame);
		}

		public void gotoAndStop(string label)
		{
			int f = labelFrame(label);
			if (f >= 1)
				gotoAndStop(f);
		}

		public void gotoAndPlay(int frame)
		{
			playing = true;
			backwards = false;
			moveTo(frame);
		}

		public void gotoAndPlay(string label)
		{
			int f = labelFrame(label);
			if (f >= 1)
				gotoAndPlay(f);
		}

		public void play()
		{
			playing = true;
			backwards = false;
		}

		public void stop()
		{
			playing = false;
		}

		/// <summary>Stops this clip and every clip inside it.</summary>
		public void stopAll()
		{
			playing = false;
			for (int i = 0; i < children.Count; i++)
			{
				MovieClip child = children[i] as MovieClip;
				if (child != null)
					child.stopAll();
			}
		}

		/// <summary>Plays from the current frame toward frame 1, one frame per engine frame.</summary>
		public void playBackwards()
		{
			playing = true;
			backwards = true;
		}

		public void addFrameScript(string label, MovieClipPlayer.FrameCallback script)
		{
			int f = labelFrame(label);
			if (f < 1)
				return;
			addFrameScript(f, script);
		}

		public void addFrameScript(int frame, MovieClipPlayer.FrameCallback script)
		{
			if (scripts == null)
				scripts = new Dictionary<int, List<MovieClipPlayer.FrameCallback>>();
			List<MovieClipPlayer.FrameCallback> list;
			if (!scripts.TryGetValue(frame, out list))
			{
				list = new List<MovieClipPlayer.FrameCallback>();
				scripts[frame] = list;
			}
			if (!list.Contains(script))
				list.Add(script);
		}

		private int labelFrame(string label)
		{
			for (int i = 0; i < timeline.labels.Count; i++)
			{
				if (timeline.labels[i].Value == label)
					return timeline.labels[i].Key;
			}
			SwfPlaceholders.WarnOnce("no label \"" + label + "\" in " + swfPath + ":" + timelineKey);
			return 0;
		}

		/// <summary>Moves the playhead; entering a frame (another than the current one) runs its scripts.</summary>
		private void moveTo(int f)
		{
			if (f < 1)
				f = 1;
			if (f > timeline.frames)
				f = timeline.frames;
			if (f == frame)
				return;
			frame = f;
			// The art's stop(), before the frame's scripts, so that they may start it again.
			if (!backwards && timeline.stops.Contains(f))
				playing = false;
			List<MovieClipPlayer.FrameCallback> list;
			if (scripts == null || !scripts.TryGetValue(f, out list) || list.Count == 0)
				return;
			MovieClipPlayer.FrameCallback[] snapshot = list.ToArray();
			for (int i = 0; i < snapshot.Length; i++)
			{
				CEvent e = new CEvent(CEvent.ENTER_FRAME);
				e.currentTarget = this;
				snapshot[i](e);
			}
		}

		/// <summary>One engine frame: a playing clip moves one frame, then its children advance.</summary>
		internal void advance()
		{
			if (playing)
			{
				int next = backwards ? frame - 1 : frame + 1;
				if (next > timeline.frames && looping && timeline.frames > 1)
					next = 1;
				if (next < 1 || next > timeline.frames)
					playing = false;
				else
				{
					// Stopped before the scripts of the end frame run, so that they may start it again.
					if (backwards ? next == 1 : next == timeline.frames && !looping)
						playing = false;
					moveTo(next);
				}
			}
			DisplayObject[] snapshot = children.ToArray();
			for (int i = 0; i < snapshot.Length; i++)
			{
				MovieClip child = snapshot[i] as MovieClip;
				if (child != null && child.parentContainer == this)
					child.advance();
			}
		}

		internal bool isPlaying
		{
			get { return playing; }
		}
	}

	/// <summary>
	/// A stage: the top-level clips of one MovieClipOverlayCameraBehaviour or InteractiveMovieClipBehaviour.
	/// </summary>
	public class Stage : DisplayObjectContainer
	{
		public const float HitSize = 100f;

		private MovieClip hovered;

		/// <summary>
		/// The pointer over the stage's clips: MOUSE_ENTER, MOUSE_LEAVE and MOUSE_UP (see the top).
		/// </summary>
		internal void trackPointer()
		{
			float px = UnityEngine.Input.mousePosition.x;
			float py = UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y;
			MovieClip under = null;
			for (int i = children.Count - 1; i >= 0 && under == null; i--)
			{
				MovieClip c = children[i] as MovieClip;
				if (c != null && c.visible && System.Math.Abs(px - c.x) <= HitSize * 0.5f * c.scaleX && System.Math.Abs(py - c.y) <= HitSize * 0.5f * c.scaleY)
					under = c;
			}
			if (under != hovered)
			{
				MovieClip left = hovered;
				hovered = under;
				if (left != null)
					left.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_LEAVE));
				if (under != null)
					under.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_ENTER));
			}
			if (under != null && UnityEngine.Input.GetMouseButtonUp(0))
				under.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_UP));
		}

		/// <summary>
		/// One engine frame: each clip on the stage advances one frame, then every clip on it listening to
		/// ENTER_FRAME gets one.
		/// </summary>
		internal void tick()
		{
			DisplayObject[] snapshot = children.ToArray();
			for (int i = 0; i < snapshot.Length; i++)
			{
				MovieClip clip = snapshot[i] as MovieClip;
				if (clip != null && clip.parentContainer == this)
					clip.advance();
			}
			List<DisplayObject> listening = new List<DisplayObject>();
			collectEnterFrame(this, listening);
			for (int i = 0; i < listening.Count; i++)
			{
				if (listening[i].onStage() != this)
					continue;
				listening[i].runListeners(new CEvent(CEvent.ENTER_FRAME));
			}
		}

		private static void collectEnterFrame(DisplayObjectContainer c, List<DisplayObject> into)
		{
			for (int i = 0; i < c.children.Count; i++)
			{
				DisplayObject d = c.children[i];
				if (d.hasEventListener(CEvent.ENTER_FRAME))
					into.Add(d);
				DisplayObjectContainer inner = d as DisplayObjectContainer;
				if (inner != null)
					collectEnterFrame(inner, into);
			}
		}
	}
}
