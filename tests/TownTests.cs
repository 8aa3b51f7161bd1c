/*
 * Drives the game through its town, shop, inn, world-map and castle menus with simulated key
 * presses, then checks where it lands: the location, menu type, active scene, gold, bag contents,
 * quest progress and achievements. Each test starts with NewGame and moves with Select, which
 * steps the highlight with arrow keys to the entry with a given ID and confirms it. Game state is
 * often set directly through Data before the menus are driven, so the next selection acts on it. A
 * trip into the Inn and back out, followed by ToTownMenu, is used as an arrival at the plaza,
 * where the current quest's chat plays and the quest can advance.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class TownTests : GameTest
{
	/// <summary>
	/// Highlights the current menu's entry with that ID, confirms it and lets any fade finish.
	/// </summary>
	private string Select(string id)
	{
		// FindIndex gives -1 when no button has the ID, so the assert fails with the missing ID as
		// its message.
		int row = CurrentMenu.TextButtons.FindIndex(t => t.IDString == id);
		Assert.True(row >= 0, id);
		// Each arrow press is expected to move MenuIndex one row toward the target; from row 0 to
		// row 2 takes two DownArrow presses.
		while (CurrentMenu.MenuIndex != row)
		{
			Keys(CurrentMenu.MenuIndex < row ? "DownArrow" : "UpArrow");
		}
		// The text that Keys returns after the confirm is passed back, so tests can search it for
		// the conversation line that was shown.
		return Keys("Z", "wait 60");
	}

	private static Location Here { get { return DemonRebellion.Instance.CurrentLocation; } }

	private static int Count(ItemNames item)
	{
		// The shop tests compare this count before and after a trade.
		return PlayerController.Instance.GetItems(item).Count;
	}

	[Fact]
	public void EachTownPlaceOpensItsMenuAndBackReturnsToThePlaza()
	{
		NewGame();
		Select("Store");
		Assert.Equal(Location.Shop, Here);
		Assert.Equal(CharacterNames.Store_Lady, Assert.IsType<ShopMenu>(CurrentMenu).shopOwner);
		// X, then Z with a wait, is the sequence used to leave each place before ToTownMenu brings
		// the town menu back.
		Keys("X", "Z", "wait 60");
		ToTownMenu();
		Select("Inn");
		Assert.Equal(Location.Inn, Here);
		Assert.IsType<InnMenu>(CurrentMenu);
		Keys("X", "Z", "wait 60");
		ToTownMenu();
		Select("Headquarters");
		Assert.Equal(Location.Headquarters, Here);
		Assert.IsType<HeadquartersMenu>(CurrentMenu);
		Keys("X", "Z", "wait 60");
		ToTownMenu();
		Assert.Equal(Location.Plaza, Here);
	}

	[Fact]
	public void DefendGateStartsTheFirstGateBattleNotYetWon()
	{
		NewGame();
		// With DEFEND_GATE_1 already recorded as done, the battle that starts must be the next
		// one, DEFEND_GATE_2.
		Data.quests.Add(new Quest(Quest.QuestID.DEFEND_THE_GATE));
		Data.AddCompletedGameEvent(GameEventType.DEFEND_GATE_1);
		// The Inn round trip plays the plaza's prologue chat before DefendGate is chosen.
		Select("Inn");
		Select("Exit");
		ToTownMenu();
		Select("DefendGate");
		Assert.IsType<BattleMenu>(CurrentMenu);
		Assert.Equal(GameEventType.DEFEND_GATE_2, DemonRebellion.Instance.EventFightType);
	}

	[Fact]
	public void DefendGateWithEveryBattleWonOpensTheTownMenu()
	{
		NewGame();
		Quest gate = new Quest(Quest.QuestID.DEFEND_THE_GATE);
		Data.quests.Add(gate);
		Select("Inn");
		Select("Exit");
		ToTownMenu();
		// All three gate events are recorded only after the town menu is open, so selecting
		// DefendGate finds no battle left and is expected to complete the quest and drop the
		// entry.
		Data.AddCompletedGameEvent(GameEventType.DEFEND_GATE_1);
		Data.AddCompletedGameEvent(GameEventType.DEFEND_GATE_2);
		Data.AddCompletedGameEvent(GameEventType.DEFEND_GATE_3);
		Select("DefendGate");
		Assert.True(gate.IsCompleted);
		Assert.IsType<TownMenu>(CurrentMenu);
		Assert.DoesNotContain(CurrentMenu.TextButtons, t => t.IDString == "DefendGate");
	}

	[Fact]
	public void InnChatRunsToItsEndIsRecordedAndReturnsToTheInn()
	{
		NewGame();
		Select("Inn");
		// The expected line is read from the conversation data rather than written out, so the
		// check follows the data.
		string chat = DataManager.Instance.GetParsedConvoData(ConvoKeys.NIKKI_INN_DEFAULT_00001).text;
		Assert.Contains(chat, Select("Chat"));
		// After one more Z the same text is gone from the screen, which shows the chat ran to its
		// end.
		Assert.DoesNotContain(chat, Keys("Z", "wait 60"));
		Assert.IsType<InnMenu>(CurrentMenu);
		Assert.True(Data.HasSeenEvent(ConvoKeys.NIKKI_INN_DEFAULT_00001));
	}

	[Fact]
	public void TownChatWithAPartyMemberShowsTheQuestsChat()
	{
		NewGame();
		Data.quests.Add(new Quest(Quest.QuestID.TRAINING_1));
		Select("Chat");
		Assert.IsType<PopupMenu>(CurrentMenu);
		// DownArrow picks the popup's second entry, whose chat is asserted to be Luna's training
		// chat.
		string screen = Keys("DownArrow", "Z", "wait 60");
		Assert.Contains(DataManager.Instance.GetParsedConvoData(ConvoKeys.LUNA_TRAINING_CHAT_00001).text, screen);
		Keys("Z", "wait 60");
		Assert.IsType<TownMenu>(CurrentMenu);
	}

	[Fact]
	public void BuyingTakesThePriceAndPutsTheItemInTheBag()
	{
		NewGame();
		int gold = Data.gold;
		Select("Store");
		Select("Buy");
		// Two presses open the first stock item's confirmation, which should quote 10 gold; the
		// third Z buys it, leaving gold - 10 and one S_RedPotion.
		Keys("Z", "Z");
		Assert.Contains("Buy Item for 10 Gold", Program.PrintScreen());
		Keys("Z");
		Assert.Equal(gold - 10, Data.gold);
		Assert.Equal(1, Count(ItemNames.S_RedPotion));
	}

	[Fact]
	public void SellingGivesTheSellPriceAndTakesTheItem()
	{
		NewGame();
		int gold = Data.gold;
		Select("Store");
		Select("Sell");
		Keys("Z");
		// The item under the cursor is read before the sale so its sellPrice and stock count serve
		// as the baseline.
		Item item = Assert.IsType<PopupMenu>(CurrentMenu).GetSelectedItem();
		int count = Count(item.itemDictionaryKey);
		Keys("Z", "Z");
		Assert.Equal(gold + item.sellPrice, Data.gold);
		Assert.Equal(count - 1, Count(item.itemDictionaryKey));
	}

	[Fact]
	public void TheShopRefusesAPurchaseWithoutTheGoldOrRoomInTheBag()
	{
		NewGame();
		Select("Store");
		Select("Buy");
		// Gold is zeroed after the buy list is open, so the first attempt hits the not-afford
		// message.
		Data.gold = 0;
		Keys("Z", "Z");
		Assert.Contains("CAN'T AFFORD THIS ITEM", Program.PrintScreen());
		Keys("Z");
		Assert.Equal(0, Count(ItemNames.S_RedPotion));

		Data.gold = 100;
		// Filler items are added until IsBagFull reports true, so with 100 gold only the missing
		// room blocks the purchase.
		while (!PlayerController.Instance.IsBagFull())
		{
			Data.storageItems.Add(new Item { _itemName = ItemNames.Pandemonium_Crest });
		}
		Keys("Z");
		Assert.Contains("BAG IS FULL", Program.PrintScreen());
		Keys("Z");
		Assert.Equal(100, Data.gold);
		Assert.Equal(0, Count(ItemNames.S_RedPotion));
	}

	[Fact]
	public void RestingAtTheInnRestoresHpAndMpForNoGold()
	{
		NewGame();
		// HP 1 and MP 0 make a full restore visible in the checks below.
		foreach (Character member in PlayerController.Instance.allPartyMembers)
		{
			member.currentHP = 1;
			member.currentMP = 0;
		}
		int gold = Data.gold;
		// Rest opens once the second prologue's chat has played at the plaza.
		Select("Inn");
		Select("Exit");
		ToTownMenu();
		Select("Inn");
		Select("Rest");
		Select("Yes");
		foreach (Character member in PlayerController.Instance.allPartyMembers)
		{
			Assert.Equal(member.maxHP, member.currentHP);
			Assert.Equal(member.maxMP, member.currentMP);
		}
		// Unchanged gold shows the rest cost nothing.
		Assert.Equal(gold, Data.gold);
		Assert.IsType<InnMenu>(CurrentMenu);
	}

	[Fact]
	public void TheWorldMapTravelsToEachDestination()
	{
		NewGame();
		Select("WorldMap");
		Assert.IsType<WorldMapMenu>(CurrentMenu);
		Select("Pandemonium");
		Assert.IsType<PandemoniumMenu>(CurrentMenu);
		Select("WorldMap");
		Select("BlackMarket");
		Assert.Equal(CharacterNames.Pandemonium_Guard_M, Assert.IsType<ShopMenu>(CurrentMenu).shopOwner);
		Select("WorldMap");
		// No quest battle is due at the battlegrounds, so the world map opens there.
		Select("Battlegrounds");
		// Battlegrounds switches the scene but keeps the world map open, since no quest battle is
		// due.
		Assert.Equal("battle_map", SceneManager.GetActiveScene().name);
		Assert.IsType<WorldMapMenu>(CurrentMenu);
		Select("TowerofIncarnation");
		Assert.Equal("elf_floor", SceneManager.GetActiveScene().name);
		Assert.IsType<TowerSelectMenu>(CurrentMenu);
		Select("ExitTower");
		// The prologue has run, so the plaza opens the town menu.
		Select("RebellionTown");
		Assert.Equal(Location.Plaza, Here);
		ToTownMenu();
	}

	[Fact]
	public void PandemoniumReachesItsRestShopChatAndCastle()
	{
		NewGame();
		Select("WorldMap");
		Select("Pandemonium");
		Select("Rest");
		Assert.IsType<InnMenu>(CurrentMenu);
		Select("Back");
		Select("Shop");
		Assert.Equal(CharacterNames.Store_Lady, Assert.IsType<ShopMenu>(CurrentMenu).shopOwner);
		Select("Back");
		Select("Chat");
		Keys("Z", "wait 60");
		Assert.IsType<PandemoniumMenu>(CurrentMenu);
		Select("EnterCastle");
		Assert.Equal("elf_floor", SceneManager.GetActiveScene().name);
		// The castle shares the tower's scene, so IsCastle and TowerMenu are what mark it as the
		// castle.
		Assert.True(DemonRebellion.Instance.IsCastle);
		Assert.IsType<TowerMenu>(CurrentMenu);
	}
	[Fact]
	public void EachArrivalAtThePlazaPlaysTheCurrentQuestsChatAndGivesTheNext()
	{
		NewGame();
		// NewGame already leaves PROLOGUE_2 current and the first achievement unlocked.
		Assert.Equal(Quest.QuestID.PROLOGUE_2, PlayerController.Instance.currentQuest.questID);
		Assert.True(Data.Achievements.IsAchievementUnlocked(Achievement.AchievementName.ACH_A_NEW_BEGINNING));
		Select("Inn");
		// The prologue's first line shows on the screen returned by Exit, so the chat plays as the
		// player arrives.
		Assert.Contains(DataManager.Instance.GetParsedConvoData(ConvoKeys.PROLOGUE2_00001).text, Select("Exit"));
		ToTownMenu();
		Assert.True(Data.HasSeenEvent(ConvoKeys.PROLOGUE2_00002));
		Assert.Equal(Quest.QuestID.TRAINING_1, PlayerController.Instance.currentQuest.questID);
		// The training's chat on the next arrival, then Lily's: she is found and joins.
		for (int i = 0; i < 2; i++)
		{
			Select("Inn");
			Select("Exit");
			ToTownMenu();
		}
		Assert.Equal(Quest.QuestID.SAVE_NIXI, PlayerController.Instance.currentQuest.questID);
		// After joining, Lily sits at index 2 of the party.
		Character lily = Data.partyMembers[2];
		Assert.Equal(CharacterNames.Lily, lily.portraitID);
		Assert.Contains(CharacterNames.Lily, Data.charEntries);
		// Her point goes to Heal; Profile, Skills, Lily, Heal, Luna.
		Assert.True(lily.UpgradeSkill(lily.skills.Find(s => s.skillDictionaryKey == SkillNames.Heal)));
		// Damage first, so Heal has HP to restore; the drop in Lily's MP shows the skill was paid
		// for.
		Data.partyMembers[0].TakeDamage(100f, true);
		float hp = Data.partyMembers[0].currentHP;
		Keys("DownArrow", "Z", "DownArrow", "Z", "DownArrow", "DownArrow", "Z", "Z", "Z");
		Assert.True(Data.partyMembers[0].currentHP > hp);
		Assert.True(lily.currentMP < lily.maxMP);
	}
	[Fact]
	public void TheLastStoryWinCompletesAQuestGivesTheNextAndUnlocksTheAchievements()
	{
		NewGame();
		Data.quests.Add(new Quest(Quest.QuestID.SAVE_NIXI));
		// With both events recorded, the next arrival is expected to complete SAVE_NIXI, make
		// A_STRANGE_INCARNATE current and unlock both achievements.
		Data.AddCompletedGameEvent(GameEventType.NIXI_MASTER_BATTLE);
		Data.AddCompletedGameEvent(GameEventType.JOEY_2);
		Select("Inn");
		Select("Exit");
		Assert.True(PlayerController.Instance.GetQuest(Quest.QuestID.SAVE_NIXI).IsCompleted);
		Assert.Equal(Quest.QuestID.A_STRANGE_INCARNATE, PlayerController.Instance.currentQuest.questID);
		Assert.True(Data.Achievements.IsAchievementUnlocked(Achievement.AchievementName.ACH_ILL_SAVE_YOU_NIXI));
		Assert.True(Data.Achievements.IsAchievementUnlocked(Achievement.AchievementName.ACH_FAREWELL_TRAITOR));
	}
}
