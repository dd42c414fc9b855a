// The start: the "Demo Kick" scene, the demo's base: CameraFlyDemo around the Mothership, the countdown and the warning of DemoFlashGui.
using UnityEngine;
using pumpkin.display;

public static class DemoScene
{
	public const string Name = "Demo Kick";

	// The layer of the tappable building colliders (CameraFlyDemo: mask = 1 << 15).
	const int BuildingLayer = 15;

	public static void Build()
	{
		Make.SoundObject("SoundForButtons", null);
		Make.SoundObject("SoundForGui", null);
		Make.SoundObject("SoundForAll", null);

		// The stage of the demo's Flash screens (start menu, continue panel, timer, warning).
		GameObject quickMenu = Make.Obj("FlashGUI_QuickMenuHandler", null);
		quickMenu.AddComponent<MovieClipOverlayCameraBehaviour>();

		// The buildings: the camera circles the child "Mothership"; a tap on a building's collider
		// (layer 15, buildingRef) flies the camera there.
		GameObject container = Make.Obj("InteractiveObjects", null);
		string[] names = { "Mothership", "ResBase", "ResBase2", "ResBase3", "EnergyBase", "ResearchLab", "ShipYard" };
		for (int i = 0; i < names.Length; i++)
		{
			float angle = i * 2f * Mathf.PI / names.Length;
			GameObject building = i == 0 ? Make.Obj(names[i], container)
				: Make.Obj(names[i], container, 3f * Mathf.Cos(angle), 0f, 3f * Mathf.Sin(angle));
			Make.Collider(building, BuildingLayer);
			building.AddComponent<buildingRef>().BuildingObject = building;
		}
		// The Mothership's hologram: the close-up of the start menu's first button.
		GameObject golo = Make.Obj("Golo", container, 0f, 1f, 0f);

		// The gesture hints of the first visit: pictures on the screen.
		GameObject hints = Make.Obj("TutorPictures", null);
		TutorPictureController pictures = hints.AddComponent<TutorPictureController>();
		pictures.swipe = Make.Obj("swipe", hints);
		pictures.swipe.AddComponent<GUITexture>();
		pictures.pinch = Make.Obj("pinch", hints);
		pictures.pinch.AddComponent<GUITexture>();
		pictures.tap = Make.Obj("tap", hints);
		pictures.tap.AddComponent<GUITexture>();

		// The loading screen before the battle: its clip ends with SceneLoad.LoadBattle.
		GameObject loadingPref = Make.Obj("LoadingPref", null);
		loadingPref.AddComponent<SceneLoad>();
		Make.Clip(loadingPref, "loadingOnBattle", 2f, Make.Event(2f, "LoadBattle"));
		loadingPref.SetActive(false);

		// The KickStarter button, shown when the server says so.
		GameObject kickStarter = Make.Obj("KickStarter", null);
		Make.Obj("CheckUrlOnServ", null).AddComponent<CheckUrlOnServ>().KSGO = kickStarter;

		GameObject cam = Make.MainCamera(0f, 2f, -5f);
		// The music of later visits.
		cam.AddComponent<AudioSource>().clip = Make.Sound("demo_music");
		Make.Obj("goloLook", cam, 0f, 0f, 1f);
		CameraFlyDemo fly = cam.AddComponent<CameraFlyDemo>();
		fly.InteractiveObjectsContainer = container;
		fly.goloObj = golo;
		fly.tutorControl = hints;
		fly.flyTime = 2f;
		fly.orbitRadius = 5f;
		fly.sensivityZoom = 5f;
		fly.needSwipeForTutor = true;
		fly.needPinchForTutor = true;
		fly.needTapForTutor = true;

		GameObject demoGui = Make.Obj("DemoFlashGui", cam);
		// The alarm of the attack warning.
		demoGui.AddComponent<AudioSource>().clip = Make.Sound("alarm");
		DemoFlashGui gui = demoGui.AddComponent<DemoFlashGui>();
		gui.AboutObj = golo;
		gui.loadingPref = loadingPref;
		gui.woob = Make.Sound("woob");
		gui.buttonClick = Make.Sound("buttonClick");

		Effects.Demo();
	}
}
