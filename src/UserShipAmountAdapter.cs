/// <summary>
/// How many of each ship and defence the player has, one field per AvailableShipTypes slot.
/// </summary>
public class UserShipAmountAdapter
{
	public int lightFighterAmount;
	public int solarSatelliteAmount;
	public int smallCargoShipAmount;
	public int espionageProbeAmount;
	public int heavyFighterAmount;
	public int largeCargoShipAmount;
	public int recyclerAmount;
	public int colonyShipAmount;
	public int cruiserAmount;
	public int battleShipAmount;
	public int battleCruiserAmount;
	public int bomberAmount;
	public int destroyerAmount;
	public int deathStarAmount;
	public int rocketLauncherAmount;
	public int smallShieldDome;
	public int lightLaserAmount;
	public int heavyLaserAmount;
	public int ionCannonAmount;
	public int largeShieldDome;
	public int gaussCannonAmount;
	public int plasmaTurretAmount;
}
