/*
 * Difficulty settings with explicit integer values, so reordering members keeps each number.
 */
using UnityEngine;

public enum Difficulty {
	Experienced = 0,
	Beginner = 1,
	Newbie = 2,
	Veteran = 3,
	Permadeath = 4
}
