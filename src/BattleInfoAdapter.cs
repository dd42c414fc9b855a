/// <summary>
/// A battle round by round. A null round ends it.
/// </summary>
public class BattleInfoAdapter
{
	public BattleRoundAdapter[] rounds;
}
