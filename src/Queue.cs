/*
 * Keeps four timed queues (building and research upgrades, ship construction, resource production
 * and fleet missions) and advances them from Unity's Update. Each queue has its own start time and
 * delta. A queue is processed only once Time.time has run delta seconds past its start. Every due
 * node is then charged exactly delta, and the UpdateDeltaTime helpers pick the next delta from the
 * shortest node time and restart the clock. The Add methods first charge running nodes for the
 * time already elapsed, since the helper's restart would otherwise drop it. Finished builds and
 * ships are reported to the quest handler through SendMessage, and fleet arrivals ask the mission
 * controller for a report.
 */
using UnityEngine;
using System.Collections;
using Fabric.Runtime;
using System.Collections.Generic;
using pumpkin.events;
using System.Linq;
using System;

public class Queue : MonoBehaviour {

    public List<QueueNode> _buildQueue = new List<QueueNode>();
    /// <summary>
    /// The production list is static and so shared by every instance of this component; each Awake
    /// replaces it with a new empty list.
    /// </summary>
    public static List<ProductionQueueNode> _productionQueue = new List<ProductionQueueNode>();
    public List<ShipNode> _buildShipQueue = new List<ShipNode>();
    public List<FleetMissionNode> _fleetMissionQueue = new List<FleetMissionNode>();
    /// <summary>
    /// Only SendMessage is used on this handler, so it must be found in Awake before any build or
    /// ship event is sent.
    /// </summary>
    Component questHandler;

    /// <summary>
    /// Seconds between build ticks; it starts at 1000 and shrinks to the shortest remaining build
    /// time when nodes are added.
    /// </summary>
    float _buildUpdateDeltaTime;
    public float _buildIterationStartTime;
    private void Awake()
    {
        // GameObject.Find returns null when no object has that name, so GetComponent then throws
        // and Awake stops before the queues and timers are set.
        questHandler = GameObject.Find("QuestQueueHandler").GetComponent<QuestsHandler>();
        _buildQueue = new List<QueueNode>();
        _buildShipQueue = new List<ShipNode>();
        _productionQueue = new List<ProductionQueueNode>();
        _fleetMissionQueue = new List<FleetMissionNode>();

        _buildIterationStartTime = Time.time;
        _buildShipIterationStartTime = Time.time;
        _productionIterationStartTime = Time.time;
        _fleetMissionIterationStartTime = Time.time;
        // A delta of 1000 means an empty queue is checked at most every 1000 seconds; the first
        // Add lowers it to the new node's time if that is shorter.
        _buildUpdateDeltaTime = 1000;
        _buildShipUpdateDeltaTime = 1000;
        // Production ticks at least every second, because the minimum taken in UpdateDeltaTime
        // never exceeds the current delta.
        _productionUpdateDeltaTime = 1;
        _fleetMissionUpdateDeltaTime = 1000;
    }

    float _buildShipUpdateDeltaTime;
    public float _buildShipIterationStartTime;
    private void Update()
    {
        // All build nodes count down together, so several upgrades can finish on one tick. The
        // loop walks backwards so Remove doesn't shift indices still to be visited.
        if (Time.time - _buildIterationStartTime >= _buildUpdateDeltaTime)
        {
            for (int i = _buildQueue.Count - 1; i >= 0; i--)
            {
                QueueNode node = _buildQueue[i];
                // Each tick charges exactly delta, not the measured elapsed time, so extra frame
                // time in a late tick is not counted. Example: delta 12 and a node at 30 leave 18.
                node.Time -= _buildUpdateDeltaTime;
                if (node.Time <= 0)
                {
                    // The next level's blueprint is looked up by the model's runtime type and
                    // Level + 1, then applied to the same model.
                    node.NodeObject.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForObjectLevel(node.NodeObject.GetType(), node.NodeObject.Level + 1), node.NodeObject);
                    // Science entities skip this step; other models release their workers and, on
                    // reaching level 1, show the building.
                    if (!(node.NodeObject.GetType().IsSubclassOf(typeof(AbstractScienceEntity))))
                    {
                        node.NodeObject.controll.DestroyWorkers();
                        if (node.NodeObject.Level == 1)
                        {
                            node.NodeObject.ShowBuilding(node.NodeObject);
                        }
                    }
                    // Energy use, production and factor are recounted after every upgrade because
                    // the new level can change them.
                    EntityManager.GetInstance().CountEnergyUse();
                    EntityManager.GetInstance().CountEnergyProduce();
                    EntityManager.GetInstance().CountEnergyFactor();
                    _buildQueue.Remove(node);
                    // Sent as UpgradeType.Upgrade, which separates a timed completion from the
                    // Accelerate event sent by UpgradeFromBuildQueue.
                    sendBuildEventToQuestLogic(node.NodeObject.GetType(), UpgradeType.Upgrade);
                    print("upgraded");
                }
            }
            UpdateDeltaTime(_buildQueue, ref _buildUpdateDeltaTime, ref _buildIterationStartTime);
        }
        if (Time.time - _productionIterationStartTime >= _productionUpdateDeltaTime)
        {
            // Production nodes are never removed here; each works as a repeating timer.
            foreach (ProductionQueueNode node in _productionQueue)
            {
                node.Time -= _productionUpdateDeltaTime;
                if (node.Time <= 0)
                {
                    ((AbstractResourceBaseModel)node.NodeObject).Produce(_productionUpdateDeltaTime);
                    // After producing, the node is reset to one delta, so with delta 1 every node
                    // produces one second's worth each tick. Every production node must hold an
                    // AbstractResourceBaseModel, or the cast throws InvalidCastException.
                    node.Time = _productionUpdateDeltaTime;
                }
            }
            UpdateDeltaTime(_productionQueue, ref _productionUpdateDeltaTime, ref _productionIterationStartTime);
        }
        if (Time.time - _buildShipIterationStartTime >= _buildShipUpdateDeltaTime)
        {
            // Ship batches are built one at a time in order: only the head node is charged, and
            // later batches wait untouched.
            if(_buildShipQueue.Count > 0) {
                ShipNode node = _buildShipQueue[0];
                node.Time -= _buildShipUpdateDeltaTime;
                if (node.Time <= 0)
                {
                    // The head node's ShipType indexes the global ship counts directly, so it must
                    // be a valid index into UniverseSystemInfo.Ships.
                    UniverseSystemInfo.Ships[node.ShipType]++;
                    node.amount--;
                    sendBuildShipEventToQuestLogic(node.ShipType, UpgradeType.Upgrade);
                    // A batch with ships left restarts its timer at needTime, the time per ship.
                    // Example: amount 3 and needTime 20 complete ships about 20, 40 and 60 seconds
                    // in, then the node leaves the queue.
                    if (node.amount <= 0)
                    { _buildShipQueue.Remove(node); }
                    else 
                    { node.Time = node.needTime; }
                    print("upgraded");
                }
            }
            // Recomputed even when the queue is empty, in which case the old delta is kept.
            UpdateDeltaTimeShip(_buildShipQueue, ref _buildShipUpdateDeltaTime, ref _buildShipIterationStartTime);
        }

        if (Time.time - _fleetMissionIterationStartTime >= _fleetMissionUpdateDeltaTime)
        {
            // Missions count down together; the backwards loop keeps indices valid when a
            // returning mission is removed.
            for (int i = _fleetMissionQueue.Count - 1; i >= 0; i--)
            {
                FleetMissionNode node = _fleetMissionQueue[i];
                node.Time -= _fleetMissionUpdateDeltaTime;
                if (node.Time <= 0)
                {
                    // A node with comeBack set has finished its return leg.
                    if (node.comeBack)
                    {
                        switch (node.missionType)
                        {
                            case FleetMissionController.FleetMissionType.Attack:

                                // The mission's 22 ship counts are added back to the home counts;
                                // fleetInMission always has length 22 from the node's constructor.
                                for (int j = 0;j< 22; j++)
                                {
                                    UniverseSystemInfo.Ships[j]+=node.fleetInMission[j];
                                }
                                // Spying, transport and garbage collection jump here through goto
                                // case, so this test keeps them from clearing an attack fleet
                                // slot.
                                if (node.missionType == FleetMissionController.FleetMissionType.Attack)
                                {
                                    UniverseSystemInfo.AttackFleetsFly[node.numberOfFleet] = false;
                                }
                                _fleetMissionQueue.Remove(node);
                                break;

                            // The other mission types share the attack handling through goto case;
                            // any type not listed does nothing and the node stays in the queue.
                            case FleetMissionController.FleetMissionType.Spying:
                                goto case FleetMissionController.FleetMissionType.Attack;
                            case FleetMissionController.FleetMissionType.Transport:
                                goto case FleetMissionController.FleetMissionType.Attack;
                            case FleetMissionController.FleetMissionType.GarbageCollection:
                                goto case FleetMissionController.FleetMissionType.Attack;
                            default:
                                break;
                        }
                        print("FleetBack - "+node.numberOfFleet);
                    }
                    else
                    {
                        switch (node.missionType)
                        {
                            case FleetMissionController.FleetMissionType.Attack:
                                // An outbound mission reuses the node for the return trip. comeBack
                                // is set and Time restarts at the full one-way time, AllTime.
                                node.comeBack = true;
                                node.Time = node.AllTime;
                                // The report is requested by mission ID when the outbound leg
                                // completes, before the return leg counts down.
                                FleetMissionController.GetInstanse().AskReport(node.missionID);

                                break;
                            case FleetMissionController.FleetMissionType.Spying:
                                goto case FleetMissionController.FleetMissionType.Attack;
                            case FleetMissionController.FleetMissionType.Transport:
                                goto case FleetMissionController.FleetMissionType.Attack;
                            case FleetMissionController.FleetMissionType.GarbageCollection:
                                goto case FleetMissionController.FleetMissionType.Attack;
                            default:
                                break;
                        }
                    }
                    // FindObjectOfType scans the scene each time a mission node comes due; an open
                    // fleet menu is reopened with a simulated click so it shows the new state.
                    FleetMenu menu = FindObjectOfType(typeof(FleetMenu)) as FleetMenu;
                    if (menu != null)
                    {
                        if (menu.isMenuOpen)
                        {
                            menu.openFleetMenu(new CEvent(MouseEvent.CLICK));
                        }
                    }
                }
            }
            UpdateDeltaTimeFleet(_fleetMissionQueue, ref _fleetMissionUpdateDeltaTime, ref _fleetMissionIterationStartTime);
        }
    }

    float _productionUpdateDeltaTime;
    float _productionIterationStartTime;
    public float _fleetMissionIterationStartTime;
    float _fleetMissionUpdateDeltaTime;
    /// <summary>
    /// time is the one-way travel time; it is used for the outbound countdown and, stored as
    /// AllTime, for the return.
    /// </summary>
    public void AddFleetMission(string id, float time, FleetMissionController.FleetMissionType type,int[] fleet,int numFleet,int[] resources)
    {
        // A mission with zero or negative time is dropped without being queued.
        if (time > 0)
        {
            // Elapsed time since the last tick is charged to running missions first, because
            // UpdateDeltaTimeFleet restarts the iteration clock.
            for (int i = _fleetMissionQueue.Count - 1; i >= 0; i--)
            {
                FleetMissionNode node = _fleetMissionQueue[i];
                node.Time -= Time.time - _fleetMissionIterationStartTime;
            }
            _fleetMissionQueue.Add(new FleetMissionNode(id, time, time, fleet, type, numFleet, resources));
            UpdateDeltaTimeFleet(_fleetMissionQueue, ref _fleetMissionUpdateDeltaTime, ref _fleetMissionIterationStartTime);
        }
    }

    /// <summary>
    /// The node's time becomes a candidate for the production delta, so it can shorten ticks below
    /// 1 second but never lengthen them.
    /// </summary>
    public void AddToProductionQueue(AbstractEconomicsObjectModel model, float time)
    {
        // Existing nodes produce the seconds elapsed since the last tick first, because
        // UpdateDeltaTime restarts the iteration clock. Adds within one frame, as when the base
        // is built before its storages exist, have nothing to charge.
        if (Time.time > _productionIterationStartTime)
        {
            foreach (ProductionQueueNode node in _productionQueue)
            {
                ((AbstractResourceBaseModel)node.NodeObject).Produce(Time.time - _productionIterationStartTime);
            }
        }
        _productionQueue.Add(new ProductionQueueNode(model, time));
        UpdateDeltaTime(_productionQueue, ref _productionUpdateDeltaTime, ref _productionIterationStartTime);
    }
    /// <summary>
    /// The same model can be queued more than once, and each node counts down in parallel with the
    /// others. alltime is stored as AllTime and not read by the tick.
    /// </summary>
    public void AddToBuildQueue(AbstractEconomicsObjectModel model, float time,int alltime)
    {
        // Existing nodes are charged the time already spent in the current iteration, because
        // UpdateDeltaTime restarts the clock. Example: a node at 30 added to after 5 seconds
        // becomes 25.
        if (_buildQueue.Count > 0)
        {
            for (int i = _buildQueue.Count - 1; i >= 0; i--)
            {
                QueueNode node = _buildQueue[i];
                node.Time -= Time.time - _buildIterationStartTime;
            }
        }
        Debug.Log(model);
        _buildQueue.Add(new QueueNode(model, time, alltime));
        UpdateDeltaTime(_buildQueue, ref _buildUpdateDeltaTime, ref _buildIterationStartTime);
    }
    /// <summary>
    /// timeLeft is the remaining time for the batch's first ship and time is the time per ship
    /// after it; a batch with amount zero or less is ignored.
    /// </summary>
    public void AddToBuildShipQueue(int shipType,float timeLeft,int amount,float time)
    {
        if (amount > 0)
        {
            // Only the head advances, so only it is charged the time elapsed since the last tick.
            if (_buildShipQueue.Count > 0)
            {
                ShipNode node = _buildShipQueue[0];
                node.Time -= Time.time - _buildShipIterationStartTime;
            }
            _buildShipQueue.Add(new ShipNode(shipType, timeLeft,amount, time));
            UpdateDeltaTimeShip(_buildShipQueue, ref _buildShipUpdateDeltaTime, ref _buildShipIterationStartTime);
        }
    }
    /// <summary>
    /// Every node for the model is removed with no event, and the delta is left as is until the
    /// next Add recalculates it.
    /// </summary>
    public void DeleteFromBuildQueue(AbstractEconomicsObjectModel model)
    {
        for (int i = _buildQueue.Count - 1; i >= 0; i--)
        {
            QueueNode node = _buildQueue[i];
            if (node.NodeObject == model)
            {
                _buildQueue.Remove(node);
                print("upgraded");
            }
        }
    }

    /// <summary>
    /// Completes every queued upgrade of the model at once with the same level-up and energy
    /// recount as a timed finish, and reports it as Accelerate.
    /// </summary>
    public void UpgradeFromBuildQueue(AbstractEconomicsObjectModel model)
    {
        for (int i = _buildQueue.Count - 1; i >= 0; i--)
        {
            QueueNode node = _buildQueue[i];
            if (node.NodeObject == model)
            {
                node.NodeObject.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForObjectLevel(node.NodeObject.GetType(), node.NodeObject.Level + 1), node.NodeObject);
                if (node.NodeObject.Level == 1 && (!(node.NodeObject.GetType().IsSubclassOf(typeof(AbstractScienceEntity)))))
                {
                    node.NodeObject.ShowBuilding(node.NodeObject);
                }
                EntityManager.GetInstance().CountEnergyUse();
                EntityManager.GetInstance().CountEnergyProduce();
                EntityManager.GetInstance().CountEnergyFactor();
                sendBuildEventToQuestLogic(node.NodeObject.GetType(), UpgradeType.Accelerate);
                _buildQueue.Remove(node);                
            }
        }
    }

    /// <summary>
    /// The new delta is the smallest of the node times and the current delta. For example, delta
    /// 1000 with nodes 30 and 12 gives 12. An empty queue keeps the old delta, and a result of zero
    /// or below becomes 1.
    /// </summary>
    private void UpdateDeltaTime(List<QueueNode> queue, ref float delta, ref float startTime)
    {
        // Concatenating the current delta also keeps Min from throwing InvalidOperationException
        // on an empty list.
        delta = Enumerable.Min(queue.Select(node => node.Time).Concat(new float[] { delta }));

        if (delta <= 0)
        {
            delta = 1;
        }
        // The clock restarts here, so callers must charge elapsed time to nodes before calling.
        startTime = Time.time;
    }
    /// <summary>
    /// Same rule as the QueueNode overload, applied to production nodes.
    /// </summary>
    private void UpdateDeltaTime(List<ProductionQueueNode> queue, ref float delta, ref float startTime)
    {
        delta = Enumerable.Min(queue.Select(node => node.Time).Concat(new float[] { delta }));

        if (delta <= 0)
        {
            delta = 1;
        }
        startTime = Time.time;
    }
    /// <summary>
    /// The fleet and ship overloads repeat the same minimum, floor of 1 and clock restart.
    /// </summary>
    private void UpdateDeltaTimeFleet(List<FleetMissionNode> queue, ref float delta, ref float startTime)
    {
        delta = Enumerable.Min(queue.Select(node => node.Time).Concat(new float[] { delta }));

        if (delta <= 0)
        {
            delta = 1;
        }
        startTime = Time.time;
    }
    private void UpdateDeltaTimeShip(List<ShipNode> queue, ref float delta, ref float startTime)
    {
        delta = Enumerable.Min(queue.Select(node => node.Time).Concat(new float[] { delta }));

        if (delta <= 0)
        {
            delta = 1;
        }
        startTime = Time.time;
    }
    /// <summary>
    /// Returns the lowest index of a node for the model, because the backwards loop keeps
    /// overwriting rez; -1 when the model is not queued.
    /// </summary>
    public int getNumberInQueue(AbstractEconomicsObjectModel model)
    {
        int rez = -1;
        for (int i = _buildQueue.Count - 1; i >= 0; i--)
        {
            QueueNode node = _buildQueue[i];
            if (node.NodeObject == model)
            {
                rez = i;
            }
        }
        return rez;
    }

    /// <summary>
    /// Sums the ships still to come across all batches of the type, including the batch in
    /// progress.
    /// </summary>
    public int getNumberOfShipInQueue(int shipType)
    {
        int total = 0;
        for (int i = _buildShipQueue.Count - 1; i >= 0; i--)
        {
            ShipNode node = _buildShipQueue[i];
            if (node.ShipType == shipType)
            {
                total += node.amount;
            }
        }
        return total;
    }




    /// <summary>
    /// Returns the highest index of a non-science node, since the backwards loop stops at the first
    /// match; -1 when only research or nothing is queued.
    /// </summary>
    public int getBuildingInQueue()
    {
        int rez = -1;
        for (int i = _buildQueue.Count - 1; i >= 0; i--)
        {
            QueueNode node = _buildQueue[i];
            if (!(node.NodeObject.GetType().IsSubclassOf(typeof(AbstractScienceEntity))))
            {
                rez = i;
                break;
            }
        }
        return rez;
    }

    /// <summary>
    /// Element 0 holds a count and the rest hold indices: each non-science node from the end of the
    /// queue backwards, then the research index if there is one. Example: buildings at 0 and 2 with
    /// research at 1 give [3, 2, 0, 1].
    /// </summary>
    public List<int> getBuildingInQueueAll()
    {
        List<int> rez = new List<int>();
        rez.Add(0);
        for (int i = _buildQueue.Count - 1; i >= 0; i--)
        {
            QueueNode node = _buildQueue[i];
            if (!(node.NodeObject.GetType().IsSubclassOf(typeof(AbstractScienceEntity))))
            {               
                rez[0]++;
                rez.Add(i);
            }
        }
        int researchIndex = getResearchInQueue();
        if (researchIndex != -1) {        
                rez[0]++;
                rez.Add(researchIndex);     
        }
        return rez;
    }

    /// <summary>
    /// Each queued non-science node takes one worker and each science node one scientist; the
    /// result is [free workers, free scientists] against the totals in InitialInfo. Example: 2
    /// workers in total and one building queued leave 1.
    /// </summary>
    public List<int> getAvaliableWorkerAndScientistInQueue()
    {
        List<int> rez = new List<int>();
        rez.Add(0);
        rez.Add(0);
        for (int i = _buildQueue.Count - 1; i >= 0; i--)
        {
            QueueNode node = _buildQueue[i];
            if (!(node.NodeObject.GetType().IsSubclassOf(typeof(AbstractScienceEntity))))
            {
                rez[0]++;
            }
            else 
            {
                rez[1]++;
            }
        }
        rez[0] = AdaptersManager.Instance().InitialInfo.totalWorkersAmount-rez[0];
        rez[1] = AdaptersManager.Instance().InitialInfo.totalScientistsAmount - rez[1];
        return rez;

    }

    /// <summary>
    /// Returns the highest index of a science node, or -1 when none is queued.
    /// </summary>
    public int getResearchInQueue()
    {
        int rez = -1;
        for (int i = _buildQueue.Count - 1; i >= 0; i--)
        {
            QueueNode node = _buildQueue[i];
            if ((node.NodeObject.GetType().IsSubclassOf(typeof(AbstractScienceEntity))))
            {
                rez = i;
                break;
            }
        }
        return rez;

    }
    private void sendBuildShipEventToQuestLogic(int type, UpgradeType upgradeType)
    {
        Debug.Log("send to questLogic - "+type+" upgradeType - "+upgradeType);
        QuestEventAdapter questEvent = parseShipBuildEventToQuestLogic(type, upgradeType);
        // SendMessage calls pushEventToQuests on every script of the handler's GameObject, passing
        // the adapter.
        questHandler.SendMessage("pushEventToQuests", questEvent);
    }
    private QuestEventAdapter parseShipBuildEventToQuestLogic(int type, UpgradeType upgradeType)
    {
        QuestTaskType taskType = QuestTaskType.Ship;
        QuestsConstructingType constructingType = QuestsConstructingType.Nothing;

        // Only ship types 0 and 14 map to quest types; every other index leaves Nothing, and the
        // event is still sent.
        switch (type)
        { 
            case 0:
                constructingType = QuestsConstructingType.LightFighter;
            break;
            case 1:
            break;
            case 2:
            break;
            case 3:
            break;
            case 4:
            break;
            case 5:
            break;
            case 6:
            break;
            case 7:
            break;
            case 8:
            break;
            case 9:
            break;
            case 10:
            break;
            case 11:
            break;
            case 12:
            break;
            case 13:
            break;
            case 14:
                constructingType = QuestsConstructingType.RocketLauncher;
            break;
            case 15:
            break;
            case 16:
            break;
            case 17:
            break;
            case 18:
            break;
            case 19:
            break;
            case 20:
            break;
            case 21:
            break;
            default:
            break;
        }

        return new QuestEventAdapter(taskType, constructingType, upgradeType);
    }
    private void sendBuildEventToQuestLogic(Type type, UpgradeType upgradeType)
    {
        Debug.Log("send to questLogic - "+type+" upgradeType - "+upgradeType);
        QuestEventAdapter questEvent = parseBuildEventForQuestEvent(type, upgradeType);

        questHandler.SendMessage("pushEventToQuests", questEvent);
    }
    private QuestEventAdapter parseBuildEventForQuestEvent(Type type, UpgradeType upgradeType)
    {
        QuestTaskType taskType = QuestTaskType.Building;
        QuestsConstructingType constructingType = QuestsConstructingType.Nothing;
        // Type.ToString gives the full name including any namespace, so these cases match only
        // types declared without one. Unmatched types log a message and still send a Building
        // event with Nothing.
        switch (type.ToString())
        {
            case "ResourceBase1Model":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.MetallMine;
                break;
            case "ResourceBase2Model":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.CrystallMine;
                break;
            case "ResourceBase3Model":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.DeuteriumMine;
                break;
            case "Storage1Model":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.MetallStorage;
                break;
            case "Storage2Model":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.CrystallStorage;
                break;
            case "Storage3Model":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.DeuteriumStorage;
                break;
            case "ShipYardModel":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.ShipYard;
                break;
            case "ResearchLabModel":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.ResearchLab;
                break;
            case "Fabric1Model":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.RoboticFactory;
                break;
            case "Fabric2Model":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.NaniteFactory;
                break;
            case "EnergyBase1Model":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.Solarplant;
                break;
            case "EnergyBase2Model":
                taskType = QuestTaskType.Building;
                constructingType = QuestsConstructingType.TermoEnergyCollector;
                break;
            // The only case reported as a research task.
            case "CombustionDrive":
                taskType = QuestTaskType.Research;
                constructingType = QuestsConstructingType.CombustionDrive;
                break;
            default:
                Debug.Log("Unexpected type - "+type);
                break; 
        } 
        return new QuestEventAdapter(taskType, constructingType, upgradeType);
    }

    /// <summary>
    /// Subtracts the given losses from the mission with this ID, one count per ship type; lostFleet
    /// must hold at least 22 entries.
    /// </summary>
    internal void changeFleetCountInMission(string id, int[] lostFleet)
    {
        for (int i = _fleetMissionQueue.Count - 1; i >= 0; i--)
        {
            FleetMissionNode node = _fleetMissionQueue[i];
            if (node.missionID.Equals(id))
            {
                // The node is removed only when no ship type still has a positive count after the
                // losses.
                bool haveTroopsInMission = true;
                for (int j = 0;j < 22; j++)
                {
                    node.fleetInMission[j] -= lostFleet[j];
                    if (node.fleetInMission[j]>0) {
                        haveTroopsInMission = false;
                    }
                }
                if (haveTroopsInMission)
                {
                    _fleetMissionQueue.Remove(node);
                }               
            }
        }
    }

    /// <summary>
    /// A recalled attack fleet is home at once: its mission leaves the queue, so no report is asked,
    /// and its ships rejoin the reserve.
    /// </summary>
    internal void recallFleet(int numFleet)
    {
        for (int i = _fleetMissionQueue.Count - 1; i >= 0; i--)
        {
            FleetMissionNode node = _fleetMissionQueue[i];
            if (node.missionType == FleetMissionController.FleetMissionType.Attack && node.numberOfFleet == numFleet)
            {
                for (int j = 0; j < 22; j++)
                {
                    UniverseSystemInfo.Ships[j] += node.fleetInMission[j];
                }
                _fleetMissionQueue.Remove(node);
            }
        }
        // The attack fleet slot is marked as not flying even when no matching mission was found.
        UniverseSystemInfo.AttackFleetsFly[numFleet] = false;
    }

    /// <summary>
    /// Gives the remaining time of the last queued node whose exact runtime type matches,
    /// subtracting the time already spent in the current iteration; subclasses don't match, and the
    /// result is 0 when nothing matches. Example: Time 30 with 5 seconds elapsed gives 25.
    /// </summary>
    internal float getTimeForTask(Type modelType)
    {
        float rez = 0;
        for (int i = _buildQueue.Count - 1; i >= 0; i--)
        {
            QueueNode node = _buildQueue[i];
            if (node.NodeObject.GetType().Equals(modelType))
            {
                rez = node.Time - (Time.time - _buildIterationStartTime);
                break;
            }
        }
        return rez;
    }

    // All queue clear
    internal void ClearAllQueue()
    {
        // Only the lists are emptied; deltas and start times keep their values until the next Add
        // recalculates them.
        _buildQueue.Clear();
        _buildShipQueue.Clear();
        _fleetMissionQueue.Clear();
        _productionQueue.Clear();
    }

    /// <summary>
    /// Time is the seconds left, reduced by each tick and by each Add; AllTime is kept as the
    /// caller passed it.
    /// </summary>
    public class QueueNode
    {
        public AbstractEconomicsObjectModel NodeObject;
        public float Time;
        public QueueNode(AbstractEconomicsObjectModel model, float time,int allTime)
        {
            NodeObject = model;
            Time = time;
            AllTime = allTime;
        }
        public float AllTime;
    }
    /// <summary>
    /// Time counts down to the next Produce call and is reset to the current delta after each one.
    /// </summary>
    public class ProductionQueueNode
    {
        public AbstractEconomicsObjectModel NodeObject;
        public float Time;

        public ProductionQueueNode(AbstractEconomicsObjectModel model, float time)
        {
            NodeObject = model;
            Time = time;
        }
    }
    /// <summary>
    /// Time counts down the current leg, AllTime is the one-way time reused for the return, and
    /// comeBack marks which leg is running.
    /// </summary>
    public class FleetMissionNode
    {
        public string missionID;
        public FleetMissionController.FleetMissionType missionType;
        public float Time;
        public float AllTime;
        public int[] fleetInMission;
        public bool comeBack;
        public int numberOfFleet;
        public int[] resources;
        public FleetMissionNode(string ID,float time, float allTime, int[] fleet, FleetMissionController.FleetMissionType type, int numFleet, int[] res)
        {
            missionID = ID;
            Time = time;
            AllTime = allTime;
            missionType = type;
            // The fleet is copied into a new 22-element array, so later changes to the caller's
            // array don't reach the mission; CopyTo throws if fleet is longer.
            fleetInMission = new int[22];
            fleet.CopyTo(fleetInMission, 0);
            comeBack = false;
            numberOfFleet = numFleet;
            // Resources stay all zero unless the mission is a transport, and res is read only in
            // that case.
            resources = new int[3];
            if (type == FleetMissionController.FleetMissionType.Transport)
            {
                res.CopyTo(resources, 0);
            }
        }
    }
}

/// <summary>
/// Time is the time left for the ship in progress, needTime the time for each later ship, and
/// amount the ships still to come, counting the current one.
/// </summary>
public class ShipNode
{
    public int ShipType;
    public float Time;
    public int amount;
    public float needTime;

    public ShipNode(int shipType, float time,int shipAmount,float timePerShip)
    {
        ShipType = shipType;
        Time = time;
        amount = shipAmount;
        needTime = timePerShip;
    }
}
