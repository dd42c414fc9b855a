// The start: the "Battlefield" scene: BattleController's fleets (1-, 2- and 3-cell groups per slot, their guns), the battle camera and its Flash screens.
using System;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;

public static class BattlefieldScene
{
	public const string Name = "Battlefield";

	// The layers BattleMenu puts the fleets on (its raycast masks).
	const int PlayerLayer = 16;
	const int EnemyLayer = 17;

	// The Army class of each ship slot (0-13) that has a group prefab; the other ship slots stay empty.
	static readonly Dictionary<int, Type> ShipSlots = new Dictionary<int, Type> {
		{ 0, typeof(LigthFigthers) }, { 4, typeof(heavyFigther) }, { 8, typeof(cruzer) }, { 9, typeof(battleShip) },
		{ 10, typeof(battleCruzer) }, { 11, typeof(bomber) }, { 12, typeof(destroyer) }
	};

	// The group prefabs' names, followed by their number of cells; boomAndSlow aims at "EnemyFleet/Bomber1(Clone)/model".
	static readonly Dictionary<int, string> ShipNames = new Dictionary<int, string> {
		{ 0, "LightFighter" }, { 4, "HeavyFighter" }, { 8, "Cruiser" }, { 9, "Battleship" },
		{ 10, "BattleCruiser" }, { 11, "Bomber" }, { 12, "Destroyer" }
	};

	// The defence slots (14-21): their groups stand in the scene (BattleController uses them as they are).
	static readonly Dictionary<int, Type> TurretSlots = new Dictionary<int, Type> {
		{ 14, typeof(rocketLauncher) }, { 16, typeof(lightLaser) }, { 17, typeof(heavyLaser) },
		{ 18, typeof(ionCannon) }, { 20, typeof(gaussCannon) }, { 21, typeof(plasmaTurret) }
	};

	const int CellsPerGroup = 3;

	static Dictionary<int, GameObject[]> shipPrefabs;
	static GameObject selectPrefab;
	static GameObject rocketPrefab;
	static PathManager fightersPath;

	/// <summary>
	/// BattleController (its Awake builds the fleets) comes first, then BattleMenu before GridControll
	/// and BattleReport, which read its stage.
	/// </summary>
	public static void Build()
	{
		MakePrefabs();
		Effects.Battlefield();

		// Sounds.
		GameObject soundGui = Make.SoundObject("SoundGUI", null);
		audioListGUI guiSounds = soundGui.AddComponent<audioListGUI>();
		guiSounds.buttonClick = Make.Sound("buttonClick");
		guiSounds.woob = Make.Sound("woob");
		guiSounds.grid = Make.Sound("grid");
		guiSounds.boom = Make.Sound("boom");
		GameObject soundBoom = Make.SoundObject("SoundForBOOM", null);
		soundBoom.AddComponent<audioListGUI>().boom = Make.Sound("boom");
		Make.SoundObject("SoundAttack", null).AddComponent<audioListBattle>().lasers = new AudioClip[] { Make.Sound("laser1"), Make.Sound("laser2") };
		Make.SoundObject("SoundDefeat", null).AddComponent<audioListBattle>().lasers = new AudioClip[] { Make.Sound("laser3"), Make.Sound("laser4") };
		GameObject incoming = Make.SoundObject("SoundIncoming", null);
		incoming.audio.clip = Make.Sound("incoming");

		// The world-space stages of the trophy and of the battle tips.
		Make.Obj("TrophyGUI", null).AddComponent<InteractiveMovieClipBehaviour>();
		GameObject flashGui = Make.Obj("FlashGUI", null);
		InteractiveMovieClipBehaviour arrows = flashGui.AddComponent<InteractiveMovieClipBehaviour>();

		// The loading screen after the battle: its clip ends with SceneLoad.LoadSceneAfterBattle (demo).
		GameObject loading = Make.Obj("LoadingPref", null);
		loading.AddComponent<SceneLoad>();
		Make.Clip(loading, "loadingOnAfterBattle", 2f, Make.Event(2f, "LoadSceneAfterBattle"));

		// The fleets' places: the attacker (the enemy) comes in as "EnemyFleet", the player defends.
		GameObject enemyFleet = Make.Obj("EnemyFleet", null, 0f, 0f, 30f);
		GameObject playerFleet = Make.Obj("PlayerFleet", null, 0f, 0f, -10f);
		GameObject[] atakerPos = new GameObject[22];
		GameObject[] defeatPos = new GameObject[22];
		for (int i = 0; i < atakerPos.Length; i++)
		{
			atakerPos[i] = Make.Obj("AtakerPos" + i, null, (i - 11) * 3f, 0f, 30f);
			defeatPos[i] = Make.Obj("DefeatPos" + i, null, (i - 11) * 3f, 0f, -10f);
		}

		// Per slot the groups BattleController picks from, of 1, 2 and 3 cells: prefabs for ships, scene groups
		// for defences (the one picked is made alive).
		List<MyPrefabs> allPref = new List<MyPrefabs>();
		PlasmaDemoShot2 superCannon = null;
		for (int i = 0; i < 22; i++)
		{
			MyPrefabs slot = new MyPrefabs();
			slot.prefForType = new List<GameObject>();
			if (shipPrefabs.ContainsKey(i))
			{
				slot.prefForType.AddRange(shipPrefabs[i]);
			}
			for (int cells = 1; TurretSlots.ContainsKey(i) && cells <= CellsPerGroup; cells++)
			{
				slot.prefForType.Add(Turret(TurretSlots[i], defeatPos[i].transform.position, cells));
			}
			if (i == 21)
			{
				superCannon = SuperCannon(slot.prefForType[0]);
			}
			allPref.Add(slot);
		}

		// The player's shield: the shots that strike it light it (shield).
		GameObject sphereShield = Make.Obj("SphereShield", null, 0f, 0f, -10f);
		sphereShield.transform.localScale = new Vector3(80f, 10f, 10f);
		sphereShield.AddComponent<BoxCollider>();
		sphereShield.AddComponent<MeshRenderer>();
		sphereShield.AddComponent<shield>();

		// The charged shot of the plasma turret (boomAndSlow, started with the battle).
		GameObject loadEffect = Make.Obj("LoadEffect", superCannon.gameObject);
		Make.Obj("charge", loadEffect).AddComponent<ParticleSystem>();
		loadEffect.SetActive(false);
		GameObject dark = Make.Obj("Dark", null);
		GUITexture darkTexture = dark.AddComponent<GUITexture>();
		darkTexture.color = new Color(0f, 0f, 0f, 0f);
		boomAndSlow boom = Make.Obj("BoomAndSlow", null).AddComponent<boomAndSlow>();
		boom.superCannon = superCannon;
		boom.LoadEffect = loadEffect;
		boom.container = Make.Obj("CannonContainer", null);
		boom.mask = Make.Mask(EnemyLayer);
		boom.Time1 = 2f;
		boom.Time2 = 8f;
		boom.Time3 = 14f;
		boom.Time4 = 20f;
		boom.Time5 = 26f;
		boom.arrowStage = arrows;
		boom.darkGUI = darkTexture;

		// The faded fleets of the background.
		GameObject bgFleet1 = Make.Obj("bgFleet1", null, -20f, 5f, 60f);
		bgFleet1.AddComponent<MeshRenderer>();
		GameObject bgFleet2 = Make.Obj("bgFleet2", null, 20f, 5f, 60f);
		bgFleet2.AddComponent<MeshRenderer>();

		// The camera: its parent turns it ("rotateBattleCam"); it flies in ("flyToBattle", whose events
		// start the battle menu) and shakes ("Wave Animation").
		GameObject pivot = Make.Obj("BattleCamPivot", null);
		Make.Clip(pivot, "rotateBattleCam", 30f);
		GameObject cam = Make.MainCamera(0f, 10f, -30f);
		cam.transform.parent = pivot.transform;
		Make.Clip(cam, "flyToBattle", 4f, Make.Event(3f, "particleInWorld"), Make.Event(4f, "StartBattle"));
		Make.Clip(cam, "Wave Animation", 1f);
		Make.Obj("Particles", cam).AddComponent<ParticleSystem>();

		BattleController controller = cam.AddComponent<BattleController>();
		controller.allPref = allPref;
		controller.AtakerPos = atakerPos;
		controller.DefeatPos = defeatPos;
		controller.AttakerContainer = enemyFleet;
		controller.DefenderContainer = playerFleet;
		controller.soundForIncoming = incoming.audio;
		controller.maxPercent = 25f;

		AnimationController anim = cam.AddComponent<AnimationController>();
		anim.bgFleet1 = bgFleet1;
		anim.bgFleet2 = bgFleet2;
		battleAnim rotate = cam.AddComponent<battleAnim>();
		rotate.obj = pivot.transform;
		rotate.minX = -20f;
		rotate.maxX = 20f;
		rotate.minY = -30f;
		rotate.maxY = 30f;

		GameObject gui = Make.Obj("BattleGUI", cam);
		gui.AddComponent<MovieClipOverlayCameraBehaviour>();
		BattleMenu menu = gui.AddComponent<BattleMenu>();
		menu.prefSelect = selectPrefab;
		menu.selectMaskForEnemy = Make.Mask(EnemyLayer);
		menu.selectMaskForPlayer = Make.Mask(PlayerLayer);
		gui.AddComponent<GridControll>();
		gui.AddComponent<BattleReport>();
	}

	/// <summary>
	/// The prefabs, made once: the groups of each ship slot, the selection marker, the rocket.
	/// </summary>
	static void MakePrefabs()
	{
		if (shipPrefabs != null)
		{
			return;
		}
		// The attacker fighters' path (WaysList): a closed loop from the attacker's side along the player's
		// fleet, within the heavy fighters' range (6.5) of its ships.
		GameObject path = Make.Prefab("FightersPath");
		Make.Obj("waypoint0", path, -12f, 2f, -5f);
		Make.Obj("waypoint1", path, 9f, 2f, -5f);
		Make.Obj("waypoint2", path, 9f, 2f, 10f);
		Make.Obj("waypoint3", path, -12f, 2f, 10f);
		fightersPath = path.AddComponent<PathManager>();

		shipPrefabs = new Dictionary<int, GameObject[]>();
		foreach (KeyValuePair<int, Type> slot in ShipSlots)
		{
			shipPrefabs[slot.Key] = new GameObject[CellsPerGroup];
			for (int cells = 1; cells <= CellsPerGroup; cells++)
			{
				shipPrefabs[slot.Key][cells - 1] = ShipGroup(slot.Key, slot.Value, cells);
			}
		}

		selectPrefab = Make.Prefab("SelectLine");
		selectPrefab.AddComponent<LineRenderer>();
		selectPrefab.AddComponent<selectLine>();

		GameObject rocket = Make.Prefab("Rocket");
		RocketScript script = rocket.AddComponent<RocketScript>();
		script.rocket = Make.Obj("rocket", rocket);
		script.explosion = Make.Obj("explosion", rocket).AddComponent<ParticleSystem>();
		// The debris that one explosion in three shows (RocketScript.autodestruct).
		Make.Obj("derbis", script.explosion.gameObject);
		rocketPrefab = rocket;
	}

	static GameObject ShipGroup(int slot, Type type, int cells)
	{
		GameObject group = Make.Prefab(ShipNames[slot] + cells);
		// The group's own collider (BattleMenu adds its tap box after it and switches this first one).
		group.AddComponent<BoxCollider>();
		Army army = (Army)group.AddComponent(type);
		army.cells = new List<GameObject>();
		bool fighter = type == typeof(LigthFigthers) || type == typeof(heavyFigther);
		bool cut = type == typeof(battleCruzer) || type == typeof(battleShip) || type == typeof(destroyer);
		for (int c = 0; c < cells; c++)
		{
			GameObject cell = Cell(group, c, type);
			GameObject sample = cell.transform.Find("sample").gameObject;
			// The attacker's ships warp in (BattleController.warp plays the default clip).
			AnimationClip warp = Make.Clip(sample, "warp", 1f);
			sample.animation.clip = warp;
			sample.animation.playAutomatically = false;
			if (fighter)
			{
				// The fighters' cells follow a path once the fight is on; their models face the attacker.
				cell.AddComponent<hoMove>();
				WaysList ways = cell.AddComponent<WaysList>();
				ways.isHeavy = type == typeof(heavyFigther);
				ways.pathesForAll = new PathManager[] { fightersPath };
				sample.AddComponent<flyAndShoot>();
			}
			if (cut)
			{
				// The models that break apart (Army.Die with the server's cut-ship flag): the engine
				// trails, which the defender's copies drop, and the cut pieces, shown when the cell dies.
				Make.Obj("trail container", sample);
				Make.Obj("cut_lite", sample).SetActive(false);
			}
			army.cells.Add(cell);
		}
		if (slot == 11)
		{
			Make.Obj("model", group);
		}
		return group;
	}

	/// <summary>
	/// A cell: its model ("sample"), its box that shots strike, its gun as the gun's script looks it up
	/// (on the cell, whose parent holds the Army).
	/// </summary>
	static GameObject Cell(GameObject group, int index, Type type)
	{
		GameObject cell = Make.Obj("cell" + index, group, index * 1f, 0f, 0f);
		Make.Obj("sample", cell).AddComponent<MeshRenderer>();
		cell.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		if (type == typeof(LigthFigthers) || type == typeof(heavyFigther))
		{
			GameObject beam = Make.Obj("beam", cell);
			beam.AddComponent<ParticleSystem>();
			beam.SetActive(false);
			cell.AddComponent<ShotForFighters>().particle = beam;
		}
		else if (type == typeof(gaussCannon))
		{
			cell.AddComponent<LineRenderer>();
			shotGaussGun gauss = cell.AddComponent<shotGaussGun>();
			gauss.popal = Make.Obj("popal", cell);
			gauss.spark = Make.Obj("spark", cell);
			gauss.guns = new GameObject[] { Make.Obj("gun0", cell), Make.Obj("gun1", cell) };
		}
		else if (type == typeof(plasmaTurret))
		{
			ShotPlasmaGun plasma = cell.AddComponent<ShotPlasmaGun>();
			plasma.edge = Make.Obj("edge", cell);
			plasma.edge.AddComponent<ParticleSystem>();
			plasma.guns = new GameObject[] { Make.Obj("gun0", cell), Make.Obj("gun1", cell) };
		}
		else if (type != typeof(rocketLauncher))
		{
			cell.AddComponent<LineRenderer>();
			cell.AddComponent<shotScript>().popal = Make.Obj("popal", cell);
		}
		return cell;
	}

	/// <summary>
	/// A defence group standing in the scene: its barrel (child 0), "cannon/mouth" (AbstractGuns) and its cells;
	/// not alive until BattleController picks it.
	/// </summary>
	static GameObject Turret(Type type, Vector3 position, int cells)
	{
		GameObject turret = Make.Obj(type.Name + cells, null);
		turret.transform.position = position;
		Make.Obj("barrel", turret);
		Make.Obj("mouth", Make.Obj("cannon", turret));
		turret.AddComponent<BoxCollider>();
		AbstractGuns guns = (AbstractGuns)turret.AddComponent(type);
		guns.alive = false;
		guns.cells = new List<GameObject>();
		for (int c = 0; c < cells; c++)
		{
			guns.cells.Add(Cell(turret, c, type));
		}
		if (type == typeof(rocketLauncher))
		{
			// The launcher watches its RocketShot.
			RocketShot shot = Make.Obj("RocketShot", turret).AddComponent<RocketShot>();
			shot.rocketPrefab = rocketPrefab;
			shot.RocketCount = 1;
		}
		return turret;
	}

	/// <summary>
	/// The plasma turret's big gun that boomAndSlow fires: its pulse animation, its shot and its gun.
	/// </summary>
	static PlasmaDemoShot2 SuperCannon(GameObject turret)
	{
		GameObject cannon = Make.Obj("SuperCannon", turret);
		GameObject pulse = Make.Obj("pulse_bea0", cannon);
		Make.Clip(pulse, "pulseCannonBack", 1f);
		PlasmaDemoShot2 shot = cannon.AddComponent<PlasmaDemoShot2>();
		shot.edge = Make.Obj("edge", cannon);
		shot.edge.AddComponent<ParticleSystem>();
		shot.guns = new GameObject[] { Make.Obj("gun", cannon) };
		return shot;
	}
}
