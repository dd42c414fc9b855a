using UnityEngine;

public class QuestReward {
	public recType type;
	public int[] reward;
	private string description;// extended descriptiom of the reward
	
	public QuestReward (int metallReward, int crystallReward, int deuteriumReward, int coinsReward, string description, recType type)
	{
		// Index order is 0 metal, 1 crystal, 2 deuterium, 3 coins. QuestsHandler.addQuest casts an
		// index to recType.
		reward = new int[4];
		reward[0] = metallReward;
		reward[1] = crystallReward;
		reward[2] = deuteriumReward;
		reward[3] = coinsReward;
		this.description = description;
		this.type = type;
	}
	
	public QuestReward (){}
}
