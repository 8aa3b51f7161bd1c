/*
 * Collects gold, experience and item loot, with a list of drop rates kept beside the loot; rewards
 * can be copied, merged and sorted.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Reward
{
	public int gold;

	public int exp;

	public List<Item> loots;

	public List<float> dropRates;

	public Reward(Reward reward_)
	{
		gold = reward_.gold;
		exp = reward_.exp;
		// New lists are made, so adding loot to the copy leaves the source untouched, though both
		// share the same Item objects.
		loots = new List<Item>(reward_.loots);
		dropRates = new List<float>(reward_.dropRates);
	}

	public Reward(int gold_ = 0, int exp_ = 0)
	{
		gold = gold_;
		exp = exp_;
		loots = new List<Item>();
		dropRates = new List<float>();
	}

	public Reward(int gold_, int exp_, List<Item> loots_)
	{
		gold = gold_;
		exp = exp_;
		loots = new List<Item>(loots_);
		dropRates = new List<float>();
	}

	/// <summary>
	/// Counts gold and experience as one entry each, so three loot items give 5.
	/// </summary>
	public int numOfRewards
	{
		get
		{
			return 2 + loots.Count;
		}
	}

	public void AddReward(Reward reward_)
	{
		gold += reward_.gold;
		exp += reward_.exp;
		loots.AddRange(reward_.loots);
		dropRates.AddRange(reward_.dropRates);
	}

	public void AddLoot(Item item, float dropRate = 0f)
	{
		loots.Add(item);
		dropRates.Add(dropRate);
	}

	public void SortRewards()
	{
		// Orders loot by itemType, then by display name; LINQ ordering is stable, so items that
		// compare equal keep their order.
		loots = (from x in loots
			orderby x.itemType, x.itemDisplayName
			select x).ToList();
	}

	public void PrintDebugLogLoot()
	{
		for (int i = 0; i < loots.Count; i++)
		{
			Debug.Log(i + ": " + loots[i].itemDisplayName);
		}
	}
}
