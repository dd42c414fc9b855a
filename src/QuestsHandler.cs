using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Contains list of quests 
/// </summary>
public class QuestsHandler : MonoBehaviour {

	//List of quests
	public List<QuestEntity> quests = new List<QuestEntity>();   
	
	
	// Use this for initialization

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void addQuestFromAdapter(){


	}

	public void addQuestFromClientController(){

	}

	/// <summary>
	/// True if at least one quest has all its tasks done. An empty list gives false.
	/// </summary>
	public bool checkComletedQuests(){
		bool anyQuestCompleted = false;
		foreach (QuestEntity quest in quests) {
			anyQuestCompleted = anyQuestCompleted || quest.questCompleted();
		}

		return anyQuestCompleted;
	}

	/// <summary>
	/// <para>Parce event and mark it.</para>
	/// <para>event consists of such params like: job, typeOfJob, amount, nameOfResource</para>
	/// </summary>
	/// <param name="eventAdapter">Event adapter.</param>
	public void pushEventToQuests(QuestEventAdapter eventAdapter){
		foreach (QuestEntity quest in quests) {
			// Every quest receives every event, and each quest matches the event against its own
			// tasks.
			quest.markEvent(eventAdapter.questTask, eventAdapter.taskConstructingType, eventAdapter.upgradeType);
		}
	}


	public void addQuest(QuestEntity newQuest){
		// Replaces the completion flags with a fresh all-false array of questPositionsAmount
		// entries.
		newQuest.setTaskComplited(new bool[newQuest.questPositionsAmount]);
		// reward.type becomes the first index with a positive amount. For example, {0, 50, 0, 10}
		// gives (recType)1. If nothing is positive, type keeps its value.
		for (int i = 0; i < newQuest.reward.reward.Length; i++) {
			if(newQuest.reward.reward[i] > 0){
				newQuest.reward.type = (recType)i;
				break;
			}

		}
		quests.Add (newQuest);

	}

}
