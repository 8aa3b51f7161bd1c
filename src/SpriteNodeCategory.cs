/*
 * Sprite node kinds 0 to 4: floor, wall, roof, roof shadow, room.
 */
using UnityEngine;
public enum SpriteNodeCategory {
	FLOOR = 0,
	WALL = 1,
	ROOF = 2,
	ROOF_SHADOW = 3,
	ROOM = 4
}
