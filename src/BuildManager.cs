/*
 * Builds lookup tables that tie controller types to model types, building prefabs and server-side
 * names, then uses them to place buildings and research entries in the scene with models brought
 * to a given level. Start fills the tables, so both Instantiate methods depend on it having run.
 * Each Instantiate call either creates the scene object, controller and model or reuses existing
 * ones, then applies the upgrade blueprint from AdaptersManager for the level. Through the
 * AddCurrent...ToQueue helpers, it also puts any upgrade the server reports as running into the
 * EntityManager build queue, with its remaining and total time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildManager : MonoBehaviour {
	/// <summary>
	/// Maps a controller type to its prefab; only buildings are registered here, because research
	/// has no prefab.
	/// </summary>
	private  Dictionary<Type, GameObject> _economicsEntityes;
	public GameObject InteractiveObjectsContainer;
	/// <summary>
	/// Maps a controller type to the model type created for it; for research the value is the
	/// research class itself.
	/// </summary>
	public Dictionary<Type, Type> _modelControllerPair;
	/// <summary>
	/// Maps a controller type to the name used in the server's list of structures being upgraded;
	/// the Mothership has no entry.
	/// </summary>
	public Dictionary<Type, string> _typeControllerPair;
	public GameObject[] Prefabs;
	/// <summary>
	/// Parent object for research entries, looked up by name; InstantiateResearch repeats the
	/// lookup if it is still null.
	/// </summary>
	private GameObject targetRes;
	/// <summary>
	/// Start splits this on single spaces into 16 tags, and each tag is matched by one case below.
	/// </summary>
	private string resarch = "SpyTechnology ComputerTechnology WeaponsTechnology ShieldingTechnology ArmourTechnology EnergyTechnology " +
		"HyperspaceTechnology CombustionDrive ImpulseDrive HyperspaceDrive LaserTechnology IonTechnology PlasmaTechnology IntergalacticResearchNetwork " +
		"Astrophysics GravitonTechnology";

	void Start () {
		// The tables are created here, so calling either Instantiate method before Start runs into
		// null tables.
		_economicsEntityes = new Dictionary<Type, UnityEngine.GameObject>();
		_modelControllerPair = new Dictionary<Type, Type>();
		_typeControllerPair = new Dictionary<Type, string>();
		targetRes = GameObject.Find("Research");
		#region res H D I B
		string[] res = resarch.Split (' ');
		// A tag with no matching case is skipped, and Dictionary.Add throws ArgumentException if a
		// tag appeared twice.
		foreach (string tag in res) {
			switch (tag) {
			case "SpyTechnology":
				_modelControllerPair.Add (typeof(SpyTechnologyController), typeof(SpyTechnology));
				_typeControllerPair.Add (typeof(SpyTechnologyController), tag);
				break;
			case "ComputerTechnology":
				_modelControllerPair.Add (typeof(ComputerTechnologyController), typeof(ComputerTechnology));
				_typeControllerPair.Add (typeof(ComputerTechnologyController), tag);
				break;
			case "WeaponsTechnology":
				_modelControllerPair.Add (typeof(WeaponsTechnologyController), typeof(WeaponsTechnology));
				_typeControllerPair.Add (typeof(WeaponsTechnologyController), tag);
				break;
			case "ShieldingTechnology":
				_modelControllerPair.Add (typeof(ShieldingTechnologyController), typeof(ShieldingTechnology));
				_typeControllerPair.Add (typeof(ShieldingTechnologyController), tag);
				break;
			case "ArmourTechnology":
				_modelControllerPair.Add (typeof(ArmourTechnologyController), typeof(ArmourTechnology));
				_typeControllerPair.Add (typeof(ArmourTechnologyController), tag);
				break;
			case "EnergyTechnology":
				_modelControllerPair.Add (typeof(EnergyTechnologyController), typeof(EnergyTechnology));
				_typeControllerPair.Add (typeof(EnergyTechnologyController), tag);
				break;
			case "HyperspaceTechnology":
				_modelControllerPair.Add (typeof(HyperspaceTechnologyController), typeof(HyperspaceTechnology));
				_typeControllerPair.Add (typeof(HyperspaceTechnologyController), tag);
				break;
			case "CombustionDrive":
				_modelControllerPair.Add (typeof(CombustionDriveController), typeof(CombustionDrive));
				_typeControllerPair.Add (typeof(CombustionDriveController), tag);
				break;
			case "ImpulseDrive":
				_modelControllerPair.Add (typeof(ImpulseDriveController), typeof(ImpulseDrive));
				_typeControllerPair.Add (typeof(ImpulseDriveController), tag);
				break;
			case "HyperspaceDrive":
				_modelControllerPair.Add (typeof(HyperspaceDriveController), typeof(HyperspaceDrive));
				_typeControllerPair.Add (typeof(HyperspaceDriveController), tag);
				break;
			case "LaserTechnology":
				_modelControllerPair.Add (typeof(LaserTechnologyController), typeof(LaserTechnology));
				_typeControllerPair.Add (typeof(LaserTechnologyController), tag);
				break;
			case "IonTechnology":
				_modelControllerPair.Add (typeof(IonTechnologyController), typeof(IonTechnology));
				_typeControllerPair.Add (typeof(IonTechnologyController), tag);
				break;
			case "PlasmaTechnology":
				_modelControllerPair.Add (typeof(PlasmaTechnologyController), typeof(PlasmaTechnology));
				_typeControllerPair.Add (typeof(PlasmaTechnologyController), tag);
				break;
			case "IntergalacticResearchNetwork":
				_modelControllerPair.Add (typeof(IntergalacticalResearchNetworkController), typeof(IntergalacticalResearchNetwork));
				_typeControllerPair.Add (typeof(IntergalacticalResearchNetworkController), tag);
				break;
			case "Astrophysics":
				_modelControllerPair.Add (typeof(AstrophysicsController), typeof(Astrophysics));
				_typeControllerPair.Add (typeof(AstrophysicsController), tag);
				break;
			case "GravitonTechnology":
				_modelControllerPair.Add (typeof(GravitronTechnologyController), typeof(GravitronTechnology));
				_typeControllerPair.Add (typeof(GravitronTechnologyController), tag);
				break;
			}
		}
		#endregion
		// Registration goes by prefab name. An unknown name is only printed, which leaves that
		// prefab unusable, and two prefabs with the same registered name make Add throw.
		foreach (GameObject prefab in Prefabs) {
			switch (prefab.name) {
				#region buildings
			case "EnergyBase2":
				_economicsEntityes.Add (typeof(EnergyBase2Controller), prefab);
				_modelControllerPair.Add (typeof(EnergyBase2Controller), typeof(EnergyBase2Model));
				_typeControllerPair.Add (typeof(EnergyBase2Controller), "TermoEnergyPlant");
				break;
			// No server name is stored for the Mothership, which is why both helpers skip
			// MainShipController before looking a name up.
			case "Mothership":
				_economicsEntityes.Add (typeof(MainShipController), prefab);
				_modelControllerPair.Add (typeof(MainShipController), typeof(MainShipModel));
				break;
			case "ResBase":
				_economicsEntityes.Add (typeof(ResourceBase1Controller), prefab);
				_modelControllerPair.Add (typeof(ResourceBase1Controller), typeof(ResourceBase1Model));
				_typeControllerPair.Add (typeof(ResourceBase1Controller), "MetallCollector");
				break;
			case "ResBase2":
				_economicsEntityes.Add (typeof(ResourceBase2Controller), prefab);
				_modelControllerPair.Add (typeof(ResourceBase2Controller), typeof(ResourceBase2Model));
				_typeControllerPair.Add (typeof(ResourceBase2Controller), "CrystallCollector");
				break;
			case "ResBase3":
				_economicsEntityes.Add (typeof(ResourceBase3Controller), prefab);
				_modelControllerPair.Add (typeof(ResourceBase3Controller), typeof(ResourceBase3Model));
				_typeControllerPair.Add (typeof(ResourceBase3Controller), "DeuteriumCollector");
				break;
			case "Storage":
				_economicsEntityes.Add (typeof(Storage1Controller), prefab);
				_modelControllerPair.Add (typeof(Storage1Controller), typeof(Storage1Model));
				_typeControllerPair.Add (typeof(Storage1Controller), "MetallStorage");
				break;
			case "Storage2":
				_economicsEntityes.Add (typeof(Storage2Controller), prefab);
				_modelControllerPair.Add (typeof(Storage2Controller), typeof(Storage2Model));
				_typeControllerPair.Add (typeof(Storage2Controller), "CrystallStorage");
				break;
			case "Storage3":
				_economicsEntityes.Add (typeof(Storage3Controller), prefab);
				_modelControllerPair.Add (typeof(Storage3Controller), typeof(Storage3Model));
				_typeControllerPair.Add (typeof(Storage3Controller), "DeuteriumStorage");
				break;
			case "EnergyBase":
				_economicsEntityes.Add (typeof(EnergyBase1Controller), prefab);
				_modelControllerPair.Add (typeof(EnergyBase1Controller), typeof(EnergyBase1Model));
				_typeControllerPair.Add (typeof(EnergyBase1Controller), "SolarPlant");
				break;
			case "Fabric":
				_economicsEntityes.Add (typeof(Fabric1Controller), prefab);
				_modelControllerPair.Add (typeof(Fabric1Controller), typeof(Fabric1Model));
				_typeControllerPair.Add (typeof(Fabric1Controller), "RoboticFactory");
				break;
			case "Fabric2":
				_economicsEntityes.Add (typeof(Fabric2Controller), prefab);
				_modelControllerPair.Add (typeof(Fabric2Controller), typeof(Fabric2Model));
				_typeControllerPair.Add (typeof(Fabric2Controller), "NaniteFactory");
				break;
			case "ResearchLab":
				_economicsEntityes.Add (typeof(ResearchLabController), prefab);
				_modelControllerPair.Add (typeof(ResearchLabController), typeof(ResearchLabModel));
				_typeControllerPair.Add (typeof(ResearchLabController), "ResearchLab");
				break;
			case "ShipYard":
				_economicsEntityes.Add (typeof(ShipYardController), prefab);
				_modelControllerPair.Add (typeof(ShipYardController), typeof(ShipYardModel));
				_typeControllerPair.Add (typeof(ShipYardController), "ShipYard");
				break;
				#endregion
			default:
				print ("WTF");
				break;
			}
		}
	}
	/// <summary>
	/// type is a controller type and the key into every table; an unregistered type throws
	/// KeyNotFoundException when the new-object path looks up its prefab.
	/// </summary>
	public GameObject InstantiateBuilding(Type type, int level) {
		GameObject building = null;
		// An existing controller of this type anywhere under the container is reused, so repeated
		// calls for one type update the same object instead of adding a second one.
		if(InteractiveObjectsContainer.GetComponentInChildren(type) != null) {
			building = InteractiveObjectsContainer.GetComponentInChildren (type).gameObject;
		}
		if (building == null) {
			building = UnityEngine.Object.Instantiate (_economicsEntityes[type]) as UnityEngine.GameObject;
			building.transform.parent = InteractiveObjectsContainer.transform;
			building.AddComponent (type.Name);
			// The model comes from _modelControllerPair; ApplyUpgrade receives the blueprint for
			// this model type and level, and the level is stored after that.
			AbstractEconomicsObjectModel _model = (AbstractEconomicsObjectModel)System.Activator.CreateInstance (_modelControllerPair[type]);
			_model.ApplyUpgrade (AdaptersManager.Instance ().UpgradeBlueprintForObjectLevel (_model.GetType (), level), _model);
			_model.Level = level;
			// Dependencies come from the building grade table; the reuse path further down leaves
			// them unchanged.
			_model.Dependencies = AdaptersManager.Instance().FormDependencies(type, AdaptersManager.Instance().InitialInfo.buildingsGradeTableAdapter.technologyRestrictions,
				AdaptersManager.Instance().InitialInfo.buildingsGradeTableAdapter.structureRestrictions, AdaptersManager.Instance().InitialInfo.buildingsGradeTableAdapter.buildingType);
			// Only new buildings get the hologram and collider setup; the reuse path skips it.
			SetGologramAndColliders (type, level, building);
			if (_model.GetType ().IsSubclassOf (typeof(AbstractResourceBaseModel))) {
				// Resource bases are also added to the production queue with a value of 1, on both
				// paths.
				EntityManager.GetInstance ().TaskQueue.AddToProductionQueue (_model, 1);
			}
			// This runs before the model is linked to the controller, so on this path the helper
			// sees a controller whose Model is not yet set.
			AddCurrentBuildingToQueue (type, building, _model);
			// Links both ways: model to controller and controller to model.
			_model.controll = building.GetComponent<AbstractEconomicsObjectController> ();
			building.GetComponent<AbstractEconomicsObjectController> ().Model = _model;
			return building;
		} else {
			// Reuse path: the model already on the controller is upgraded to the new level in
			// place.
			AbstractEconomicsObjectModel _model = building.GetComponent<AbstractEconomicsObjectController> ().Model;
			_model.ApplyUpgrade (AdaptersManager.Instance ().UpgradeBlueprintForObjectLevel (_model.GetType (), level), _model);
			_model.Level = level;
			if (_model.GetType ().IsSubclassOf (typeof(AbstractResourceBaseModel))) {
				EntityManager.GetInstance ().TaskQueue.AddToProductionQueue (_model, 1);
			}
			AddCurrentBuildingToQueue (type, building, _model);
			building.GetComponent<AbstractEconomicsObjectController> ().Model = _model;
			return building;
		}
	}

	/// <summary>
	/// Unlike InstantiateBuilding, type here is the research model type, for example
	/// GravitronTechnology. Its controller is found by appending Controller to its name, which
	/// gives GravitronTechnologyController.
	/// </summary>
	public AbstractScienceEntity InstantiateResearch(Type type, int level) {
		if (targetRes == null) {
			targetRes = GameObject.Find("Research");
		}

		// The child is named after type.ToString(), the full type name, so a later call for the
		// same type finds the object made by the first call.
		Transform researchTransform = targetRes.transform.FindChild(type.ToString());
		if(researchTransform == null) {
			GameObject researchObject = new GameObject(type.ToString());
			researchObject.transform.parent = targetRes.transform;
			researchObject.transform.localPosition = new Vector3(0,0,0);
			// Everything below needs a component class with this name that derives from
			// AbstractEconomicsObjectController.
			researchObject.AddComponent(type.Name+"Controller");
			AbstractEconomicsObjectModel _model = (AbstractEconomicsObjectModel)System.Activator.CreateInstance(type);
			_model.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForObjectLevel(type, level), _model);
			_model.Level = level;
			// FormDependencies gets the controller's runtime type, which matches the
			// controller-type keys the building path passes, together with the research grade
			// table.
			_model.Dependencies = AdaptersManager.Instance().FormDependencies(researchObject.GetComponent(type.Name+"Controller").GetType(), AdaptersManager.Instance().
				InitialInfo.researchGradeTableAdapter.technologyRestrictions, AdaptersManager.Instance().InitialInfo.researchGradeTableAdapter.structureRestrictions,
				AdaptersManager.Instance().InitialInfo.researchGradeTableAdapter.researchType);
			AddCurrentResearchToQueue(type, _model);
			_model.controll = researchObject.GetComponent<AbstractEconomicsObjectController>();
			researchObject.GetComponent<AbstractEconomicsObjectController>().Model = _model;
			// The cast needs the model type to derive from AbstractScienceEntity; otherwise it
			// throws InvalidCastException.
			return (AbstractScienceEntity)_model;
		} else {
			// Reuse path: the stored model is upgraded in place, and Dependencies are left as they
			// were.
			AbstractEconomicsObjectModel _model = researchTransform.GetComponent<AbstractEconomicsObjectController>().Model;
			_model.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForObjectLevel (type, level), _model);
			_model.Level = level;
			AddCurrentResearchToQueue(type, _model);
			researchTransform.GetComponent<AbstractEconomicsObjectController>().Model = _model;
			return (AbstractScienceEntity)researchTransform.GetComponent<AbstractEconomicsObjectController>().Model;
		}

	}

	/// <summary>
	/// Matches the server's structureName against the research's server name from
	/// _typeControllerPair, by its controller; status 1 marks a running upgrade. Every matching entry adds its own build-queue task.
	/// </summary>
	private void AddCurrentResearchToQueue(Type type, AbstractEconomicsObjectModel model) {
		// A null structureName skips the check; the lookup below runs once for each entry, so an
		// empty array never reaches it.
		if (AdaptersManager.Instance().InitialInfo.currentGraidindStructuresAndResearches.structureName != null) {
			for (int i = 0; i < AdaptersManager.Instance().InitialInfo.currentGraidindStructuresAndResearches.structureName.Length; i++) {
				// Type.GetType with a bare name returns null when it cannot resolve the name, and
				// a null key makes the dictionary indexer throw ArgumentNullException.
				// structureName, status, gradeTimeRemaining and gradeTime are parallel arrays read
				// at the same index i. For example, SpyTechnology gives SpyTechnologyController,
				// whose stored name is SpyTechnology.
				if (AdaptersManager.Instance().InitialInfo.currentGraidindStructuresAndResearches.structureName[i].Equals (_typeControllerPair[Type.GetType(type.Name + "Controller")]) && AdaptersManager.Instance().
					InitialInfo.currentGraidindStructuresAndResearches.status[i] == 1) {
					model.state = State.UPGRADING;
					int _timeRemaining = AdaptersManager.Instance().InitialInfo.currentGraidindStructuresAndResearches.gradeTimeRemaining[i];
					int _chargingTime = AdaptersManager.Instance().InitialInfo.currentGraidindStructuresAndResearches.gradeTime[i];
					EntityManager.GetInstance ().TaskQueue.AddToBuildQueue (model, _timeRemaining, _chargingTime);
				}
			}
		}
	}

	private void AddCurrentBuildingToQueue(Type type, GameObject building, AbstractEconomicsObjectModel model) {
		// The Mothership check comes first because the Mothership has no entry in
		// _typeControllerPair; a null structureName adds nothing.
		if (!type.Equals (typeof(MainShipController)) && AdaptersManager.Instance().InitialInfo.currentGraidindStructuresAndResearches.structureName != null) {
			for (int i = 0; i < AdaptersManager.Instance().InitialInfo.currentGraidindStructuresAndResearches.structureName.Length; i++) {
				// Matches on the stored server name, for example ResearchLab for
				// ResearchLabController or MetallStorage for Storage1Controller.
				if (AdaptersManager.Instance().InitialInfo.currentGraidindStructuresAndResearches.structureName[i].Equals (_typeControllerPair[type].ToString()) && AdaptersManager.Instance().
					InitialInfo.currentGraidindStructuresAndResearches.status [i] == 1) {
					model.state = State.UPGRADING;
					int _timeRemaining = AdaptersManager.Instance().InitialInfo.currentGraidindStructuresAndResearches.gradeTimeRemaining [i];
					int _chargingTime = AdaptersManager.Instance().InitialInfo.currentGraidindStructuresAndResearches.gradeTime [i];
					EntityManager.GetInstance ().TaskQueue.AddToBuildQueue (model, _timeRemaining, _chargingTime);
					// Besides being queued, a running upgrade spawns workers and, when a
					// Build_Upgrade child exists, starts it with the same remaining and total
					// times.
					building.GetComponent<AbstractEconomicsObjectController> ().InstantiateWorkers ();
					if (building.GetComponentInChildren<Build_Upgrade> () != null) {
						building.GetComponentInChildren<Build_Upgrade> ().build_and_upgrade (AdaptersManager.Instance ().InitialInfo.currentGraidindStructuresAndResearches.gradeTimeRemaining [i],
							AdaptersManager.Instance ().InitialInfo.currentGraidindStructuresAndResearches.gradeTime [i]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets a building's visual state for its level and leaves the Mothership untouched. At level
	/// 0, the Build_Upgrade child, if any, is hidden and every Initiate component found is
	/// disabled. At level 3, the Build_Upgrade child gets setLevel(3) and the Initiate components
	/// are enabled.
	/// </summary>
	private static void SetGologramAndColliders(Type type, int level, GameObject building) {
		if (!type.Equals (typeof(MainShipController))) {
			if (building.GetComponentInChildren<Build_Upgrade> () != null) {
				building.GetComponentInChildren<Build_Upgrade> ().setLevel (level);
			}
			if (level == 0 && building.GetComponentInChildren<Build_Upgrade> () != null) {
				building.GetComponentInChildren<Build_Upgrade> ().Hide (level);
			}
			// GetComponentsInChildren without includeInactive returns only components on active
			// objects, so components under inactive children keep their state.
			Initiate[] gologrammCollider = building.GetComponentsInChildren<Initiate>();
			foreach(Initiate initiate in gologrammCollider) {
				if (level > 0) {
					initiate.enabled = true;
				} else {
					initiate.enabled = false;
				}
			}
		}
	}
}
