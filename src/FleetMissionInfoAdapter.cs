/// <summary>
/// The answer to a fleet mission: accepted or not, the mission's id and its flight time.
/// </summary>
public class FleetMissionInfoAdapter
{
	public bool state;
	public string flyMissionId;
	public int flyTimeSeconds;
}
