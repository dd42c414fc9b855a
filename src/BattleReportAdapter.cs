/// <summary>
/// The ships each side lost in a battle, one entry per AvailableShipTypes slot.
/// </summary>
public class BattleReportAdapter
{
	public int[] atackerLost;
	public int[] defenderLost;
}
