/*
 * Tracks one quest through parallel per-task arrays, where taskType, taskConstructingType,
 * upgradeType and amountRemaining share an index j. markEvent counts a matching event against
 * every task it fits, and questCompleted reports whether every task flag is set.
 */
using UnityEngine;

public class QuestEntity{
	public int questId;
	public QuestTaskType[] taskType;
	public int questPositionsAmount;
	public QuestsConstructingType[] taskConstructingType;
	public UpgradeType[] upgradeType;
	public int[] amountRemaining;
	public QuestReward reward;
	public string descriptions;
	public string tips;
	private bool[] taskCompleted;

	public QuestEntity(int questId, int questPositionsAmount, QuestTaskType[] taskType,QuestsConstructingType[] taskConstructingType, int[] amountRemaining, UpgradeType[] upgradeType, QuestReward reward, string description, string tips){
		this.questId = questId;
		this.taskType = taskType;
		this.taskConstructingType = taskConstructingType;
		this.upgradeType = upgradeType;
		this.amountRemaining = amountRemaining;
		this.reward = reward;
		this.descriptions = description;
		this.tips = tips;
		this.questPositionsAmount = questPositionsAmount;
		// The length comes from questPositionsAmount rather than from the task arrays.
		// QuestsHandler.addQuest replaces this array with a fresh one of the same length.
		this.taskCompleted = new bool[questPositionsAmount];
	}

	/// <summary>
	/// This constructor leaves taskCompleted null, so setTaskComplited must be called before
	/// questCompleted or markEvent.
	/// </summary>
	public QuestEntity(){}

	public bool questCompleted(){
		bool isQuestCompleted = true;
		// With zero tasks the loop never runs and the quest counts as complete.
		for (int i = 0; i < taskCompleted.Length; i++) {
			isQuestCompleted = isQuestCompleted && taskCompleted[i];
		}
		return isQuestCompleted;
	}

	public void markEvent(QuestTaskType taskType, QuestsConstructingType taskConstructingType, UpgradeType upgradeType){
		for (int j = 0; j < this.taskType.Length; j++) {
			if (this.taskType [j].Equals (taskType) && this.taskConstructingType [j].Equals (taskConstructingType)) {
				// An Accelerate event also counts toward a task that asks for Upgrade.
				if(this.upgradeType[j].Equals(upgradeType) || (this.upgradeType[j].Equals(UpgradeType.Upgrade) && upgradeType.Equals (UpgradeType.Accelerate)))
				{
					amountRemaining[j]--;

					// Only the step that reaches exactly zero sets the flag. Later matching events
					// push the count negative while the flag stays true.
					if(amountRemaining[j] == 0)
					{
						Debug.Log(" Task number - " + j + " completed ! ");
						taskCompleted[j] = true;
					}
				}
			}
		}
		Debug.Log ("mark event states ");
		for (int i = 0; i < taskCompleted.Length; i++) {
			Debug.Log(" " + taskCompleted[i]);		
		}

	}

	public void setTaskComplited(bool[] taskBool){
		// Stores the caller's array itself, so later changes through either reference are shared.
		this.taskCompleted = taskBool;
	}

}
