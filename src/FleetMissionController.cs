/*
 * Holds one pending fleet mission in static fields, filled by the Set methods and checked by
 * CheckAllParam. SendFleet finds the scene instance, which builds a registerFlyMission URL and
 * runs a request coroutine. On an accepted answer the mission is added to EntityManager's task
 * queue, and an attack's fleet slot is marked as flying. AskReport fetches a mission's messages,
 * hands them to the mailbox, and for attacks passes the attacker's losses back to the task queue.
 * Start must run before the Set methods, since it creates the fleetToFly array.
 */
using UnityEngine;
using System.Collections;

public class FleetMissionController : MonoBehaviour {
    
    /// <summary>
    /// ToString names of these values go into the request URL and are compared with the returned
    /// message type.
    /// </summary>
    public enum FleetMissionType{
        None = 0,
        Attack = 1,
        Spying = 2,
        Transport = 3,
        GarbageCollection = 4,
    }
    
    public static FleetMissionType missionType;
    public static int attakerId;
    public static int defenderId;
    
    /// <summary>
    /// 22 ship counts indexed by Enumchic.AvailableShipTypes values.
    /// </summary>
    public static int[] fleetToFly;
    /// <summary>
    /// Slot index into UniverseSystemInfo.AttackFleets, set only by SetAttackFleet and reset to -1
    /// by ClearMission.
    /// </summary>
    private static int numberOfFleet;
    
    void Start()
    {
        missionType = FleetMissionType.None;
        attakerId = -1;
        defenderId = -1;
        FleetWasSet = false;
        fleetToFly = new int[22];
        fleetMissionControll = this.GetComponent<FleetMissionController>();
    }
    
    private static bool FleetWasSet;
    private static bool ResWasSet;
    private static int deitSend;
    private static int crystallSend;
    private static int metallSend;
    
    /// <summary>
    /// Also releases the request flag, and replaces fleetToFly with a new array so a snapshot taken
    /// earlier keeps its counts. Resource amounts stay as they were; only ResWasSet is reset.
    /// </summary>
    public static void ClearMission()
    {
        missionType = FleetMissionType.None;
        attakerId = -1;
        defenderId = -1;
        ResWasSet = false;
        FleetWasSet = false;
        corontineGo = false;
        fleetToFly = new int[22];
        numberOfFleet = -1;
    }
    
    void Update()
    {
        
    }
    
    /// <summary>
    /// Does nothing while a request is in flight.
    /// </summary>
    public static void SendFleet()
    {
        Debug.Log("Send Fleet");
        if(!corontineGo)
        {
            FleetMissionController me = FindObjectOfType(typeof(FleetMissionController)) as FleetMissionController;
            me.SendFleetRequest();
        }
    }
    
    private void SendFleetRequest(){
        string url = string.Empty;
        // Attack and the other types build the same URL: the mission name, both ids, then the 22
        // ship counts in enum order.
        switch(missionType)
        {
            case FleetMissionType.Attack:
                url= UniverseSystemInfo.server+"registerFlyMission/"+
                     missionType.ToString()+"/"+
                     attakerId+"/"+
                     defenderId;
                // Attack from 5 to 9 gives server + "registerFlyMission/Attack/5/9" followed by 22
                // "/count" parts.
                for(int i=0; i<22; i++)
                {
                    url += "/"+fleetToFly[i];
                }
                StartCoroutine(SendFleetRequestC(url));
                break;
            case FleetMissionType.Transport:
                Debug.Log("Transport some Shit!!");
                goto default;
            default:
                Debug.Log("Not found type of Mision....ATTACK!!");
                url= UniverseSystemInfo.server+"registerFlyMission/"+
                     missionType.ToString()+"/"+
                     attakerId+"/"+
                     defenderId;
                for(int i=0; i<22; i++)
                {
                    url += "/"+fleetToFly[i];
                }
                StartCoroutine(SendFleetRequestC(url));
                break;
        }
        
    }
    
    private FleetMissionInfoAdapter missionReport;
    private static bool corontineGo = false;
    private IEnumerator SendFleetRequestC(string url)
    {
        // The mission is taken as it is now and cleared at once, so one prepared while the request is
        // pending keeps its own values.
        FleetMissionType type = missionType;
        int[] ships = fleetToFly;
        int fleetNumber = numberOfFleet;
        int[] resources = new int[]{metallSend,crystallSend,deitSend};
        ClearMission();
        // Set after ClearMission, which would otherwise reset it at once.
        corontineGo = true;
        Debug.Log(url);
        WWW www = new WWW(url);
        yield return www;
        Debug.Log(www.text);
        if(www.error == null)
        {
            missionReport = LitJson.JsonMapper.ToObject<FleetMissionInfoAdapter>(www.text);
            
            if(missionReport.state == true)
            {
                // Resources are passed in the order metal, crystal, deuterium. Only an attack's
                // fleet slot is then emptied and marked as flying.
                EntityManager.GetInstance().TaskQueue.AddFleetMission(missionReport.flyMissionId,missionReport.flyTimeSeconds,type,ships, fleetNumber,resources);
                if(type == FleetMissionType.Attack)
                {
                    // The slot gets a new empty array of 22 counts.
                    UniverseSystemInfo.AttackFleets[fleetNumber]    = new int[22];
                    UniverseSystemInfo.AttackFleetsFly[fleetNumber] = true;
                }
                
                FleetMenu fleet = FindObjectOfType(typeof(FleetMenu)) as FleetMenu;
                if(fleet != null)
                {
                    // An open fleet menu is passed a click event through openFleetMenu.
                    if(fleet.isMenuOpen)
                    {
                        fleet.openFleetMenu(new pumpkin.events.CEvent(pumpkin.events.MouseEvent.CLICK));
                    }
                }
                
                Debug.Log("Poehali. (c) Gagarin");
            }
        }
        else
        {
            Debug.Log(www.error);
        }        
        // The flag stays set 0.1 seconds after the response, including after an error.
        yield return new WaitForSeconds(0.1f);
        corontineGo = false;
    }
    
    /// <summary>
    /// Only Transport missions require these, per CheckAllParam.
    /// </summary>
    public static void SetResources(int metall, int crystall, int deit)
    {
        metallSend = metall;
        crystallSend = crystall;
        deitSend = deit;
        
        ResWasSet = true;
    }
    
    public static void SetAttackFleet(int[] fleetFormation, int numOfFleet)
    {
        // Array.CopyTo throws ArgumentException if fleetFormation has more than 22 entries; a
        // shorter array leaves the later slots unchanged.
        fleetFormation.CopyTo(fleetToFly,0);
        numberOfFleet = numOfFleet;
        FleetWasSet = true;
    }
    
    public static void SetRecyclerFleet(int numOfRecycler)
    {
        // Only this slot changes; the others keep earlier counts until ClearMission.
        fleetToFly[(int)Enumchic.AvailableShipTypes.Recycler] = numOfRecycler;
        FleetWasSet = true;
    }
    
    
    public static void SetSpyFleet(int numOfProbes)
    {
        fleetToFly[(int)Enumchic.AvailableShipTypes.EspionageProbe] = numOfProbes;
        FleetWasSet = true;
    }
    
    public static void SetTransportFleet(int[] fleetFormation)
    {
        fleetFormation.CopyTo(fleetToFly,0);
        FleetWasSet = true;
    }
    
    /// <summary>
    /// Both ids, a mission type and a fleet are required; Transport also needs resources, so
    /// Transport with ids 3 and 7 and a fleet set but no SetResources call returns false.
    /// </summary>
    public static bool CheckAllParam()
    {
        bool chk = true;
        if(attakerId == -1 || defenderId == -1 || missionType == FleetMissionType.None || !FleetWasSet)
        {
            chk = false;
        }
        if(missionType == FleetMissionType.Transport)
        {
            if(!ResWasSet)
            {
                chk = false;
            }
        }
        return chk;
    }
    
    
    internal void AskReport(string idMission)
    {
        StartCoroutine(AskReportC(idMission));
    }
    
    private IEnumerator AskReportC(string id)
    {
        string url = UniverseSystemInfo.server+"getMessages/"+UniverseSystemInfo.UID+"/"+id;
        
        Debug.Log(url);
        WWW www = new WWW(url);
        yield return www;
        Debug.Log(www.text);
        
        if(www.error == null)
        {
            var messages = LitJson.JsonMapper.ToObject<MessagesAdapter>(www.text);
            MailboxMenu.addReport(messages);
            
            // Only the first message is checked; its body is split on '!' and the first part is
            // read as a battle report.
            if(messages.messageType[0].Equals(FleetMissionType.Attack.ToString()))
            {
                string[] jsons = messages.messageBody[0].Split('!');
                var batReport = LitJson.JsonMapper.ToObject<BattleReportAdapter>(jsons[0]);
                EntityManager.GetInstance().TaskQueue.changeFleetCountInMission(id,batReport.atackerLost);
            }
            Debug.Log("Some About my Fleet");
        }
        else
        {
            Debug.Log(www.error);
        }
        
        
    }
    
     /// <summary>
     /// Assigned in Start, and null until then.
     /// </summary>
     private static FleetMissionController fleetMissionControll;
     
     public static FleetMissionController GetInstanse()
     {
         return fleetMissionControll;
     }
}
