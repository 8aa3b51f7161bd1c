/*
 * Status effect indices 0 to 10; POISONED is 0, the default value.
 */
using UnityEngine;

public enum StatusEffect {
	POISONED = 0,
	PARALYZED = 1,
	BURNED = 2,
	FROZEN = 3,
	DEFEND = 4,
	CONFUSED = 5,
	HP_RECOVERY = 6,
	MP_RECOVERY = 7,
	BERSERK = 8,
	STOP = 9,
	PROVOKED = 10,
}
