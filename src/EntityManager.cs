/*
 * Keeps the base's economy totals: resource amounts, coins, energy use, production and factor.
 * Storage capacities and building levels are read from controllers under
 * InteractiveObjectsController on each access. Start adds a Queue component and builds buildings
 * and research from the adapters manager's initial state through BuildManager. It then computes
 * energy, refills the ship build queue and loads resource totals; InitAfterResume repeats this
 * after clearing the queue. Technology upgrades go straight to the Queue, while ship orders go to
 * the server first and are charged only when it accepts them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;


public class EntityManager : MonoBehaviour {
	/// <summary>
	/// Searched again on every property read below, since nothing is cached, so each value reflects
	/// the controller's current model.
	/// </summary>
	public GameObject			InteractiveObjectsController;
	
	/// <summary>
	/// Returns the shipyard model's level as a float; the setter accepts and drops any assigned
	/// value.
	/// </summary>
	public float ShipYardDivider {
		get{
			var shipYardController = InteractiveObjectsController.GetComponentInChildren<ShipYardController>();
			var shipYardModel = shipYardController.Model;
			return shipYardModel.Level;
		}
		set{}
	}
	public float ResLabDivider {
		get{
			var researchLabController = InteractiveObjectsController.GetComponentInChildren<ResearchLabController>();
			var researchLabModel = researchLabController.Model;
			return researchLabModel.Level;
		}
		set{}
	}
	public float Fabric1Divider {
		get{
			var fabric1Controller = InteractiveObjectsController.GetComponentInChildren<Fabric1Controller>();
			var fabric1Model = fabric1Controller.Model;
			return fabric1Model.Level;
		}
		set{}
	}
	public float EnergyBase2NeedDeuterium {
		get{
			var energyBase2Controller = InteractiveObjectsController.GetComponentInChildren<EnergyBase2Controller>();
			var energyBase2Model = energyBase2Controller.Model as EnergyBase2Model;
			return energyBase2Model.EnergyConsumption;
		}
		set{}
	}
	public float EnergyTechnjlogyLevel {
		get{
			var energyTechnologyController = InteractiveObjectsController.GetComponentInChildren<EnergyTechnologyController>();
			var energyTechnologyModel = energyTechnologyController.Model;
			return energyTechnologyModel.Level;
		}
		set{}
	}
	/// <summary>
	/// Level 0 or below gives 1, otherwise twice the level: level 3 gives 6.
	/// </summary>
	public float Fabric2Divider {
		get{
			var fabric2Controller = InteractiveObjectsController.GetComponentInChildren<Fabric2Controller>();
			var fabric2Model = fabric2Controller.Model;
			return (0 >= fabric2Model.Level) ? 1 : 2 * fabric2Model.Level;
		}
		set{}
	}
	/// <summary>
	/// The setter truncates to int, so assigning 1500.9 stores 1500; the same holds for the two
	/// capacities below.
	/// </summary>
	public float TotalR1Capacity {
		get{
			var storage1Controller = InteractiveObjectsController.GetComponentInChildren<Storage1Controller>();
			var storage1Model = storage1Controller.Model as Storage1Model;
			return storage1Model.Capacity;
		}
		set{
			var storage1Controller = InteractiveObjectsController.GetComponentInChildren<Storage1Controller>();
			var storage1Model = storage1Controller.Model as Storage1Model;
			storage1Model.Capacity = (int)value;
		}
	}	
	public float TotalR2Capacity {
		get{
			var storage2Controller = InteractiveObjectsController.GetComponentInChildren<Storage2Controller>();
			var storage2Model = storage2Controller.Model as Storage2Model;
			return storage2Model.Capacity;
		}
		set{
			var storage2Controller = InteractiveObjectsController.GetComponentInChildren<Storage2Controller>();
			var storage2Model = storage2Controller.Model as Storage2Model;
			storage2Model.Capacity = (int)value;		
		}
	}
	public float TotalR3Capacity {
		get{
			var storage3Controller = InteractiveObjectsController.GetComponentInChildren<Storage3Controller>();
			var storage3Model = storage3Controller.Model as Storage3Model;
			return storage3Model.Capacity;
		}
		set{
			var storage3Controller = InteractiveObjectsController.GetComponentInChildren<Storage3Controller>();
			var storage3Model = storage3Controller.Model as Storage3Model;
			storage3Model.Capacity = (int)value;
		}
	}
	/// <summary>
	/// Loaded from the adapters manager's initial info in Start and InitAfterResume, and reduced
	/// when the server accepts a ship order.
	/// </summary>
	public double	TotalR1InStorages {get ; set;}
	public double	TotalR2InStorages {get ; set;}
	public double	TotalR3InStorages {get ; set;}
	public float		TotalEnergyUse {get ; set;}
	public float		TotalEnergyProduce {get ; set;}
	public float TotalEnergyFactor {get ;set;}
	public float TotalCoins  {get ;set;}
	/// <summary>
	/// Research entities keyed by their type, filled from the initial state; GetTechnologyLevel and
	/// UpgradeTechnology throw KeyNotFoundException for a type not added here.
	/// </summary>
	Dictionary<Type,AbstractScienceEntity> _tecnologies;
	AdaptersManager _adaptersManager;
	
	public Queue TaskQueue;
	public BuildManager _buildManager;
	public static EntityManager _instance;
	
	public static EntityManager GetInstance()
	{
		if( _instance == null )
		{
			_instance = new EntityManager();
		}
		return _instance;
	}
	
   // Use this for initialization
	void Start () {	
		_tecnologies = new Dictionary<Type, AbstractScienceEntity>();
		
		_adaptersManager = AdaptersManager.Instance();
		
		// TaskQueue must exist before Init runs, because Init adds ship build entries to it.
		gameObject.AddComponent<GUIScience>();
		gameObject.AddComponent<Queue>();
		
		TaskQueue = gameObject.GetComponent<Queue>();
		
		// Found by object name; Init needs it to instantiate buildings and research.
		_buildManager = GameObject.Find("BuildManager").GetComponent<BuildManager>();
		// Set before Init because CountEnergyFactor reads both energy totals through GetInstance,
		// which must already return this component.
		_instance = this;
	
		Init();
	
		// Read only after Init has built the objects and queues.
		TotalR1InStorages 			= _adaptersManager.InitialInfo.metallAmount;
		TotalR2InStorages			= _adaptersManager.InitialInfo.crystalAmount;
		TotalR3InStorages 			= _adaptersManager.InitialInfo.deuteriumAmount;
		TotalCoins 					= _adaptersManager.InitialInfo.coinsAmount;

	}
	

	
	/// <summary>
	/// Unlike Init, this first empties the task queue, and after rebuilding it also reloads
	/// resources and coins.
	/// </summary>
	public void InitAfterResume()
	{
		
		var initial = _adaptersManager.InitialObjectsState();
		// Emptied so that adding the same types again does not throw ArgumentException for a
		// duplicate key.
		_tecnologies.Clear();
		
		TaskQueue.ClearAllQueue();
		for(int i = 0; i < initial.Count; i++)
		{
			// IsSubclassOf is strict, so AbstractScienceEntity itself would be sent to
			// InstantiateBuilding.
			if( initial[i].Key.IsSubclassOf( typeof(AbstractScienceEntity) ) )
			{
				_tecnologies.Add( initial[i].Key,_buildManager.InstantiateResearch( initial[i].Key , initial[i].Value));
			}
			else
			{
				_buildManager.InstantiateBuilding( initial[i].Key , initial[i].Value );
			}
		}
		
		// Order matters: the factor divides the two totals computed just before it.
		CountEnergyUse();
		CountEnergyProduce();
		CountEnergyFactor();
		for(int i = 0; i< _adaptersManager.InitialInfo.shipBuildQueueAdapter.Length; i++)
		{
			float lastShipGradeTime;
			// -1 marks no partly built ship, so the first ship takes the full single time:
			// remaining 12 and single 30 gives 12, while remaining -1 gives 30.
			if(_adaptersManager.InitialInfo.shipBuildQueueAdapter[i].lastGradedShipRemainingTimeSeconds != -1)
			{
				lastShipGradeTime = _adaptersManager.InitialInfo.shipBuildQueueAdapter[i].lastGradedShipRemainingTimeSeconds;
			}
			else
			{
				lastShipGradeTime = _adaptersManager.InitialInfo.shipBuildQueueAdapter[i].singleShipGradeTimeSeconds;
			}
			
			TaskQueue.AddToBuildShipQueue(_adaptersManager.InitialInfo.shipBuildQueueAdapter[i].shipType, lastShipGradeTime, _adaptersManager.InitialInfo.shipBuildQueueAdapter[i].shipAmount, _adaptersManager.InitialInfo.shipBuildQueueAdapter[i].singleShipGradeTimeSeconds);
		}
		
		TotalR1InStorages 			= _adaptersManager.InitialInfo.metallAmount;
		TotalR2InStorages			= _adaptersManager.InitialInfo.crystalAmount;
		TotalR3InStorages 			= _adaptersManager.InitialInfo.deuteriumAmount;
		TotalCoins 					= _adaptersManager.InitialInfo.coinsAmount;
		// The Credit text shows the new coins, as after an acceleration; the warning may have hidden the quick menu.
		QuickMenuHandlerScript camQuick = (QuickMenuHandlerScript)FindObjectOfType(typeof(QuickMenuHandlerScript));
		if (camQuick != null)
			camQuick.SetCredits();
	}
	
	/// <summary>
	/// Same loading as InitAfterResume without queue clearing; Start loads resource totals after
	/// this returns.
	/// </summary>
	void Init()
	{
		var initial = _adaptersManager.InitialObjectsState();
		_tecnologies.Clear();
		for(int i = 0; i < initial.Count; i++)
		{
			if( initial[i].Key.IsSubclassOf( typeof(AbstractScienceEntity) ) )
			{
				_tecnologies.Add( initial[i].Key,_buildManager.InstantiateResearch( initial[i].Key , initial[i].Value));
			}
			else
			{
				_buildManager.InstantiateBuilding( initial[i].Key , initial[i].Value );
			}
		}		
		CountEnergyUse();
		CountEnergyProduce();
		CountEnergyFactor();
		for(int i = 0; i< _adaptersManager.InitialInfo.shipBuildQueueAdapter.Length; i++)
		{
			float lastShipGradeTime;
			if(_adaptersManager.InitialInfo.shipBuildQueueAdapter[i].lastGradedShipRemainingTimeSeconds != -1)
			{
				lastShipGradeTime = _adaptersManager.InitialInfo.shipBuildQueueAdapter[i].lastGradedShipRemainingTimeSeconds;
			}
			else
			{
				lastShipGradeTime = _adaptersManager.InitialInfo.shipBuildQueueAdapter[i].singleShipGradeTimeSeconds;
			}
			
			TaskQueue.AddToBuildShipQueue(_adaptersManager.InitialInfo.shipBuildQueueAdapter[i].shipType, lastShipGradeTime, _adaptersManager.InitialInfo.shipBuildQueueAdapter[i].shipAmount, _adaptersManager.InitialInfo.shipBuildQueueAdapter[i].singleShipGradeTimeSeconds);
		}
   }
	
	
	
	public int GetTechnologyLevel(Type type)
	{
		return _tecnologies[type].Level;
	}
	
	/// <summary>
	/// Queues an upgrade to Level+1 using that level's price time, passed both as float and
	/// truncated int: 90.7 seconds gives 90.7 and 90.
	/// </summary>
	public void UpgradeTechnology(Type type)
	{
		float upgradeTime = _adaptersManager.UpgradePriceForObjectLevel(_tecnologies[type].GetType(),_tecnologies[type].Level+1).Time;
		TaskQueue.AddToBuildQueue(_tecnologies[type], upgradeTime,(int)upgradeTime);
	}
	
	public void CountEnergyUse()
	{
		// GetComponentsInChildren skips inactive objects by default, and no matching controllers
		// leaves the sum at 0.
		var controllers = InteractiveObjectsController.GetComponentsInChildren<AbstractEconomicsObjectController>();																			
		
		int sum = 0;
		
		for(int i = 0; i < controllers.Length; i++)
		{
			// Only models deriving from AbstractResourceBaseModel count toward consumption.
			if(controllers[i].Model.GetType().IsSubclassOf(typeof(AbstractResourceBaseModel)))
			{
				sum += ((AbstractResourceBaseModel)controllers[i].Model).EnergyConsumption;
			}
		}
		TotalEnergyUse = sum;
	}
	
	public void CountEnergyProduce()
	{
		var controllers = InteractiveObjectsController.GetComponentsInChildren<AbstractEconomicsObjectController>();																			
		
		int sum = 0;
		for(int i = 0; i< controllers.Length; i++)
		{
			// Only models deriving from AbstractEnergyBaseModel count toward production.
			if(controllers[i].Model.GetType().IsSubclassOf(typeof(AbstractEnergyBaseModel)))
			{
				sum += ((AbstractEnergyBaseModel)controllers[i].Model).EnergyProduction;
			}
		}
		TotalEnergyProduce = sum;
	}
	public void CountEnergyFactor()
	{
		// Production divided by use, capped at 1. Example: 300/400 gives 0.75 and 500/400 gives 1.
		// Zero use gives Infinity, or NaN when production is zero too; either becomes 1.
		float factor = EntityManager.GetInstance().TotalEnergyProduce/EntityManager.GetInstance().TotalEnergyUse;
		if(factor >= 1.0 || float.IsNaN(factor))
		{
			TotalEnergyFactor = 1f;
		}
		else
		{
			TotalEnergyFactor = factor;
		}
	}
	
	/// <summary>
	/// For type "3" and amount 5 the URL is server + "buildShip/" + UID + "/3/5". Number and time
	/// are not sent; they are kept for queuing when the answer arrives. While an order is pending,
	/// coroutineGoS is true and a new order is not sent.
	/// </summary>
	public void BuildSheep(string type, int number, int amount, int time)
	{
		string url = string.Empty;
		url = UniverseSystemInfo.server+"buildShip/"+
				UniverseSystemInfo.UID.ToString()+"/"+
				type.ToString()+
				"/"+amount.ToString();
				
		Debug.Log(url);
		if(!coroutineGoS)
			StartCoroutine(BuildSheepC(url, number, time, amount));
	}
	public bool coroutineGoS =false;
	
	/// <summary>
	/// Queues and charges only the amount the server confirms in answ.shipAmount; time serves as
	/// both the first ship's time and the per-ship time.
	/// </summary>
	IEnumerator BuildSheepC(string url, int number, int time, int amount)
	{
		coroutineGoS = true;
		Debug.Log("Start load - "+coroutineGoS);
		try
		{
			WWW www = new WWW(url);
			yield return www;
		
			Debug.Log("End load - "+coroutineGoS);
			if(www.error == null)
			{
				answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
				if(answ.mAnswer && answ.shipAmount>0)
				{
					GetInstance().TaskQueue.AddToBuildShipQueue(number, time, answ.shipAmount, time);
					var mainMenu = FindObjectOfType(typeof (MainMovieClipBehaviour)) as MainMovieClipBehaviour;
					if (mainMenu.needHideGuiTarget == MainMovieClipBehaviour.MainGUIBuildings.ShipYard && mainMenu.curentShipYardLeftButton != null)
					{
						mainMenu.shipBuildNum.text = "0";
					}
					Price price = AdaptersManager.Instance().UpgradePriceForShip(number, answ.shipAmount);				
					GetInstance().TotalR1InStorages -= price.R1Amount;
					GetInstance().TotalR2InStorages -= price.R2Amount;
					GetInstance().TotalR3InStorages -= price.R3Amount;
					Debug.Log("new Time - "+ price.Time);
				}
				// Shown for any answer that arrived without a transport error, accepted or not.
				GUIMain.statusText = answ.mAnswerDescription.ToString();
			}
			else
			{
				Debug.Log(www.error);
			}
			www.Dispose();
			// The flag stays set for 0.1 seconds more before finally clears it.
			yield return new WaitForSeconds(0.1f);
		}
		finally
		{
			// Also cleared when a malformed answer throws, so later orders are still sent.
			coroutineGoS = false;
		}
	}
	/// <summary>
	/// Last parsed server answer, replaced by each order.
	/// </summary>
	public UpgradeAnswerAdapter answ;
}
