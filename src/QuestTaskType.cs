/// <summary>
/// What a quest task or a game event is about. Quest JSON sends these as numbers.
/// </summary>
public enum QuestTaskType
{
	Building = 0,
	Research = 1,
	Ship = 2,
}
