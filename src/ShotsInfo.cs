/// <summary>
/// One slot's shot in a round: the slot it hit on the other side and how many ships it killed.
/// </summary>
public class ShotsInfo
{
	public int numberOfTarget;
	public int killCount;
}
