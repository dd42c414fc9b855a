// The start: the engine's part - registers the scene builders, loads the first scene and runs frames on typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using pumpkin.display;

/// <summary>
/// Commands, one a line (blank lines and lines starting with # are skipped):
///   click OBJECT/clip/child...   a click (MOUSE_DOWN, MOUSE_UP, CLICK) on a uniSWF clip: OBJECT is the GameObject
///                                holding the stage, then the clip's name and its children's names
///   tap OBJECT                   a tap on a scene object (Engine.Tap on GameObject.Find(OBJECT))
///   drag DX DY                   the mouse held and moved by DX,DY pixels
///   wheel N                      the mouse wheel turned by N (Input.GetAxis("Mouse ScrollWheel") for one frame)
///   pinch D                      two fingers spread apart by D pixels (pinched together for a negative D)
///   key NAME                     a key press (KeyCode by name, e.g. key K, key Escape)
///   gui TEXT                     presses the IMGUI button with that text
///   wait SECONDS                 runs that much game time (30 frames a second)
///   pause                        the device pauses and resumes: OnApplicationPause(true), a frame, OnApplicationPause(false)
///   show                         prints the screen: the scene, the cameras that render, the screen pictures (their opacity), the 3D
///                                texts in view, each stage's visible clips with their labels and texts, the IMGUI labels and buttons of the last frame
///   show OBJECT                  prints one active scene object: position, rotation, scale, drawn or hidden, texture offset,
///                                the animation clips it plays and those queued
///   quit                         ends the loop
/// After each click, tap, drag, key, gui and pause, FramesAfterCommand frames run so that it takes effect.
/// </summary>
public static class Play
{
	public const int FramesAfterCommand = 5;

	// The server stand-in's address when no setting gives one (stubs/Server answers under any base path).
	public const string DefaultServer = "http://127.0.0.1:5080/economic/";

	/// <summary>
	/// Applies the settings, registers the scenes, prefabs and Resources entries, then loads the first scene
	/// (the intro).
	/// full: the full game (UniverseSystemInfo.Demo = false); otherwise Demo keeps its value.
	/// server: the game server's base address (null: DefaultServer).
	/// </summary>
	public static void Start(bool full, string server)
	{
		if (full)
		{
			UniverseSystemInfo.Demo = false;
		}
		UniverseSystemInfo.server = string.IsNullOrEmpty(server) ? DefaultServer : server;

		Engine.RegisterScene(IntroScene.Name, IntroScene.Build);
		Engine.RegisterScene(AdapterScene.Name, AdapterScene.Build);
		Engine.RegisterScene(BaseScene.Name, BaseScene.Build);
		Engine.RegisterScene(DemoScene.Name, DemoScene.Build);
		Engine.RegisterScene(BattlefieldScene.Name, BattlefieldScene.Build);
		Engine.RegisterScene(TutorScene.Name, TutorScene.Build);
		Prefabs.RegisterResources();
		Engine.LoadFirstScene(IntroScene.Name);
	}

	/// <summary>
	/// Reads commands until quit or the end of input.
	/// </summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (!Execute(line, output))
			{
				break;
			}
		}
	}

	/// <summary>
	/// Runs one command; false for quit.
	/// </summary>
	public static bool Execute(string line, TextWriter output)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return true;
		}
		string command = line;
		string argument = string.Empty;
		int space = line.IndexOf(' ');
		if (space > 0)
		{
			command = line.Substring(0, space);
			argument = line.Substring(space + 1).Trim();
		}
		string lastError = Engine.LastError;
		try
		{
			switch (command)
			{
			case "quit":
				return false;
			case "click":
				Click(argument, output);
				Frames(FramesAfterCommand);
				break;
			case "tap":
				GameObject target = GameObject.Find(argument);
				if (target == null)
				{
					output.WriteLine("no active object " + argument);
					break;
				}
				Engine.Tap(target);
				Frames(FramesAfterCommand);
				break;
			case "drag":
				string[] deltas = argument.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (deltas.Length != 2)
				{
					output.WriteLine("usage: drag DX DY");
					break;
				}
				Engine.Drag(float.Parse(deltas[0], System.Globalization.CultureInfo.InvariantCulture),
					float.Parse(deltas[1], System.Globalization.CultureInfo.InvariantCulture));
				Frames(FramesAfterCommand);
				break;
			case "wheel":
				Engine.Wheel(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
				Frames(FramesAfterCommand);
				break;
			case "pinch":
				Engine.Pinch(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
				Frames(FramesAfterCommand);
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse<KeyCode>(argument, true, out key))
				{
					output.WriteLine("no key " + argument);
					break;
				}
				Engine.PressKey(key);
				Frames(FramesAfterCommand);
				break;
			case "gui":
				Engine.PressGuiButton(argument);
				Frames(FramesAfterCommand);
				break;
			case "wait":
				Engine.Run(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "pause":
				Engine.Pause(true);
				Engine.Frame();
				Engine.Pause(false);
				Frames(FramesAfterCommand);
				break;
			case "show":
				if (argument.Length > 0)
				{
					ShowObject(argument, output);
					break;
				}
				Show(output);
				break;
			default:
				output.WriteLine("unknown command " + command + " (click, tap, drag, wheel, pinch, key, gui, wait, pause, show, quit)");
				break;
			}
		}
		catch (FormatException)
		{
			output.WriteLine("bad number in: " + line);
		}
		catch (Exception e)
		{
			// As Unity logs an exception thrown in a script's event handler and goes on.
			output.WriteLine("exception: " + e);
		}
		if (Engine.LastError != null && Engine.LastError != lastError)
		{
			output.WriteLine("error: " + Engine.LastError);
		}
		return true;
	}

	/// <summary>
	/// One object of the scene as it is seen: where it is, its turn and size, whether it is drawn, its texture offset,
	/// the animation clips it plays and those queued.
	/// </summary>
	public static void ShowObject(string name, TextWriter output)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			output.WriteLine("no active object " + name);
			return;
		}
		string line = "object " + go.name + " at " + Vec(go.transform.position) + " rotation " + Vec(go.transform.eulerAngles)
			+ " scale " + Vec(go.transform.localScale);
		Renderer r = go.GetComponent<Renderer>();
		if (r != null)
		{
			line += r.enabled ? " drawn" : " hidden";
			if (r.sharedMaterial != null)
			{
				Vector2 offset = r.sharedMaterial.mainTextureOffset;
				line += " offset (" + offset.x.ToString("0.######", System.Globalization.CultureInfo.InvariantCulture) + ", "
					+ offset.y.ToString("0.######", System.Globalization.CultureInfo.InvariantCulture) + ")";
			}
		}
		Animation anim = go.GetComponent<Animation>();
		if (anim != null)
		{
			foreach (AnimationState state in anim)
			{
				if (state.enabled)
				{
					line += " playing \"" + state.name + "\"";
				}
				else if (state.name.EndsWith(" - Queued Clone"))
				{
					line += " queued \"" + state.name + "\"";
				}
			}
		}
		output.WriteLine(line);
	}

	static string Num(float f)
	{
		return f.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
	}

	static string Vec(Vector3 v)
	{
		return "(" + Num(v.x) + ", " + Num(v.y) + ", " + Num(v.z) + ")";
	}

	// In view of an enabled camera that draws its layer: in front of it and inside the screen.
	static bool OnScreen(GameObject go)
	{
		foreach (Camera cam in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
		{
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			if (cam.enabled && (cam.cullingMask & (1 << go.layer)) != 0 && p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height)
			{
				return true;
			}
		}
		return false;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
		}
	}

	static void Click(string path, TextWriter output)
	{
		int slash = path.IndexOf('/');
		if (slash <= 0)
		{
			output.WriteLine("usage: click OBJECT/clip/child...");
			return;
		}
		string holderName = path.Substring(0, slash);
		string clipPath = path.Substring(slash + 1);
		GameObject holder = FindHolder(holderName);
		if (holder == null)
		{
			output.WriteLine("no stage on an active object " + holderName);
			return;
		}
		if (!StageTools.Click(holder, clipPath))
		{
			output.WriteLine("no clip " + clipPath + " on " + holderName);
		}
	}

	static GameObject FindHolder(string name)
	{
		foreach (GameObject holder in StageTools.Holders())
		{
			if (holder.name == name)
			{
				return holder;
			}
		}
		return null;
	}

	/// <summary>
	/// The screen: the scene's name, the cameras that render (where they are, their field of view), the screen
	/// pictures (GUITextures, how opaque), the 3D texts in view, each stage with its visible clips, the IMGUI labels and buttons.
	/// </summary>
	public static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + Application.loadedLevelName);
		foreach (Camera cam in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
		{
			if (cam.enabled)
			{
				output.WriteLine("camera: " + cam.name + " at " + Vec(cam.transform.position) + " fov " + Num(cam.fieldOfView));
			}
		}
		foreach (GUITexture picture in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
		{
			if (picture.enabled)
			{
				// A GUITexture doubles its colour's alpha: 0.5 covers.
				output.WriteLine("picture: " + picture.name + " opacity " + Num(Mathf.Min(1f, picture.color.a * 2f)));
			}
		}
		foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
		{
			if (!string.IsNullOrEmpty(text.text) && OnScreen(text.gameObject))
			{
				output.WriteLine("text: " + text.text);
			}
		}
		foreach (GameObject holder in StageTools.Holders())
		{
			List<string> lines = StageTools.Describe(holder);
			output.WriteLine("stage " + holder.name + ":");
			foreach (string l in lines)
			{
				output.WriteLine("  " + l);
			}
		}
		foreach (string label in Engine.GuiLabels)
		{
			output.WriteLine("label: " + label);
		}
		foreach (string button in Engine.GuiButtons)
		{
			output.WriteLine("button: " + button);
		}
	}
}
