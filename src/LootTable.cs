/*
 * Turns a defeated character's job and level into a Reward holding gold, experience and rolled
 * item drops, and fills tower treasure chests by floor. GetRewards branches on the job enum. It
 * sets gold and exp either from the Character's own reward helpers or from fixed numbers, then
 * passes each candidate item with a percent chance to AddReward. AddReward rolls that chance
 * through DropRate, or in view-only mode skips the roll so every candidate is listed with its
 * rate. GetTreasureChestRewards takes the same path, keyed by floor and the current tower theme,
 * and always rolls. All randomness comes from UnityEngine.Random, and the class keeps no state
 * between calls.
 */
using UnityEngine;

/// <summary>
/// Static and field-free, so calls can come from anywhere in any order, and two calls never share
/// anything except the global UnityEngine.Random sequence and the singletons they read.
/// </summary>
public static class LootTable {
	/// <summary>
	/// Builds one Reward for the given character. With viewOnly false, each candidate item is
	/// rolled once and only the winners are added. With viewOnly true, every candidate whose level
	/// condition holds is added together with its drop rate and no random numbers are drawn, so the
	/// result is the full possible loot list for that job and level rather than an actual drop.
	/// </summary>
	public static Reward GetRewards(Character character, bool viewOnly = false)
	{
		// Gold and exp start at zero and loot starts empty. Any job or level branch that assigns
		// nothing leaves those zeros in the returned reward, including the default case and Master
		// jobs below level 80.
		Reward reward = new Reward(0, 0);
		// One case per Classes.Job value. The character's level picks the equipment tier inside
		// most cases, so the same job gives different tables at different levels, and a job
		// missing here falls through to the default case.
		switch(character.className)
		{
#region Elf Archer
		case Classes.Job.Elf_Archer:
			// Gold and exp for this job come from Character.GetGoldReward and GetEXPReward with
			// two constants each. The table only chooses the pair, and how the pair turns into an
			// amount is decided inside Character. Fire_Fox passes the same two pairs.
			reward.gold = character.GetGoldReward(950,7);
			reward.exp = character.GetEXPReward(450,20);

			// The job's common material is rolled first at 90 percent, before any level check, so
			// characters of every level can drop it. In viewOnly mode it is always listed.
			AddReward(ref reward,90.0f, viewOnly,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Arrow)));

			// The level bands below overlap rather than partition. For example, a level 9 Elf
			// Archer matches only the 4 to 9 and 8 to 25 checks, so it rolls Arrow, Elf_Gloves and
			// Pixie_Boots. A level 12 one rolls Arrow, Pixie_Boots, Pixie_Gloves, Pixie_Ring and
			// the 5 percent soul.
			if (character.level < 8)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Boots)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Ring)));
			}

			// The lower bound is inclusive and the upper is exclusive, so levels 4 through 9
			// qualify. Changing either comparison shifts a whole level into or out of this drop.
			if (character.level >= 4 && character.level < 10)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Gloves)));
			}
				
			// Pixie_Boots start at level 8, while Pixie_Gloves and Pixie_Ring below start at 10,
			// so levels 8 and 9 see the boots alone from this tier.
			if (character.level >= 8 && character.level < 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Boots)));
			}

			// Upper bound 26 matches the bound of the boots check above, so the whole Pixie set
			// stops together at 26, where the Steel set takes over.
			if (character.level >= 10 && character.level < 26)
			{
				AddReward(ref reward,10.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Gloves)));
				AddReward(ref reward,10.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Ring)));
			}

			// No upper bound, so every level from 26 up keeps rolling the Steel set. The Elf_Ring
			// and Pixie bands have all ended by then.
			if (character.level >= 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Ring)));
			}
			
			// The soul check runs independently of the equipment bands. Any level from 10 up also
			// gets this 5 percent roll on top of whatever equipment matched.
			if (character.level >= 10)
			{
				AddReward(ref reward,5.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Archer_Soul)));
			}
			break;
#endregion
#region Veteran Elf Archer
		case Classes.Job.Veteran_Elf_Archer:
			// Veteran jobs also derive gold and exp through Character, with larger constants than
			// the base jobs. Veteran_Elf_Warrior passes the same gold pair and a different exp
			// pair.
			reward.gold = character.GetGoldReward(1400,40);
			reward.exp = character.GetEXPReward(1350,500);

			// As with the base jobs, the material roll comes before the level split and applies at
			// every level.
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.High_Quality_Arrow)));
			// A single split at 60 chooses between two six-item sets. Below 60 the Elite ring has
			// a 5 percent rate, and from 60 up every Imperial piece, ring included, has 10
			// percent. Only one set is rolled per call, never both.
			if (character.level < 60)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Bow)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Ring)));
			}
			else
			{
				// The Imperial branch is the else of the split, so it covers every level of 60 and
				// above with no upper bound.
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Bow)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}

			// The soul is rolled after whichever set was chosen and has no level condition, so
			// Veteran jobs can drop it at any level, unlike base jobs, which need level 10.
			AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Veteran_Elf_Archer_Soul)));
			break;
#endregion
#region Master Elf Archer
		case Classes.Job.Master_Elf_Archer:
			// Master jobs do not call the Character reward helpers. The material and soul rolls
			// sit outside the level chain, so they still happen when no tier below matches.
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Arrow)));
			// Four tiers of five levels: 80 to 84, 85 to 89, 90 to 94, and 95 with no upper bound.
			// Below 80 no branch matches, so gold and exp stay at the zeros from the constructor
			// and only the material and soul are rolled.
			if (character.level >= 80 && character.level < 85)
			{
				// Gold and exp here are fixed numbers set inside the tier branch, so they replace
				// the zeros from the constructor only when a tier matches.
				reward.gold = 1600;
				reward.exp = 1200;

				// Each of the three tier items is an independent 15 percent roll, so a kill can
				// yield none, some or all three.
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Bow)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Gloves)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Resist_Ring)));
			}
			else if (character.level >= 85 && character.level < 90)
			{
				reward.gold = 1800;
				reward.exp = 1700;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Bow)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Gloves)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Resist_Ring)));
			}
			else if (character.level >= 90 && character.level < 95)
			{
				// Gold jumps from 1800 to 6800 between the second and third tiers, while exp rises
				// from 1700 to 3000.
				reward.gold = 6800;
				reward.exp = 3000;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Bow)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Gloves)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Resist_Ring)));
			}
			else if (character.level >= 95)
			{
				// The last tier has no upper bound, so levels of 95 and above all receive 10000
				// gold, 3300 exp and the Ancient items.
				reward.gold = 10000;
				reward.exp = 3300;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Bow)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Gloves)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Ring)));
			}
			// The Master soul has a 10 percent rate, double the 5 percent used for base and
			// Veteran souls.
			AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Elf_Archer_Soul)));
			break;
#endregion
#region Elven Warrior
		case Classes.Job.Elf_Warrior:
			// Elf_Warrior and Fire_Cat pass identical constant pairs to the Character reward
			// helpers, so their gold and exp match for the same character state.
			reward.gold = character.GetGoldReward(1000,11);
			reward.exp = character.GetEXPReward(500,25);

			AddReward(ref reward,90.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Spear_Tip)));
			// Below level 8 the Elf Warrior rolls three low-tier items. Elf_Ring has 5 percent
			// here, and armor and sword have 10 percent.
			if (character.level < 8)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Armor)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Ring)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Sword)));
			}
			
			// Levels 4 to 9 add the Elf_Helm roll, so at levels 4 to 7 it stacks with the three
			// items above and at 8 to 9 with the Pixie items below.
			if (character.level >= 4 && character.level < 10)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Helm)));
			}
			
			// From level 8 to 25 the Pixie armor, sword and ring are rolled. Pixie_Ring has 5
			// percent here, while the Elf Archer's Pixie_Ring has 10 percent.
			if (character.level >= 8 && character.level < 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Sword)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Ring)));
			}
			
			// Pixie_Helm starts two levels after the rest of the Pixie set, at 10, but ends with
			// it at 26.
			if (character.level >= 10 && character.level < 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Helm)));
			}
			
			// Four Steel pieces from level 26 on, each an independent 10 percent roll.
			if (character.level >= 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Sword)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Ring)));
			}
			
			// The 5 percent soul roll from level 10 applies on top of the matched equipment, just
			// as for the Elf Archer.
			if (character.level >= 10)
			{
				AddReward(ref reward,5.0f ,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Warrior_Soul)));
			}
			break;
#endregion
#region Vetran Elven Warrior
		case Classes.Job.Veteran_Elf_Warrior:
			// The gold pair (1400,40) is the same as Veteran_Elf_Archer's, and the exp pair
			// (1450,550) differs.
			reward.gold = character.GetGoldReward(1400,40);
			reward.exp = character.GetEXPReward(1450,550);

			AddReward(ref reward,90.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.High_Quality_Spear)));
			// Same Elite/Imperial split at 60 as the other Veteran jobs. Only the weapon slot
			// changes, to Elite_Sword and Imperial_Sword here.
			if (character.level < 60)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Sword)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Ring)));
			}
			else
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Sword)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
			// Rolled after the chosen set at every level, with no level gate.
			AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Veteran_Elf_Warrior_Soul)));
			break;
#endregion
#region Master Elf Warrior
		case Classes.Job.Master_Elf_Warrior:
			// The Master Elf Warrior's material is rolled before the level chain, so it is also
			// offered below level 80.
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Spear)));
			// The tier bands and the gold and exp values match the Master Elf Archer. Only the
			// three tier items differ: sword, armor and helm.
			if (character.level >= 80 && character.level < 85)
			{
				reward.gold = 1600;
				reward.exp = 1200;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Sword)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Armor)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Helm)));
			}
			else if (character.level >= 85 && character.level < 90)
			{
				reward.gold = 1800;
				reward.exp = 1700;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Sword)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Armor)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Helm)));
			}
			else if (character.level >= 90 && character.level < 95)
			{
				reward.gold = 6800;
				reward.exp = 3000; 

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Sword)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Armor)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Helm)));
			}
			else if (character.level >= 95)
			{
				reward.gold = 10000;
				reward.exp = 3300; 

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Sword)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Armor)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Helm)));
			}
			// Master soul at 10 percent after the tier items, whether or not a tier matched.
			AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Elf_Warrior_Soul)));
			break;
#endregion			
		case Classes.Job.Elf_Fairy:
			// Elf_Fairy uses the same constant pairs as Fire_Wolf, so both give equal gold and exp
			// for the same character state.
			reward.gold = character.GetGoldReward(1200,14);
			reward.exp = character.GetEXPReward(550,30);

			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fairy_Dust)));
			// No check covers levels below 8, so a low-level Elf Fairy rolls only Fairy_Dust.
			if (character.level >= 8 && character.level < 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Rod)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Armor)));
			}
			
			// From 10 to 25 three more Pixie pieces join the rod and armor, making five Pixie
			// rolls in that range and two at levels 8 and 9.
			if (character.level >= 10 && character.level < 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pixie_Boots)));
			}
			
			// Five Steel pieces from level 26, one more than the Elf Archer and Elf Warrior get.
			if (character.level >= 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Rod)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Elf_Boots)));
			}
			
			// The soul roll starts at 10, so the level 8 and 9 window has equipment rolls but no
			// soul chance.
			if (character.level >= 10)
			{
				AddReward(ref reward,5.0f ,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Fairy_Soul)));
			}
			break;
#region Veteran Elf Fairy Wise
		case Classes.Job.Veteran_Elf_Fairy:
			// The Veteran Elf Fairy passes the largest exp pair among the Veteran elf jobs,
			// (1550,600).
			reward.gold = character.GetGoldReward(1500,50);
			reward.exp = character.GetEXPReward(1550,600);

			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Sparkling_Fairy_Dust)));
			// Same split at 60, with a rod in the weapon slot of both sets.
			if (character.level < 60)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Rod)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Ring)));
			}
			else
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Rod)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
			
			// Soul rolled last at 5 percent with no level condition.
			AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Veteran_Elf_Fairy_Soul)));
			break;
#endregion
#region Master Elf Fairy Wise
		case Classes.Job.Master_Elf_Fairy:
			// Material first, outside the level chain, as for every Master job.
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Fairy_Dust)));
			// Tier bands and fixed gold and exp are the same as the other elf Masters. The Fairy
			// tiers offer rod, resist ring and boots.
			if (character.level >= 80 && character.level < 85)
			{
				reward.gold = 1600;
				reward.exp = 1200;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Rod)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Resist_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Boots)));
			}
			else if (character.level >= 85 && character.level < 90)
			{
				reward.gold = 1800;
				reward.exp = 1700;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Rod)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Resist_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Boots)));
			}
			else if (character.level >= 90 && character.level < 95)
			{
				reward.gold = 6800;
				reward.exp = 3000; 

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Rod)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Resist_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Boots)));
			}
			else if (character.level >= 95)
			{
				reward.gold = 10000;
				reward.exp = 3300; 

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Rod)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Resist_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Boots)));
			}
			
			// The Master soul is rolled at every level, including below 80 where no tier matched.
			AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Elf_Fairy_Soul)));
			break;
#endregion
#region FireFox
		case Classes.Job.Fire_Fox:
			// The Fire_Fox constant pairs are identical to the Elf_Archer's.
			reward.gold = character.GetGoldReward(950,7);
			reward.exp = character.GetEXPReward(450,20);
			
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Cat_Fur)));
			// Below level 8 the Fire_Ring has a 5 percent rate. The Fire_Ring check further down
			// uses 10 percent for 8 to 25, and the two bands are disjoint, so one call never rolls
			// Fire_Ring twice.
			if (character.level < 8)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Sword)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Ring)));
			}
			
			// Fire_Gloves cover levels 4 to 9, overlapping the under-8 block at 4 to 7 and the 8
			// to 25 block at 8 and 9.
			if (character.level >= 4 && character.level < 10)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Gloves)));
			}
			
			// This block rolls Burning_Sword and a second Fire_Ring entry. Example: a level 12
			// Fire Fox rolls Cat_Fur, Burning_Sword, Fire_Ring at 10 percent, Burning_Gloves and
			// the soul.
			if (character.level >= 8 && character.level < 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Sword)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Ring)));
			}
			
			// Burning_Gloves start at 10, so at levels 8 and 9 Fire_Gloves are still the glove
			// drop.
			if (character.level >= 10 && character.level < 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Gloves)));
			}
			
			// Four Steel Fire pieces with no upper level bound.
			if (character.level >= 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Sword)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Ring)));
			}
			
			// 5 percent soul from level 10, independent of the equipment bands.
			if (character.level >= 10)
			{
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Fox_Soul)));
			}
			break;
#endregion
#region Veteran Fire Fox
		case Classes.Job.Veteran_Fire_Fox:
			// The Veteran Fire Fox gold pair (1545,50) is slightly above the other Veteran pairs.
			reward.gold = character.GetGoldReward(1545,50);
			reward.exp = character.GetEXPReward(1425,520);
			
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.High_Quality_Fox_Fur)));
			// The weapon slot here is Elite_Rod below 60 and Imperial_Rod from 60 up. The rest
			// follows the shared Veteran split.
			if (character.level < 60)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Rod)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Ring)));
			}
			else
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Rod)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
			
			// Soul rolled last with no level gate.
			AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Veteran_Fire_Fox_Soul)));
			break;
#endregion
#region Master Fire Fox
		case Classes.Job.Master_Fire_Fox:
			// The Master Fire Fox's material is rolled before and regardless of the tier chain.
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Fox_Fur)));
			// Same four tier bands and fixed gold and exp as the elf Masters. The items here are
			// sword, gloves and helm.
			if (character.level >= 80 && character.level < 85)
			{
				reward.gold = 1600;
				reward.exp = 1200;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Sword)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Gloves)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Helm)));
			}
			else if (character.level >= 85 && character.level < 90)
			{
				reward.gold = 1800;
				reward.exp = 1700;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Sword)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Gloves)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Helm)));
			}
			else if (character.level >= 90 && character.level < 95)
			{
				reward.gold = 6800;
				reward.exp = 3000; 

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Sword)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Gloves)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Helm)));
			}
			else if (character.level >= 95)
			{
				reward.gold = 10000;
				reward.exp = 3300; 

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Sword)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Gloves)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Helm)));
			}

			// Master soul at 10 percent, always attempted.
			AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Fire_Fox_Soul)));
			break;
#endregion
#region FireCat
		case Classes.Job.Fire_Cat:
			// The Fire_Cat constant pairs are identical to the Elf_Warrior's.
			reward.gold = character.GetGoldReward(1000,11);
			reward.exp = character.GetEXPReward(500,25);
			
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Cat_Fur)));
			// Below 8 the only equipment roll in this block is Fire_Boots. Fire_Ring comes from
			// its own under-10 check below.
			if (character.level < 8)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Boots)));
			}
			
			// Fire_Armor for levels 4 to 9.
			if (character.level >= 4 && character.level < 10)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Armor)));
			}
			
			// Burning boots and rod for 8 to 25, overlapping the under-10 ring and the 4 to 9
			// armor at levels 8 and 9.
			if (character.level >= 8 && character.level < 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Rod)));
			}
			
			// This band overlaps the others, so a level 9 Fire Cat rolls Cat_Fur, Fire_Armor,
			// Burning_Boots, Burning_Rod and Fire_Ring in one call, and no soul.
			if (character.level < 10)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Ring)));
			}
			
			// Three Burning pieces start at 10 while the boots and rod started at 8. All of them
			// end together at 26.
			if (character.level >= 10 && character.level < 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Ring)));
			}
			
			// Four Steel Fire items from 26 with no upper bound.
			if (character.level >= 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Rod)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Ring)));
			}
			
			// Soul from level 10 at 5 percent.
			if (character.level >= 10)
			{
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Cat_Soul)));
			}
			break;
#endregion
#region Veteran Fire Cat
		case Classes.Job.Veteran_Fire_Cat:
			// The Veteran Fire Cat gold pair matches the Veteran Elf Fairy's, and its exp pair
			// matches the Veteran Elf Archer's.
			reward.gold = character.GetGoldReward(1500,50);
			reward.exp = character.GetEXPReward(1350,500);
			
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.High_Quality_Cat_Fur)));
			// Below 60 the weapon is Elite_Claw, while the Imperial set above uses Imperial_Sword.
			// The slot type differs between the two branches for this job.
			if (character.level < 60)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Claw)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Ring)));
			}
			else
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Sword)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
			
			// Soul at 5 percent after the chosen set.
			AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Veteran_Fire_Cat_Soul)));
			break;
#endregion
#region Master Fire Cat
		case Classes.Job.Master_Fire_Cat:
			// Material first, outside the tier chain.
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Cat_Fur)));
			// Same bands and fixed numbers as the other non-wolf Masters. The items are rod, ring
			// and boots, using Ring where the Fairy uses Resist_Ring.
			if (character.level >= 80 && character.level < 85)
			{
				reward.gold = 1600;
				reward.exp = 1200;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Rod)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Boots)));
			}
			else if (character.level >= 85 && character.level < 90)
			{
				reward.gold = 1800;
				reward.exp = 1700;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Rod)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Boots)));
			}
			else if (character.level >= 90 && character.level < 95)
			{
				reward.gold = 6800;
				reward.exp = 3000; 

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Rod)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Boots)));
			}
			else if (character.level >= 95)
			{
				reward.gold = 10000;
				reward.exp = 3300; 

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Rod)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Boots)));
			}
			// Master soul at 10 percent at every level.
			AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Fire_Cat_Soul)));
			break;
#endregion
#region Fire Wolf
		case Classes.Job.Fire_Wolf:
			// The Fire_Wolf constant pairs are identical to the Elf_Fairy's.
			reward.gold = character.GetGoldReward(1200,14);
			reward.exp = character.GetEXPReward(550,30);
			
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Wolf_Fur)));
			// Like the Elf Fairy, the Fire Wolf has nothing below level 8 except Wolf_Fur. From 8
			// to 25 it rolls four Burning items.
			if (character.level >= 8 && character.level < 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Claws)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Ring)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Boots)));
			}
			
			// The Steel set replaces the Burning set exactly at 26 because the bounds meet without
			// a gap or overlap.
			if (character.level >= 26)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Claw)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Ring)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Steel_Fire_Boots)));
			}
			
			// Soul at 5 percent from level 10.
			if (character.level >= 10)
			{
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Wolf_Soul)));
			}
			break;
#endregion
#region Veteran Fire Wolf
		case Classes.Job.Veteran_Fire_Wolf:
			// The Veteran Fire Wolf passes the same exp pair as the Veteran Elf Fairy and a gold
			// pair of (1550,50).
			reward.gold = character.GetGoldReward(1550,50);
			reward.exp = character.GetEXPReward(1550,600);
			
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.High_Quality_Wolf_Fur)));
			// The claw is the weapon below 60 and the sword above, as with the Veteran Fire Cat.
			if (character.level < 60)
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Claw)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Ring)));
			}
			else
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Sword)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
			
			// Soul rolled last, no level condition.
			AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Veteran_Fire_Wolf_Soul)));
			break;
#endregion
#region Master Fire Wolf
		case Classes.Job.Master_Fire_Wolf:
			// Material first, outside the tier chain.
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Wolf_Fur)));
			// Same band edges as the other Masters, but every tier pays more. For example, 80 to
			// 84 gives 2000 gold and 1500 exp against 1600 and 1200, and 95 and up gives 12000 and
			// 4300.
			if (character.level >= 80 && character.level < 85)
			{
				reward.gold = 2000;
				reward.exp = 1500;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Claw)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Armor)));
			}
			else if (character.level >= 85 && character.level < 90)
			{
				reward.gold = 2400;
				reward.exp = 1900;

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Claw)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Armor)));
			}
			else if (character.level >= 90 && character.level < 95)
			{
				reward.gold = 7800;
				reward.exp = 4000; 

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Claw)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Armor)));
			}
			else if (character.level >= 95)
			{
				reward.gold = 12000;
				reward.exp = 4300; 

				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Claw)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Ring)));
				AddReward(ref reward,15.0f,viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Armor)));
			}
			
			// Master soul at 10 percent, attempted at every level.
			AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Fire_Wolf_Soul)));
			break;
#endregion
#region Combat Incarnate
		case Classes.Job.Combat_Incarnate:
			// Every drop here has a 100 percent rate, so outside viewOnly the result only depends
			// on whether the level is 50 or more. DropRate returns true for 100 because the random
			// value never exceeds 100.
			if (character.level >= 50)
			{
				reward.gold = 6000;
				reward.exp = 5500;
				
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Platemail)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Greatsword)));
				// These calls repeat an item name. Each call builds its own Item and makes its own
				// AddLoot call, so whatever AddLoot does with a repeated item decides how they
				// show up.
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Veteran_Fire_Cat_Soul)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Veteran_Fire_Cat_Soul)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Veteran_Fire_Fox_Soul)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Veteran_Fire_Fox_Soul)));
			}
			else
			{
				// Below 50 the fixed reward is small and the guaranteed list includes a
				// Rebirth_Potion and two pairs of base souls.
				reward.gold = 200;
				reward.exp = 150;
				
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Armor)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Burning_Sword)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Rebirth_Potion)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Cat_Soul)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Cat_Soul)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Fox_Soul)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Fox_Soul)));
			}
			break;
#endregion
#region Pandemonium Guard
		case Classes.Job.Pandemonium_Guard_M:
			// Both Pandemonium guard cases use the same reward pairs and the same tables.
			reward.gold = character.GetGoldReward(1300,20);
			reward.exp = character.GetEXPReward(570,40);

			// Level 1 takes this empty branch, so it rolls no equipment but still reaches the
			// crest roll after the chain.
			if (character.level == 1) 
			{
			}
			else if (character.level < 52) 
			{
				// Levels below 52 other than 1 roll the Pandemonium set, ring at 5 percent. A
				// level of 0 or below would also land here, since only 1 is singled out.
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Sword)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Ring)));
			}
			else if (character.level < 60) 
			{
				// Levels 52 to 59 roll the Elite set, with the same rates as the Veteran jobs
				// below 60.
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Sword)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Ring)));
			}
			else 
			{
				// From 60 up the Imperial set is rolled, ring at 10 percent.
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Sword)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
			
			// For these jobs the 90 percent material comes after the equipment, so it is the last
			// item handed to AddLoot rather than the first.
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Crest)));
			break;
		// The female guard repeats the male guard's case line for line, so a change to one table
		// has to be made in both.
		case Classes.Job.Pandemonium_Guard_F:
			reward.gold = character.GetGoldReward(1300,20);
			reward.exp = character.GetEXPReward(570,40);

			// Level 1 again gives only the crest roll.
			if (character.level == 1) 
			{
			}
			else if (character.level < 52) 
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Sword)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Ring)));
			}
			else if (character.level < 60) 
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Sword)));
				AddReward(ref reward,5.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Ring)));
			}
			else 
			{
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Armor)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Boots)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Gloves)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Helm)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Sword)));
				AddReward(ref reward,10.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
			
			// Crest rolled last at 90 percent for every level.
			AddReward(ref reward,90.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Crest)));
			break;
#endregion
#region King Right, Left Hand
		case Classes.Job.King_Right_Hand:
			// The level 60 split switches both the fixed numbers and the guaranteed claw and boots
			// from the Pandemonium to the Imperial tier.
			if (character.level < 60)
			{
				reward.gold = 1000;
				reward.exp = 1500;

				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Claw)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Boots)));
			}
			else
			{
				reward.gold = 10000;
				reward.exp = 15000;
				
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Claw)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Boots)));
			}
			break;
		// Same structure as the right hand, but a rod and helm and larger fixed numbers on both
		// sides of level 60.
		case Classes.Job.King_Left_Hand:
			if (character.level < 60)
			{
				reward.gold = 1500;
				reward.exp = 2000;
				
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Rod)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Helm)));
			}
			else
			{
				reward.gold = 20000;
				reward.exp = 25000;
				
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Rod)));
				AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Helm)));
			}
			break;
#endregion
#region Demon Kings
		// The Pandemonium King gives only fixed gold and exp and no item rolls, so viewOnly has no
		// effect on its result.
		case Classes.Job.Pandemonium_King:
			reward.gold = 25000;
			reward.exp = 30000;
			break;
		// Any level of 99 or more takes the larger payout.
		case Classes.Job.Pandemonium_King_2:
			if (character.level >= 99)
			{
				reward.gold = 600000;
				reward.exp = 300000;
			}
			else
			{
				reward.gold = 30000;
				reward.exp = 35000;
			}
			break;
		// The Demon_Luna check is an exact equality, so only level 99 gets the top payout. A level
		// above 99 falls to the else branch, unlike Pandemonium_King_2, which uses >= 99.
		case Classes.Job.Demon_Luna:
			if (character.level == 99) { 
				reward.gold = 600000;
				reward.exp = 300000;
			} else {
				reward.gold = 100000;
				reward.exp = 88000;
			}
			break;
		// Exact level 99 as well. Every other level gets 400000 gold and 200000 exp.
		case Classes.Job.Demon_Ryuu:
			if (character.level == 99) { 
				reward.gold = 600000;
				reward.exp = 300000;
			} else {
				reward.gold = 400000;
				reward.exp = 200000;
			}
			break;
#endregion
#region Final Bosses
		// The guardians give large fixed gold and exp plus guaranteed items. The Elf Guardian's
		// five 100 percent drops include one soul for each elf Master job.
		case Classes.Job.Elf_Guardian:
			reward.gold = 450000;
			reward.exp = 250000;

			// At a 100 percent rate the roll always passes, so these five items appear in every
			// result, viewOnly or not.
			AddReward(ref reward, 100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Elf_Ring)));
			AddReward(ref reward, 100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elf_Guardian_Soul)));
			AddReward(ref reward, 100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Elf_Archer_Soul)));
			AddReward(ref reward, 100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Elf_Warrior_Soul)));
			AddReward(ref reward, 100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Elf_Fairy_Soul)));
			break;
		// The mini elves share the guardian's gold and exp but give only a 50 percent chance at
		// the ring.
		case Classes.Job.Mini_Blue_Elf:
			reward.gold = 450000;
			reward.exp = 250000;
			AddReward(ref reward,50.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Elf_Ring)));
			break;
		case Classes.Job.Mini_Red_Elf:
			reward.gold = 450000;
			reward.exp = 250000;
			AddReward(ref reward,50.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Elf_Ring)));
			break;
		// The fire counterpart of the Elf Guardian: the ring, its own soul and one soul for each
		// fire Master job, all guaranteed.
		case Classes.Job.Fire_Guardian:
			reward.gold = 450000;
			reward.exp = 250000;
			
			AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Fire_Ring)));
			AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Fire_Guardian_Soul)));
			AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Fire_Cat_Soul)));
			AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Fire_Fox_Soul)));
			AddReward(ref reward,100.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Master_Fire_Wolf_Soul)));
			break;
		// The pet gives the same fixed numbers with a single 50 percent ring roll.
		case Classes.Job.Fire_Guardian_Pet:
			reward.gold = 450000;
			reward.exp = 250000;
			AddReward(ref reward,50.0f, viewOnly, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Fire_Ring)));
			break;
#endregion
		// Unlisted jobs log their name and return the zero reward unchanged, so a new enum value
		// gives nothing until a case is added.
		default:
			// character.className.ToString() puts the enum member name in the log line, which
			// shows which job lacks a table.
			Debug.Log("Not Implemented? - No loot for: " + character.className.ToString());
			break;
		}
		// The same Reward instance built at the top is returned after every case.
		return reward;
	}

	/// <summary>
	/// Single entry point for rolled drops. The item and its rate reach AddLoot together, so a
	/// caller can show the chance next to the item. The reward is passed by ref, so the AddLoot
	/// call acts on the caller's own variable even if Reward is a value type. The Item argument,
	/// and its DataManager lookup, is built by the caller before this method runs, whether or not
	/// the roll succeeds.
	/// </summary>
	private static void AddReward(ref Reward reward, float dropRate, bool viewOnly, Item item)
	{
		// The ternary short-circuits: when viewOnly is true DropRate is never called, so listing
		// the table draws no numbers from UnityEngine.Random.
		if (viewOnly ? true : DropRate(dropRate))
		{
			// Only a successful roll, or viewOnly mode, reaches this line. A failed roll leaves
			// the reward unchanged.
			reward.AddLoot(item,dropRate);
		}
	}
	
	/// <summary>
	/// Builds one chest's contents from the floor number and the current tower theme. Every floor
	/// that has a table adds one potion straight to loots without rolling, and rolls the rest
	/// through AddReward with viewOnly false.
	/// </summary>
	public static Reward GetTreasureChestRewards(int floor) {
		// Starts empty, so a floor with no matching branch returns a chest with no gold, no exp
		// and no loot.
		Reward reward = new Reward(0,0);
		// The theme, read from the DemonRebellion singleton when the chest is built, chooses
		// between a five-floor table and a fourteen-floor table, so the same floor number gives
		// different loot under different themes.
		if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.CASTLE)
		{
			// NEW ONES HERE
			if (floor == 1){
				// XL_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.XL_RedPotion)));
				// XL_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XL_BluePotion)));
				// L_Rebirth_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.L_Rebirth_Potion)));
				// Elite_Ring
				AddReward(ref reward, 10f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Elite_Ring)));
			}
			else if (floor == 2){
				// XL_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.XL_RedPotion)));
				// XL_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XL_BluePotion)));
				// L_Rebirth_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.L_Rebirth_Potion)));
				// Imperial_Ring
				AddReward(ref reward, 10f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
			else if (floor == 3){
				// XLL_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_RedPotion)));
				// XL_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XL_BluePotion)));
				// L_Rebirth_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.L_Rebirth_Potion)));
				// Imperial_Ring
				AddReward(ref reward, 10f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
			else if (floor == 4){
				// XLL_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_RedPotion)));
				// XLL_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_BluePotion)));
				// XL_Rebirth_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XL_Rebirth_Potion)));
				// Imperial_Ring
				AddReward(ref reward, 10f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
			else if (floor == 5){
				// XLL_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_RedPotion)));
				// XLL_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_BluePotion)));
				// XL_Rebirth_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XL_Rebirth_Potion)));
				// Imperial_Ring
				AddReward(ref reward, 10f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Imperial_Ring)));
			}
		}
		else {
			// OLD ONES HERE
			if (floor == 1){
				// S_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_RedPotion)));
				// S_Red_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_RedPotion)));
				// Random Plastic Ring
				int randomPlasticRing = Random.Range(0,4);
				// Random.Range(0,4) with integers excludes the upper bound, giving 0 to 3 with
				// equal odds, so exactly one ring type is chosen and then rolled at 5 percent. Any
				// ring drops 5 percent of the time, and a given ring about 1.25 percent (0.25 ×
				// 0.05).
				if (randomPlasticRing == 0) AddReward(ref reward,5.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Strong_Plastic_Ring)));
				else if (randomPlasticRing == 1) AddReward(ref reward,5.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Magic_Plastic_Ring)));
				else if (randomPlasticRing == 2) AddReward(ref reward,5.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Sturdy_Plastic_Ring)));
				else if (randomPlasticRing == 3) AddReward(ref reward,5.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Swift_Plastic_Ring)));
			}
			else if (floor == 2) {
				// S_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_RedPotion)));
				// S_Red_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_RedPotion)));
				// Random Plastic Ring
				int randomPlasticRing = Random.Range(0,4);
				if (randomPlasticRing == 0) AddReward(ref reward,5.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Strong_Plastic_Ring)));
				else if (randomPlasticRing == 1) AddReward(ref reward,5.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Magic_Plastic_Ring)));
				else if (randomPlasticRing == 2) AddReward(ref reward,5.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Sturdy_Plastic_Ring)));
				else if (randomPlasticRing == 3) AddReward(ref reward,5.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Swift_Plastic_Ring)));
			}

			else if (floor == 3) {
				// Floor 3 keeps the small red potion as the guaranteed item but switches the 25
				// percent roll to a blue potion.
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_RedPotion)));
				// S_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_BluePotion)));
				// Random Plastic Ring
				int randomPlasticRing = Random.Range(0,4);
				if (randomPlasticRing == 0) AddReward(ref reward,5.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Strong_Plastic_Ring)));
				else if (randomPlasticRing == 1) AddReward(ref reward,5.0f,false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Magic_Plastic_Ring)));
				else if (randomPlasticRing == 2) AddReward(ref reward,5.0f,false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Sturdy_Plastic_Ring)));
				else if (randomPlasticRing == 3) AddReward(ref reward,5.0f,false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Swift_Plastic_Ring)));

			}
			else if (floor == 4) {
				// The guaranteed red potion is added through loots.Add and not through AddReward,
				// so no drop rate goes to AddLoot with it.
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_RedPotion)));
				// S_Blue_Potion
				AddReward(ref reward, 25f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_BluePotion)));
				// Rebirth_Potion
				AddReward(ref reward,10f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Rebirth_Potion)));
				// Random Plastic Ring
				int randomPlasticRing = Random.Range(0,4);
				// From floor 4 the plastic ring roll rises to 10 percent, so a given ring comes
				// out about 2.5 percent of the time.
				if (randomPlasticRing == 0) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Strong_Plastic_Ring)));
				else if (randomPlasticRing == 1) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Magic_Plastic_Ring)));
				else if (randomPlasticRing == 2) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Sturdy_Plastic_Ring)));
				else if (randomPlasticRing == 3) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Swift_Plastic_Ring)));
			}
			else if (floor == 5) {
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_RedPotion)));
				// S_Blue_Potion
				AddReward(ref reward, 25f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_BluePotion)));
				// Rebirth_Potion
				AddReward(ref reward,10f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Rebirth_Potion)));
				// Random Silver Ring
				int randomSilverRing = Random.Range(0,4);
				// Floor 5 keeps the same pick-one-then-roll pattern but with the silver ring set
				// at 10 percent.
				if (randomSilverRing == 0) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Strong_Silver_Ring)));
				else if (randomSilverRing == 1) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Magic_Silver_Ring)));
				else if (randomSilverRing == 2) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Sturdy_Silver_Ring)));
				else if (randomSilverRing == 3) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Swift_Silver_Ring)));
			}
			else if (floor == 6) {
				// M_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.M_RedPotion)));
				// S_Blue_Potion
				AddReward(ref reward, 25f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_BluePotion)));
				// Rebirth_Potion
				AddReward(ref reward,10f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Rebirth_Potion)));
				// Random Silver Ring
				int randomSilverRing = Random.Range(0,4);
				// Floor 6 upgrades the guaranteed potion to M_RedPotion and keeps the silver ring
				// pattern.
				if (randomSilverRing == 0) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Strong_Silver_Ring)));
				else if (randomSilverRing == 1) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Magic_Silver_Ring)));
				else if (randomSilverRing == 2) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Sturdy_Silver_Ring)));
				else if (randomSilverRing == 3) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Swift_Silver_Ring)));
			}
			else if (floor == 7) {
				// M_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.M_RedPotion)));
				// S_Blue_Potion
				AddReward(ref reward, 25f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_BluePotion)));
				// Rebirth_Potion
				AddReward(ref reward,10f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Rebirth_Potion)));
				// Random Silver Ring
				int randomSilverRing = Random.Range(0,4);
				// Floor 7 is identical to floor 6, so the same chest table repeats for two floors.
				if (randomSilverRing == 0) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Strong_Silver_Ring)));
				else if (randomSilverRing == 1) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Magic_Silver_Ring)));
				else if (randomSilverRing == 2) AddReward(ref reward,10.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Sturdy_Silver_Ring)));
				else if (randomSilverRing == 3) AddReward(ref reward,10.0f, false, new Item(DataManager.Instance.GetParsedItemData(ItemNames.Swift_Silver_Ring)));
			}
			else if (floor == 8) {
				// M_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.M_RedPotion)));
				// S_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_BluePotion)));
				// Rebirth_Potion
				AddReward(ref reward,10f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Rebirth_Potion)));
				// Pandemonium_Ring
				AddReward(ref reward,10.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Ring)));
			}
			else if (floor == 9) {
				// M_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.M_RedPotion)));
				// S_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.S_BluePotion)));
				// Rebirth_Potion
				AddReward(ref reward,10f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Rebirth_Potion)));
				// Pandemonium_Ring
				AddReward(ref reward,10.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Ring)));
			}
			else if (floor == 10) {
				// L_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.L_RedPotion)));
				// M_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.M_BluePotion)));
				// Rebirth_Potion
				AddReward(ref reward,10f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Rebirth_Potion)));
				// Pandemonium_Ring
				AddReward(ref reward,10.0f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Pandemonium_Ring)));
			}
			else if (floor == 11) {
				// XLL_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_RedPotion)));
				// XLL_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_BluePotion)));
				// XL_Rebirth_Potion
				AddReward(ref reward,25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XL_Rebirth_Potion)));
				// Abnormal_Weapon
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Rod)));
				// Ten separate 5 percent rolls, not a pick of one. On average half an item drops,
				// and the chance of at least one is 1 − 0.95^10, about 40 percent, with a small
				// chance of several.
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Helm)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Sword)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Armor)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Boots)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Gloves)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Ring)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Claw)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Bow)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Abnormal_Resist_Ring)));
			}
			else if (floor == 12) {
				// XLL_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_RedPotion)));
				// XLL_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_BluePotion)));
				// XL_Rebirth_Potion
				AddReward(ref reward,25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XL_Rebirth_Potion)));
				// Mystic_Weapon
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Rod)));
				// Floor 12 uses the same ten-roll pattern with the Mystic items, so it has the
				// same odds of about 40 percent for at least one piece.
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Helm)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Sword)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Armor)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Boots)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Gloves)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Ring)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Claw)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Bow)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Mystic_Resist_Ring)));
			}
			else if (floor == 13) {
				// XXL_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.XXL_RedPotion)));
				// XXL_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XXL_BluePotion)));
				// XLL_Rebirth_Potion
				AddReward(ref reward,25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_Rebirth_Potion)));
				// Corrupted_Weapon
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Rod)));
				// Floor 13 switches to the Corrupted set and the XXL potions. The ten equipment
				// rolls keep 5 percent each.
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Helm)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Sword)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Armor)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Boots)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Gloves)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Ring)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Claw)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Bow)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Corrupted_Resist_Ring)));
			}
			else if (floor == 14) {
				// XXL_Red_Potion
				reward.loots.Add(new Item(DataManager.Instance.GetParsedItemData(ItemNames.XXL_RedPotion)));
				// XXL_Blue_Potion
				AddReward(ref reward, 25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XXL_BluePotion)));
				// XLL_Rebirth_Potion
				AddReward(ref reward,25f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.XLL_Rebirth_Potion)));
				// Ancient_Weapon
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Rod)));
				// Floor 14, the top of this table, rolls the ten Ancient items at 5 percent each
				// after the XXL potions.
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Helm)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Sword)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Armor)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Boots)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Gloves)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Ring)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Claw)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Bow)));
				AddReward(ref reward,5f, false,new Item(DataManager.Instance.GetParsedItemData(ItemNames.Ancient_Resist_Ring)));
			}
		}
		// Floors above the table's range, or zero and negative floors, fall through every branch
		// and return the empty reward.
		return reward;
	}
	
	// Returns true if the random drop-rate is within the chance specified
	public static bool DropRate(float chance) {
		// The float overload of UnityEngine.Random.Range includes both ends, so the value lies in
		// 0 to 100 inclusive.
		float random = Random.Range(0f, 100f);
		// Because the comparison is <=, a chance of 100 or more always succeeds and a negative
		// chance never does. A chance of 0 succeeds only when the draw is exactly 0.0, and 25
		// succeeds about a quarter of the time.
		if (random <= chance) {
			return true;
		}
		return false;
	}
}
