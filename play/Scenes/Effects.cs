// The start: the effect scripts on the buildings, the base and the battlefield (rotations, texture offsets, harvesters, workers' lasers, asteroids, portal, explosions) and the debug controls that ship with them, with their Inspector values.
using System.Collections.Generic;
using UnityEngine;

public static class Effects
{
	/// <summary>
	/// The moving parts of a building prefab (called by Prefabs for each building).
	/// </summary>
	public static void Building(GameObject go, string name)
	{
		if (name == "Mothership")
		{
			Rotation ring = Make.Obj("MothershipRing", go).AddComponent<Rotation>();
			ring.speed = 20f;
			GameObject clouds = Make.Obj("MothershipClouds", go);
			clouds.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("clouds");
			clouds.AddComponent<RotateCloud>();
			// The harvester that circles the Mothership (its centre is found at Start).
			Make.Obj("MothershipHarvester", go, 2f, 0.5f, 0f).AddComponent<Harv2Moving>();
			Make.Obj("Escort", go, 0f, 1f, 0f).AddComponent<Escort>();
			// Debug keys Z, X, C: the Mothership's loops.
			go.AddComponent<TestMothershipAnimation>();
		}
		if (name == "ResBase")
		{
			Make.Obj("ResBaseDrill", go).AddComponent<RotationResBase>().speed = 30f;
			// The dock of the harvesters: they fly in at EnteringPoint, land at Entering, take off at Exiting
			// and leave at ExitingPoint (ShipMoving finds "ResBase(Clone)" and its Waipoints).
			Waipoints points = go.AddComponent<Waipoints>();
			points.EnteringPoint = Make.Obj("EnteringPoint", go, 0f, 2f, 2f);
			points.Entering = Make.Obj("Entering", go, 0f, 0.5f, 0.5f);
			points.Exiting = Make.Obj("Exiting", go, 0f, 0.5f, -0.5f);
			points.ExitingPoint = Make.Obj("ExitingPoint", go, 0f, 2f, -2f);
			Initiate spawner = Make.Obj("HarvesterSpawner", go, 0f, 1f, 0f).AddComponent<Initiate>();
			spawner.Harvester = Harvester();
			spawner.number_of_harvesters = 3;
		}
		if (name == "ResBase3")
		{
			// Debug keys Z, X, C: the deuterium mine's clips.
			go.AddComponent<TestRB1Anim>();
		}
		if (name == "ResBase2")
		{
			GameObject runes = Make.Obj("ResBase2Runes", go);
			runes.AddComponent<MeshRenderer>();
			runes.AddComponent<TexRunesOffset>();
		}
		if (name == "EnergyBase")
		{
			RotationAxis panels = Make.Obj("EnergyBasePanels", go).AddComponent<RotationAxis>();
			panels.speed = 15f;
			panels.y = true;
			GameObject glow = Make.Obj("EnergyBaseGlow", go);
			glow.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("glow");
			glow.AddComponent<OffsetRotate>();
		}
		if (name == "ResearchLab")
		{
			GameObject field = Make.Obj("ResearchLabField", go);
			texOffset fieldScroll = field.AddComponent<texOffset>();
			fieldScroll.tex = Make.Material("field");
			field.AddComponent<MeshRenderer>().sharedMaterial = fieldScroll.tex;
		}
		if (name == "Fabric")
		{
			GameObject laser = Make.Obj("FabricLaser", go);
			LaserTiling tiling = laser.AddComponent<LaserTiling>();
			tiling.speed = 0.5f;
			tiling.laser = Make.Material("laser");
			laser.AddComponent<MeshRenderer>().sharedMaterial = tiling.laser;
		}
		if (name == "ShipYard")
		{
			// The hologram's cone of light scrolls its texture.
			GameObject conus = go.GetComponentInChildren<ShipGologramContainer>().conus;
			conus.AddComponent<MeshRenderer>();
			conus.AddComponent<ConusTexOffset>();
		}
	}

	// A harvester: flies from the ResBase dock to an asteroid, holds there with its beam on and its sound
	// playing, and flies back.
	static GameObject Harvester()
	{
		GameObject harvester = Make.Prefab("Harvester");
		ShipMoving moving = harvester.AddComponent<ShipMoving>();
		moving.HarvestingDistance = 0.5f;
		moving.holdingTime = 4f;
		moving.RotationTime = 1f;
		moving.rotationSpeed = 2f;
		harvester.AddComponent<AudioSource>().clip = Make.Sound("harvester_beam");
		harvester.AddComponent<PlaySounds>();
		GameObject beam = Make.Obj("HarvesterBeam", harvester);
		beam.AddComponent<LineRenderer>();
		beam.AddComponent<LaserBeam>();
		return harvester;
	}

	/// <summary>
	/// The workers' lasers on the construction effect (the "BuildEffect" resource): they flash at the
	/// building and the workers' turrets face it.
	/// </summary>
	public static void BuildEffect(GameObject buildEffect)
	{
		GameObject laser = Make.Obj("WorkerLaser", buildEffect, 0.5f, 1f, 0f);
		laser.AddComponent<LineRenderer>();
		LaserBuild build = laser.AddComponent<LaserBuild>();
		build.LaserEndWidth = 0.05f;
		build.SecondColor = Color.white;
		Make.Obj("WorkerTurret", buildEffect, -0.5f, 1f, 0f).AddComponent<LookAtTarget>();
	}

	/// <summary>
	/// The asteroid field of the base, from which the harvesters mine (called by BaseScene).
	/// </summary>
	public static void Base()
	{
		GameObject field = Make.Obj("AsteroidField", null);
		AsteroidManager manager = field.AddComponent<AsteroidManager>();
		manager.AsteroidMat = Make.Material("asteroid");
		manager.Parent = Make.Obj("Asteroids", field);
		manager.LayerDistances = new float[] { 25f, 28f };
		manager.AsteroidsPerLayer = 4;
		GameObject[] prefabs = new GameObject[4];
		for (int i = 0; i < prefabs.Length; i++)
		{
			prefabs[i] = Make.Prefab("AsteroidModel" + i);
			Make.Obj("rock", prefabs[i]).AddComponent<MeshRenderer>();
		}
		manager.Prefabs = prefabs;
		// The asteroids the harvesters pick, near the ResBase (at 15 units from the Mothership, see Prefabs.Place).
		manager.Instances2 = new List<GameObject>();
		manager.SearchingDistance = 8f;
		Vector3 resBase = Prefabs.Place("ResBase");
		for (int i = 0; i < 3; i++)
		{
			GameObject rock = Make.Obj("Asteroid", field);
			rock.transform.position = resBase + new Vector3(3f + i, 1f, 2f - 2f * i);
			rock.AddComponent<MeshRenderer>();
			manager.Instances2.Add(rock);
		}

		// The frame-rate label.
		Make.Obj("HUDFPS", null).AddComponent<HUDFPS>();
	}

	/// <summary>
	/// The demo's debug controls: F3 logs out of Facebook, the IMGUI "Run" button (called by DemoScene).
	/// </summary>
	public static void Demo()
	{
		Make.Obj("PostOnWall", null).AddComponent<PostOnWall>();
		Make.Obj("DemoMenu", null).AddComponent<DemoMenu>();
	}

	/// <summary>
	/// The battlefield's portal (keys O and C open and close it) and a wreck that blows up (called by
	/// BattlefieldScene).
	/// </summary>
	public static void Battlefield()
	{
		GameObject portal = Make.Obj("Portal", null, 0f, 0f, 40f);
		Make.Clip(portal, "open portal", 2f);
		Make.Clip(portal, "close portal", 2f);
		portal.AddComponent<PortalControl>();
		// Its glow, a sprite that always faces the camera.
		Make.Obj("PortalGlow", portal).AddComponent<RotateToCamera>();

		GameObject wreck = Make.Obj("Wreck", null, 10f, 0f, 20f);
		wreck.AddComponent<MeshRenderer>();
		GameObject blast = Make.Obj("WreckExplosion", wreck);
		blast.AddComponent<ParticleSystem>();
		blast.SetActive(false);
		explosionScriptForMovie explosion = wreck.AddComponent<explosionScriptForMovie>();
		explosion.explosion = blast;
		GameObject hulk = Make.Obj("WreckHulk", wreck);
		hulk.AddComponent<shipDestroy>().ship = hulk;

		// Debug keys: E swaps the two environments, R turns the planet back and forth.
		ChooseEnvironment environment = Make.Obj("Environment", null).AddComponent<ChooseEnvironment>();
		environment.var1 = Make.Obj("EnvironmentNebula", environment.gameObject);
		environment.var2 = Make.Obj("EnvironmentStars", environment.gameObject);
		environment.var2.SetActive(false);
		rotateAxisOnKey planet = Make.Obj("BattlePlanet", null, 0f, -30f, 80f).AddComponent<rotateAxisOnKey>();
		planet.speed = 10f;
		planet.y = true;
	}
}
