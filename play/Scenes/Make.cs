// The start: small helpers the scene builders share (named objects, sounds, animation clips with their events).
using UnityEngine;

public static class Make
{
	/// <summary>
	/// A new GameObject under parent (null: at the scene's root), at its parent's origin (or at a local position).
	/// </summary>
	public static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A prefab's root: marked as an asset before anything is added to it, so that its children and
	/// components are never awoken or updated (Instantiate makes the live copies).
	/// </summary>
	public static GameObject Prefab(string name)
	{
		return Engine.Asset(new GameObject(name));
	}

	/// <summary>
	/// The construction side of a building (Build_Upgrade on a child): the hologram, the built model, the level label.
	/// </summary>
	public static Build_Upgrade BuildUpgrade(GameObject building)
	{
		GameObject holder = Obj("Build_Upgrade", building);
		Build_Upgrade upgrade = holder.AddComponent<Build_Upgrade>();
		upgrade.hologram = Obj("hologram", holder);
		upgrade.model = Obj("model", holder);
		upgrade.label = Obj("label", holder).AddComponent<TextMesh>();
		return upgrade;
	}

	/// <summary>
	/// The scene's main camera: a Camera tagged MainCamera.
	/// </summary>
	public static GameObject MainCamera(float x, float y, float z)
	{
		GameObject go = Obj("Main Camera", null, x, y, z);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	/// <summary>
	/// A named object with an AudioSource (the scripts find "SoundForButtons", "SoundForGui"... by name).
	/// </summary>
	public static GameObject SoundObject(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<AudioSource>();
		return go;
	}

	/// <summary>
	/// A blank sound: an AudioClip known by its name only.
	/// </summary>
	public static AudioClip Sound(string name)
	{
		AudioClip clip = Engine.Asset(new AudioClip());
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// A blank material.
	/// </summary>
	public static Material Material(string name)
	{
		Material mat = Engine.Asset(new Material(""));
		mat.name = name;
		return mat;
	}

	/// <summary>
	/// An animation event that calls function (SendMessage on the animated object) at time.
	/// </summary>
	public static AnimationEvent Event(float time, string function)
	{
		AnimationEvent e = new AnimationEvent();
		e.time = time;
		e.functionName = function;
		return e;
	}

	public static AnimationEvent Event(float time, string function, int parameter)
	{
		AnimationEvent e = Event(time, function);
		e.intParameter = parameter;
		return e;
	}

	/// <summary>
	/// Adds to anim (made on go if missing) a clip of that name and length, with its events.
	/// </summary>
	public static AnimationClip Clip(GameObject go, string name, float length, params AnimationEvent[] events)
	{
		Animation anim = go.GetComponent<Animation>();
		if (anim == null)
		{
			anim = go.AddComponent<Animation>();
		}
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		foreach (AnimationEvent e in events)
		{
			clip.AddEvent(e);
		}
		anim.AddClip(clip, name);
		return clip;
	}

	/// <summary>
	/// A box collider on a layer (taps and raycasts hit it).
	/// </summary>
	public static BoxCollider Collider(GameObject go, int layer)
	{
		go.layer = layer;
		return go.AddComponent<BoxCollider>();
	}

	/// <summary>
	/// A LayerMask holding the given layers.
	/// </summary>
	public static LayerMask Mask(params int[] layers)
	{
		LayerMask mask = new LayerMask();
		int value = 0;
		foreach (int l in layers)
		{
			value |= 1 << l;
		}
		mask.value = value;
		return mask;
	}
}
