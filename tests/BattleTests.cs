using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Fighting, items, turns, escaping and losing, through the prologue battle that follows a new
/// game, and the rules the battle rests on.
/// </summary>
public class BattleTests : GameTest
{
	static BattleManager Battle { get { return BattleManager.Instance; } }

	static List<Character> Party { get { return PlayerController.Instance.activePartyMembers; } }

	static Character Turn { get { return MenuController.Instance.BattleMenu.currentCharactersTurn; } }

	/// <summary>
	/// Confirms through the prologue chats until the battle menu takes the first command.
	/// </summary>
	void ToPrologueBattle(params string[] difficultyKeys)
	{
		Keys("Return");
		Keys(difficultyKeys);
		Keys("Return");
		for (int i = 0; i < 10 && !(CurrentMenu is BattleMenu); i++)
		{
			Keys("Z");
		}
		Assert.True(Battle.isBattling);
	}

	/// <summary>
	/// Attacks (Attack, then the highlighted enemy) until the battle is over.
	/// </summary>
	void ConfirmUntilBattleEnds()
	{
		for (int i = 0; i < 100 && Battle.isBattling; i++)
		{
			Keys("Z");
		}
		Assert.False(Battle.isBattling);
	}

	static void LeaveOneHP()
	{
		Party.ForEach(c => c.TakeDamage(c.currentHP - 1, true));
	}

	[Fact]
	public void AttackingWinsTheBattleAndOpensTheSpoils()
	{
		ToPrologueBattle();
		// A second hit during the first one's shake keeps the enemy tinted and shaking.
		Enemy enemy = EnemyManager.Instance.GetAliveEngagedEnemies()[0];
		enemy.TakeDamage(1f, false, 1f);
		enemy.TakeDamage(1f, false, 1f);
		Assert.True(enemy.IsBusyTweening);
		Assert.Equal(DemonRebellionStatic.ENEMY_SELECTED_COLOR, enemy.sprite.color);
		ConfirmUntilBattleEnds();
		Assert.IsType<EXPRewardScreen>(CurrentMenu);
		Assert.Empty(EnemyManager.Instance.GetAliveEngagedEnemies());
		Assert.True(Party.TrueForAll(c => c.currentHP > 0));
		Assert.DoesNotContain(EngineHost.GameObjects, g => g.activeInHierarchy && g.GetComponent<BattleListPortrait>() != null);
	}

	[Fact]
	public void TheSpoilsGiveGoldLootAndEXP()
	{
		ToPrologueBattle();
		ConfirmUntilBattleEnds();
		Reward reward = Battle.TotalLootRewards;
		Assert.True(reward.gold > 0 && reward.exp > 0);
		Keys("Z");
		Assert.Equal(reward.gold, Data.gold);
		Assert.Equal(reward.loots.Count, Data.storageItems.Count);
		Assert.True(Party.TrueForAll(c => c.level > 1));
		Assert.True(PlayerController.Instance.IsGameEventCompleted(GameEventType.PROLOGUE_BATTLE));

		// A master at the top level of its first tier pays that tier.
		Character master = new Character("Elf Archer", DataManager.Instance.GetParsedClassData(Classes.Job.Master_Elf_Archer), DataManager.Instance.GetParsedPortraitData(CharacterNames.Master_Elf_Archer), 84, true);
		Reward masterReward = LootTable.GetRewards(master, true);
		Assert.Equal(1600, masterReward.gold);
		Assert.Equal(1200, masterReward.exp);
	}

	[Fact]
	public void EscapingReturnsToTheTown()
	{
		ToPrologueBattle();
		Keys("UpArrow", "Z", "DownArrow", "Z");
		Assert.False(Battle.isBattling);
		Assert.True(DemonRebellion.Instance.RanAway);
		Assert.Equal(Location.Plaza, DemonRebellion.Instance.CurrentLocation);
		Assert.False(PlayerController.Instance.IsGameEventCompleted(GameEventType.PROLOGUE_BATTLE));
	}

	[Fact]
	public void LosingSendsThePartyToTheInn()
	{
		ToPrologueBattle();
		LeaveOneHP();
		ConfirmUntilBattleEnds();
		Assert.Equal(Location.Inn, DemonRebellion.Instance.CurrentLocation);
		Assert.False(DemonRebellion.Instance.RanAway);
		Assert.False(PlayerController.Instance.IsGameEventCompleted(GameEventType.PROLOGUE_BATTLE));
	}

	[Fact]
	public void LosingOnPermadeathMarksTheSaveDead()
	{
		// Permadeath is the difficulty list's last row; its first save slot.
		ToPrologueBattle("UpArrow", "Return");
		Assert.DoesNotContain("ESCAPE", Program.PrintScreen());
		// A permadeath run saves itself only once its prologue is complete.
		Data.AddCompletedGameEvent(GameEventType.PROLOGUE);
		LeaveOneHP();
		ConfirmUntilBattleEnds();
		Keys("wait 60");
		Assert.Equal("title", SceneManager.GetActiveScene().name);
		Assert.True(PlayerController.Instance.SaveFileExists(SaveFile.PERMADEATH_SAVE_SLOT_1));
		Assert.False(PlayerController.Instance.LoadGame(SaveFile.PERMADEATH_SAVE_SLOT_1));
	}

	[Fact]
	public void APotionHealsInBattleAndCostsTheTurn()
	{
		ToPrologueBattle();
		Character luna = Party[0];
		luna.TakeDamage(100f, true);
		float hp = luna.currentHP;
		Data.storageItems.Add(new Item { _itemName = ItemNames.S_RedPotion });
		// Item, the potion, Use Item, Luna.
		Keys("DownArrow", "DownArrow", "Z", "Z", "Z", "Z");
		Assert.Equal(hp + 50f, luna.currentHP);
		Assert.Empty(Data.storageItems);
		Assert.Same(Party[1], Turn);
	}

	[Fact]
	public void APotionHealsOutOfBattleAndCanBeDiscarded()
	{
		NewGame();
		Data.storageItems.Clear();
		Data.storageItems.Add(new Item { _itemName = ItemNames.S_RedPotion });
		Data.storageItems.Add(new Item { _itemName = ItemNames.S_RedPotion });
		Character luna = Party[0];
		luna.TakeDamage(100f, true);
		float hp = luna.currentHP;
		// Profile, Items, Consumable, the potion, Use Item, Luna.
		Keys("DownArrow", "Z", "Z", "DownArrow", "Z", "Z", "Z", "Z");
		Assert.Equal(hp + 50f, luna.currentHP);
		Assert.Single(Data.storageItems);
		// The potion, Discard Item.
		Keys("Z", "DownArrow", "DownArrow", "Z");
		Assert.Empty(Data.storageItems);
		Assert.Equal(hp + 50f, luna.currentHP);
	}

	[Fact]
	public void HealWorksInAndOutOfBattle()
	{
		// Luna is taught Heal, so the prologue battle can use it.
		ToPrologueBattle();
		Character luna = Party[0];
		luna.skills.Add(new Skill(SkillNames.Heal, 1));
		luna.TakeDamage(200f, true);
		float hp = luna.currentHP;
		float mp = luna.currentMP;
		// Skill, Heal, Luna.
		Keys("DownArrow", "Z", "Z", "Z");
		Assert.True(luna.currentHP > hp);
		Assert.Equal(mp - luna.skills.Find(s => s.skillDictionaryKey == SkillNames.Heal).mpCost, luna.currentMP);
		Assert.Same(Party[1], Turn);

		ConfirmUntilBattleEnds();
		Keys("Z", "Z");
		Assert.IsType<TownMenu>(CurrentMenu);
		luna.TakeDamage(200f, true);
		hp = luna.currentHP;
		mp = luna.currentMP;
		// Profile, Skills, Luna, Heal, Luna.
		Keys("DownArrow", "Z", "DownArrow", "Z", "Z", "Z", "Z");
		Assert.True(luna.currentHP > hp);
		Assert.True(luna.currentMP < mp);
	}

	[Fact]
	public void TheFastestActsFirst()
	{
		Keys("Return", "Return");
		Party[1].ApplyBuff(Stats.SPD, 1f, 10);
		ToPrologueBattle();
		Assert.Same(Party[1], Turn);
	}

	[Fact]
	public void DefendingCutsTheDamageUntilTheNextTurn()
	{
		ToPrologueBattle();
		Character luna = Party[0];
		Keys("DownArrow", "DownArrow", "DownArrow", "DownArrow", "Z");
		Assert.True(luna.isDefending);
		Assert.Equal(Party[1], Turn);
		float hp = luna.currentHP;
		luna.TakeDamage(100f, true);
		Assert.Equal(hp - 70f, luna.currentHP);
		for (int i = 0; i < 20 && Turn != luna; i++)
		{
			Keys("Z");
		}
		Assert.False(luna.isDefending);
	}

	[Fact]
	public void ADeadMemberGetsNoTurn()
	{
		ToPrologueBattle();
		Character ryuu = Party[1];
		ryuu.ApplyStatusEffect(StatusEffect.CONFUSED, 1, 3);
		ryuu.TakeDamage(ryuu.currentHP, true);
		// Death clears the ailments, so a revived member is not still confused.
		Assert.False(ryuu.confused);
		float hp = Party[0].currentHP;
		// Luna attacks; with Ryuu skipped, the enemies act on Luna and the next command is hers.
		Keys("Z", "Z");
		Assert.Same(Party[0], Turn);
		Assert.Equal(Menu.ActiveMenuItem.MenuSelect, MenuController.Instance.BattleMenu.currentActiveMenu);
		Assert.True(Party[0].currentHP < hp);
		Assert.True(Battle.isBattling);
	}

	[Fact]
	public void InspectListsEveryLivingFighterAfterOneHasActed()
	{
		ToPrologueBattle();
		// Luna attacks; on Ryuu's turn, Inspect.
		Keys("Z", "Z", "DownArrow", "DownArrow", "DownArrow", "Z");
		Assert.Same(Party[1], Turn);
		List<string> names = CurrentMenu.textButtonNames;
		List<Enemy> enemies = EnemyManager.Instance.GetAliveEngagedEnemies();
		Assert.Equal(Party.Count + enemies.Count, names.Count);
		Party.ForEach(c => Assert.Contains(c.charDisplayName, names));
		enemies.ForEach(e => Assert.Contains(e.character.charDisplayName, names));
	}
}
