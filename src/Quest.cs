/*
 * Holds a list of QuestEntity values; the class has no other members.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Quest {
	public List<QuestEntity> quests;
}
