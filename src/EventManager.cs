using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Decides what the player sees after every move: the pending story event of the current location
/// if there is one, else the location's menu. The town, world_map and battle_map scenes each hold
/// one, which checks once its scene has loaded; in other scenes Instance makes one.
/// </summary>
public class EventManager : MonoBehaviour
{
	private static EventManager instance;

	public static EventManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = GameObject.Find("EventManager");
				if (go == null)
				{
					instance = new GameObject("EventManager").AddComponent<EventManager>();
				}
				else
				{
					instance = go.GetComponent<EventManager>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// A quest's story battles in the order they are fought. Once all are won the quest is
	/// completed.
	/// </summary>
	private static readonly Dictionary<Quest.QuestID, GameEventType[]> QUEST_BATTLES = new Dictionary<Quest.QuestID, GameEventType[]>
	{
		{ Quest.QuestID.SAVE_NIXI, new GameEventType[] { GameEventType.NIXI_MASTER_BATTLE } },
		{ Quest.QuestID.A_STRANGE_INCARNATE, new GameEventType[] { GameEventType.NEW_INCARNATE_BATTLE_1, GameEventType.NEW_INCARNATE_BATTLE_2 } },
		{ Quest.QuestID.AMBUSH_ATTACK, new GameEventType[] { GameEventType.AMBUSH_BATTLE } },
		{ Quest.QuestID.DEFEND_THE_GATE, new GameEventType[] { GameEventType.DEFEND_GATE_1, GameEventType.DEFEND_GATE_2, GameEventType.DEFEND_GATE_3 } },
		{ Quest.QuestID.DEMON_CIVIL_WAR, new GameEventType[] { GameEventType.ROAD_TO_PANDEMONIUM_1, GameEventType.ROAD_TO_PANDEMONIUM_2 } },
		{ Quest.QuestID.BATTLE_OF_PANDEMONIUM, new GameEventType[] { GameEventType.KING, GameEventType.KING_2 } },
		{ Quest.QuestID.UNEXPECTED_REALITY, new GameEventType[] { GameEventType.DEMON_GOD_1, GameEventType.DEMON_GOD_2 } }
	};

	/// <summary>
	/// The chat each quest opens with, played at the plaza while that quest is the current one. A
	/// quest with no story battles is completed once its chat has been seen.
	/// </summary>
	private static readonly Dictionary<Quest.QuestID, ConvoKeys> OPENING_CHATS = new Dictionary<Quest.QuestID, ConvoKeys>
	{
		{ Quest.QuestID.PROLOGUE_2, ConvoKeys.PROLOGUE2_00001 },
		{ Quest.QuestID.TRAINING_1, ConvoKeys.TRAINING_00001 },
		{ Quest.QuestID.FIND_LILY, ConvoKeys.FIND_LILY_00001 },
		{ Quest.QuestID.SAVE_NIXI, ConvoKeys.SAVE_NIXI_00001 },
		{ Quest.QuestID.A_STRANGE_INCARNATE, ConvoKeys.NEW_INCARNATE_00001 },
		{ Quest.QuestID.AMBUSH_ATTACK, ConvoKeys.AMBUSH_00001 },
		{ Quest.QuestID.FIND_THE_MEDICINE, ConvoKeys.MEDICINE_00001 },
		{ Quest.QuestID.DEFEND_THE_GATE, ConvoKeys.DEFEND_00001 },
		{ Quest.QuestID.DEMON_CIVIL_WAR, ConvoKeys.CIVIL_WAR_00001 },
		{ Quest.QuestID.BATTLE_OF_PANDEMONIUM, ConvoKeys.PANDEMONIUM_00001 },
		{ Quest.QuestID.UNEXPECTED_REALITY, ConvoKeys.POST_GAME_00001 }
	};

	/// <summary>
	/// Unlocked when the quest is completed.
	/// </summary>
	private static readonly Dictionary<Quest.QuestID, Achievement.AchievementName> QUEST_ACHIEVEMENTS = new Dictionary<Quest.QuestID, Achievement.AchievementName>
	{
		{ Quest.QuestID.PROLOGUE, Achievement.AchievementName.ACH_A_NEW_BEGINNING },
		{ Quest.QuestID.FIND_LILY, Achievement.AchievementName.ACH_LILY_WAIT_UP },
		{ Quest.QuestID.SAVE_NIXI, Achievement.AchievementName.ACH_ILL_SAVE_YOU_NIXI },
		{ Quest.QuestID.A_STRANGE_INCARNATE, Achievement.AchievementName.ACH_ANOTHER_INCARNATE },
		{ Quest.QuestID.FIND_THE_MEDICINE, Achievement.AchievementName.ACH_I_WONT_LET_YOU_DOWN },
		{ Quest.QuestID.DEFEND_THE_GATE, Achievement.AchievementName.ACH_DEFENDED_REBELLION },
		{ Quest.QuestID.DEMON_CIVIL_WAR, Achievement.AchievementName.ACH_WELCOME_TO_PANDEMONIUM },
		{ Quest.QuestID.BATTLE_OF_PANDEMONIUM, Achievement.AchievementName.ACH_BATTLE_OF_PANDEMONIUM },
		{ Quest.QuestID.UNEXPECTED_REALITY, Achievement.AchievementName.ACH_THE_TRUTH_UNVEILED }
	};

	/// <summary>
	/// Unlocked once the fight is won.
	/// </summary>
	private static readonly Dictionary<GameEventType, Achievement.AchievementName> FIGHT_ACHIEVEMENTS = new Dictionary<GameEventType, Achievement.AchievementName>
	{
		{ GameEventType.WEREWOLF_2, Achievement.AchievementName.ACH_GOOD_FIGHT_WEREWOLF },
		{ GameEventType.SNAKE_QUEEN_2, Achievement.AchievementName.ACH_GOOD_FIGHT_SNAKE_QUEEN },
		{ GameEventType.JOEY_2, Achievement.AchievementName.ACH_FAREWELL_TRAITOR },
		{ GameEventType.ELF_GUARDIAN, Achievement.AchievementName.ACH_DANCING_WITH_THE_ELF_GUARDIAN },
		{ GameEventType.FIRE_GUARDIAN, Achievement.AchievementName.ACH_DANCING_WITH_THE_FIRE_GUARDIAN },
		{ GameEventType.DEMON_GOD_2, Achievement.AchievementName.ACH_DANCING_WITH_THE_DEMON_GOD }
	};

	/// <summary>
	/// Each speaker's chat, indexed by the latest quest's Quest.QuestID (PROLOGUE through
	/// UNEXPECTED_REALITY). NONE means the speaker has nothing to say then.
	/// </summary>
	private static readonly Dictionary<CharacterNames, ConvoKeys[]> CHATS = new Dictionary<CharacterNames, ConvoKeys[]>
	{
		{ CharacterNames.Stacie, new ConvoKeys[] { ConvoKeys.NONE, ConvoKeys.NONE, ConvoKeys.STACIE_TRAINING_CHAT_00001, ConvoKeys.STACIE_FIND_LILY_CHAT_00001,
			ConvoKeys.STACIE_SAVE_NIXI_CHAT_00001, ConvoKeys.STACIE_NEW_INCARNATE_CHAT_00001, ConvoKeys.STACIE_AMBUSHED_CHAT_00001, ConvoKeys.STACIE_FIND_MEDICINE_CHAT_00001,
			ConvoKeys.STACIE_DEFEND_GATE_CHAT_00001, ConvoKeys.STACIE_CIVIL_WAR_CHAT_00001, ConvoKeys.STACIE_PANDEMONIUM_PRE_CHAT_00001, ConvoKeys.STACIE_POST_GAME_CHAT_00001 } },
		{ CharacterNames.Luna, new ConvoKeys[] { ConvoKeys.NONE, ConvoKeys.NONE, ConvoKeys.LUNA_TRAINING_CHAT_00001, ConvoKeys.LUNA_FIND_LILY_CHAT_00001,
			ConvoKeys.LUNA_SAVE_NIXI_CHAT_00001, ConvoKeys.LUNA_NEW_INCARNATE_CHAT_00001, ConvoKeys.LUNA_AMBUSHED_CHAT_00001, ConvoKeys.LUNA_FIND_MEDICINE_CHAT_00001,
			ConvoKeys.LUNA_DEFEND_GATE_CHAT_00001, ConvoKeys.LUNA_CIVIL_WAR_CHAT_00001, ConvoKeys.LUNA_PANDEMONIUM_PRE_CHAT_00001, ConvoKeys.LUNA_POST_GAME_CHAT_00001 } },
		{ CharacterNames.Ryuu, new ConvoKeys[] { ConvoKeys.NONE, ConvoKeys.NONE, ConvoKeys.RYUU_TRAINING_CHAT_00001, ConvoKeys.RYUU_FIND_LILY_CHAT_00001,
			ConvoKeys.RYUU_SAVE_NIXI_CHAT_00001, ConvoKeys.RYUU_NEW_INCARNATE_CHAT_00001, ConvoKeys.RYUU_AMBUSHED_CHAT_00001, ConvoKeys.RYUU_FIND_MEDICINE_CHAT_00001,
			ConvoKeys.RYUU_DEFEND_GATE_CHAT_00001, ConvoKeys.RYUU_CIVIL_WAR_CHAT_00001, ConvoKeys.RYUU_PANDEMONIUM_PRE_CHAT_00001, ConvoKeys.RYUU_POST_GAME_CHAT_00001 } },
		{ CharacterNames.Lily, new ConvoKeys[] { ConvoKeys.NONE, ConvoKeys.NONE, ConvoKeys.NONE, ConvoKeys.NONE,
			ConvoKeys.LILY_SAVE_NIXI_CHAT_00001, ConvoKeys.LILY_NEW_INCARNATE_CHAT_00001, ConvoKeys.LILY_AMBUSHED_CHAT_00001, ConvoKeys.LILY_FIND_MEDICINE_CHAT_00001,
			ConvoKeys.LILY_DEFEND_GATE_CHAT_00001, ConvoKeys.LILY_CIVIL_WAR_CHAT_00001, ConvoKeys.LILY_PANDEMONIUM_PRE_CHAT_00001, ConvoKeys.LILY_POST_GAME_CHAT_00001 } },
		{ CharacterNames.Nikki, new ConvoKeys[] { ConvoKeys.NIKKI_CHAT_PROLOGUE_00001, ConvoKeys.NIKKI_INN_DEFAULT_00001, ConvoKeys.NIKKI_CHAT_TRAINING_00001, ConvoKeys.NIKKI_INN_DEFAULT_00001,
			ConvoKeys.NIKKI_SAVE_NIXI_CHAT_00001, ConvoKeys.NIKKI_INN_DEFAULT_00001, ConvoKeys.NIKKI_INN_DEFAULT_00001, ConvoKeys.NIKKI_INN_DEFAULT_00001,
			ConvoKeys.NIKKI_DEFEND_GATE_CHAT_00001, ConvoKeys.NIKKI_INN_DEFAULT_00001, ConvoKeys.NIKKI_PANDEMONIUM_CHAT_00001, ConvoKeys.NIKKI_POST_GAME_CHAT_00001 } },
		{ CharacterNames.Store_Lady, new ConvoKeys[] { ConvoKeys.STORE_LADY_DEFAULT_00001, ConvoKeys.STORE_LADY_DEFAULT_00001, ConvoKeys.STORE_LADY_DEFAULT_00001, ConvoKeys.STORE_FIND_LILY_CHAT_00001,
			ConvoKeys.STORE_SAVE_NIXI_CHAT_00001, ConvoKeys.STORE_LADY_DEFAULT_00001, ConvoKeys.STORE_LADY_DEFAULT_00001, ConvoKeys.STORE_LADY_DEFAULT_00001,
			ConvoKeys.STORE_LADY_DEFEND_GATE_CHAT_00001, ConvoKeys.STORE_LADY_DEFAULT_00001, ConvoKeys.STORE_LADY_PANDEMONIUM_CHAT_00001, ConvoKeys.STORE_LADY_POST_GAME_CHAT_00001 } },
		{ CharacterNames.Rebellion_Guard_F, new ConvoKeys[] { ConvoKeys.NONE, ConvoKeys.NONE, ConvoKeys.R_GUARD_HQ_TRAINING_00001, ConvoKeys.NONE,
			ConvoKeys.NONE, ConvoKeys.NONE, ConvoKeys.GUARD_AMBUSHED_CHAT_00001, ConvoKeys.NONE,
			ConvoKeys.NONE, ConvoKeys.NONE, ConvoKeys.NONE, ConvoKeys.NONE } }
	};

	/// <summary>
	/// Set by CheckEvents, so Start does not check again in a scene where a check already ran (the
	/// copy Instance makes during TowerController.Start, for one).
	/// </summary>
	private bool _hasChecked;

	/// <summary>
	/// Nothing else checks on arriving in a scene, so the scene's own copy does, closing the menus
	/// left from the last scene and fading in as TowerController.Start does for the tower.
	/// </summary>
	private void Start()
	{
		if (!_hasChecked)
		{
			MenuController.Instance.CloseMenu(true);
			CheckEvents();
			MenuController.Instance.WSGFade.FadeIn(0.5f);
		}
	}

	public void CheckEvents()
	{
		_hasChecked = true;
		foreach (KeyValuePair<Quest.QuestID, GameEventType[]> questBattles in QUEST_BATTLES)
		{
			Quest quest = PlayerController.Instance.GetQuest(questBattles.Key);
			if (quest != null && !quest.IsCompleted && FirstNotWon(questBattles.Value) == GameEventType.NONE)
			{
				CompleteQuest(quest);
			}
		}
		foreach (KeyValuePair<GameEventType, Achievement.AchievementName> fight in FIGHT_ACHIEVEMENTS)
		{
			if (PlayerController.Instance.IsGameEventCompleted(fight.Key))
			{
				PlayerController.Instance.playerData.Achievements.UnlockAchievement(fight.Value);
			}
		}

		Location location = DemonRebellion.Instance.CurrentLocation;
		// A new game lands on the plaza, where the prologue plays before the town opens.
		if (location == Location.Plaza && !PlayerController.Instance.IsGameEventCompleted(GameEventType.PROLOGUE))
		{
			StartCoroutine(Prologue());
			return;
		}
		Quest current = PlayerController.Instance.currentQuest;
		ConvoKeys opening;
		if (location == Location.Plaza && current != null && OPENING_CHATS.TryGetValue(current.questID, out opening) && !PlayerController.Instance.playerData.HasSeenEvent(opening))
		{
			StartCoroutine(StoryChat(current, opening));
			return;
		}
		// After the king the party wakes at the inn, where the ending plays once.
		Quest pandemonium = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);
		if (location == Location.Inn && pandemonium != null && pandemonium.IsCompleted && !PlayerController.Instance.playerData.HasSeenEvent(ConvoKeys.END_00218))
		{
			StartCoroutine(StoryChat(pandemonium, ConvoKeys.END_00001));
			return;
		}

		GameEventType battle = GetStoryBattle(location);
		if (battle != GameEventType.NONE)
		{
			if (location == Location.Rebellion_Entrance)
			{
				MenuController.Instance.ChangeBGImage(location.ToString());
			}
			StartBattle(battle);
			return;
		}
		OpenLocationMenu(location);
	}

	public void CheckConvos(CharacterNames who, string extraInstruction)
	{
		StartCoroutine(Chat(who, extraInstruction));
	}

	/// <summary>
	/// No chest or fountain event is due, so this goes back to the tower menu.
	/// </summary>
	public void CheckChestAndFountainEvents(Menu.PopupMenuItem popupMenuItem)
	{
		CheckEvents();
	}

	// No door, floor or castle event is due, so each of these carries on with the move at once.
	public IEnumerator CheckLeftDoorEvent()
	{
		MenuController.Instance.EnterLeftDoor();
		yield break;
	}

	public IEnumerator CheckRightDoorEvent()
	{
		MenuController.Instance.EnterRightDoor();
		yield break;
	}

	public IEnumerator CheckNextFloorEvent()
	{
		MenuController.Instance.EnterNextFloor();
		yield break;
	}

	public IEnumerator CheckSameFloorEvent()
	{
		MenuController.Instance.EnterSameFloor();
		yield break;
	}

	public IEnumerator CheckEnterCastleEvents()
	{
		MenuController.Instance.FadeToCastle();
		yield break;
	}

	/// <summary>
	/// The opening chats lead into PROLOGUE_BATTLE; once that is won (OnEXPRewardScreenSelect
	/// records it and checks again) the last chat plays, the prologue is recorded and the town opens.
	/// </summary>
	private IEnumerator Prologue()
	{
		if (!PlayerController.Instance.IsGameEventCompleted(GameEventType.PROLOGUE_BATTLE))
		{
			new GameEvent(ConvoKeys.PROLOGUE_00001, GameEventType.PROLOGUE);
			while (MenuController.Instance.ChatMenu.IsActive)
			{
				yield return null;
			}
			new GameEvent(ConvoKeys.PROLOGUE_00010, GameEventType.PROLOGUE);
			while (MenuController.Instance.ChatMenu.IsActive)
			{
				yield return null;
			}
			StartBattle(GameEventType.PROLOGUE_BATTLE);
			yield break;
		}
		new GameEvent(ConvoKeys.PROLOGUE_00200, GameEventType.PROLOGUE);
		while (MenuController.Instance.ChatMenu.IsActive)
		{
			yield return null;
		}
		PlayerController.Instance.playerData.AddCompletedGameEvent(GameEventType.PROLOGUE);
		Quest prologue = PlayerController.Instance.GetQuest(Quest.QuestID.PROLOGUE);
		if (prologue != null)
		{
			CompleteQuest(prologue);
		}
		PlayerController.Instance.SavePermaDeath();
		OpenLocationMenu(Location.Plaza);
	}

	/// <summary>
	/// One story chat an arrival, then the location's menu. A quest with no story battles is
	/// completed by its chat.
	/// </summary>
	private IEnumerator StoryChat(Quest quest, ConvoKeys key)
	{
		new GameEvent(key, quest.questID == Quest.QuestID.PROLOGUE_2 ? GameEventType.PROLOGUE_2_CHAT : GameEventType.PROLOGUE);
		while (MenuController.Instance.ChatMenu.IsActive)
		{
			yield return null;
		}
		if (!QUEST_BATTLES.ContainsKey(quest.questID))
		{
			CompleteQuest(quest);
		}
		OpenLocationMenu(DemonRebellion.Instance.CurrentLocation);
	}

	/// <summary>
	/// Unlocks the quest's achievement and gives the next quest of the story; Lily joins the party
	/// once she is found.
	/// </summary>
	private static void CompleteQuest(Quest quest)
	{
		PlayerData playerData = PlayerController.Instance.playerData;
		quest.IsCompleted = true;
		Achievement.AchievementName achievement;
		if (QUEST_ACHIEVEMENTS.TryGetValue(quest.questID, out achievement))
		{
			playerData.Achievements.UnlockAchievement(achievement);
		}
		if (quest.questID == Quest.QuestID.FIND_LILY)
		{
			playerData.partyMembers.Add(new Character(DataManager.Instance.GetParsedClassData(Classes.Job.Succubus_Mage), DataManager.Instance.GetParsedPortraitData(CharacterNames.Lily)));
			playerData.charEntries.Add(CharacterNames.Lily);
			MenuController.Instance.BattleMenu.CreateOrRenewPortraits();
		}
		Quest.QuestID next = quest.questID + 1;
		if (quest.questID != Quest.QuestID.UNEXPECTED_REALITY && PlayerController.Instance.GetQuest(next) == null)
		{
			playerData.quests.Add(new Quest(next));
		}
	}

	/// <summary>
	/// The caller has closed its menu, so the chat closes itself at its end; then the menu the chat
	/// came from opens again: the shop for a shopkeeper, the inn for Nikki, else the location's menu.
	/// </summary>
	private IEnumerator Chat(CharacterNames who, string extraInstruction)
	{
		ConvoKeys key = GetChatKey(who, extraInstruction);
		if (key != ConvoKeys.NONE)
		{
			MenuController.Instance.ChatMenu.Init(DataManager.Instance.GetParsedConvoData(key));
			while (MenuController.Instance.ChatMenu.IsActive)
			{
				yield return null;
			}
		}
		if (extraInstruction == "shop" || who == CharacterNames.Store_Lady)
		{
			MenuController.Instance.Init(typeof(ShopMenu).ToString(), MenuMode.READ_WRITE, who + "b");
		}
		else if (who == CharacterNames.Nikki)
		{
			// Nikki keeps both inns, the town's and the one at the Pandemonium entrance.
			MenuController.Instance.Init(typeof(InnMenu).ToString());
		}
		else
		{
			OpenLocationMenu(DemonRebellion.Instance.CurrentLocation);
		}
	}

	private static ConvoKeys GetChatKey(CharacterNames who, string extraInstruction)
	{
		if (who == CharacterNames.Rebellion_Guard_F && extraInstruction == "shop")
		{
			return ConvoKeys.REBELLION_SHOP_CHAT_00001;
		}
		ConvoKeys[] chats;
		if (!CHATS.TryGetValue(who, out chats))
		{
			return ConvoKeys.NONE;
		}
		// The latest quest given.
		List<Quest> quests = PlayerController.Instance.playerData.quests;
		Quest quest = quests.Count == 0 ? null : quests[quests.Count - 1];
		return chats[quest == null ? 0 : (int)quest.questID];
	}

	/// <summary>
	/// The battle due at this location: the gate's at the Rebellion entrance, the current quest's at
	/// the battlegrounds, the king's (castle) or the Demon God's (floor 15) in the throne room, the
	/// new incarnate's at floor 10's magic circle, and a gated boss in its boss room.
	/// </summary>
	private static GameEventType GetStoryBattle(Location location)
	{
		DemonRebellion dr = DemonRebellion.Instance;
		if (location == Location.Rebellion_Entrance)
		{
			return NextBattle(Quest.QuestID.DEFEND_THE_GATE);
		}
		if (location == Location.Battleground)
		{
			Quest quest = PlayerController.Instance.currentQuest;
			if (quest == null || quest.questID == Quest.QuestID.DEFEND_THE_GATE || quest.questID == Quest.QuestID.BATTLE_OF_PANDEMONIUM || quest.questID == Quest.QuestID.A_STRANGE_INCARNATE || quest.questID == Quest.QuestID.UNEXPECTED_REALITY)
			{
				return GameEventType.NONE;
			}
			return NextBattle(quest.questID);
		}
		if (location == Location.Throne_Room)
		{
			return dr.IsCastle ? NextBattle(Quest.QuestID.BATTLE_OF_PANDEMONIUM) : FirstNotWon(GameEventType.DEMON_GOD_1, GameEventType.DEMON_GOD_2);
		}
		if (location != Location.Tower || dr.PlayerCurrentRoom == null)
		{
			return GameEventType.NONE;
		}
		GameEventType roomType = dr.PlayerCurrentRoom.GetGameEvent().gameEventType;
		if (roomType == GameEventType.MAGIC_CIRCLE)
		{
			return NextBattle(Quest.QuestID.A_STRANGE_INCARNATE);
		}
		if (roomType != GameEventType.BOSS)
		{
			return GameEventType.NONE;
		}
		// GameEvent leaves these boss rooms empty until the named fight is won, so that fight is
		// the boss.
		int floor = dr.FloorNumber;
		if (dr.TowerLevelTheme == LevelTheme.CASTLE)
		{
			return FirstNotWon(floor == 2 ? GameEventType.JOEY_2 : floor == 3 ? GameEventType.WEREWOLF_2 : floor == 4 ? GameEventType.SNAKE_QUEEN_2 : GameEventType.NONE);
		}
		return FirstNotWon(floor == 12 ? GameEventType.DEMON_LUNA : floor == 13 ? GameEventType.DEMON_RYUU : floor != 14 ? GameEventType.NONE
			: dr.TowerLevelTheme == LevelTheme.ELF ? GameEventType.ELF_GUARDIAN : GameEventType.FIRE_GUARDIAN);
	}

	/// <summary>
	/// NONE once the quest is completed; the quest need not have been given yet.
	/// </summary>
	private static GameEventType NextBattle(Quest.QuestID questID)
	{
		Quest quest = PlayerController.Instance.GetQuest(questID);
		GameEventType[] battles;
		if ((quest != null && quest.IsCompleted) || !QUEST_BATTLES.TryGetValue(questID, out battles))
		{
			return GameEventType.NONE;
		}
		return FirstNotWon(battles);
	}

	private static GameEventType FirstNotWon(params GameEventType[] battles)
	{
		foreach (GameEventType battle in battles)
		{
			if (!PlayerController.Instance.IsGameEventCompleted(battle))
			{
				return battle;
			}
		}
		return GameEventType.NONE;
	}

	/// <summary>
	/// The GameEvent constructor marks it an event fight, so winning it records it; it is relabelled
	/// BATTLE so that InitGameEvent spawns its characters.
	/// </summary>
	private static void StartBattle(GameEventType battle)
	{
		GameEvent gameEvent = new GameEvent(battle);
		gameEvent.ChangeGameEventType(GameEventType.BATTLE);
		DemonRebellion.Instance.InitGameEvent(gameEvent);
	}

	private static IEnumerator ToTown()
	{
		yield return null;
		MenuController.Instance.FadetoTown();
	}

	private static void OpenLocationMenu(Location location)
	{
		MenuController menuController = MenuController.Instance;
		switch (location)
		{
		case Location.Plaza:
			menuController.Init(typeof(TownMenu).ToString());
			break;
		case Location.Inn:
			menuController.Init(typeof(InnMenu).ToString());
			break;
		case Location.Headquarters:
			menuController.ChangeBGImage(TownMenu.TownMenuItems.Headquarters.ToString());
			menuController.Init(typeof(HeadquartersMenu).ToString());
			break;
		case Location.Shop:
			menuController.ChangeBGImage(TownMenu.TownMenuItems.Store.ToString());
			menuController.Init(typeof(ShopMenu).ToString(), MenuMode.READ_WRITE, CharacterNames.Store_Lady.ToString());
			break;
		case Location.Black_Market:
			menuController.ChangeBGImage(location.ToString());
			menuController.Init(typeof(ShopMenu).ToString(), MenuMode.READ_WRITE, CharacterNames.Pandemonium_Guard_M.ToString());
			break;
		case Location.Pandemonium_Entrance:
			menuController.ChangeBGImage(location.ToString());
			menuController.Init(typeof(PandemoniumMenu).ToString());
			break;
		case Location.Battleground:
			// The battlegrounds have no menu of their own; the world map's leads on from there.
			DemonRebellion.Instance.CurrentLocation = Location.World_Map;
			menuController.Init(typeof(WorldMapMenu).ToString());
			break;
		case Location.World_Map:
			menuController.Init(typeof(WorldMapMenu).ToString());
			break;
		case Location.TowerSelection:
			menuController.Init(typeof(TowerSelectMenu).ToString());
			break;
		case Location.Tower:
			// In a hallway no menu opens, so the player can walk.
			if (DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.ROOM)
			{
				menuController.Init(typeof(TowerMenu).ToString());
			}
			break;
		case Location.Rebellion_Entrance:
			DemonRebellion.Instance.CurrentLocation = Location.Plaza;
			menuController.Init(typeof(TownMenu).ToString());
			break;
		case Location.Throne_Room:
			// No fight is due, so the party goes back to town. A new floor fades in right after its
			// check, which would replace this fade-out, so it starts a frame later.
			Instance.StartCoroutine(ToTown());
			break;
		}
	}
}
