/*
 * Tests the journal, profile and achievement features end to end. Most tests drive the menus with
 * typed keys from a new game; others call the achievement handler directly. Each result is checked
 * in the save's achievement list, and Steam's achievement flags are checked through OnSteam.
 * ResetAllStats or DeleteStats clears earlier unlocks first, so only the test's own unlocks are
 * seen.
 */
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class JournalTests : GameTest
{
	const Achievement.AchievementName BEGINNING = Achievement.AchievementName.ACH_A_NEW_BEGINNING;

	/// <summary>
	/// Builds n DownArrow presses for one Keys call.
	/// </summary>
	static string[] Downs(int n)
	{
		return Enumerable.Repeat("DownArrow", n).ToArray();
	}

	/// <summary>
	/// Reads Steam's achieved flag, using the enum member's name as the achievement's API name.
	/// </summary>
	static bool OnSteam(Achievement.AchievementName name)
	{
		bool achieved;
		SteamUserStats.GetAchievement(name.ToString(), out achieved);
		return achieved;
	}

	/// <summary>
	/// True while any active object's WSGSprite currently shows the sprite named BG17_End.
	/// </summary>
	static bool CgShown()
	{
		return EngineHost.GameObjects.Any(go => go.activeInHierarchy && go.GetComponent<WSGSprite>() != null && go.GetComponent<WSGSprite>().sprite.CurrentSprite.name == "BG17_End");
	}

	/// <summary>
	/// Town → Profile; the profile menu's entries.
	/// </summary>
	List<string> Profile()
	{
		// One down from the top of the town menu is Profile.
		Keys("DownArrow", "Return");
		Assert.IsType<ProfileMenu>(CurrentMenu);
		return CurrentMenu.textButtonNames;
	}

	/// <summary>
	/// From the journal menu: down to a section, open it, read its entries, back.
	/// </summary>
	List<string> Section(int downs)
	{
		// Moves down from wherever the last call left the journal cursor, so two calls of
		// Section(1) reach two different sections.
		Keys(Downs(downs));
		Keys("Return");
		// The entries are copied into a new list before X leaves the section.
		List<string> entries = new List<string>(CurrentMenu.textButtonNames);
		Keys("X");
		return entries;
	}

	[Fact]
	public void TheJournalListsEachSectionAndViewOnSteamOpensTheOverlay()
	{
		SteamUserStats.ResetAllStats(true);
		NewGame();
		Profile();
		// Seven downs from the top of the profile menu reach the journal.
		Keys(Downs(7));
		Keys("Return");
		Assert.IsType<JournalMenu>(CurrentMenu);
		Assert.Equal(new[] { "Prologue", "Prologue 2" }, Section(0));
		// A finished quest reads its complete text and the current one its incomplete text.
		Assert.Contains("Done.", Keys("Return"));
		Assert.Contains("In progress.", Keys("DownArrow"));
		Keys("X");
		// These three Section(1) calls open the second, third and fourth sections in turn.
		Assert.Equal(new[] { "Luna", "Ryuu" }, Section(1));
		Assert.Equal("Attack", Section(1)[0]);
		Assert.Equal("HP", Section(1)[0]);

		// An unlock the save holds but Steam never heard of is pushed when the list opens.
		Data.Achievements.GetAchievement(Achievement.AchievementName.ACH_TO_THE_NEXT_FLOOR).isUnlocked = true;
		// One more down from the fourth section reaches the achievements list.
		Keys("DownArrow", "Return");
		List<string> achievements = CurrentMenu.textButtonNames;
		// The list holds "View on Steam" plus the 19 achievements, which makes 20.
		Assert.Equal(20, achievements.Count);
		Assert.Equal("View on Steam", achievements[0]);
		// The prologue unlocked A New Beginning.
		Assert.Equal("A New Beginning", achievements[2]);
		Assert.Equal("^C979797FFTrue End", achievements[1]);
		Assert.True(OnSteam(Achievement.AchievementName.ACH_TO_THE_NEXT_FLOOR));

		// The cursor is on "View on Steam", so Return asks the overlay for the player's own
		// achievements page.
		Keys("Return");
		Assert.Equal("achievements", SteamFriends.LastOverlayDialog);
		Assert.Equal(SteamUser.GetSteamID(), SteamFriends.LastOverlayUser);
	}

	[Fact]
	public void ReachingFloorElevenUnlocksItsAchievementHereAndOnSteam()
	{
		SteamUserStats.ResetAllStats(true);
		NewGame();
		// With floor 11 recorded as the highest, the waypoint can move there; the "wait 30"
		// entries let frames run through the scene changes.
		Data.HighestTowerFloor = 11;
		Keys(Downs(5));
		Keys("Return", "wait 30", "DownArrow", "Return", "wait 30");
		Assert.Equal(11, DemonRebellion.Instance.FloorNumber);
		// The achievement stays locked on the floor-select screen and unlocks only after the floor
		// is entered below.
		Assert.False(Data.Achievements.IsAchievementUnlocked(Achievement.AchievementName.ACH_UNVISITED_FLOOR));
		Keys("Return", "wait 30");
		Assert.IsType<TowerMenu>(CurrentMenu);
		Assert.True(Data.Achievements.IsAchievementUnlocked(Achievement.AchievementName.ACH_UNVISITED_FLOOR));
		Assert.True(OnSteam(Achievement.AchievementName.ACH_UNVISITED_FLOOR));
	}

	[Fact]
	public void UltimateBeingNeedsFiveMembersAtTheTopLevel()
	{
		Data.Achievements.DeleteStats();
		EngineHost.RunFrame();
		List<Character> party = PlayerController.Instance.allPartyMembers;
		party.Clear();
		for (int i = 0; i < 5; i++)
		{
			// Five characters one level below the cap replace the party.
			party.Add(new Character(DataManager.Instance.GetParsedClassData(Classes.Job.Cat), DataManager.Instance.GetParsedPortraitData(CharacterNames.Luna), Character.MAX_LEVEL - 1, false));
		}
		for (int i = 0; i < 4; i++)
		{
			party[i].LevelUp(true);
		}
		Assert.False(Data.Achievements.IsAchievementUnlocked(Achievement.AchievementName.ACH_ULTIMATE_BEING));
		// Four members at the top level are not enough; the fifth level-up unlocks it.
		party[4].LevelUp(true);
		Assert.True(Data.Achievements.IsAchievementUnlocked(Achievement.AchievementName.ACH_ULTIMATE_BEING));
		Assert.True(OnSteam(Achievement.AchievementName.ACH_ULTIMATE_BEING));
	}

	[Fact]
	public void AnOlderSavesListIsRebuiltOnUnlockKeepingItsUnlocks()
	{
		AchievementHandler handler = Data.Achievements;
		// Cuts the list to three entries, as an older save would hold.
		handler.achievements = handler.GenerateAchievements().Take(3).ToList();
		handler.GetAchievement(BEGINNING).isUnlocked = true;
		handler.UnlockAchievement(Achievement.AchievementName.ACH_UNVISITED_FLOOR);
		Assert.Equal(19, handler.achievements.Count);
		// Two unlocks remain: the kept BEGINNING and the new floor achievement.
		Assert.Equal(2, handler.NumberOfAchUnlocked());
		Assert.True(handler.IsAchievementUnlocked(BEGINNING));
	}

	[Fact]
	public void TrueEndUnlocksWithTheLastOfTheOthers()
	{
		Data.Achievements.DeleteStats();
		EngineHost.RunFrame();
		AchievementHandler handler = Data.Achievements;
		// The first entry is skipped, and ToList takes a copy so the loop does not run over the
		// live list while unlocks change it. Each entry is unlocked twice to repeat the same
		// unlock.
		foreach (Achievement achievement in handler.achievements.Skip(1).ToList())
		{
			Assert.False(handler.IsAchievementUnlocked(Achievement.AchievementName.ACH_TRUE_END));
			handler.UnlockAchievement(achievement.achievementNameEnumID);
			handler.UnlockAchievement(achievement.achievementNameEnumID);
		}
		Assert.True(handler.IsAchievementUnlocked(Achievement.AchievementName.ACH_TRUE_END));
		Assert.True(OnSteam(Achievement.AchievementName.ACH_TRUE_END));
	}

	[Fact]
	public void TheEndingPictureShowsFromProfileAndAnyKeyClosesIt()
	{
		NewGame();
		Data.quests.Add(new Quest(Quest.QuestID.BATTLE_OF_PANDEMONIUM) { IsCompleted = true });
		// The completed final quest adds CG as the profile menu's eleventh entry.
		Assert.Equal("CG", Profile()[10]);
		Keys(Downs(10));
		Keys("Return");
		Assert.True(CgShown());
		// No menu is active while the picture shows.
		Assert.Null(CurrentMenu);
		Keys("Z");
		Assert.False(CgShown());
		Assert.IsType<ProfileMenu>(CurrentMenu);
	}

	[Fact]
	public void TheEndingPictureIsHiddenUntilTheFinalQuestIsComplete()
	{
		NewGame();
		Assert.DoesNotContain("CG", Profile());
		Keys("X");
		// The quest is added but not completed, so CG stays hidden.
		Data.quests.Add(new Quest(Quest.QuestID.BATTLE_OF_PANDEMONIUM));
		Assert.DoesNotContain("CG", Profile());
	}
}
