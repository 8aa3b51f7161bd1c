/*
 * Target kinds 0 to 5; NONE is 0, SELF is last at 5.
 */
using UnityEngine;

public enum Usage {
	NONE = 0,
	ALLY = 1,
	ALL_ALLIES = 2,
	ENEMY = 3,
	ALL_ENEMIES = 4,
	SELF = 5
}
