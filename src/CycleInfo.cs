/// <summary>
/// Entries numbered from 0 in order: a name, stat raises and drops, conditions, then unspent stat
/// and skill points.
/// </summary>
public enum CycleInfo
{
	NAME,
	ATK_UP,
	ATK_DOWN,
	CRIT_UP,
	CRIT_DOWN,
	DEF_UP,
	DEF_DOWN,
	MAG_UP,
	MAG_DOWN,
	SPD_UP,
	SPD_DOWN,
	POISONED,
	FROZEN,
	BURNED,
	PARALYZED,
	DEFEND,
	BERSERK,
	CONFUSED,
	STOPPED,
	PROVOKED,
	UNUSED_STAT_POINTS,
	UNUSED_SKILL_POINTS
}
