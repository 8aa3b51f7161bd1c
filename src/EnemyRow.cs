/*
 * Enemy row selector: FRONT is 0, BACK is 1, ALL is 2.
 */
using UnityEngine;

public enum EnemyRow {
	FRONT = 0,
	BACK = 1,
	ALL = 2
}
