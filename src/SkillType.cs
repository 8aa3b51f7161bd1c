/*
 * Skill categories numbered 0 to 5, with Passive last at 5.
 */
using UnityEngine;

public enum SkillType {
	Offensive_M = 0,
	Offensive_P = 1,
	Defensive = 2,
	Debuff = 3,
	Buff = 4,
	Passive = 5
}
