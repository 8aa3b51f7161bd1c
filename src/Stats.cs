/*
 * Stat indices 0 to 23: core stats first, then each base attribute followed by its modifiers.
 */
using UnityEngine;

public enum Stats {
	MAX_HP = 0,
	MAX_MP = 1,
	
	ATK = 2,
	MAG = 3,
	DEF = 4,
	SPD = 5,
	
	/// <summary>
	/// For example STR is 6, then STR_ATK_MODIFIER 7 and STR_DEF_MODIFIER 8.
	/// </summary>
	STR = 6,
	STR_ATK_MODIFIER = 7,
	STR_DEF_MODIFIER = 8,
	
	INTEL = 9,
	INTEL_MAG_MODIFIER = 10,
	INTEL_MP_MODIFIER = 11,
	
	VIT = 12,
	VIT_HP_MODIFIER = 13,
	VIT_DEF_MODIFIER = 14,
	
	DEX = 15,
	DEX_ATK_MODIFIER = 16,
	
	AGI = 17,
	AGI_SPD_MODIFIER = 18,
	
	LUK = 19,
	LUK_CRIT_MODIFIER = 20,
	CRIT = 21,
	CRIT_DAMAGE = 22,
	AILMENT_RES = 23
}
