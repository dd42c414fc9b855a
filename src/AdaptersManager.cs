/*
 * Loads the player's account state from the game server and turns it into the tables and global
 * values the rest of the game reads. Awake starts loadJSON once. That coroutine fetches the user
 * adapter and stores it in InitialInfo, then builds the price table, the map from server names to
 * types, and the global ship counts. It then loads the "Base" scene and starts fetches for the
 * neighbouring systems, messages and quests. Other code reaches this object through the static
 * Instance to get per-level models, upgrade prices, ship prices and dependency lists, all of which
 * read the dictionaries built here. When the app resumes after a pause, the same request is
 * repeated and those tables are rebuilt without reloading the scene.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using UnityEngine;

public class AdaptersManager: MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake from this same component and returned by Instance, so it stays null until
	/// the first Awake has run.
	/// </summary>
	private static AdaptersManager _instance;
	
	//цена зданий
	private Dictionary<Type, BaseBuildingBlueprint> _basePrices;
	//формирование моделей
	private Dictionary<Type,AbstractEconomicsObjectModel> _baseBlueprints;
	//с каким именем с сервера сопоставлять тип
	private Dictionary<string,Type> _dependencyTypes;
	
	private bool canLoadLevel=false;
	
	private AdaptersManager()
	{
	}
	
	public InitialInfoAdapter InitialInfo { get; set; }
	
	public SystemInhabitantsAdapter mySystem { get; set; }
	/// <summary>
	/// Filled by loadRightSystem with the system numbered one above the one passed in; it stays as
	/// it was when that request fails.
	/// </summary>
	public SystemInhabitantsAdapter myRightSystem { get; set; }
	/// <summary>
	/// Filled by loadLeftSystem with the system numbered one below the one passed in.
	/// </summary>
	public SystemInhabitantsAdapter myLeftSystem { get; set; }
	
	public SystemInhabitantsAdapter currentSystem { get; set; }
	
	//переменные для военного
	
	public bool IamFensanix = false;
	
	public int AtakerLightFigthers;
	public int DefenceLightFigthers;
	
	public int AtakerHeavyFigthers;
	public int DefenceHeavyFigthers;
	
	public int AtakerCruzers;
	public int DefenceCruzers;
	
	public int AtakerBattleShips;
	public int DefenceBattleShips;
	
	public int AtakerBattleCrusers;
	public int DefenceBattleCrusers;
	
	public int AtakerBombers;
	public int DefenceBombers;
	
	public int AtakerDestroyers;
	public int DefenceDestroyers;
	
	
	/// <summary>
	/// These defence-side counts have no attacker counterpart, unlike the paired fields above.
	/// </summary>
	public int DefenceRockets;
	public int DefenceLightLasers;
	public int DefenceHeavyLasers;
	public int DefenceIonCannon;
	public int DefenceGauss;
	public int DefencePlasma;
	
	/// <summary>
	/// Unity calls this with true when the app goes to the background and false when it returns.
	/// Only the return starts a refresh, which re-fetches account state without reloading the
	/// scene.
	/// </summary>
	public void OnApplicationPause(bool paused)
	{
        
        if (paused == true)
        {
            //pause
        }
        else
        {
            //unpaused
            Debug.Log("was pause");
            StartCoroutine(loadUpdateOnResumeJSON());
        }
	}

    public bool once=true;

    /// <summary>
    /// DontDestroyOnLoad keeps this object, with InitialInfo and the dictionaries, alive across the
    /// LoadLevel("Base") that loadJSON performs. The once flag stops repeated fetches. loadJSON's
    /// error branch sets once back to true and calls Awake again, which is how a failed request is
    /// retried.
    /// </summary>
    public void Awake()
    {
        Application.targetFrameRate = 30;
        DontDestroyOnLoad(this.gameObject);
        if(once){
            once = false;
            StartCoroutine(loadJSON());
            // GetComponent returns this same component. A retry through Awake assigns it again to
            // the same value.
            _instance = GetComponent<AdaptersManager>();
        }
	}
    

    /// <summary>
    /// Runs the startup sequence: request, parse, then build the tables, then the scene change,
    /// then the follow-up requests. In demo mode it skips the server entirely.
    /// </summary>
    private IEnumerator loadJSON()
    {
        if (!UniverseSystemInfo.Demo)
        {
            // The URL is the server base, the UID, a literal segment and a random integer from 1
            // to 99999 (Random.Range with ints excludes the upper bound), so consecutive requests
            // use different URLs.
            WWW www = new WWW(UniverseSystemInfo.server + "getUserAdapter/"+UniverseSystemInfo.UID+"/vasya" + UnityEngine.Random.Range(1, 100000));
            Debug.Log(UniverseSystemInfo.UID);
            // Suspends the coroutine until the download finishes or fails.
            yield return www;
            Debug.Log(www.text);
            if (www.error == null)
            {
                InitialInfo = JsonMapper.ToObject<InitialInfoAdapter>(www.text);
                canLoadLevel=true;
                // After parsing, waits two seconds before building the tables and changing scene.
                yield return new WaitForSeconds(2);

                // These must run before anything in the Base scene asks for prices, models or
                // dependencies. Those methods index _basePrices and _dependencyTypes, and a
                // missing table or key throws.
                InitPrices();
                InitDependencyTypes();

                InitShips();
          

                Application.LoadLevel("Base");
          

                // Finds the ConstellationInfo in the scene, then asks it to show the player's
                // constellation and the planet identified by star number and constellation number.
                ConstellationInfo constel= FindObjectOfType(typeof (ConstellationInfo)) as ConstellationInfo;
                constel.LoadConsteletionForMe (InitialInfo.userPlanet.constellationNumber);
                constel.LoadPlanetForMe (InitialInfo.userPlanet.starNumber,InitialInfo.userPlanet.constellationNumber);
                // The left and right neighbours are the player's constellation number minus one
                // and plus one. Each runs in its own coroutine, so they can finish in either
                // order.
                loadLeftSystemInfo (InitialInfo.userPlanet.constellationNumber);
                loadRightSystemInfo (InitialInfo.userPlanet.constellationNumber);

                //Вначале игры загрузка всех сообщений. getMessages.
                StartCoroutine(loadMessages());
                StartCoroutine(loadAllQuest());
            }
            else
            {
                // Retries at once by re-entering Awake. There is no delay and no attempt count, so
                // retrying continues until a request succeeds.
                Debug.Log("Reload");
                once=true;
                Awake();
            }
        }
        else
        {
            // Demo mode never contacts the server. It waits two seconds and loads the "Demo Kick"
            // scene, leaving InitialInfo null.
            yield return new WaitForSeconds(2);
            Application.LoadLevel("Demo Kick");
            
            
        }
    }

    /// <summary>
    /// Repeats loadJSON's request and rebuilds the tables, but loads no scene and does not fetch
    /// neighbours, messages or quests. On an error nothing changes, so the previous InitialInfo and
    /// tables stay in use.
    /// </summary>
    private IEnumerator loadUpdateOnResumeJSON()
    {
        if (!UniverseSystemInfo.Demo)
        {
            WWW www = new WWW(UniverseSystemInfo.server + "getUserAdapter/"+UniverseSystemInfo.UID+"/vasya" + UnityEngine.Random.Range(1, 100000));
            Debug.Log(UniverseSystemInfo.UID);
            yield return www;
            Debug.Log(www.text);
            if (www.error == null)
            {
                InitialInfo = JsonMapper.ToObject<InitialInfoAdapter>(www.text);

                InitPrices();
                InitDependencyTypes();

                InitShips();

                // EntityManager is told to re-read the new state only while the Base scene is
                // loaded.
                if (Application.loadedLevelName.Equals("Base")) {
                    EntityManager.GetInstance ().InitAfterResume ();
                }

            }

        }
    }

    /// <summary>
    /// Copies the server's ship and defence counts into UniverseSystemInfo.Ships in a fixed order.
    /// Indices 0 to 13 hold ships and 14 to 21 hold defences and shield domes, and code reading
    /// Ships by index depends on this order. Each call also clears all three attack fleets and
    /// marks them and the recycler fleet as not flying, so a resume resets fleet state.
    /// AttackFleets and AttackFleetsFly must already have at least three elements.
    /// </summary>
    private void InitShips()
    {
        UniverseSystemInfo.Ships = new int[22];

        UniverseSystemInfo.AttackFleets[0] = new int[22];
        UniverseSystemInfo.AttackFleets[1] = new int[22];
        UniverseSystemInfo.AttackFleets[2] = new int[22];

        UniverseSystemInfo.AttackFleetsFly[0] = false;
        UniverseSystemInfo.AttackFleetsFly[1] = false;
        UniverseSystemInfo.AttackFleetsFly[2] = false;
        UniverseSystemInfo.RecyclerFleetFly = false;
        UniverseSystemInfo.Ships[0] = InitialInfo.userShipAmountAdapter.lightFighterAmount;
        UniverseSystemInfo.Ships[1] =InitialInfo.userShipAmountAdapter.solarSatelliteAmount;
        UniverseSystemInfo.Ships[2] = InitialInfo.userShipAmountAdapter.smallCargoShipAmount;
        UniverseSystemInfo.Ships[3] = InitialInfo.userShipAmountAdapter.espionageProbeAmount;
        UniverseSystemInfo.Ships[4] = InitialInfo.userShipAmountAdapter.heavyFighterAmount;
        UniverseSystemInfo.Ships[5] = InitialInfo.userShipAmountAdapter.largeCargoShipAmount;
        UniverseSystemInfo.Ships[6] = InitialInfo.userShipAmountAdapter.recyclerAmount; 
        UniverseSystemInfo.Ships[7] = InitialInfo.userShipAmountAdapter.colonyShipAmount;
        UniverseSystemInfo.Ships[8] = InitialInfo.userShipAmountAdapter.cruiserAmount;
        UniverseSystemInfo.Ships[9] = InitialInfo.userShipAmountAdapter.battleShipAmount;
        UniverseSystemInfo.Ships[10] = InitialInfo.userShipAmountAdapter.battleCruiserAmount;
        UniverseSystemInfo.Ships[11] = InitialInfo.userShipAmountAdapter.bomberAmount;
        UniverseSystemInfo.Ships[12] =  InitialInfo.userShipAmountAdapter.destroyerAmount;
        UniverseSystemInfo.Ships[13] =  InitialInfo.userShipAmountAdapter.deathStarAmount;
        UniverseSystemInfo.Ships[14] = InitialInfo.userShipAmountAdapter.rocketLauncherAmount;
        UniverseSystemInfo.Ships[15] = InitialInfo.userShipAmountAdapter.smallShieldDome;
        UniverseSystemInfo.Ships[16] = InitialInfo.userShipAmountAdapter.lightLaserAmount;
        UniverseSystemInfo.Ships[17] =InitialInfo.userShipAmountAdapter.heavyLaserAmount;
        UniverseSystemInfo.Ships[18] =  InitialInfo.userShipAmountAdapter.ionCannonAmount;
        UniverseSystemInfo.Ships[19] = InitialInfo.userShipAmountAdapter.largeShieldDome;
        UniverseSystemInfo.Ships[20] = InitialInfo.userShipAmountAdapter.gaussCannonAmount;
        UniverseSystemInfo.Ships[21] = InitialInfo.userShipAmountAdapter.plasmaTurretAmount;
    }

    /// <summary>
    /// On success this replaces UniverseSystemInfo.messages with the parsed adapter; on error the
    /// previous value is kept.
    /// </summary>
    private IEnumerator loadMessages()
    {
        string url = UniverseSystemInfo.server + "getMessages/" + UniverseSystemInfo.UID;
        Debug.Log(url);
        WWW www = new WWW(url);
        yield return www;
        Debug.Log(www.text);
        if (www.error == null)
        {

            UniverseSystemInfo.messages = JsonMapper.ToObject<MessagesAdapter>(www.text);
        }
    }

    /// <summary>
    /// Called only at startup, not on resume, so the QuestsHandler receives each fetched quest once
    /// per session start. Every entry in the parsed list is passed to addQuest in order.
    /// </summary>
    private IEnumerator loadAllQuest()
    {
        string url = UniverseSystemInfo.server + "getAvailableQuests/" + UniverseSystemInfo.UID;
        Debug.Log(url);
        WWW www = new WWW(url);
        yield return www;
        Debug.Log(www.text);
        if (www.error == null)
        {
            QuestsHandler handler = FindObjectOfType(typeof(QuestsHandler)) as QuestsHandler;
            Quest questList = JsonMapper.ToObject<Quest>(www.text);
            for (int i = 0; i < questList.quests.Count; i++) {
                handler.addQuest (questList.quests[i]);
            }

        }
    }

    /// <summary>
    /// This wrapper and the one below let other objects start the fetch on this persistent object.
    /// The argument is the current system number, and the neighbour number is computed inside the
    /// coroutine.
    /// </summary>
    public void loadLeftSystemInfo(int currentSystem)
    {
       StartCoroutine(loadLeftSystem(currentSystem));
    }

    public void loadRightSystemInfo(int currentSystem)
    {
       StartCoroutine(loadRightSystem(currentSystem));
    }

    /// <summary>
    /// Nothing clamps the number. For system 0 this requests system -1.
    /// </summary>
    private IEnumerator loadLeftSystem(int currentSystemSelect)
    {


        Debug.Log(UniverseSystemInfo.server + "getSystemInhabitantsAdapter/" + (currentSystemSelect - 1));
        WWW www;
        www = new WWW(UniverseSystemInfo.server + "getSystemInhabitantsAdapter/" + (currentSystemSelect - 1));

        yield return www;
        Debug.Log(www.text);
        if (www.error == null)
        {
            myLeftSystem = new SystemInhabitantsAdapter();
            myLeftSystem = JsonMapper.ToObject<SystemInhabitantsAdapter>(www.text);

        }
    }

    private IEnumerator loadRightSystem(int currentSystemSelect)
    {
        WWW www;
        www = new WWW(UniverseSystemInfo.server + "getSystemInhabitantsAdapter/" + (currentSystemSelect + 1));
        yield return www;
        Debug.Log(www.text);
        if (www.error == null)
        {

            myRightSystem = new SystemInhabitantsAdapter();
            myRightSystem = JsonMapper.ToObject<SystemInhabitantsAdapter>(www.text);


        }
    }

	
	/// <summary>
	/// Returns null before the first Awake.
	/// </summary>
	public static AdaptersManager Instance()
	{
		return _instance;
	}

	/// <summary>
	/// Pairs each building controller or technology type with its level from InitialInfo. Before
	/// the fetch completes, and in demo mode, InitialInfo is null and the list holds only
	/// MainShipController at level 1. MainShipController is always given level 1. Research entries
	/// use technology types such as EnergyTechnology, while building entries use controller types.
	/// </summary>
	public List<KeyValuePair<Type,int>> InitialObjectsState()
	{
		List<KeyValuePair<Type,int>> states=new List<KeyValuePair<Type,int>>();
		if(InitialInfo==null){
			states.Add(new KeyValuePair<Type, int>(typeof(MainShipController),1));
			return states;
		}
		states.Add(new KeyValuePair<Type, int>(typeof(EnergyTechnology),InitialInfo.userResearchesLevelsAdapter.energyTechnology));
		states.Add(new KeyValuePair<Type, int>(typeof(ShipYardController),InitialInfo.userBuildingsLevelsAdapter.shipYardLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(EnergyBase2Controller),InitialInfo.userBuildingsLevelsAdapter.termoEnergyCollector));
		states.Add(new KeyValuePair<Type, int>(typeof(MainShipController),1));
		states.Add(new KeyValuePair<Type, int>(typeof(ResourceBase1Controller),InitialInfo.userBuildingsLevelsAdapter.metallCollectorLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(ResourceBase2Controller),InitialInfo.userBuildingsLevelsAdapter.crystalCollectorLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(ResourceBase3Controller),InitialInfo.userBuildingsLevelsAdapter.deuteriumCollectorLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(EnergyBase1Controller),InitialInfo.userBuildingsLevelsAdapter.solarCollectorLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(Storage1Controller),InitialInfo.userBuildingsLevelsAdapter.metallStorageLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(Storage2Controller),InitialInfo.userBuildingsLevelsAdapter.crystallStorageLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(Storage3Controller),InitialInfo.userBuildingsLevelsAdapter.deuteriumStorageLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(Fabric1Controller),InitialInfo.userBuildingsLevelsAdapter.roboticFactoryLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(Fabric2Controller),InitialInfo.userBuildingsLevelsAdapter.naniteFactoryLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(ResearchLabController),InitialInfo.userBuildingsLevelsAdapter.researchLabLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(LaserTechnology),InitialInfo.userResearchesLevelsAdapter.laserTechnology));
		states.Add(new KeyValuePair<Type, int>(typeof(SpyTechnology),InitialInfo.userResearchesLevelsAdapter.spyTechnologyLevel));
		states.Add(new KeyValuePair<Type, int>(typeof(ComputerTechnology),InitialInfo.userResearchesLevelsAdapter.computerTechnology));
		states.Add(new KeyValuePair<Type, int>(typeof(HyperspaceTechnology),InitialInfo.userResearchesLevelsAdapter.hyperspaceTechnology));
		states.Add(new KeyValuePair<Type, int>(typeof(GravitronTechnology),InitialInfo.userResearchesLevelsAdapter.gravitonTechnology));
		states.Add(new KeyValuePair<Type, int>(typeof(Astrophysics),InitialInfo.userResearchesLevelsAdapter.astrophysics));
		states.Add(new KeyValuePair<Type, int>(typeof(IntergalacticalResearchNetwork),InitialInfo.userResearchesLevelsAdapter.intergalacticResearchNetwork));
		states.Add(new KeyValuePair<Type, int>(typeof(IonTechnology),InitialInfo.userResearchesLevelsAdapter.ionTechnology));
		states.Add(new KeyValuePair<Type, int>(typeof(PlasmaTechnology),InitialInfo.userResearchesLevelsAdapter.plasmaTechnology));
		states.Add(new KeyValuePair<Type, int>(typeof(HyperspaceDrive),InitialInfo.userResearchesLevelsAdapter.hyperspaceDrive));
		states.Add(new KeyValuePair<Type, int>(typeof(ImpulseDrive),InitialInfo.userResearchesLevelsAdapter.impulseDrive));
		states.Add(new KeyValuePair<Type, int>(typeof(CombustionDrive),InitialInfo.userResearchesLevelsAdapter.combustionDrive));
		states.Add(new KeyValuePair<Type, int>(typeof(ArmourTechnology),InitialInfo.userResearchesLevelsAdapter.armourTechnology));
		states.Add(new KeyValuePair<Type, int>(typeof(ShieldingTechnology),InitialInfo.userResearchesLevelsAdapter.shieldingTechnology));
		states.Add(new KeyValuePair<Type, int>(typeof(WeaponsTechnology),InitialInfo.userResearchesLevelsAdapter.weaponsTechnology));
		return states;
	}
    	
	/// <summary>
	/// Builds a fresh dictionary on each call, so rebuilding on resume does not collide with old
	/// keys. Within one table, a name that appears twice would make Dictionary.Add throw. Names not
	/// listed in a switch are skipped. Research prices are keyed by technology types and building
	/// prices by model types. That is the key UpgradePriceForObjectLevel and
	/// UpgradeBlueprintForObjectLevel must be given.
	/// </summary>
	private void InitPrices()
	{
		//формируем цены
		
		_basePrices=new Dictionary<Type, BaseBuildingBlueprint>();
		_basePrices.Add(typeof(MainShipModel),new BaseBuildingBlueprint(0,0,0,0,0));
		
		if(InitialInfo.researchGradeTableAdapter!=null){
			// The research table is optional. When present, its cost arrays are read at the same
			// index as researchType, so each must be at least as long. Research entries carry no
			// energy usage or production, so both are 0.
			for(int i=0;i<InitialInfo.researchGradeTableAdapter.researchType.Length;i++){
				switch(InitialInfo.researchGradeTableAdapter.researchType[i]){
				case "SpyTechnology":
					_basePrices.Add(typeof(SpyTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "ComputerTechnology":
					_basePrices.Add(typeof(ComputerTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));		
					break;
				case "WeaponsTechnology":
					_basePrices.Add(typeof(WeaponsTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "ShieldingTechnology":
					_basePrices.Add(typeof(ShieldingTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "ArmourTechnology":
					_basePrices.Add(typeof(ArmourTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "EnergyTechnology":
					_basePrices.Add(typeof(EnergyTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "HyperspaceTechnology":
					_basePrices.Add(typeof(HyperspaceTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "CombustionDrive":
					_basePrices.Add(typeof(CombustionDrive),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "ImpulseDrive":
					_basePrices.Add(typeof(ImpulseDrive),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "HyperspaceDrive":
					_basePrices.Add(typeof(HyperspaceDrive),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "LaserTechnology":
					_basePrices.Add(typeof(LaserTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "IonTechnology":
					_basePrices.Add(typeof(IonTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "PlasmaTechnology":
					_basePrices.Add(typeof(PlasmaTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "IntergalacticResearchNetwork":
					_basePrices.Add(typeof(IntergalacticalResearchNetwork),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "Astrophysics":
					_basePrices.Add(typeof(Astrophysics),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				case "GravitonTechnology":
					_basePrices.Add(typeof(GravitronTechnology),new BaseBuildingBlueprint(InitialInfo.researchGradeTableAdapter.metallCost[i],InitialInfo.researchGradeTableAdapter.crystallCost[i],InitialInfo.researchGradeTableAdapter.deuteriumCost[i],0,0));
					break;
				}			
			}
		}
		// The building table has no null check, so InitialInfo must contain it. As above, the
		// cost, energy and production arrays are parallel to buildingType.
		for(int i=0;i<InitialInfo.buildingsGradeTableAdapter.buildingType.Length;i++){
			switch(InitialInfo.buildingsGradeTableAdapter.buildingType[i]){
			case "MetallCollector":
				// The three resource collectors are given no deuterium cost, whatever the table
				// holds.
				_basePrices.Add(typeof(ResourceBase1Model),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],0,InitialInfo.buildingsGradeTableAdapter.energyuse[i],InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
			break;
			case "ShipYard":
				_basePrices.Add(typeof(ShipYardModel),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],InitialInfo.buildingsGradeTableAdapter.deuteriumCost[i],InitialInfo.buildingsGradeTableAdapter.energyuse[i],InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			case "CrystallCollector":
				_basePrices.Add(typeof(ResourceBase2Model),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],0,InitialInfo.buildingsGradeTableAdapter.energyuse[i],InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			case "DeuteriumCollector":
				_basePrices.Add(typeof(ResourceBase3Model),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],0,InitialInfo.buildingsGradeTableAdapter.energyuse[i],InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			case "MetallStorage":
				_basePrices.Add(typeof(Storage1Model),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],0,100,InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			case "CrystallStorage":
				_basePrices.Add(typeof(Storage2Model),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],0,0,InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			case "DeuteriumStorage":
				_basePrices.Add(typeof(Storage3Model),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],0,0,InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			case "SolarPlant":
				// The solar plant's energy usage is stored as 0. Its production value drives
				// EnergyProduction in UpgradeBlueprintForObjectLevel.
				_basePrices.Add(typeof(EnergyBase1Model),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],0,0,InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			case "TermoEnergyPlant":
				_basePrices.Add(typeof(EnergyBase2Model),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],InitialInfo.buildingsGradeTableAdapter.deuteriumCost[i],InitialInfo.buildingsGradeTableAdapter.energyuse[i],InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			case "ResearchLab":
				_basePrices.Add(typeof(ResearchLabModel),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],InitialInfo.buildingsGradeTableAdapter.deuteriumCost[i],InitialInfo.buildingsGradeTableAdapter.energyuse[i],InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			case "RoboticFactory":
				_basePrices.Add(typeof(Fabric1Model),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],InitialInfo.buildingsGradeTableAdapter.deuteriumCost[i],InitialInfo.buildingsGradeTableAdapter.energyuse[i],InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			case "NaniteFactory":
				_basePrices.Add(typeof(Fabric2Model),new BaseBuildingBlueprint(InitialInfo.buildingsGradeTableAdapter.metallCost[i],InitialInfo.buildingsGradeTableAdapter.crystallCost[i],InitialInfo.buildingsGradeTableAdapter.deuteriumCost[i],InitialInfo.buildingsGradeTableAdapter.energyuse[i],InitialInfo.buildingsGradeTableAdapter.productionValue[i]));
				break;
			}
		}
	}
	
	/// <summary>
	/// Creates a model of objectType through its parameterless constructor and fills
	/// level-dependent values from the base price. A type missing from _basePrices throws
	/// KeyNotFoundException. Non-building types come back with nothing set. For buildings,
	/// consumption starts as EnergyUsage × level × 1.1^level, truncated; for example, EnergyUsage
	/// 10 at level 2 gives 10 × 2 × 1.21 = 24.2, so 24. At level 0 this gives 0. Later branches can
	/// override it for particular building kinds.
	/// </summary>
	public AbstractEconomicsObjectModel UpgradeBlueprintForObjectLevel(Type objectType,int objectLevel)
	{
		BaseBuildingBlueprint price=_basePrices[objectType];
		//создаем модель для объекта
		AbstractEconomicsObjectModel model=(AbstractEconomicsObjectModel)Activator.CreateInstance(objectType);
		if(objectType.IsSubclassOf(typeof(AbstractBuilding))){
			
			((AbstractBuilding)model).EnergyConsumption=(int)(price.EnergyUsage *objectLevel* Math.Pow(1.1,objectLevel));
			// Collectors at level 1 and above produce Production × level × 1.1^level. For example,
			// Production 30 at level 1 gives 33. Level 0 returns the unscaled base Production.
			if(objectType.IsSubclassOf(typeof(AbstractResourceBaseModel))){
				if(objectType.Equals(typeof(ResourceBase3Model))){
					// A fixed temperature of -30 makes the factor 1.36 - 0.004 × -30 = 1.48. The
					// thermal plant's deuterium need from EntityManager is then subtracted after
					// truncation. For example, Production 10 at level 1 gives (int)(10 × 1.1 ×
					// 1.48) = 16, minus that need.
					int temperature = -30; //среднетемпературное значение	
					if (objectLevel > 0) {
						((AbstractResourceBaseModel)model).ProductionPerHour=(int)(price.Production*objectLevel*Math.Pow(1.1,objectLevel)*(1.36-0.004*temperature))-(int)EntityManager.GetInstance().EnergyBase2NeedDeuterium;
					} else {
						((AbstractResourceBaseModel)model).ProductionPerHour=price.Production;
					}
				}else if (objectLevel > 0) {
					((AbstractResourceBaseModel)model).ProductionPerHour=(int)(price.Production*objectLevel*Math.Pow(1.1,objectLevel));
				} else {
					((AbstractResourceBaseModel)model).ProductionPerHour=price.Production;
				}
			}
			// Solar plants always consume 0 energy. Their output uses the same level × 1.1^level
			// growth as collectors.
			if(objectType.Equals(typeof(EnergyBase1Model))){
				if (objectLevel > 0) {
					((EnergyBase1Model)model).EnergyProduction=(int)(price.Production*objectLevel*Math.Pow(1.1,objectLevel));
					((AbstractBuilding)model).EnergyConsumption=0;
				} else {
					((EnergyBase1Model)model).EnergyProduction=price.Production;
					((AbstractBuilding)model).EnergyConsumption=0;
				}
			}
			// Thermal plant output grows by 1.05 plus 0.01 per energy technology level. For
			// example, Production 30 at level 1 with technology 0 gives (int)31.5 = 31. Unlike
			// other buildings, level 0 reports the raw EnergyUsage as consumption instead of 0.
			if(objectType.Equals(typeof(EnergyBase2Model))){
				if (objectLevel > 0) {
					((EnergyBase2Model)model).EnergyProduction=(int)(price.Production * objectLevel * Math.Pow(1.05+EntityManager.GetInstance().EnergyTechnjlogyLevel*0.01,objectLevel));
					((AbstractBuilding)model).EnergyConsumption=(int)(price.EnergyUsage * objectLevel * Math.Pow(1.1f,objectLevel));
				} else {
					((EnergyBase2Model)model).EnergyProduction=price.Production;
					((AbstractBuilding)model).EnergyConsumption=price.EnergyUsage;
				}
			}
			// Capacity is 5000 × (int)(2.5 × e^(20×objectLevel/33)). Level 1: 4.58 truncates to
			// 4, giving 20000. Level 2: 8.40 becomes 8, giving 40000. Level 10: 1071.6 becomes
			// 1071, giving 5355000. Storage energy consumption is forced to 0 here, whatever
			// EnergyUsage the price table holds.
			if(objectType.IsSubclassOf(typeof(AbstractStorageModel))){
				((AbstractStorageModel)model).Capacity=5000*((int)(2.5*Math.Pow(Math.E,20*objectLevel/33d)));
				((AbstractBuilding)model).EnergyConsumption=0;
			}
		}
		return model;
	}
	
	/// <summary>
	/// number indexes the ship grade table's parallel cost arrays, and all three costs are
	/// multiplied by amount, so a large amount can overflow int. Build time is not multiplied by
	/// amount. For example, metal 3000, crystal 1000, ShipYardDivider 1 and a nanite factory at
	/// level 0 give 4000/5000 × 2/2 × 1 × 3600 = 2880. Each nanite level halves that time. A
	/// Fabric2Controller must exist under InteractiveObjectsController, or the lookup yields null
	/// and throws.
	/// </summary>
	public Price UpgradePriceForShip(int number,int amount){
		BaseBuildingBlueprint BasePrice=new BaseBuildingBlueprint(InitialInfo.shipsGradeTableAdapter.metallCost[number],
		                                                          InitialInfo.shipsGradeTableAdapter.crystallCost[number],
		                                                          InitialInfo.shipsGradeTableAdapter.deuteriumCost[number],0,0);
		float buildTime=(BasePrice.R1Cost + BasePrice.R2Cost)/5000f*(2f / (EntityManager.GetInstance().ShipYardDivider+1f))* Mathf.Pow(0.5f,EntityManager.GetInstance().InteractiveObjectsController.GetComponentInChildren<Fabric2Controller>().Model.Level)*3600f;
		
		Price resultPrice= new Price(amount*BasePrice.R1Cost,amount* BasePrice.R2Cost,amount*BasePrice.R3Cost,buildTime);
		return resultPrice;
	}
	
	/// <summary>
	/// Research and buildings are priced differently, and the branch is chosen by whether
	/// objectType derives from AbstractScienceEntity. The type must be a key of _basePrices.
	/// </summary>
	public Price UpgradePriceForObjectLevel(Type objectType,int objectLevel)
	{
		if(objectType.IsSubclassOf(typeof(AbstractScienceEntity))){
			// Research costs grow linearly: level 1 is the base price, and higher levels are base
			// × level × coef, truncated. For example, base metal 200 gives 1200 at level 3 with
			// coef 2. Level 0 gives 0. Time is (R1 + R2) / (1000 × (1 + ResLabDivider)) × 3600,
			// truncated, so 1200 + 600 with divider 0 gives 6480.
			double coef=objectType==typeof(Astrophysics)?1.75:2;
			BaseBuildingBlueprint BasePrice=_basePrices[objectType];
			int R1=(objectLevel-1==0)?BasePrice.R1Cost:(int)(BasePrice.R1Cost*objectLevel*coef);
			int R2=(objectLevel-1==0)?BasePrice.R2Cost:(int)(BasePrice.R2Cost*objectLevel*coef);
			int R3=(objectLevel-1==0)?BasePrice.R3Cost:(int)(BasePrice.R3Cost*objectLevel*coef);
			
			int timeR=(int)(((double)R1+R2)/(1000f*(1f+EntityManager.GetInstance().ResLabDivider))*3600d);
			
			return new Price(R1 , R2, R3, timeR);
		}
		
		// Buildings grow geometrically as base × Coef^(level - 1). Coef is 1.5 for the metal
		// collector, solar plant and deuterium collector, 1.6 for the crystal collector, 1.8 for
		// the thermal plant and 2 otherwise. Level 0 yields base / Coef; for example, 60 / 1.5 =
		// 40.
		float Coef=2f;
		if(objectType.Equals(typeof(ResourceBase1Model))||objectType.Equals(typeof(EnergyBase1Model))||objectType.Equals(typeof(ResourceBase3Model))){
			Coef=1.5f;
		}else if(objectType.Equals(typeof(ResourceBase2Model))){
			Coef=1.6f;
		}else if(objectType.Equals(typeof(EnergyBase2Model))){
			Coef=1.8f;
		}
		BaseBuildingBlueprint BasePriceB=_basePrices[objectType];
		int R1B=(objectLevel-1==0)?BasePriceB.R1Cost:(int)(BasePriceB.R1Cost*Math.Pow(Coef,(objectLevel-1)));
		int R2B=(objectLevel-1==0)?BasePriceB.R2Cost:(int)(BasePriceB.R2Cost*Math.Pow(Coef,(objectLevel-1)));
		int R3B=(objectLevel-1==0)?BasePriceB.R3Cost:(int)(BasePriceB.R3Cost*Math.Pow(Coef,(objectLevel-1)));
		// For example, a metal collector with base costs 60 and 15 at level 3 costs 135 and 33.
		// Its time is 168 / 2500 × 3600 = 241.92, truncated to 241, with both factory dividers at
		// 0.
		int time=(int)(((double)R1B+R2B)/(2500f*(1f+EntityManager.GetInstance().Fabric1Divider+EntityManager.GetInstance().Fabric2Divider))*3600d);

		return new Price(R1B, R2B, R3B,time);
	}
	
	/// <summary>
	/// Scans the parallel arrays for every row whose mapped type equals controler and appends that
	/// row's requirements. Each requirement string has the form Name_level with ':' between
	/// entries; for example, "LaserTechnology_5:EnergyTechnology_3" yields
	/// (LaserTechnologyController, 5) and (EnergyTechnologyController, 3). A string of two
	/// characters or fewer counts as no requirements. An unknown name throws KeyNotFoundException
	/// and a non-numeric level throws FormatException. InitDependencyTypes must have run first.
	/// Research requirements come back as controller types, not the technology types
	/// InitialObjectsState uses.
	/// </summary>
	public List<KeyValuePair<Type, int>> FormDependencies(Type controler,string[] dependencyListReseach,string[] dependencyListBuilding,string[] buildingType)
	{
		List<KeyValuePair<Type, int>> dependencies=new List<KeyValuePair<Type, int>>();
		for(int i=0;i<buildingType.Length;i++){
			Type type=_dependencyTypes[buildingType[i]];
			if(type.Equals(controler)){
				//если есть зависимости по исследованиям
				if(dependencyListReseach[i].Length>2){
					string[] subdepend=dependencyListReseach[i].Split(':');
					foreach(string s in subdepend){
						string[] array=s.Split('_');
						Type subType=_dependencyTypes[array[0]];
						int level=Int32.Parse(array[1]);
						dependencies.Add(new KeyValuePair<Type, int>(subType,level));
					}
				}
				//если есть развития зданий
				if(dependencyListBuilding[i].Length>2){
					string[] subdepend=dependencyListBuilding[i].Split(':');
					foreach(string s in subdepend){
						string[] array=s.Split('_');
						Type subType=_dependencyTypes[array[0]];
						int level=Int32.Parse(array[1]);
						dependencies.Add(new KeyValuePair<Type, int>(subType,level));
					}
				}
			}
		}
		return dependencies;
	}
	
	
	//зависимости для кораблей
	public List<KeyValuePair<Type,int>> FormDependForShip(int numOfShipInFleet)
	{
		// Reads the structure and then the technology restrictions at this ship index, in the same
		// Name_level format as FormDependencies, so building requirements come first in the list.
		// It goes through Instance(), which is this object once Awake has run.
		List<KeyValuePair<Type, int>> dependency=new List<KeyValuePair<Type, int>>();
		//зависимости
		
		string restrictions=AdaptersManager.Instance().InitialInfo.shipsGradeTableAdapter.structureRestrictions[numOfShipInFleet];
		
		if(restrictions.Length>2){
			string[] subdepend=restrictions.Split(':');
			foreach(string s in subdepend){
				string[] array=s.Split('_');
				Type subType=_dependencyTypes[array[0]];
				int level=Int32.Parse(array[1]);
				dependency.Add(new KeyValuePair<Type, int>(subType,level));
			}
		}
		
		restrictions=AdaptersManager.Instance().InitialInfo.shipsGradeTableAdapter.technologyRestrictions[numOfShipInFleet];
		
		if(restrictions.Length>2){
			string[] subdepend=restrictions.Split(':');
			foreach(string s in subdepend){
				string[] array=s.Split('_');
				Type subType=_dependencyTypes[array[0]];
				int level=Int32.Parse(array[1]);
				dependency.Add(new KeyValuePair<Type, int>(subType,level));
			}
		}
		
		return dependency;
	}
	
	//с каким именем с сервера сопоставлять тип
	private void InitDependencyTypes()
	{
		// Keys are the names the server uses in grade tables and dependency strings, and values
		// are the matching controller types. A fresh dictionary is built each call, so a resume
		// does not hit duplicate-key errors.
		_dependencyTypes=new Dictionary<string, System.Type>();
		_dependencyTypes.Add("SpyTechnology",typeof(SpyTechnologyController));
		_dependencyTypes.Add("ComputerTechnology",typeof(ComputerTechnologyController));
		_dependencyTypes.Add("WeaponsTechnology",typeof(WeaponsTechnologyController));
		_dependencyTypes.Add("ShieldingTechnology",typeof(ShieldingTechnologyController));
		_dependencyTypes.Add("ArmourTechnology",typeof(ArmourTechnologyController));
		_dependencyTypes.Add("EnergyTechnology",typeof(EnergyTechnologyController));
		_dependencyTypes.Add("CombustionDrive",typeof(CombustionDriveController));
		_dependencyTypes.Add("ImpulseDrive",typeof(ImpulseDriveController));
		_dependencyTypes.Add("HyperspaceTechnology",typeof(HyperspaceTechnologyController));
		_dependencyTypes.Add("HyperspaceDrive",typeof(HyperspaceDriveController));
		_dependencyTypes.Add("LaserTechnology",typeof(LaserTechnologyController));
		_dependencyTypes.Add("IonTechnology",typeof(IonTechnologyController));
		_dependencyTypes.Add("PlasmaTechnology",typeof(PlasmaTechnologyController));
		_dependencyTypes.Add("IntergalacticResearchNetwork",typeof(IntergalacticalResearchNetworkController));
		_dependencyTypes.Add("Astrophysics",typeof(AstrophysicsController));
		_dependencyTypes.Add("GravitonTechnology",typeof(GravitronTechnologyController));
		
		_dependencyTypes.Add("MetallCollector",typeof(ResourceBase1Controller));
		_dependencyTypes.Add("CrystallCollector",typeof(ResourceBase2Controller));
		_dependencyTypes.Add("DeuteriumCollector",typeof(ResourceBase3Controller));
		_dependencyTypes.Add("SolarPlant",typeof(EnergyBase1Controller));
		_dependencyTypes.Add("TermoEnergyPlant",typeof(EnergyBase2Controller));
		_dependencyTypes.Add("MetallStorage",typeof(Storage1Controller));
		_dependencyTypes.Add("CrystallStorage",typeof(Storage2Controller));
		_dependencyTypes.Add("DeuteriumStorage",typeof(Storage3Controller));
		_dependencyTypes.Add("RoboticFactory",typeof(Fabric1Controller));
		_dependencyTypes.Add("NaniteFactory",typeof(Fabric2Controller));
		_dependencyTypes.Add("ResearchLab",typeof(ResearchLabController));
		_dependencyTypes.Add("ShipYard",typeof(ShipYardController));
	}
	
	
	
	    
	/// <summary>
	/// Holds one entry of the price table. InitPrices passes metal, crystal and deuterium costs as
	/// R1, R2 and R3, and EnergyUsage and Production feed the level-scaling formulas.
	/// </summary>
	internal class BaseBuildingBlueprint{
		
		public BaseBuildingBlueprint(int r1Cost,int r2Cost, int r3Cost,int energyUsage, int production)
		{
			R1Cost=r1Cost;
			R2Cost=r2Cost;
			R3Cost=r3Cost;
			EnergyUsage=energyUsage;
			Production=production;
		}
		
		public int R1Cost{get;set;}
		public int R2Cost{get;set;}
		public int R3Cost{get;set;}
		public int EnergyUsage{get;set;}
		public int Production{get;set;}
	}
}
