// The start: the "Adapter" scene, the logo intro of HollyWoodEffectInAdapter and the (inactive) AdaptersManager.
using UnityEngine;
using pumpkin.display;

public static class AdapterScene
{
	public const string Name = "Adapter";

	public static void Build()
	{
		// Inactive until SceneLoad.LoadSceneAfterAdapter (full game) switches it on: then its Awake
		// loads the player's state and the "Base" scene. ConstellationInfo sits on the same object, so it
		// is found right after LoadLevel("Base") and kept with it (AdaptersManager.Awake: DontDestroyOnLoad).
		GameObject adapter = Make.Obj("AdaptersManager", null);
		adapter.SetActive(false);
		adapter.AddComponent<AdaptersManager>();
		adapter.AddComponent<ConstellationInfo>();

		// The camera of the Flash logo, switched on by the event CamForFlashOn.
		GameObject camForFlash = Make.Obj("CamForFlash", null);
		Camera flashCamera = camForFlash.AddComponent<Camera>();
		flashCamera.enabled = false;
		camForFlash.AddComponent<MovieClipOverlayCameraBehaviour>();
		camForFlash.AddComponent<LogoAnim>();

		// The logo parts that the events scale.
		Make.Clip(Make.Obj("logo_bg", null), "MoreMoreScale1", 2f);
		Make.Clip(Make.Obj("logo_aster", null), "MoreMoreScale1", 2f);
		Make.Clip(Make.Obj("logo_ships", null), "MoreMoreScale", 2f);

		// The intro's sounds, played by index by StartSound(int).
		GameObject soundForAll = Make.SoundObject("SoundForAll", null);
		SoundContainer sounds = soundForAll.AddComponent<SoundContainer>();
		sounds.sound = new AudioClip[] { Make.Sound("intro_whoosh"), Make.Sound("intro_logo"), Make.Sound("intro_loading") };

		// The loading screen: its clip "loadingOn" ends with LoadSceneAfterAdapter, which goes on to
		// "Demo Kick" in the demo and switches the AdaptersManager on in the full game.
		GameObject loadingPref = Make.Obj("LoadingPref", null);
		SceneLoad sceneLoad = loadingPref.AddComponent<SceneLoad>();
		sceneLoad.adapter = adapter;
		Make.Clip(loadingPref, "loadingOn", 2f,
			Make.Event(0.5f, "Intro4"),
			Make.Event(2f, "LoadSceneAfterAdapter"));

		// The intro itself: one clip that plays on its own and calls the steps of HollyWoodEffectInAdapter.
		GameObject intro = Make.Obj("Intro", null);
		HollyWoodEffectInAdapter hollywood = intro.AddComponent<HollyWoodEffectInAdapter>();
		hollywood.camForFlash = flashCamera;
		hollywood.loadingPref = loadingPref;
		AnimationClip introClip = Make.Clip(intro, "intro", 8f,
			Make.Event(0.2f, "StartSound", 0),
			Make.Event(0.5f, "StartScaleBg"),
			Make.Event(1f, "StartScaleAster"),
			Make.Event(1.5f, "StartScaleShips"),
			Make.Event(2f, "CamForFlashOn"),
			Make.Event(3f, "StartSound", 1),
			Make.Event(3.5f, "Intro2"),
			Make.Event(5.5f, "Intro3"),
			Make.Event(7f, "StartSound", 2),
			Make.Event(7.5f, "LoadingScreenOn"));
		Animation introAnim = intro.GetComponent<Animation>();
		introAnim.clip = introClip;
		introAnim.playAutomatically = true;
	}
}
