/*
 * Bundles the three values that QuestsHandler.pushEventToQuests passes to every quest's markEvent,
 * where they are matched against each task.
 */
using UnityEngine;

public class QuestEventAdapter {
	public QuestTaskType questTask;
	public QuestsConstructingType taskConstructingType;
	public UpgradeType upgradeType;

	public QuestEventAdapter(QuestTaskType questTask, QuestsConstructingType taskConstructingType, UpgradeType upgradeType){
		this.questTask = questTask;
		this.taskConstructingType = taskConstructingType;
		this.upgradeType = upgradeType;
	}
}
