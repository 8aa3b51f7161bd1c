using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The player's saved state, written whole to a save slot by XmlSerializer. Only public fields are
/// saved; the parameterless constructor leaves every list empty, because the serializer adds the
/// saved entries to the lists it finds.
/// </summary>
public class PlayerData
{
	public Difficulty difficulty;
	public int gold;
	public float playTime;
	public List<Character> partyMembers = new List<Character>();
	public List<Item> storageItems = new List<Item>();
	public List<Quest> quests = new List<Quest>();
	public List<CharacterNames> charEntries = new List<CharacterNames>();
	public List<GameEventType> completedGameEvents = new List<GameEventType>();
	public List<ConvoKeys> seenEvents = new List<ConvoKeys>();
	public int HighestTowerFloor;
	public int HighestCastleTowerFloor;
	public int savedFloorNumber;
	public LevelTheme savedLevelTheme;
	public Location savedLocation;
	public string locationLoadingDetails;
	/// <summary>
	/// The slot SavePermaDeath writes to: a SaveFile value, 3 or 4 for a permadeath run.
	/// </summary>
	public int saveSlot;
	public bool isPermaDead;
	public AchievementHandler Achievements = new AchievementHandler(true);

	/// <summary>
	/// Not saved: every floor entered, a loaded one included, starts from a fresh map.
	/// </summary>
	[XmlIgnore]
	public MapData mapData = new MapData();

	public PlayerData()
	{
	}

	/// <summary>
	/// A new game: Luna and Ryuu at level 1, no gold, the prologue as the first quest, and the
	/// towers open from their first floor.
	/// </summary>
	public PlayerData(Difficulty difficulty_, int saveSlot_)
	{
		difficulty = difficulty_;
		saveSlot = saveSlot_;
		partyMembers.Add(new Character(DataManager.Instance.GetParsedClassData(Classes.Job.Ice_Dragon), DataManager.Instance.GetParsedPortraitData(CharacterNames.Luna)));
		partyMembers.Add(new Character(DataManager.Instance.GetParsedClassData(Classes.Job.Fire_Dragon), DataManager.Instance.GetParsedPortraitData(CharacterNames.Ryuu)));
		charEntries.Add(CharacterNames.Luna);
		charEntries.Add(CharacterNames.Ryuu);
		quests.Add(new Quest(Quest.QuestID.PROLOGUE));
		HighestTowerFloor = 1;
		HighestCastleTowerFloor = 1;
	}

	public bool HasSeenEvent(ConvoKeys convoKey)
	{
		return seenEvents.Contains(convoKey);
	}

	public void AddCompletedGameEvent(GameEventType gameEventType)
	{
		if (!completedGameEvents.Contains(gameEventType))
		{
			completedGameEvents.Add(gameEventType);
		}
	}

	public string[] GetCharEntryDisplayNames()
	{
		string[] names = new string[charEntries.Count];
		for (int i = 0; i < names.Length; i++)
		{
			names[i] = DataManager.Instance.GetParsedPortraitData(charEntries[i]).defaultName;
		}
		return names;
	}

	/// <summary>
	/// Destination numbers start at 1 and map nodes at 0, so room 3 marks node 2.
	/// </summary>
	public void MarkMapComplete(TowerDestination towerDestination, int destinationNumber, bool isCompleted)
	{
		mapData.GetMapNode(towerDestination, destinationNumber - 1).completed = isCompleted;
	}
}
