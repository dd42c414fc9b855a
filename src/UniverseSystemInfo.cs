/*
 * Static state shared across scenes: server address, per-fleet ship counts and flight flags,
 * tutorial and crowdfunding toggles, and a device-derived id.
 */
using UnityEngine;

public class UniverseSystemInfo
{
	public static bool Demo = true;
	
    public static string server = "http://203.0.113.10:8080/UnigameMaven/UnigameRestServices/economic/";
    // Battle Part
    
    public static int[][] AttackFleets = new int[3][];
    /// <summary>
    /// One flag per attack fleet, matching the three slots of AttackFleets.
    /// </summary>
    public static bool[] AttackFleetsFly = new bool[3];
    public static int[] Ships;
    
    public static bool RecyclerFleetFly;
    public static bool SpyFleetFly;

    public static MessagesAdapter messages;

	public static bool needTutor  = true;
	
	//KickStarter part
	public static string kickStarterUrl = "kickstarter.com";
	public static bool kickStarterAvaliable = false;
	
	// Version Info
	public static string version = "1.1.3";
	
	//Destroy while cut
	public static bool canDestroyCutShip = false;

    /// <summary>
    /// True if any of the first 22 ship counts of fleet numOfFleet is above 0;
    /// AttackFleets[numOfFleet] must be assigned and hold at least 22 entries.
    /// </summary>
    public static bool CheckCurrentFleet(int numOfFleet)
    {
        bool res = false;
        for (int i = 0; i < 22; i++)
        {
            if (AttackFleets[numOfFleet][i] > 0)
            {
                res = true;
                break;
            }
        }
        return res;
    }

    /// <summary>
    /// Hash of the device identifier string, recomputed on every read.
    /// </summary>
    public static int UID
    {
        get
        {
            return SystemInfo.deviceUniqueIdentifier.GetHashCode();
        }
    }
}
