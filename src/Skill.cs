using UnityEngine;

/// <summary>
/// A skill a character has. Only the key and the level are saved; every other value is read from
/// the skill's data row, at the current level. Level 0 means not learned and reads the first
/// level's values.
/// </summary>
[System.Serializable]
public class Skill {

	public SkillNames _skillName;
	public int _currentSkillLevel;

	ParsedSkillData _parsedSkillData;
	bool _isNormalAttack;

	public Skill() {

	}

	public Skill(SkillNames skillName_) {
		_skillName = skillName_;
	}

	public Skill(SkillNames skillName_, int level_) {
		_skillName = skillName_;
		_currentSkillLevel = level_;
	}

	public Skill(ParsedSkillData parsedSkillData_) {
		_parsedSkillData = parsedSkillData_;
		_skillName = parsedSkillData_.skillDictionaryKey;
	}

	public Skill(Skill skill_) {
		_skillName = skill_._skillName;
		_currentSkillLevel = skill_._currentSkillLevel;
		_parsedSkillData = skill_._parsedSkillData;
		_isNormalAttack = skill_._isNormalAttack;
	}

	/* WRAPPER FUNCTIONS */
	public SkillNames skillDictionaryKey{ get{ return _skillName; } }
	public SkillType skillType{ get{ return parsedSkillData.skillType; } }
	public string skillDisplayName{ get{ return parsedSkillData.skillDisplayName; } }
	public string skillDescription{ get{ return parsedSkillData.skillDescription; } }
	public Usage usage{ get{ return parsedSkillData.usage; } }
	public bool usableAnywhere{ get{ return parsedSkillData.anywhereUse; } }
	public int currentSkillLevel{ get{ return _currentSkillLevel; } }
	public int maxSkilllevel{ get{ return parsedSkillData.maxSkillLevel; } }
	/// <summary>
	/// A normal attack costs no MP.
	/// </summary>
	public int mpCost{ get{ return _isNormalAttack ? 0 : parsedSkillData.mpCosts[levelIndex]; } }
	public float power{ get{ return parsedSkillData.powers[levelIndex]; } }
	public int skillLevelReq{ get{ return parsedSkillData.skillLevelReqs[levelIndex]; } }

	int levelIndex{ get{ return _currentSkillLevel > 0 ? _currentSkillLevel - 1 : 0; } }

	/// <summary>
	/// Loads the data row on first use from _skillName, so a loaded skill, where only the key and
	/// the level are set, still resolves its values.
	/// </summary>
	ParsedSkillData parsedSkillData {
		get {
			if(_parsedSkillData == null)
				_parsedSkillData = DataManager.Instance.GetParsedSkillData(_skillName);
			return _parsedSkillData;
		}
	}

	public void SetSkillLevel(int level_) {
		_currentSkillLevel = level_;
	}

	/// <summary>
	/// Raises the level by one. False at the max level, or when the character's level is below the
	/// next level's requirement.
	/// </summary>
	public bool UpgradeSkill(int characterLevel) {
		if(_currentSkillLevel >= maxSkilllevel || characterLevel < parsedSkillData.skillLevelReqs[_currentSkillLevel]) {
			return false;
		}
		_currentSkillLevel++;
		return true;
	}

	public bool DeUpgradeSkill() {
		if(_currentSkillLevel <= 0) {
			return false;
		}
		_currentSkillLevel--;
		return true;
	}

	/// <summary>
	/// Marks the skill as a character's normal attack.
	/// </summary>
	public void IsNormalAttack() {
		_isNormalAttack = true;
	}

	/// <summary>
	/// The power read as a percentage: a power of 25 gives 0.25.
	/// </summary>
	public float GetPercent() {
		return power / 100.0f;
	}
}
