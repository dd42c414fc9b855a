/// <summary>
/// One ship order in progress on the server. lastGradedShipRemainingTimeSeconds is -1 when no ship
/// of the order is partly built.
/// </summary>
public class ShipBuildQueueItemAdapter
{
	public int shipType;
	public int shipAmount;
	public int singleShipGradeTimeSeconds;
	public int lastGradedShipRemainingTimeSeconds;
}
