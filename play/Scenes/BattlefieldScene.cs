// The start: the "Battlefield" scene: BattleController's fleets (a group prefab per slot), the battle camera and its Flash screens.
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

	// The group prefabs' names; boomAndSlow aims at "EnemyFleet/Bomber1(Clone)/model".
	static readonly Dictionary<int, string> ShipNames = new Dictionary<int, string> {
		{ 0, "LightFighter1" }, { 4, "HeavyFighter1" }, { 8, "Cruiser1" }, { 9, "Battleship1" },
		{ 10, "BattleCruiser1" }, { 11, "Bomber1" }, { 12, "Destroyer1" }
	};

	// The defence slots (14-21): their groups stand in the scene (BattleController uses them as they are).
	static readonly Dictionary<int, Type> TurretSlots = new Dictionary<int, Type> {
		{ 14, typeof(rocketLauncher) }, { 16, typeof(lightLaser) }, { 17, typeof(heavyLaser) },
		{ 18, typeof(ionCannon) }, { 20, typeof(gaussCannon) }, { 21, typeof(plasmaTurret) }
	};

	const int CellsPerGroup = 3;

	static Dictionary<int, GameObject> shipPrefabs;
	static GameObject selectPrefab;
	static GameObject rocketPrefab;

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
		for (int i = 0; i < 22; i++)
		{
			atakerPos[i] = Make.Obj("AtakerPos" + i, null, (i - 11) * 3f, 0f, 30f);
			defeatPos[i] = Make.Obj("DefeatPos" + i, null, (i - 11) * 3f, 0f, -10f);
		}

		// Per slot the groups BattleController picks from: prefabs for ships, scene groups for defences.
		List<MyPrefabs> allPref = new List<MyPrefabs>();
		PlasmaDemoShot2 superCannon = null;
		for (int i = 0; i < 22; i++)
		{
			MyPrefabs slot = new MyPrefabs();
			slot.prefForType = new List<GameObject>();
			if (shipPrefabs.ContainsKey(i))
			{
				slot.prefForType.Add(shipPrefabs[i]);
			}
			if (TurretSlots.ContainsKey(i))
			{
				GameObject turret = Turret(TurretSlots[i], defeatPos[i].transform.position);
				slot.prefForType.Add(turret);
				if (i == 21)
				{
					superCannon = SuperCannon(turret);
				}
			}
			allPref.Add(slot);
		}

		// The charged shot of the plasma turret (boomAndSlow, started with the battle).
		GameObject loadEffect = Make.Obj("LoadEffect", superCannon.gameObject);
		Make.Obj("charge", loadEffect).AddComponent<ParticleSystem>();
		loadEffect.SetActive(false);
		GameObject dark = Make.Obj("Dark", null);
		GUITexture darkTexture = dark.AddComponent<GUITexture>();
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
	/// The prefabs, made once: a group per ship slot, the selection marker, the rocket.
	/// </summary>
	static void MakePrefabs()
	{
		if (shipPrefabs != null)
		{
			return;
		}
		shipPrefabs = new Dictionary<int, GameObject>();
		foreach (KeyValuePair<int, Type> slot in ShipSlots)
		{
			GameObject group = Make.Prefab(ShipNames[slot.Key]);
			// The group's own collider (BattleMenu adds its tap box after it and switches this first one).
			group.AddComponent<BoxCollider>();
			Army army = (Army)group.AddComponent(slot.Value);
			army.cells = new List<GameObject>();
			bool fighter = slot.Value == typeof(LigthFigthers) || slot.Value == typeof(heavyFigther);
			bool cut = slot.Value == typeof(battleCruzer) || slot.Value == typeof(battleShip) || slot.Value == typeof(destroyer);
			for (int c = 0; c < CellsPerGroup; c++)
			{
				GameObject cell = Cell(group, c);
				if (fighter)
				{
					// The fighters' cells follow a path once the fight is on.
					cell.AddComponent<hoMove>();
				}
				if (cut)
				{
					// The models that break apart (Army.Die with the server's cut-ship flag): the engine
					// trails, which the defender's copies drop, and the cut pieces, shown when the cell dies.
					GameObject sample = cell.transform.Find("sample").gameObject;
					Make.Obj("trail container", sample);
					Make.Obj("cut_lite", sample).SetActive(false);
				}
				army.cells.Add(cell);
			}
			if (slot.Key == 11)
			{
				Make.Obj("model", group);
			}
			shipPrefabs[slot.Key] = group;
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

	static GameObject Cell(GameObject group, int index)
	{
		GameObject cell = Make.Obj("cell" + index, group, index * 1f, 0f, 0f);
		Make.Obj("sample", cell).AddComponent<MeshRenderer>();
		return cell;
	}

	/// <summary>
	/// A defence group standing in the scene: its barrel (child 0), "cannon/mouth" (AbstractGuns) and its cells.
	/// </summary>
	static GameObject Turret(Type type, Vector3 position)
	{
		GameObject turret = Make.Obj(type.Name, null);
		turret.transform.position = position;
		Make.Obj("barrel", turret);
		Make.Obj("mouth", Make.Obj("cannon", turret));
		turret.AddComponent<BoxCollider>();
		AbstractGuns guns = (AbstractGuns)turret.AddComponent(type);
		guns.cells = new List<GameObject>();
		for (int c = 0; c < CellsPerGroup; c++)
		{
			guns.cells.Add(Cell(turret, c));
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
