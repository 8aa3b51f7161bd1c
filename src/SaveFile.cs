/*
 * Save slot indices 0 to 6; AUTO_SAVE is 5 and SAVE_INFO 6.
 */
using UnityEngine;

public enum SaveFile {
   	SAVE_SLOT_1 = 0,
   	SAVE_SLOT_2 = 1,
   	SAVE_SLOT_3 = 2,
	PERMADEATH_SAVE_SLOT_1 = 3,
	PERMADEATH_SAVE_SLOT_2 = 4,
   	AUTO_SAVE = 5,
	SAVE_INFO = 6
}
