/*
 * A quest record holding its ID and a completion flag; its name, type and description come from
 * parsed quest data that is fetched from DataManager on first use and then cached.
 */
using System;

[Serializable]
public class Quest
{
	public enum QuestType
	{
		MAIN = 0,
		SIDE = 1,
		EVENT = 2
	}

	public enum QuestID
	{
		PROLOGUE = 0,
		PROLOGUE_2 = 1,
		TRAINING_1 = 2,
		FIND_LILY = 3,
		SAVE_NIXI = 4,
		A_STRANGE_INCARNATE = 5,
		AMBUSH_ATTACK = 6,
		FIND_THE_MEDICINE = 7,
		DEFEND_THE_GATE = 8,
		DEMON_CIVIL_WAR = 9,
		BATTLE_OF_PANDEMONIUM = 10,
		UNEXPECTED_REALITY = 11
	}

	public Quest.QuestID _questID;

	private bool _isCompleted;

	private ParsedQuestData _parsedQuestData;

	public Quest.QuestID questID
	{
		get
		{
			return _questID;
		}
	}

	public bool IsCompleted
	{
		get
		{
			return _isCompleted;
		}
		set
		{
			_isCompleted = value;
		}
	}

	public Quest.QuestType questType
	{
		get
		{
			return parsedQuestData.questType;
		}
	}

	public string questName
	{
		get
		{
			return parsedQuestData.questName;
		}
	}

	public string questDescription
	{
		get
		{
			// Shows the completed text once IsCompleted is set, and the incomplete text before
			// that.
			return (!_isCompleted) ? parsedQuestData.questIncompleteDescription : parsedQuestData.questCompleteDescription;
		}
	}

	private ParsedQuestData parsedQuestData
	{
		get
		{
			if (_parsedQuestData == null)
			{
				_parsedQuestData = DataManager.Instance.GetParsedQuestData(_questID);
			}
			return _parsedQuestData;
		}
	}

	/// <summary>
	/// Leaves the ID at PROLOGUE and the quest incomplete.
	/// </summary>
	public Quest()
	{
	}

	public Quest(Quest.QuestID questID_)
	{
		_questID = questID_;
		_isCompleted = false;
	}
}
