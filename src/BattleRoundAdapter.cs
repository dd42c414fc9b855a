/// <summary>
/// One battle round: the shot of each side's ship slot, null for a slot that did not shoot.
/// </summary>
public class BattleRoundAdapter
{
	public ShotsInfo[] atackerShots;
	public ShotsInfo[] defenderShots;
}
