/*
 * Holds one skill's definition: display text, per-level arrays of MP cost, level requirement and
 * power, usage, VFX names, timing values and an optional sound effect. The constructor stores its
 * arguments as given, apart from resolving the sound name to an enum.
 */
using UnityEngine;

[System.Serializable]
public class ParsedSkillData {
	public SkillNames skillDictionaryKey;
	public SkillType skillType;
	public string skillDisplayName;
	public string skillDescription;
	public int maxSkillLevel;
	public int[] mpCosts;
	public int[] skillLevelReqs;
	public float[] powers;
	public bool anywhereUse;
	public Usage usage;
	public bool skillRepeat;
	public string skillVFXOnEnemy;
	public string skillVFXOnAlly;
	public float timeBeforeNumbers;
	public float timeBeforeNumbersPlayers;
	public WSAudioManager.SfxAudioName sfxName;
	public bool hasAudio;

	public ParsedSkillData (	SkillNames skillNames_,
								SkillType skillType_,
								string skillDisplayName_, 
								string skillDesc_, 
								int maxSkillLevel_,
								int[] mpCosts_,
								int[] skillLevelReqs_,
								float[] powers_, 
								bool anywhereUse_, 
								Usage usage_, 
								bool skillRepeat_, 
								string skillVFXOnEnemy__, 
								string skillVFXOnAlly_, 
								float timeBeforeNumbers_, 
								float timeBeforeNumbersPlayers_, 
								string sfxName_ ) {
		skillDictionaryKey = skillNames_;
		skillType = skillType_;
		skillDisplayName = skillDisplayName_;
		skillDescription = skillDesc_;
		maxSkillLevel = maxSkillLevel_;
		// The three arrays are assigned by reference, so later changes to the caller's arrays show
		// here. Their lengths are not checked against maxSkillLevel.
		mpCosts = mpCosts_;
		skillLevelReqs = skillLevelReqs_;
		powers = powers_;
		anywhereUse = anywhereUse_;
		usage = usage_;
		skillRepeat = skillRepeat_;
		skillVFXOnEnemy = skillVFXOnEnemy__;
		skillVFXOnAlly = skillVFXOnAlly_;
		timeBeforeNumbers = timeBeforeNumbers_;
		timeBeforeNumbersPlayers = timeBeforeNumbersPlayers_;
		// hasAudio is true only for a non-empty sfxName_. When it is false, sfxName stays at its
		// enum default, so readers should check hasAudio before using sfxName.
		hasAudio = !string.IsNullOrEmpty ( sfxName_ );
		if ( hasAudio ) {
			sfxName = WSAudioManager.GetSFXAudioNameEnum ( sfxName_ );
		}
	}

	public string GetDebugInfo() {
		string s = string.Empty;
		s += "SkillNames enum/key: " + skillDictionaryKey.ToString();
		s += "\nSkill Display Name: " + skillDisplayName;
		s += "\nSkill Description: " + skillDescription;
		s += "\nSkill Max Level: " + maxSkillLevel;
		s += "\nCan be used anywhere: " + ( anywhereUse ? "yes" : "no" );
		
		return s;
	}
}
