// The start: the "Base" scene of the full game: BuildManager, EntityManager, the Flash screens and the 3D map.
using UnityEngine;
using pumpkin.display;

public static class BaseScene
{
	public const string Name = "Base";

	// The layers of the map's planets, of its planet-menu colliders and of its relative stars (switchCameraForMap3D puts them on 10).
	const int PlanetLayer = 11;
	const int PlanetMenuLayer = 12;
	const int StarLayer = 10;

	/// <summary>
	/// Components are added in the order their Start must run (Unity's order, which the scripts
	/// rely on): BuildManager, then EntityManager (it instantiates the buildings), then the camera
	/// and the screens that read them.
	/// </summary>
	public static void Build()
	{
		// Sounds and the other objects the scripts find by name.
		Make.SoundObject("SoundForButtons", null);
		Make.SoundObject("SoundForGui", null);
		Make.Obj("shipPoint", null, 0f, 1f, -4f);
		Make.Obj("QuestQueueHandler", null).AddComponent<QuestsHandler>();
		Make.Obj("TemplateContainer", null).AddComponent<TemplateContainer>();
		GameObject effect = Make.Obj("switchEffect", null);
		effect.AddComponent<GUITexture>();
		effect.AddComponent<switchEffect>();
		Make.Obj("FleetMissionController", null).AddComponent<FleetMissionController>();
		Make.Obj("BattleAdapter", null).AddComponent<BattleAdapter>();

		// The container of the buildings; research controllers are made under its child "Research",
		// which floats above the research lab (Prefabs.Place).
		GameObject container = Make.Obj("InteractiveObjects", null);
		Make.Obj("Research", container, -7.5f, 4f, 13f);

		BuildManager buildManager = Make.Obj("BuildManager", null).AddComponent<BuildManager>();
		buildManager.Prefabs = Prefabs.Buildings();
		buildManager.InteractiveObjectsContainer = container;

		EntityManager entityManager = Make.Obj("EntityManager", null).AddComponent<EntityManager>();
		entityManager.InteractiveObjectsController = container;

		// The main camera circles the current building; the quick menu's stage hangs under it.
		GameObject cam = Make.MainCamera(0f, 2f, -5f);
		CameraFly fly = cam.AddComponent<CameraFly>();
		fly.InteractiveObjectsContainer = container;
		fly.flyTime = 2f;
		fly.orbitRadius = 5f;
		fly.sensivityZoom = 5f;

		// The building menus, moved onto the building the camera looks at.
		GameObject flashGui = Make.Obj("FlashGUI", null);
		flashGui.AddComponent<InteractiveMovieClipBehaviour>();
		MainMovieClipBehaviour mainMenu = flashGui.AddComponent<MainMovieClipBehaviour>();
		mainMenu.buttonClick = Make.Sound("buttonClick");
		mainMenu.openMenu = Make.Sound("openMenu");
		mainMenu.upgradeButton = Make.Sound("upgradeButton");
		mainMenu.cancelButton = Make.Sound("cancelButton");
		fly.clip = mainMenu;

		// The bird's-eye view point of the overview.
		GameObject overview = Make.Obj("OverviewPoint", null, 0f, 20f, -10f);

		GameObject quick = Make.Obj("FlashGUI_QuickMenuHandler", cam);
		quick.AddComponent<MovieClipOverlayCameraBehaviour>();
		QuickMenuHandlerScript quickMenu = quick.AddComponent<QuickMenuHandlerScript>();
		quickMenu.pointOfView = overview;
		quickMenu.lookingObject = container;
		quick.AddComponent<CurrentBuild>();
		quick.AddComponent<FleetMenu>();
		quick.AddComponent<ShopMenu>();
		quick.AddComponent<MailboxMenu>();

		// The map screens and the mission menus that reach MapHandlerScript by GetComponent.
		GameObject map = Make.Obj("FlashGUI_Map", null);

		// The map's planet menu: colliders named after the missions (MapHandlerScript and PlanetMenu3D
		// dispatch on the name). It hangs under FlashGUI_Map, which PlanetMenu3D moves onto the chosen planet.
		GameObject planetMenu = Make.Obj("PlanetMenu", map);
		// They ring the planet, 2 units out, clockwise from the top, so a drag from the planet ends on one.
		string[] missions = { "Info", "ResSbor", "Attack", "Spy", "ResSend", "Message" };
		for (int i = 0; i < missions.Length; i++)
		{
			Make.Collider(Make.Obj(missions[i], planetMenu, 2f * Mathf.Sin(i * Mathf.PI / 3f), 2f * Mathf.Cos(i * Mathf.PI / 3f), 0f), PlanetMenuLayer);
		}
		// The Flash overlay's camera draws the UI layer only.
		map.AddComponent<Camera>().cullingMask = 1 << 5;
		map.AddComponent<MovieClipOverlayCameraBehaviour>();
		MapHandlerScript mapHandler = map.AddComponent<MapHandlerScript>();
		mapHandler.planetMenu = planetMenu;
		mapHandler.maskForLayer = Make.Mask(PlanetMenuLayer);
		map.AddComponent<TransportSendMenu>();
		map.AddComponent<RecycleMenu>();
		map.AddComponent<SpyMenu>();
		map.AddComponent<Confirm>();
		// The planet picking of the system view; its missions open the menus above by GetComponent.
		PlanetMenu3D planetPicker = map.AddComponent<PlanetMenu3D>();
		planetPicker.maskForPlanet = Make.Mask(PlanetLayer);
		planetPicker.maskForPlanetMenu = Make.Mask(PlanetMenuLayer);
		GameObject select = Make.Prefab("SelectPlanet");
		select.AddComponent<LookAtTarget>();
		planetPicker.selectPref = select;

		// The 3D galaxy map: its own camera (switched off at Start), its hologram star and its clips.
		GameObject map3D = Make.Obj("Map3D", null, 0f, 100f, 0f);
		map3D.AddComponent<Camera>();
		// The system sits 25 units in front of the map camera, where the galaxy view centres a chosen star.
		GameObject golo = Make.Obj("GoloPref", map3D, 0f, 0f, 25f);
		GameObject colorPlane = Make.Obj("colorPlane", golo);
		colorPlane.AddComponent<MeshRenderer>().material = Make.Material("star");
		golo.AddComponent<ColorFinder>().colorPlane = colorPlane;
		GameObject planet = Make.Obj("planet", golo, 3f, 0f, 0f);
		Make.Obj("SunPrefab - Mobile", golo);
		GameObject particles = Make.Obj("Particles", map3D);
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<ParticleSystemRenderer>();
		// The zoom-out to the galaxy builds the relative stars at its end.
		Make.Clip(map3D, "toSmall", 1f, Make.Event(1f, "CreateRelativeStars"));
		Make.Clip(map3D, "toBig", 1f);
		Make.Clip(map3D, "openMap", 1f);
		switchCameraForMap3D map3DScript = map3D.AddComponent<switchCameraForMap3D>();
		map3DScript.LineMaterial = Make.Material("line");
		map3DScript.layerForRelativeStars = Make.Mask(StarLayer);
		// The star colours, indexed by the templates' diagonal (0-8).
		map3DScript.colors = new Color[] {
			new Color(1f, 1f, 1f), new Color(1f, 1f, 0f), new Color(1f, 0f, 0f), new Color(0f, 0f, 1f), new Color(0f, 1f, 1f),
			new Color(0f, 1f, 0f), new Color(1f, 0f, 1f), new Color(0.5f, 0.5f, 0.5f), new Color(1f, 0.5f, 0f) };
		planet.AddComponent<MeshRenderer>();
		Make.Collider(planet, PlanetLayer);
		map3DScript.planets = new GameObject[] { planet };
		map3DScript.planetMaterials = new Material[] { Make.Material("planet0"), Make.Material("planet1"), Make.Material("planet2") };
		GameObject text = Make.Prefab("StarText");
		text.AddComponent<TextMesh>();
		map3DScript.textPref = text;
		map3DScript.waitStars = 0.1f;
		map3DScript.waitForText = 0.1f;
		map3DScript.waitForLines = 0.05f;
		map3DScript.timeForStarEffect = 0.1f;

		// The incoming-attack warning and its report.
		GameObject warning = Make.Obj("WarningFlashGUI", null);
		warning.AddComponent<MovieClipOverlayCameraBehaviour>();
		warning.AddComponent<AudioSource>().clip = Make.Sound("alarm");
		warning.AddComponent<WarningFlashGIU>();
		warning.AddComponent<BattleReport>();

		// The IMGUI "Reset" button (resets the player on the server, then reloads "Adapter").
		Make.Obj("ResetScript", null).AddComponent<ResetScript>();

		// The server's flags (the KickStarter link, the ships' break-up in battle), asked at Start.
		GameObject kickStarter = Make.Obj("KickStarter", null);
		Make.Obj("CheckUrlOnServ", null).AddComponent<CheckUrlOnServ>().KSGO = kickStarter;

		// The asteroid field that the harvesters mine.
		Effects.Base();
	}
}
