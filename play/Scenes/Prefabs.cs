// The start: the prefabs (made once, as assets) and the Resources entries that the scripts load by path.
using UnityEngine;

public static class Prefabs
{
	// The names BuildManager.Start knows (its switch on the prefab's name).
	static readonly string[] BuildingNames = {
		"Mothership", "ResBase", "ResBase2", "ResBase3", "Storage", "Storage2", "Storage3",
		"EnergyBase", "EnergyBase2", "Fabric", "Fabric2", "ResearchLab", "ShipYard"
	};

	// The ship holograms of the ship yard (ShipGologramContainer's fields that MainMovieClipBehaviour shows).
	static readonly string[] HologramNames = {
		"LightFighter", "HeavyFighter", "Cruiser", "Battleship", "BattleCruiser", "Bomber", "Destroyer",
		"SmallCargoShip", "LargeGargoShip", "EspionageProbe", "Recycler", "RocketLauncher", "LightLaser",
		"HeavyLaser", "IonCannon", "GaussCannon", "PlasmaTurret"
	};

	static GameObject[] buildings;

	/// <summary>
	/// The 13 building prefabs of BuildManager.Prefabs, made once.
	/// </summary>
	public static GameObject[] Buildings()
	{
		if (buildings == null)
		{
			buildings = new GameObject[BuildingNames.Length];
			for (int i = 0; i < BuildingNames.Length; i++)
			{
				buildings[i] = Building(BuildingNames[i]);
				Effects.Building(buildings[i], BuildingNames[i]);
			}
		}
		return buildings;
	}

	// Where each building stands on the base (BuildManager instantiates them at the prefab's place): the
	// Mothership in the middle, the ship yard by "shipPoint" (BaseScene), the others in a ring around them.
	public static Vector3 Place(string name)
	{
		if (name == "Mothership")
		{
			return Vector3.zero;
		}
		if (name == "ShipYard")
		{
			return new Vector3(0f, 0f, -6f);
		}
		int i = System.Array.IndexOf(BuildingNames, name);
		float angle = i * Mathf.PI / 6f;
		return new Vector3(15f * Mathf.Sin(angle), 0f, 15f * Mathf.Cos(angle));
	}

	static GameObject Building(string name)
	{
		GameObject go = Make.Prefab(name);
		go.transform.position = Place(name);
		if (name == "Mothership")
		{
			// MainShipController plays and blends these.
			Make.Clip(go, "MS_loopLong", 10f);
			Make.Clip(go, "MS_loop", 2f);
			Make.Clip(go, "MS_loopDisabled", 2f);
			return go;
		}
		// The hologram and level marker of every building but the Mothership.
		Make.BuildUpgrade(go);
		if (name == "ResBase2")
		{
			Make.Clip(go, "RB2_recycling_RotateDiamond", 1.6f);
		}
		if (name == "ResBase3")
		{
			Make.Clip(go, "RB_loop", 2f);
			Make.Clip(go, "RB_Start", 1f);
			Make.Clip(go, "RB_out", 1f);
		}
		if (name == "ShipYard")
		{
			GameObject holder = Make.Obj("ShipGologramContainer", go);
			ShipGologramContainer holograms = holder.AddComponent<ShipGologramContainer>();
			holograms.conus = Make.Obj("conus", holder);
			foreach (string ship in HologramNames)
			{
				GameObject hologram = Make.Obj(ship, holder);
				hologram.SetActive(false);
				typeof(ShipGologramContainer).GetField(ship).SetValue(holograms, hologram);
			}
		}
		return go;
	}

	/// <summary>
	/// Registers what Resources.Load returns for each path the scripts load.
	/// </summary>
	public static void RegisterResources()
	{
		// The workers around a building under construction (AbstractEconomicsObjectController.InstantiateWorkers):
		// each starts off the building's centre, so that workerFly takes it round the building.
		GameObject buildEffect = Make.Prefab("BuildEffect");
		Make.Obj("worker", buildEffect, 3f, 1f, 0f).AddComponent<workerFly>();
		Effects.BuildEffect(buildEffect);
		GameObject derbis = Make.Prefab("derbis");
		// The escort fighters (Escort plays their animation).
		GameObject fighters = Make.Prefab("fighters5");
		AnimationClip fly = Make.Clip(fighters, "fly", 5f);
		fighters.GetComponent<Animation>().clip = fly;
		GameObject[] resources = { buildEffect, derbis, fighters, Make.Prefab("e_ResBase2_2"), Make.Prefab("e_ResBase2_3"),
			Make.Prefab("starEffect") };
		foreach (GameObject r in resources)
		{
			Engine.RegisterResource(r.name, r);
		}
	}
}
