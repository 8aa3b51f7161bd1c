/*
 * Tower destinations 0 to 2; the default value is NOT_IN_TOWER.
 */
using UnityEngine;

public enum TowerDestination {
	NOT_IN_TOWER = 0,
	ROOM = 1,
	HALLWAY = 2
}
