/*
 * Item categories 0 to 8; Consumable is 0, so it is the default value.
 */
using UnityEngine;

public enum ItemTypes {
	Consumable = 0,
	Weapon = 1,
	Armor = 2,
	Accessory = 3,
	Headgear = 4,
	Gloves = 5,
	Shoes = 6,
	Soul = 7,
	Misc = 8
}
