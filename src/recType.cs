/// <summary>
/// The slots of QuestReward.reward, and the type of a quest reward: metal, crystal, deuterium and
/// coins.
/// </summary>
public enum recType
{
	redOre = 0,
	blueOre = 1,
	darkOre = 2,
	uni = 3,
}
