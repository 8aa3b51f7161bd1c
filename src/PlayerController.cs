using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player: the saved state (party, bag, gold, quests, events seen, tower progress), the save
/// slots, and the walk along a tower hallway. Persistent like the other managers: the first one
/// survives scene loads and later duplicates destroy themselves.
/// </summary>
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// The bag size the menus show in their "BAG IS FULL. n/3000" messages.
	/// </summary>
	public const int MAX_STORAGE_ITEMS = 3000;

	/// <summary>
	/// The battle menu lays out five portraits, 373 apart from x = 1704, across the screen.
	/// </summary>
	public const int MAX_ACTIVE_PARTY_MEMBERS = 5;

	/// <summary>
	/// Hallway walking speed in units per second (three screen widths) once StepSeq reaches
	/// FULL_SPEED_STEP; the first steps after a fresh press are slower.
	/// </summary>
	public const float WALK_SPEED = 5760f;
	public const int FULL_SPEED_STEP = 10;

	private static PlayerController instance;

	protected Transform _myTransform;

	private PlayerData _playerData = new PlayerData();

	private tk2dCamera _cam;

	private int _stepSeq;

	public static PlayerController Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = GameObject.Find("PlayerController");
				if (go == null)
				{
					instance = new GameObject("PlayerController").AddComponent<PlayerController>();
				}
				else
				{
					instance = go.GetComponent<PlayerController>();
				}
			}
			return instance;
		}
	}

	public Transform MyTransform
	{
		get
		{
			if (_myTransform == null)
			{
				_myTransform = transform;
			}
			return _myTransform;
		}
	}

	public PlayerData playerData { get { return _playerData; } }

	/// <summary>
	/// The tk2d camera on the camera tagged "GUICamera", looked up again after a scene load.
	/// </summary>
	public tk2dCamera cam
	{
		get
		{
			if (_cam == null)
			{
				_cam = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<tk2dCamera>();
			}
			return _cam;
		}
	}

	/// <summary>
	/// Steps taken since the walk started; a fresh press sets it back to 1.
	/// </summary>
	public int StepSeq { get { return _stepSeq; } set { _stepSeq = value; } }

	public List<Character> allPartyMembers { get { return _playerData.partyMembers; } }

	/// <summary>
	/// The members who fight: the first ones of the formation.
	/// </summary>
	public List<Character> activePartyMembers
	{
		get { return allPartyMembers.GetRange(0, Mathf.Min(allPartyMembers.Count, MAX_ACTIVE_PARTY_MEMBERS)); }
	}

	public List<Character> alivePartyMembers
	{
		get { return activePartyMembers.FindAll(c => c.currentHP > 0); }
	}

	/// <summary>
	/// The latest quest given that is not completed yet, or null.
	/// </summary>
	public Quest currentQuest
	{
		get { return _playerData.quests.FindLast(q => !q.IsCompleted); }
	}

	public void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Counts play time, lets the achievements store their Steam stats, and walks the hallway with
	/// the held keys while no menu or chat is open, as the hallway arrows do with the mouse.
	/// </summary>
	private void Update()
	{
		_playerData.playTime += Time.deltaTime;
		_playerData.Achievements.Update();

		if (DemonRebellion.Instance.PlayerTowerDestination != TowerDestination.HALLWAY || MenuController.Instance.IsActive || MenuController.Instance.ChatMenu.IsActive)
		{
			return;
		}
		if (Input.GetKeyDown(DemonRebellion.Instance.ConfigSettings.KM_RightKey) || Input.GetKeyDown(DemonRebellion.Instance.ConfigSettings.KM_LeftKey))
		{
			StepSeq = 1;
		}
		if (DemonRebellion.Instance.PressedRightKey(false))
		{
			MoveRight();
		}
		else if (DemonRebellion.Instance.PressedLeftKey(false))
		{
			MoveLeft();
		}
		else if (DemonRebellion.Instance.PressedUpKey())
		{
			MoveUp();
		}
	}

	#region Party and items

	public Quest GetQuest(Quest.QuestID questID)
	{
		return _playerData.quests.Find(q => q.questID == questID);
	}

	public bool IsGameEventCompleted(GameEventType gameEventType)
	{
		return _playerData.completedGameEvents.Contains(gameEventType);
	}

	public List<Item> GetItems()
	{
		return new List<Item>(_playerData.storageItems);
	}

	public List<Item> GetItems(ItemTypes itemType)
	{
		return _playerData.storageItems.FindAll(i => i.itemType == itemType);
	}

	public List<Item> GetItems(ItemNames itemName)
	{
		return _playerData.storageItems.FindAll(i => i.itemDictionaryKey == itemName);
	}

	public bool IsBagFull()
	{
		return _playerData.storageItems.Count >= MAX_STORAGE_ITEMS;
	}

	public void RemoveItem(Item item)
	{
		_playerData.storageItems.Remove(item);
	}

	/// <summary>
	/// Takes the item's value in gold and puts a new item of its kind in the bag.
	/// </summary>
	public bool BuyItem(Item item)
	{
		if (item.value > _playerData.gold || IsBagFull())
		{
			return false;
		}
		_playerData.gold -= item.value;
		_playerData.storageItems.Add(new Item { _itemName = item.itemDictionaryKey });
		return true;
	}

	public bool BuyAndEquipItem(Item item, Character character)
	{
		if (!BuyItem(item))
		{
			return false;
		}
		Item boughtItem = _playerData.storageItems[_playerData.storageItems.Count - 1];
		return EquipItem(character, boughtItem, character.GetEquipIndex(boughtItem));
	}

	/// <summary>
	/// Gives back the item's sell price, a third of its value.
	/// </summary>
	public bool SellItem(Item item)
	{
		if (!_playerData.storageItems.Remove(item))
		{
			return false;
		}
		_playerData.gold += item.sellPrice;
		return true;
	}

	public bool SellItems(ItemNames itemName)
	{
		List<Item> items = GetItems(itemName);
		for (int i = 0; i < items.Count; i++)
		{
			SellItem(items[i]);
		}
		return items.Count > 0;
	}

	/// <summary>
	/// Moves the item from the bag to the slot and the item it replaces back to the bag. A null item
	/// (the "Empty" row) only takes the slot's item off, which needs room in the bag.
	/// </summary>
	public bool EquipItem(Character character, Item item, int equipSlotIndex)
	{
		if (item == null)
		{
			if (character.equipments[equipSlotIndex] == null || IsBagFull())
			{
				return false;
			}
			_playerData.storageItems.Add(character.UnequipItem(equipSlotIndex));
			return true;
		}
		_playerData.storageItems.Remove(item);
		Item previousItem = character.EquipItem(item, equipSlotIndex);
		if (previousItem != null)
		{
			_playerData.storageItems.Add(previousItem);
		}
		return true;
	}

	/// <summary>
	/// Adds the gold and, while the bag has room, the loot; the rest of the loot is discarded. EXP
	/// is only given when asked: after a battle it goes through the portraits' EXP bars.
	/// </summary>
	public void GiveReward(Reward reward, bool giveEXP)
	{
		_playerData.gold += reward.gold;
		for (int i = 0; i < reward.loots.Count && !IsBagFull(); i++)
		{
			_playerData.storageItems.Add(reward.loots[i]);
		}
		if (giveEXP)
		{
			List<Character> fighters = activePartyMembers;
			for (int i = 0; i < fighters.Count; i++)
			{
				fighters[i].GiveEXP(reward.exp, true);
			}
		}
	}

	/// <summary>
	/// Restores that share (1 = all) of every member's HP and MP; with reviveDead, fallen members
	/// too.
	/// </summary>
	public void RecoverHPandMP(float percent = 1f, bool reviveDead = true)
	{
		for (int i = 0; i < allPartyMembers.Count; i++)
		{
			Character character = allPartyMembers[i];
			if (reviveDead || character.currentHP > 0)
			{
				character.RestoreHP(character.maxHP * percent);
				character.RestoreMP(character.maxMP * percent);
			}
		}
	}

	public bool CheckMP(Skill skill, Character character)
	{
		return character.currentMP >= skill.mpCost;
	}

	/// <summary>
	/// Spends the member's stat points on a primary stat; DegradeStat gives them back.
	/// </summary>
	public bool UpgradeStat(int partyIndex, Stats stat, int amount)
	{
		return allPartyMembers[partyIndex].UpgradePrimStat(amount, stat, true);
	}

	public bool DegradeStat(int partyIndex, Stats stat, int amount)
	{
		return allPartyMembers[partyIndex].DegradePrimStat(amount, stat);
	}

	public void SwapPartyMember(int indexA, int indexB)
	{
		Character character = allPartyMembers[indexA];
		allPartyMembers[indexA] = allPartyMembers[indexB];
		allPartyMembers[indexB] = character;
	}

	/// <summary>
	/// A Demon God fight left after its first phase starts again from that phase.
	/// </summary>
	public void RemoveDemonGodStuff()
	{
		if (!IsGameEventCompleted(GameEventType.DEMON_GOD_2))
		{
			_playerData.completedGameEvents.Remove(GameEventType.DEMON_GOD_1);
		}
	}

	public string GetPlayTime()
	{
		return FormatPlayTime(_playerData.playTime);
	}

	private static string FormatPlayTime(float seconds)
	{
		int s = (int)seconds;
		return string.Format("{0:00}:{1:00}:{2:00}", s / 3600, s / 60 % 60, s % 60);
	}

	#endregion

	#region Saves

	public void NewPlayerData(Difficulty difficulty, int saveSlot = 0)
	{
		_playerData = new PlayerData(difficulty, saveSlot);
	}

	private static string GetSaveFilePath(SaveFile saveFile)
	{
		return WSGUtility.GetSavePath() + saveFile.ToString() + ".xml";
	}

	public bool SaveFileExists(SaveFile saveFile)
	{
		return File.Exists(GetSaveFilePath(saveFile));
	}

	/// <summary>
	/// Saves the whole state, with where the player stands so a load can return there.
	/// </summary>
	public void SavePlayerData(SaveFile saveFile)
	{
		_playerData.locationLoadingDetails = SceneManager.GetActiveScene().name;
		_playerData.savedLocation = DemonRebellion.Instance.CurrentLocation;
		if (DemonRebellion.Instance.PlayerTowerDestination != TowerDestination.NOT_IN_TOWER)
		{
			_playerData.savedFloorNumber = DemonRebellion.Instance.FloorNumber;
			_playerData.savedLevelTheme = DemonRebellion.Instance.TowerLevelTheme;
		}
		using (FileStream stream = new FileStream(GetSaveFilePath(saveFile), FileMode.Create))
		{
			new XmlSerializer(typeof(PlayerData)).Serialize(stream, _playerData);
		}
	}

	/// <summary>
	/// A permadeath run saves itself to its own slot; other runs save only from the Save menu.
	/// </summary>
	/// <summary>
	/// A permadeath run saves itself, but only once its prologue is complete.
	/// </summary>
	public void SavePermaDeath()
	{
		if (_playerData.difficulty == Difficulty.Permadeath && IsGameEventCompleted(GameEventType.PROLOGUE))
		{
			SavePlayerData((SaveFile)_playerData.saveSlot);
		}
	}

	/// <summary>
	/// Null for an empty slot or a file that does not read.
	/// </summary>
	private static PlayerData ReadPlayerData(SaveFile saveFile)
	{
		if (!File.Exists(GetSaveFilePath(saveFile)))
		{
			return null;
		}
		try
		{
			using (FileStream stream = new FileStream(GetSaveFilePath(saveFile), FileMode.Open))
			{
				return new XmlSerializer(typeof(PlayerData)).Deserialize(stream) as PlayerData;
			}
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// False, and nothing changes, for a dead permadeath run.
	/// </summary>
	public bool LoadGame(SaveFile saveFile)
	{
		PlayerData loadedData = ReadPlayerData(saveFile);
		if (loadedData == null || loadedData.isPermaDead)
		{
			return false;
		}
		_playerData = loadedData;
		return true;
	}

	/// <summary>
	/// The Save menu lists the three normal slots; the Load menu adds the two permadeath slots, so
	/// a row's index is its SaveFile value in both.
	/// </summary>
	public string[,] GetSaveSlots(bool isSaving)
	{
		return GetSaveSlots(SaveFile.SAVE_SLOT_1, isSaving ? SaveFile.PERMADEATH_SAVE_SLOT_1 : SaveFile.AUTO_SAVE);
	}

	public string[,] GetPermadeathSaveSlots()
	{
		return GetSaveSlots(SaveFile.PERMADEATH_SAVE_SLOT_1, SaveFile.AUTO_SAVE);
	}

	/// <summary>
	/// One row per slot from first up to (not including) end: column 0 names the slot with its
	/// SaveInfo (level of the first member, difficulty, achievements completed), column 1 is its
	/// play time.
	/// </summary>
	private string[,] GetSaveSlots(SaveFile first, SaveFile end)
	{
		string[,] slots = new string[end - first, 2];
		for (int i = 0; i < slots.GetLength(0); i++)
		{
			SaveFile saveFile = first + i;
			PlayerData data = ReadPlayerData(saveFile);
			slots[i, 0] = saveFile.ToString().Replace("_", " ") + ": Empty";
			slots[i, 1] = "--:--:--";
			if (data != null)
			{
				SaveInfo info = new SaveInfo(data.partyMembers[0].level, data.difficulty, data.Achievements.GetAchievementCompletionPercent(), data.playTime);
				slots[i, 0] = saveFile.ToString().Replace("_", " ") + ": Lv " + info.level + ", " + info.difficulty + ", " + info.completionPercent + "%";
				slots[i, 1] = FormatPlayTime(info.playTime);
			}
		}
		return slots;
	}

	#endregion

	#region Hallway

	public void MoveRight()
	{
		MyTransform.position += new Vector3(GetStepDistance(), 0f, 0f);
		if (MyTransform.position.x >= DemonRebellion.Instance.MaxHallwayLengthXPos)
		{
			DemonRebellion.Instance.EnterNextRoom();
		}
	}

	public void MoveLeft()
	{
		MyTransform.position -= new Vector3(GetStepDistance(), 0f, 0f);
		if (MyTransform.position.x <= 0f)
		{
			DemonRebellion.Instance.EnterPreviousRoom();
		}
	}

	/// <summary>
	/// Up opens the tower menu, the one way to reach it while walking a hallway.
	/// </summary>
	public void MoveUp()
	{
		MenuController.Instance.Init(typeof(TowerMenu).ToString(), MenuMode.READ_WRITE, string.Empty);
	}

	private float GetStepDistance()
	{
		float distance = WALK_SPEED * Time.deltaTime * Mathf.Min(StepSeq, FULL_SPEED_STEP) / FULL_SPEED_STEP;
		StepSeq++;
		return distance;
	}

	public void MoveToPosition(Vector3 position)
	{
		MyTransform.position = position;
	}

	/// <summary>
	/// Back to the start of a hallway or room.
	/// </summary>
	public void ResetPosition()
	{
		MoveToPosition(Vector3.zero);
	}

	#endregion
}
