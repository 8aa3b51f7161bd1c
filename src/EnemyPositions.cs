/*
 * Ten enemy slot numbers 0 to 9: five front names, then five back names.
 */
using UnityEngine;

public enum EnemyPositions {
	LEFT = 0,
	MID_LEFT = 1,
	MIDDLE = 2,
	MID_RIGHT = 3,
	RIGHT = 4,
	BACK_LEFT = 5,
	BACK_RIGHT = 6,
	BACK_MID_LEFT = 7,
	BACK_MID_RIGHT = 8,
	BACK_MID = 9
}
