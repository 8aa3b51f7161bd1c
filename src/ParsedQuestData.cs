/*
 * Holds one quest's ID, type, name and both descriptions. QuestDataParser builds one per table
 * row, copying the incomplete description into the complete one when that cell is empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ParsedQuestData {
	public Quest.QuestID questID;
	public Quest.QuestType questType;
	public string questName;
	public string questIncompleteDescription;
	public string questCompleteDescription;
	/// <summary>
	/// The constructor does not set this list, so a newly constructed instance holds null here.
	/// </summary>
	public List<ItemNames> itemNamesForReward;
	
	public ParsedQuestData( Quest.QuestID questID_, Quest.QuestType questType_, string questName_, string questIncompleteDescription_, string questCompleteDescription_ ) {
		questID = questID_;
		questType = questType_;
		questName = questName_;
		questIncompleteDescription = questIncompleteDescription_;
		questCompleteDescription = questCompleteDescription_;
	}

	public string GetDebugInfo() {
		string s = string.Empty;
		s += "Quest ID: " + questID;
		s += "\nQuest Type: " + questType;
		s += "\nQuest Name: " + questName;
		// The line labeled "Quest Description" prints the complete description.
		s += "\nQuest Description: " + questCompleteDescription;
		
		return s;
	}
}
