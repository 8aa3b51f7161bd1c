/*
 * Equipment slot order as indices 0 to 5, Weapon first, Boots last.
 */
using UnityEngine;

public enum EquipOrder {
	Weapon = 0,
	Armor = 1,
	Accessory = 2,
	Headgear = 3,
	Gloves = 4,
	Boots = 5
}
