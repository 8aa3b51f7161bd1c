/*
 * Event kinds with no explicit values, numbered from 0 in declaration order, so inserting a member
 * shifts every later value.
 */
using UnityEngine;

public enum GameEventType {
	PROLOGUE,
	PROLOGUE_BATTLE,
	/// <summary>
	/// NONE is 2, so a zero or default value is PROLOGUE.
	/// </summary>
	NONE,
	ENTRANCE,
	EVENT,
	ROOM_BATTLE,
	BATTLE,
	TREASURE,
	OPENED_TREASURE,
	MAGIC_CIRCLE,
	DEMON_CIRCLE,
	BOSS,
	ASCEND,
	FOUNTAIN,
	DRANK_FOUNTAIN,
	PROLOGUE_2_CHAT,
	NIXI_MASTER_BATTLE,
	NEW_INCARNATE_BATTLE_1,
	NEW_INCARNATE_BATTLE_2,
	AMBUSH_BATTLE,
	DEFEND_GATE_1,
	DEFEND_GATE_2,
	DEFEND_GATE_3,
	ROAD_TO_PANDEMONIUM_1,
	ROAD_TO_PANDEMONIUM_2,
	JOEY_2,
	WEREWOLF_2,
	SNAKE_QUEEN_2,
	DEMON_LUNA,
	DEMON_RYUU,
	ELF_GUARDIAN,
	FIRE_GUARDIAN,
	KING,
	KING_2,
	DEMON_GOD_1,
	DEMON_GOD_2,
	/// <summary>
	/// RANDOM comes last, at 36.
	/// </summary>
	RANDOM
}
