using Xunit;

/// <summary>
/// The party jobs of the Profile menu: equip, status, stat and skill points, formation,
/// difficulty; and the bag and gold rules of buying.
/// </summary>
public class PartyTests : GameTest
{
	const int EQUIPMENT = 2, UPGRADE_STATS = 3, UPGRADE_SKILLS = 4, FORMATION = 5, STATUS = 6, DIFFICULTY = 11;

	Character Luna { get { return Data.partyMembers[0]; } }

	/// <summary>
	/// Town → Profile → the entry at that index.
	/// </summary>
	string Profile(int entry)
	{
		Keys("DownArrow", "Return");
		for (int i = 0; i < entry; i++)
		{
			Keys("DownArrow");
		}
		return Keys("Return");
	}

	[Fact]
	public void EquipGearPutsTheOldItemBackInTheBag()
	{
		NewGame();
		Profile(EQUIPMENT);
		Item sword = Item.CreateItem(ItemNames.Training_Sword);
		Item spear = Item.CreateItem(ItemNames.Spear);
		Data.storageItems.Add(sword);
		Data.storageItems.Add(spear);
		// Luna → Weapon → Training Sword (row 0 is "Empty").
		Keys("Return", "Return", "DownArrow", "Return");
		Assert.Same(sword, Luna.equipments[0]);
		Assert.DoesNotContain(sword, Data.storageItems);
		Keys("Return", "DownArrow", "Return");
		Assert.Same(spear, Luna.equipments[0]);
		Assert.Contains(sword, Data.storageItems);
		Assert.DoesNotContain(spear, Data.storageItems);
	}

	[Fact]
	public void StatusShowsTheChosenMembersValues()
	{
		NewGame();
		Character ryuu = Data.partyMembers[1];
		Assert.True(ryuu.UpgradeSkill(ryuu.skills[0]));
		Profile(STATUS);
		string screen = Keys("DownArrow");
		Assert.Same(ryuu, MenuController.Instance.StatusMenu.character);
		Assert.Contains(ryuu.currentHP + "/" + ryuu.maxHP, screen);
		Assert.Contains(ryuu.jobDisplayName.Replace("_", " "), screen);
		Assert.Contains(ryuu.skills[0].skillDisplayName, screen);
		// VIEW → Skills moves the focus to that member's skill list.
		Keys("Return", "DownArrow", "Return");
		Assert.Same(MenuController.Instance.StatusMenu.popupMenu, CurrentMenu);
	}

	[Fact]
	public void InspectInBattleShowsAnEnemysValuesAndSpoils()
	{
		Keys("Return", "Return");
		for (int i = 0; i < 10 && !(CurrentMenu is BattleMenu); i++)
		{
			Keys("Z");
		}
		Keys("DownArrow", "DownArrow", "DownArrow", "Return");
		string screen = Keys("DownArrow", "DownArrow");
		Character enemy = MenuController.Instance.StatusMenu.character;
		Assert.True(enemy.isEnemy);
		Assert.Contains("INSPECT", screen);
		Assert.Contains(enemy.currentHP + "/" + enemy.maxHP, screen);
		Assert.Contains("SPOILS", screen);
	}

	[Fact]
	public void StatPointIsSpentAndTakenBack()
	{
		NewGame();
		Profile(UPGRADE_STATS);
		float str = Luna.str;
		int points = Luna.statPoints;
		// Luna → STR → Increase STR.
		Keys("Return", "Return", "Return");
		Assert.Equal(str + 1, Luna.str);
		Assert.Equal(points - 1, Luna.statPoints);
		// Decrease STR.
		Keys("DownArrow", "Return");
		Assert.Equal(str, Luna.str);
		Assert.Equal(points, Luna.statPoints);
	}

	[Fact]
	public void StatChangeIsRefusedAtItsLimits()
	{
		NewGame();
		Profile(UPGRADE_STATS);
		float str = Luna.str;
		int points = Luna.statPoints;
		// Decrease STR with nothing spent on it.
		Keys("Return", "Return", "DownArrow", "Return");
		Assert.Equal(str, Luna.str);
		// Increase STR by 25 spends what is left; Increase STR then has nothing to spend.
		Keys("DownArrow", "DownArrow", "DownArrow", "Return");
		Assert.Equal(0, Luna.statPoints);
		Assert.Equal(str + points, Luna.str);
		Keys("UpArrow", "UpArrow", "UpArrow", "UpArrow", "Return");
		Assert.Equal(str + points, Luna.str);
		Assert.Equal(0, Luna.statPoints);
	}

	[Fact]
	public void SkillPointIsSpentWithANextLevelPreviewAndTakenBack()
	{
		NewGame();
		Profile(UPGRADE_SKILLS);
		Skill skill = Luna.skills[0];
		int points = Luna.skillPoints;
		// Luna → first skill: the preview shows the next level.
		Assert.Contains("LV: 0 -> 1", Keys("Return", "Return"));
		// Increase Skill Level.
		string screen = Keys("Return", "Return");
		Assert.Equal(1, skill.currentSkillLevel);
		Assert.Equal(points - 1, Luna.skillPoints);
		Assert.Contains("LV: 1 -> 2", screen);
		// Decrease Skill Level.
		Keys("DownArrow", "Return");
		Assert.Equal(0, skill.currentSkillLevel);
		Assert.Equal(points, Luna.skillPoints);
		// Speed takes Speed Mastery's bonus, and Magic Mastery's not.
		float speed = Luna.GetStatFormula(Stats.SPD);
		Assert.True(Luna.UpgradeSkill(Luna.GetSkill(SkillNames.Magic_Mastery)));
		Assert.Equal(speed, Luna.GetStatFormula(Stats.SPD));
		Assert.True(Luna.UpgradeSkill(Luna.GetSkill(SkillNames.Speed_Mastery)));
		Assert.Equal(speed * 1.05f, Luna.GetStatFormula(Stats.SPD), 3);
	}

	[Fact]
	public void SkillChangeIsRefusedAtItsLimits()
	{
		NewGame();
		Profile(UPGRADE_SKILLS);
		Skill skill = Luna.skills[0];
		string screen = Keys("Return", "Return", "Return", "Return");
		Assert.Equal(1, skill.currentSkillLevel);
		// Level 2 needs a higher character level than Luna's: the preview shows it in red.
		Assert.Contains("LV Req: ^CFF3A3EFF", screen);
		int points = Luna.skillPoints;
		Keys("Return");
		Assert.Equal(1, skill.currentSkillLevel);
		Assert.Equal(points, Luna.skillPoints);
		// With no points left nothing is raised, and a skill at level 0 is not lowered.
		Luna._skillPoints = 0;
		Skill other = Luna.skills[1];
		Assert.False(Luna.UpgradeSkill(other));
		Assert.False(Luna.DeUpgradeSkill(other));
		Assert.Equal(0, other.currentSkillLevel);
	}

	[Fact]
	public void FormationSwapsTwoMembers()
	{
		NewGame();
		Profile(FORMATION);
		Character luna = Data.partyMembers[0], ryuu = Data.partyMembers[1];
		// Luna → swap with Ryuu.
		Keys("Return", "DownArrow", "Return");
		Assert.Same(ryuu, Data.partyMembers[0]);
		Assert.Same(luna, Data.partyMembers[1]);
		Assert.Same(ryuu, PlayerController.Instance.activePartyMembers[0]);
	}

	[Fact]
	public void DifficultyChangesMidGame()
	{
		NewGame();
		Profile(DIFFICULTY);
		Keys("DownArrow", "Return");
		Assert.Equal(Difficulty.Beginner, Data.difficulty);
		Assert.IsType<ProfileMenu>(CurrentMenu);
	}

	[Fact]
	public void DifficultyOfAPermadeathRunDoesNotChange()
	{
		NewGame();
		Data.difficulty = Difficulty.Permadeath;
		// Save is not listed on Permadeath.
		Assert.Contains("Cannot change difficulty", Profile(DIFFICULTY - 1));
		Assert.IsType<ProfileMenu>(CurrentMenu);
		Assert.Equal(Difficulty.Permadeath, Data.difficulty);
	}

	[Fact]
	public void BuyingIsRefusedWhenGoldOrBagRoomIsShort()
	{
		NewGame();
		Item sword = Item.CreateItem(ItemNames.Training_Sword);
		Data.gold = sword.value - 1;
		int items = Data.storageItems.Count;
		Assert.False(PlayerController.Instance.BuyItem(sword));
		Assert.Equal(sword.value - 1, Data.gold);
		Assert.Equal(items, Data.storageItems.Count);

		Data.gold = sword.value;
		while (!PlayerController.Instance.IsBagFull())
		{
			Data.storageItems.Add(Item.CreateItem(ItemNames.S_RedPotion));
		}
		Assert.False(PlayerController.Instance.BuyItem(sword));
		Assert.Equal(sword.value, Data.gold);
		Assert.Equal(PlayerController.MAX_STORAGE_ITEMS, Data.storageItems.Count);
	}
}
