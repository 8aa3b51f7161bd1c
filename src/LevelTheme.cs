/*
 * Level themes 0 to 3; NONE is 0, the default value.
 */
using UnityEngine;

public enum LevelTheme {
	NONE = 0,
	ELF = 1,
	FIRE = 2,
	CASTLE = 3
}
