/*
 * Models one combatant as saveable progress (level, EXP, allocated points, skills, six equipment
 * slots) plus volatile battle state: timed buffs, ailments and provocation. Derived stats are
 * computed on every read as job base value plus equipment total plus GetStatFormula, which scales
 * primary stats by job modifiers and mastery skills. Constructors run Init, which levels up to the
 * target, creates the slots, loads job skills, refills HP and MP, and for enemies adds banded stat
 * points and skill levels. Battle code counts effects down through UpdateStartOfTurn and
 * UpdateEndOfTurn. Any currentHP write reaching 0 clears every effect through Dead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using System.Xml.Serialization;

[Serializable]
public class Character
{
	/// <summary>
	/// Upper level bound. Init clamps the requested level to it, LevelUp and GiveEXP stop there,
	/// and the EXP curve treats it as its final step.
	/// </summary>
	public const int MAX_LEVEL = 99;
	/// <summary>
	/// Size of the first EXP step and the floor of every later step. The enemy stat tables also
	/// pass it where they simply want the number 100.
	/// </summary>
	public const int EXP_FIRST_LEVEL = 100;
	/// <summary>
	/// EXP step returned once a level reaches MAX_LEVEL, and the end point the EXP curve climbs
	/// toward.
	/// </summary>
	public const int EXP_LAST_LEVEL = 99999;
	/// <summary>
	/// Cap applied to maxHP for enemies only. Every other character is capped at a literal 9999
	/// inside the maxHP getter.
	/// </summary>
	public const int MAX_HP = 999999;
	/// <summary>
	/// Cap applied to maxMP for enemies only. Other characters are capped at 9999 inside maxMP.
	/// </summary>
	public const int MAX_MP = 99999;
	/// <summary>
	/// Granted once at creation and again on every LevelUp, so a level-10 character built by Init
	/// holds 1 + 9 = 10 skill points.
	/// </summary>
	public const int SKILL_POINTS_PER_LEVEL = 1;
	/// <summary>
	/// Same pattern for stat points: a level-10 character built by Init starts with 2 + 9 × 2 = 20.
	/// </summary>
	public const int STAT_POINTS_PER_LEVEL = 2;
	/// <summary>
	/// Base crit damage multiplier. critDmg adds equipment bonuses and luk × CRIT_DMG_MODIFIER to
	/// it, so luk 30 with no gear gives 1.25 + 0.30 = 1.55.
	/// </summary>
	public const float CRIT_BONUS = 1.25f;
	public const float CRIT_DMG_MODIFIER = 0.01f; // per luk
	/// <summary>
	/// Only appears in the Defending ailment text. TakeDamage applies its own literal 0.70
	/// multiplier, so a change here must be mirrored there.
	/// </summary>
	public const float DEFEND_DAMAGE_REDUCTION = 30f;

	// You must add saveable data (example: basic name, values, etc) //
	public string _charDisplayName;
	/// <summary>
	/// Job key. SetUpEnemySkillAndStats switches on it, and after loading from a save
	/// ParsedClassData uses it to refetch class data.
	/// </summary>
	public Classes.Job _className;
	/// <summary>
	/// Portrait key. It is used to refetch portrait data and to choose the demon sprites in the
	/// sprite-name getters.
	/// </summary>
	public CharacterNames _characterPortrait;
	/// <summary>
	/// EXP earned inside the current level. LevelUp resets it to 0, and GiveEXP carries any
	/// overflow into the next level.
	/// </summary>
	[SerializeField] private int _currentEXP;
	/// <summary>
	/// EXP step for the current level, filled from GetTotalEXPTNL in Init and in LevelUp.
	/// </summary>
	[SerializeField] private int _totalEXPRequiredToNextLevel;
	/// <summary>
	/// Only Init writes this field directly. All other code goes through currentHP, so the 0 and
	/// maxHP bounds and the Dead reset hold.
	/// </summary>
	private float _currentHP;
	[SerializeField] private float _currentMP;
	/// <summary>
	/// Starts at 1 in Init and rises only through LevelUp.
	/// </summary>
	public int _level;
	/// <summary>
	/// Allocated points, added to the job's base value in strWithNoEquip and its siblings.
	/// UpgradePrimStat and DegradePrimStat move them against _statPoints, and enemies receive
	/// theirs from SetUpEnemyStats.
	/// </summary>
	public float _pointsInStr;
	public float _pointsInAgi;
	public float _pointsInVit;
	public float _pointsInDex;
	public float _pointsInInt;
	public float _pointsInLuk;
	/// <summary>
	/// Unspent points. UpgradePrimStat spends stat points one at a time and DegradePrimStat refunds
	/// them; UpgradeSkill and DeUpgradeSkill do the same for skill points.
	/// </summary>
	public int _statPoints;
	public int _skillPoints;
	// You must add saveable data (example: basic name, values, etc) //
	//====================================================================//

	private ParsedClassData _parsedClassData;
	/// <summary>
	/// Cache for portrait data, filled by Init or on the first read of ParsedPortraitData. The
	/// class data cache above works the same way through ParsedClassData.
	/// </summary>
	private ParsedPortraitData _parsedPortraitData;

	/// <summary>
	/// Built from the job by InitClassSkills. GetSkill and every mastery lookup iterate it without
	/// a null check, so it must exist before any derived stat is read. SortSkills replaces it with
	/// a new list.
	/// </summary>
	public List<Skill> _skills;
	/// <summary>
	/// Init allocates six slots. GetEquipIndex also uses 3 for headgear, 4 for gloves and 5 for
	/// shoes, and GetAllEquipStat reads all six indices directly.
	/// </summary>
	public Item[] _equipments; // 0: weapon, 1: armor, 2: accessory
	/// <summary>
	/// Cache behind normalAttackSkill.
	/// </summary>
	private Skill _normalAttackSkill;
	/// <summary>
	/// Set only by Init. It selects the HP and MP caps, skips the difficulty multiplier in
	/// TakeDamage, gates SetUpEnemyStats and triggers the enemy setup.
	/// </summary>
	protected bool _isEnemy;
	public bool isSummoned; // must be non-saveable

	#region  volatile data //
	protected bool _isBusyShaking;
	/// <summary>
	/// Each buff holds a signed amount and a remaining-turn count; negative amounts are debuffs.
	/// ATK, DEF, MAG and SPD amounts are fractions applied as (1 + buff), so 0.2 means +20%, while
	/// the crit amount is added as flat crit points.
	/// </summary>
	protected float _atkBuff;
	/// <summary>
	/// Turn counters drop by one in UpdateEndOfTurn, and the paired amount is reset to 0 when its
	/// counter reaches 0.
	/// </summary>
	protected float _atkBuffTurns;
	protected float _critBuff;
	protected float _critBuffTurns;
	protected float _defBuff;
	protected float _defBuffTurns;
	protected float _magBuff;
	protected float _magBuffTurns;
	protected float _spdBuff;
	protected float _spdBuffTurns;

	/// <summary>
	/// Ailment strength, which GetAilmentInfo presents as a percent of MAX HP. Poison and burn
	/// turns count down in UpdateStartOfTurn, not at the end of the turn.
	/// </summary>
	protected float _poisoned;
	protected float _poisonedTurns;
	protected float _burned;
	protected float _burnedTurns;
	/// <summary>
	/// Frozen, paralyzed and stopped each make canAct false. Frozen also makes TakeDamage skip the
	/// DEF subtraction, and the hit removes it.
	/// </summary>
	protected bool _frozen;
	protected float _frozenTurns;
	protected bool _paralyzed;
	protected float _paralyzedTurns;
	/// <summary>
	/// Defending turns count down at the start of the turn. While the flag is set, TakeDamage keeps
	/// 70% of the damage.
	/// </summary>
	protected bool _isDefending;
	protected int _isDefendingTurns;
	protected bool _isStopped;
	protected int _isStoppedTurns;
	protected int _mpRecTurns;

	protected float _berserk; // atk* (1 + _berserk), def* (1 - _berserk)
	protected int _berserkTurns;
	/// <summary>
	/// Confused and provoked count down in UpdateEndOfTurn, like frozen, paralyzed and stopped.
	/// </summary>
	protected bool _confused;
	protected int _confusedTurns;
	protected bool _isProvoked;
	protected int _isProvokedTurns;
	/// <summary>
	/// Character that applied the provocation. IsProvokerAlive reads its HP, and UpdateEndOfTurn
	/// ends the provocation early once that HP reaches 0.
	/// </summary>
	protected Character _provoker;
	#endregion //

	#region temp stats
	/// <summary>
	/// Added into maxHP before the cap, so it cannot lift a non-enemy above 9999. SetUpTempMaxHP
	/// sets it.
	/// </summary>
	private float _tempMaxHP; // temporary hp value that will be lost at the end of the battle, used by combat incarnate
	#endregion //

	/// <summary>
	/// Leaves every field at its default so the XML serializer can build the object. The lazy
	/// ParsedClassData and ParsedPortraitData getters then resolve data from the loaded job and
	/// portrait keys.
	/// </summary>
	public Character()
	{
	}

	/// <summary>
	/// Builds a level-1 non-enemy with the portrait's default name.
	/// </summary>
	public Character(ParsedClassData parsedClassData_, ParsedPortraitData parsedPortraitData_)
	{
		Init(parsedPortraitData_.defaultName, parsedClassData_, parsedPortraitData_, parsedClassData_.jobKey, parsedPortraitData_.characterName, 1, false);
	}

	/// <summary>
	/// Uses the portrait's default name, with an explicit level and enemy flag.
	/// </summary>
	public Character(ParsedClassData parsedClassData_, ParsedPortraitData parsedPortraitData_, int level_, bool isEnemy_)
	{
		Init(parsedPortraitData_.defaultName, parsedClassData_, parsedPortraitData_, parsedClassData_.jobKey, parsedPortraitData_.characterName, level_, isEnemy_);
	}

	/// <summary>
	/// Same as above, but with a caller-supplied display name.
	/// </summary>
	public Character(string charName_, ParsedClassData parsedClassData_, ParsedPortraitData parsedPortraitData_, int level_, bool isEnemy_)
	{
		Init(charName_, parsedClassData_, parsedPortraitData_, parsedClassData_.jobKey, parsedPortraitData_.characterName, level_, isEnemy_);
	}

	#region Getters and Setters

	public string charDisplayName
	{
		get { return _charDisplayName; }
	}

	public Classes.Job className
	{
		get { return _className; }
	}

	public CharacterNames portraitID
	{
		get { return _characterPortrait; }
	}

	public int currentEXP
	{
		get { return _currentEXP;}
		// Negative values are stored as 0.
		set { _currentEXP = value; if( _currentEXP < 0) { _currentEXP = 0; } }
	}
		
	public int totalEXPRequiredToNextLevel
	{
		get { return _totalEXPRequiredToNextLevel; }
		set { _totalEXPRequiredToNextLevel = value; if( _totalEXPRequiredToNextLevel < 0) { _totalEXPRequiredToNextLevel = 0; } }
	}

	[SerializeField]
	public float currentHP
	{
		// Lowers the stored value to maxHP on read. An HP surplus left by losing stats or
		// equipment therefore disappears the next time HP is read, without any setter call.
		get
		{
			if(_currentHP > maxHP)
			{
				_currentHP = maxHP;
			}

			return _currentHP; 
		}
		// Clamps into 0..maxHP. Reaching 0 or below also calls Dead, which clears every buff and
		// ailment; this happens on each such write, even when HP was already 0.
		set
		{
			_currentHP = value;
			if(_currentHP <= 0)
			{
				_currentHP = 0;
				Dead();
			}
			else if(_currentHP > maxHP)
			{
				_currentHP = maxHP;
			}
		}
	}
		
	public float currentMP
	{
		// Like currentHP, reading trims the stored MP down to maxMP.
		get
		{
			if(_currentMP > maxMP)
			{
				_currentMP = maxMP;
			}

			return _currentMP;
		}
		// Clamps into 0..maxMP. Running out of MP has no further effect.
		set
		{ 
			_currentMP = value; 
			if( _currentMP < 0) { _currentMP = 0; } 
			else if(_currentMP > maxMP) { _currentMP = maxMP; }
		}
	}

	public int level
	{
		get { return _level; }
	}

	public float pointsInStr
	{
		get { return _pointsInStr; }
	}

	public float pointsInAgi
	{
		get { return _pointsInAgi; }
	}

	public float pointsInVit
	{
		get { return _pointsInVit; }
	}

	public float pointsInDex
	{
		get { return _pointsInDex; }
	}

	public float pointsInInt
	{
		get { return _pointsInInt; }
	}

	public float pointsInLuk
	{
		get { return _pointsInLuk; }
	}

	public int statPoints
	{
		get { return _statPoints; }
	}

	public int skillPoints
	{
		get { return _skillPoints; }
	}

	public ParsedClassData ParsedClassData
	{
		// Refetches class data by job key whenever the cache is empty. That is the case after
		// deserialization, because the cache field is private.
		get 
		{
			if(_parsedClassData == null)
			{
				_parsedClassData = DataManager.Instance.GetParsedClassData(className);
			}

			return _parsedClassData; 
		}
	}

	public ParsedPortraitData ParsedPortraitData
	{
		// Same lazy refetch for portrait data, keyed by portraitID.
		get 
		{ 
			if(_parsedPortraitData == null)
			{
				_parsedPortraitData = DataManager.Instance.GetParsedPortraitData(portraitID);
			}

			return _parsedPortraitData; 
		}
	}

	/// <summary>
	/// Marked XmlIgnore so the XML serializer writes the list only through the public _skills
	/// field.
	/// </summary>
	[XmlIgnore]
	public List<Skill> skills
	{
		get { return _skills; }
	}

	/// <summary>
	/// Same for the equipment array, which is written through _equipments.
	/// </summary>
	[XmlIgnore]
	public Item[] equipments
	{
		get { return _equipments; }
	}

	public float maxHP
	{
		get
		{
			// Sums job base, equipment bonus, the VIT formula and temporary HP, rounds, then caps.
			// Example: base 100, equipment 20, VIT 10 × modifier 5 = 50 and no temp HP give 170; a
			// non-enemy total of 12000 is cut to 9999.
			float hp = Mathf.Round(ParsedClassData.maxHP + (GetAllEquipStat(Stats.MAX_HP)) + GetStatFormula(Stats.MAX_HP) + _tempMaxHP);
			if(hp > (isEnemy ? MAX_HP : 9999))
			{
				hp = isEnemy ? MAX_HP : 9999;
			}
			return hp;
		}
	}

	public float maxMP
	{
		get
		{
			// Same shape as maxHP without a temporary term, with INT driving the formula.
			float mp = Mathf.Round(ParsedClassData.maxMP + (GetAllEquipStat(Stats.MAX_MP)) + GetStatFormula(Stats.MAX_MP));
			if(mp > (isEnemy ? MAX_MP : 9999))
			{
				mp = isEnemy ? MAX_MP : 9999;
			}
			return mp;
		}
	}

	public float atk
	{
		get
		{ 
			// Scales the unbuffed value by 1 + atkBuff + any positive berserk, rounds, and floors
			// at 0. Example: 200 with atkBuff 0.2 and berserk 0.3 gives 200 × 1.5 = 300, and an
			// atkBuff of -1.2 floors to 0.
			float atkValue = Mathf.Round(atkWithNoBuff * (1 + atkBuff + (berserk > 0 ? berserk : 0)));
			return atkValue > 0 ? atkValue : 0;
		}
	}

	public float atkWithNoBuff
	{
		get
		{ 
			// The unbuffed value still includes equipment, both as direct ATK bonuses and through
			// equipped STR and DEX feeding GetStatFormula.
			return Mathf.Round(ParsedClassData.atk + (GetAllEquipStat(Stats.ATK)) + GetStatFormula(Stats.ATK)); 
		}
	}

	public float atkWithNoEquip
	{
		get
		{ 
			// Passing false makes GetStatFormula use only base and allocated primary stats with
			// the job modifiers, so no equipment contributes anywhere.
			return Mathf.Round(ParsedClassData.atk + GetStatFormula(Stats.ATK, false));
		}
	}

	public float mag
	{
		get
		{ 
			// Magic buffs have no berserk term.
			float magValue = Mathf.Round(magWithNoBuff * (1 + magBuff));
			return magValue > 0 ? magValue : 0;
		}
	}

	public float magWithNoBuff
	{
		get
		{  
			// Same composition as atkWithNoBuff, with INT feeding the formula.
			return Mathf.Round(ParsedClassData.mag + (GetAllEquipStat(Stats.MAG)) + GetStatFormula(Stats.MAG));
		}
	}

	public float magWithNoEquip
	{
		get
		{  
			return Mathf.Round(ParsedClassData.mag + GetStatFormula(Stats.MAG, false)); 
		}
	}

	public float def
	{
		get
		{ 
			// Berserk lowers defense by the same fraction it raises attack. 100 DEF with berserk
			// 0.3 and no defBuff gives 70.
			float defValue = Mathf.Round(defWithNoBuff * (1 + defBuff - (berserk > 0 ? berserk : 0)));
			return defValue > 0 ? defValue : 0;
		}
	}

	public float defWithNoBuff
	{
		get
		{ 
			return Mathf.Round(ParsedClassData.def + (GetAllEquipStat(Stats.DEF)) + GetStatFormula(Stats.DEF));
		}
	}

	public float defWithNoEquip
	{
		get { return Mathf.Round(ParsedClassData.def + GetStatFormula(Stats.DEF, false)); }
	}

	public float spd
	{
		get
		{ 
			// Speed uses only its own buff. Clamping at 0 keeps a large debuff from producing a
			// negative speed.
			float spdValue = Mathf.Round(spdWithNoBuff * (1 + spdBuff));
			return spdValue > 0 ? spdValue : 0;
		}
	}

	public float spdWithNoBuff
	{
		get
		{
			return Mathf.Round(ParsedClassData.spd + (GetAllEquipStat(Stats.SPD)) + GetStatFormula(Stats.SPD));
		}
	}
	public float spdWithNoEquip
	{
		get { return Mathf.Round(ParsedClassData.spd + GetStatFormula(Stats.SPD, false)); }
	}

	public float str
	{
		// Primary stat: job base plus allocated points (the WithNoEquip form) plus any equipment
		// bonus to that stat. Unlike the combat stats, primary stats are not rounded.
		get { return strWithNoEquip + (GetAllEquipStat(Stats.STR)); }
	}

	public float strWithNoEquip
	{
		get { return ParsedClassData.str + pointsInStr; }
	}

	public float strAtkModifier
	{
		get { return strAtkModifierWithNoEquip + (GetAllEquipStat(Stats.STR_ATK_MODIFIER)); }
	}

	public float strAtkModifierWithNoEquip
	{
		// Modifiers come straight from class data. The equipped form adds item bonuses to the
		// modifier itself, which then multiplies the whole primary stat in GetStatFormula.
		get { return ParsedClassData.strAtkModifier; }
	}

	public float strDefModifier
	{
		get { return strDefModifierWithNoEquip + (GetAllEquipStat(Stats.STR_DEF_MODIFIER)); }
	}

	public float strDefModifierWithNoEquip
	{
		get { return ParsedClassData.strDefModifier; }
	}

	/// <summary>
	/// INT feeds both MAG and maxMP through separate modifiers.
	/// </summary>
	public float intel
	{
		get { return intelWithNoEquip + (GetAllEquipStat(Stats.INTEL)); }
	}

	public float intelWithNoEquip
	{
		get { return ParsedClassData.intel + pointsInInt; }
	}

	public float intelMagModifier
	{
		get { return intelMagModifierWithNoEquip + (GetAllEquipStat(Stats.INTEL_MAG_MODIFIER)); }
	}

	public float intelMagModifierWithNoEquip
	{
		get { return ParsedClassData.intelMagModifier; }
	}

	public float intelMPModifier
	{
		get { return intelMPModifierWithNoEquip + (GetAllEquipStat(Stats.INTEL_MP_MODIFIER)); }
	}

	public float intelMPModifierWithNoEquip
	{
		get { return ParsedClassData.intelMPModifier; }
	}

	/// <summary>
	/// VIT feeds maxHP and DEF through separate modifiers.
	/// </summary>
	public float vit
	{
		get { return vitWithNoEquip + (GetAllEquipStat(Stats.VIT)); }
	}

	public float vitWithNoEquip
	{
		get { return ParsedClassData.vit + pointsInVit; }
	}

	public float vitHPModifier
	{
		get { return vitHPModifierWithNoEquip + (GetAllEquipStat(Stats.VIT_HP_MODIFIER)); }
	}

	public float vitHPModifierWithNoEquip
	{
		get { return ParsedClassData.vitHPModifier; }
	}

	public float vitDefModifier
	{
		get { return vitDefModifierWithNoEquip + (GetAllEquipStat(Stats.VIT_DEF_MODIFIER)); }
	}

	public float vitDefModifierWithNoEquip
	{
		get { return ParsedClassData.vitDefModifier; }
	}

	/// <summary>
	/// DEX feeds ATK alongside STR. In this file it reaches SPD only through the enemy tables,
	/// which derive AGI from it.
	/// </summary>
	public float dex
	{
		get { return dexWithNoEquip + (GetAllEquipStat(Stats.DEX)); }
	}

	public float dexWithNoEquip
	{
		get { return ParsedClassData.dex + pointsInDex; }
	}

	public float dexAtkModifier
	{
		get { return dexAtkModifierWithNoEquip + (GetAllEquipStat(Stats.DEX_ATK_MODIFIER)); }
	}

	public float dexAtkModifierWithNoEquip
	{
		get { return ParsedClassData.dexAtkModifier; }
	}

	public float agi
	{
		get { return agiWithNoEquip + (GetAllEquipStat(Stats.AGI)); }
	}

	public float agiWithNoEquip
	{
		get { return ParsedClassData.agi + pointsInAgi; }
	}

	public float agiSpdModifier
	{
		get { return agiSpdModifierWithNoEquip + (GetAllEquipStat(Stats.AGI_SPD_MODIFIER)); }
	}

	public float agiSpdModifierWithNoEquip
	{
		get { return ParsedClassData.agiSpdModifier; }
	}

	/// <summary>
	/// LUK feeds both crit chance and crit damage.
	/// </summary>
	public float luk
	{
		get { return lukWithNoEquip + (GetAllEquipStat(Stats.LUK)); }
	}

	public float lukWithNoEquip
	{
		get { return ParsedClassData.luk + pointsInLuk; }
	}

	public float lukCritModifier
	{
		get { return lukCritModifierWithNoEquip + (GetAllEquipStat(Stats.LUK_CRIT_MODIFIER)); }
	}

	public float lukCritModifierWithNoEquip
	{
		get { return ParsedClassData.lukCritModifier; }
	}

	public float crit
	{
		get
		{ 
			// The crit buff is added as flat points, not as a fraction: 15 crit with critBuff 10
			// gives 25.
			float critValue = Mathf.Round(critWithNoBuff + critBuff);
			return critValue > 0 ? critValue : 0;
		}
	}

	public float critWithNoBuff
	{
		// Crit chance from job base, equipment and the LUK formula. IsCrit reads such a value as a
		// percent.
		get { return Mathf.Round(ParsedClassData.crit + (GetAllEquipStat(Stats.CRIT)) + GetStatFormula(Stats.CRIT)); }
	}

	public float critWithNoEquip
	{
		get { return Mathf.Round(ParsedClassData.crit + GetStatFormula(Stats.CRIT, false)); }
	}

	public float critDmg
	{
		// Crit damage multiplier: CRIT_BONUS plus the equipment bonus plus luk ×
		// CRIT_DMG_MODIFIER.
		get { return CRIT_BONUS + (GetAllEquipStat(Stats.CRIT_DAMAGE)) + GetStatFormula(Stats.CRIT_DAMAGE); }
	}

	public float critDmgWithNoEquip
	{
		get { return CRIT_BONUS + GetStatFormula(Stats.CRIT_DAMAGE, false); }
	}

	/// <summary>
	/// The modifier has no equipment term; both forms return CRIT_DMG_MODIFIER.
	/// </summary>
	public float critDmgModifier
	{
		get { return critDmgModifierWithNoEquip; }
	}

	public float critDmgModifierWithNoEquip
	{
		get { return CRIT_DMG_MODIFIER; }
	}

	/// <summary>
	/// Job base plus equipment bonus. No primary stat or mastery contributes.
	/// </summary>
	public float ailmentRes
	{
		get { return ailmentResWithNoEquip + (GetAllEquipStat(Stats.AILMENT_RES)); }
	}

	public float ailmentResWithNoEquip
	{
		get { return ParsedClassData.ailmentRes; }
	}

	public string jobDisplayName
	{
		get { return ParsedClassData.jobDisplayName; }
	}

	public string BattleSpriteName
	{
		get { return ParsedPortraitData.battlePortraitSpriteName; }
	}

	public string ActiveTurnSpriteName
	{
		get
		{ 
			// A demon sprite is chosen only when the portrait matches, the matching game event is
			// completed and the config flag is on. StatusSpriteName and TurnListSpriteName repeat
			// the same three-part test, so a change must be made in all three.
			if(portraitID == CharacterNames.Luna && PlayerController.Instance.IsGameEventCompleted (GameEventType.DEMON_LUNA) && DemonRebellion.Instance.ConfigSettings.DemonLuna)
			{
				return "CD35_BTL_Demon_Luna";
			}
			else if(portraitID == CharacterNames.Ryuu && PlayerController.Instance.IsGameEventCompleted (GameEventType.DEMON_RYUU) && DemonRebellion.Instance.ConfigSettings.DemonRyuu)
			{
				return "CD34_BTL_Demon_Ryuu";
			}
			else
			{
				return ParsedPortraitData.activeTurnPortraitSpriteName; 
			}

		}
	}

	public string MainSpriteName
	{
		get { return ParsedPortraitData.mainPortraitSpriteName; }
	}

	public string StatusSpriteName
	{
		get 
		{ 
			if(portraitID == CharacterNames.Luna && PlayerController.Instance.IsGameEventCompleted (GameEventType.DEMON_LUNA) && DemonRebellion.Instance.ConfigSettings.DemonLuna)
			{
				return "GUI01_Demon_Luna_Portrait";
			}
			else if(portraitID == CharacterNames.Ryuu && PlayerController.Instance.IsGameEventCompleted (GameEventType.DEMON_RYUU) && DemonRebellion.Instance.ConfigSettings.DemonRyuu)
			{
				return "GUI01_Demon_Ryuu_Portrait";
			}
			else
			{
				return ParsedPortraitData.statusPortraitSpriteName; 
			}
		}
	}

	public string TurnListSpriteName
	{
		get 
		{ 
			if(portraitID == CharacterNames.Luna && PlayerController.Instance.IsGameEventCompleted (GameEventType.DEMON_LUNA) && DemonRebellion.Instance.ConfigSettings.DemonLuna)
			{
				return "GUI01_Demon_Luna";
			}
			else if(portraitID == CharacterNames.Ryuu && PlayerController.Instance.IsGameEventCompleted (GameEventType.DEMON_RYUU) && DemonRebellion.Instance.ConfigSettings.DemonRyuu)
			{
				return "GUI01_Demon_Ryuu";
			}
			else
			{
				return ParsedPortraitData.turnListPortraitImageName; 
			}
		}
	}

	/// <summary>
	/// Screen offsets come unchanged from portrait data.
	/// </summary>
	public Vector3 DamageOffSetPosition
	{
		get { return ParsedPortraitData.damageOffSetPosition; }
	}

	public Vector3 CenterOffsetPosition
	{
		get { return ParsedPortraitData.centerOffsetPosition; }
	}

	public float hpInPercent
	{
		// Other code treats a value above 0 as alive, including IsProvokerAlive and the guards in
		// ApplyBuff and ApplyStatusEffect.
		get { return ((float)currentHP / maxHP); }
	}

	public float mpInPercent
	{
		get { return ((float)currentMP / maxMP); }
	}

	public int expToNextLevel
	{
		// Remaining EXP for this level. It reaches 0 or below once enough EXP arrives, which
		// GiveEXP checks.
		get { return totalEXPRequiredToNextLevel - currentEXP;}
	}
	
	public float nextEXPPercent
	{
		// Fraction of the current level completed: 45 of 100 gives 0.45.
		get { return (float)currentEXP / (float)totalEXPRequiredToNextLevel; }
	}

	public Skill normalAttackSkill
	{
		get 
		{ 
			// Builds the skill once and marks it as a normal attack. Once cached, the same skill
			// is returned even after the weapon changes.
			if(_normalAttackSkill == null)
			{
				_normalAttackSkill = GetNormalAttackSkill();
				_normalAttackSkill.IsNormalAttack();
			}
			return _normalAttackSkill; 
		}
	}

	#region volatile data //

	public bool isEnemy { 
		get { return _isEnemy; }
	}

	[XmlIgnore]
	public bool isBusyShaking 
	{
		get { return _isBusyShaking; }
		set { _isBusyShaking = value;}
	}
		
	public float atkBuff {
		get { return _atkBuff; }
	}

	public float atkBuffTurns {
		get { return _atkBuffTurns; }
	}

	public float critBuff {
		get { return _critBuff; }
	}

	public float critBuffTurns {
		get { return _critBuffTurns; }
	}

	public float defBuff {
		get { return _defBuff; }
	}

	public float defBuffTurns {
		get { return _defBuffTurns; }
	}

	public float magBuff {
		get { return _magBuff; }
	}

	public float magBuffTurns {
		get { return _magBuffTurns; }
	}

	public float spdBuff {
		get { return _spdBuff; }
	}

	public float spdBuffTurns {
		get { return _spdBuffTurns; }
	}

	public float poisoned {
		get { return _poisoned; }
	}

	public float poisonedTurns {
		get { return _poisonedTurns; }
	}

	public float burned {
		get { return _burned; }
	}

	public float burnedTurns {
		get { return _burnedTurns; }
	}

	public bool frozen
	{
		get { return _frozen; }
	}

	public float frozenTurns
	{
		get { return _frozenTurns; }
	}

	public bool paralyzed {
		get { return _paralyzed; }
	}

	public float paralyzedTurns {
		get { return _paralyzedTurns; }
	}

	public bool isDefending {
		get { return _isDefending; }
	}

	public int isDefendingTurns {
		get { return _isDefendingTurns; }
	}

	public bool isStopped {
		get { return _isStopped; }
	}

	public int isStoppedTurns {
		get { return _isStoppedTurns; }
	}

	public float hpRec {
		get 
		{ 
			// Returns HP_Recovery's power once the skill has at least level 1, and 0 otherwise.
			Skill skill = GetSkill(SkillNames.HP_Recovery);
			if(skill != null && skill.currentSkillLevel >= 1)
			{
				return skill.power;
			}
			else
			{
				return 0;
			}
		}
	}

	public float mpRec {
		get 
		{ 
			// Same lookup as hpRec, using MP_Recovery.
			Skill skill = GetSkill(SkillNames.MP_Recovery);
			if(skill != null && skill.currentSkillLevel >= 1)
			{
				return skill.power;
			}
			else
			{
				return 0;
			}
		}
	}

    public int mpRecTurns
    {
        get { return _mpRecTurns; }
    }

	public float berserk {
		get { return _berserk; }
	}

	public int berserkTurns {
		get { return _berserkTurns; }
	}

	public bool confused {
		get { return _confused; }
	}

	public int confusedTurns {
		get { return _confusedTurns; }
	}

	public bool isProvoked {
		get { return _isProvoked; }
	}

	public int isProvokedTurns {
		get { return _isProvokedTurns; }
	}

	public Character Provoker {
		get { return _provoker; }
	}

	public bool IsProvokerAlive {
		get {
			// Without a provoker there is no one alive to follow, so the answer is false.
			if (_provoker == null) {
				return false;
			}
			if (_provoker.hpInPercent > 0) {
				return true;
			} else {
				return false;
			}
		}
	}

	public int buffTurns
	{
		// Fixed buff duration, shown for the TURN tag in skill descriptions.
		get { return 3; }
	}
	
	public int immobolizeTurns
	{
		// Fixed duration, shown for the ITURN tag in skill descriptions.
		get { return 2; }
	}

	public bool canAct {
        get
        {
            // Confusion and provocation do not block acting; only these three ailments do.
            if(frozen || paralyzed || isStopped)
            {
                return false;
            }
            return true;
        }
    }
    #endregion //

    #endregion
    #region XML Serialization

    /// <summary>
    /// Order matters here. The class data and job key are stored first because InitClassSkills,
    /// UpdateStats and the derived stats read them. The character starts at level 1 with one
    /// level's points, and LevelUp(true) repeats silently up to the target, each call adding points
    /// and setting the next EXP step. Skills must be loaded before UpdateStats, since maxHP asks
    /// GetSkill for mastery skills. Enemy setup runs last so its points land on top.
    /// </summary>
    private void Init(string charName_, ParsedClassData parsedClassData_, ParsedPortraitData parsedPortraitData_, Classes.Job class_, CharacterNames characterPortrait_, int level_, bool isEnemy_)
	{

		// A missing data set logs and returns before any field is assigned.
		if(parsedClassData_ == null)
		{
			Debug.Log("parsedClassData_ was null");
			return;
		}
		
		if(parsedPortraitData_ == null)
		{
			Debug.Log("parsedPortraitData_ was null");
			return;
		}

		_parsedClassData = parsedClassData_;
		_parsedPortraitData = parsedPortraitData_;

		if(_skills != null)
		{
			Debug.Log(_skills.Count);
		}

		_charDisplayName = charName_;
		_className = class_;
		_characterPortrait = characterPortrait_;
		_isEnemy = isEnemy_;
		_level = 1;
		_currentHP = -1;
		_currentMP = -1; 
		_currentEXP = 0;
		_skillPoints = SKILL_POINTS_PER_LEVEL;
		_statPoints = STAT_POINTS_PER_LEVEL;

		// A requested level of 150 becomes 99.
		int tempLevel = (level_ > MAX_LEVEL) ? MAX_LEVEL : level_; //prevents from adding too many skill and stat points

		// A target of 1 runs no level-ups, so the level-1 EXP step is set directly. Higher targets
		// get their step from the last LevelUp.
		if(_level != tempLevel)
		{
			while(_level < tempLevel)
			{
				LevelUp(true);
			}
		}
		else
		{
			_totalEXPRequiredToNextLevel = GetTotalEXPTNL(_level);
		}

		// Six slots, matching GetEquipIndex and the fixed indices read by GetAllEquipStat.
		_equipments = new Item[6];

		InitClassSkills();
		// Fills HP and MP to the maxima implied by the level, skills and (empty) equipment.
		UpdateStats();

		if(_isEnemy)
		{
			// Adds job- and level-specific stat points and skill levels, then refills HP and MP
			// again.
			SetUpEnemySkillAndStats();
		}
	}

	/// <summary>
	/// Adds the given points on top of any existing ones rather than replacing them, then refills
	/// HP and MP through UpdateStats. Non-enemies are refused with a log message.
	/// </summary>
	public void SetUpEnemyStats(int str_, int int_, int vit_, int dex_, int agi_, int luk_)
	{
		if(!isEnemy)
		{
			Debug.Log("Only enemy");
			return;
		}

		_pointsInStr += str_;
		_pointsInInt += int_;
		_pointsInVit += vit_;
		_pointsInDex += dex_;
		_pointsInAgi += agi_;
		_pointsInLuk += luk_;

		UpdateStats();
	}

	/// <summary>
	/// Higher hp may only used by the player (usually when challenge mode is turned on).
	/// </summary>
	/// <param name="tempMaxHPValue">Temp max HP value.</param>
	public void SetUpTempMaxHP(float tempMaxHPValue)
	{
		// The temporary amount raises maxHP first, so restoring maxHP afterward fills HP to the
		// new maximum. A lower amount lowers maxHP, and the currentHP getter trims HP on the next
		// read.
		_tempMaxHP = tempMaxHPValue;
		RestoreHP(maxHP);
	}

	/// <summary>
	/// Each job case picks the band containing the current level and computes each primary stat
	/// with GetStatEnemyStatFormula(band top level, value at that level, minimum step). It then
	/// sets skill levels and hands the points to SetUpEnemyStats. A level in no band, such as 1 or
	/// 13 for the base jobs, adds zero points but still receives its threshold skills. Every named
	/// skill must be in the job's list, because GetSkill's result is used without a null check.
	/// </summary>
	private void SetUpEnemySkillAndStats()
	{
		int str = 0;
		int int_ = 0;
		int vit = 0;
		int dex = 0;
		int agi = 0;
		int luk = 0;

		switch(className)
		{
			case Classes.Job.Elf_Archer:

			if(level >= 2 && level <= 4)
			{
				// At level 3, GetStatEnemyStatFormula(4, 2, 1) spreads the curve over three steps
				// (b ≈ 0.231, a ≈ 3.85), giving round(7.70) − round(6.11) = 8 − 6 = 2. At level 4
				// the band top is reached and 2 is returned directly.
				vit = GetStatEnemyStatFormula(4, 2, 1);
				// For archers, INT mirrors VIT; STR stays 0.
				int_ = vit;
				dex = GetStatEnemyStatFormula(4, 4, 1);
				agi = GetStatEnemyStatFormula(4, 2, 1);
				luk = GetStatEnemyStatFormula(4, 3, 1);
			}	
			else if(level >= 5 && level <= 8)
			{
				vit = GetStatEnemyStatFormula(8, 5, 3);
				int_ = vit;
				dex = GetStatEnemyStatFormula(8, 6, 5);
				agi = GetStatEnemyStatFormula(8, 5, 3);
				luk = GetStatEnemyStatFormula(8, 5, 4);
			}
			else if(level >= 9 && level <= 12)
			{
				vit = GetStatEnemyStatFormula(12, 7, 5);
				int_ = vit;
				dex = GetStatEnemyStatFormula(12, 9, 7);
				agi = GetStatEnemyStatFormula(12, 7, 5);
				luk = GetStatEnemyStatFormula(12, 7, 6);
			}
			else if(level >= 14 && level <= 16)
			{
				vit = GetStatEnemyStatFormula(16, 9, 8);
				int_ = vit;
				dex = GetStatEnemyStatFormula(16, 11, 8);
				agi = GetStatEnemyStatFormula(16, 9, 9);
				luk = GetStatEnemyStatFormula(16, 10, 8);
			}
			else if(level >= 17 && level <= 20)
			{
				vit = GetStatEnemyStatFormula(20, 18, 15);
				int_ = vit;
				dex = GetStatEnemyStatFormula(20, 22, 17);
				agi = GetStatEnemyStatFormula(20, 18, 15);
				// From this band upward luck is a fixed value rather than a curve result.
				luk = 19;
			}
			else if(level >= 21 && level <= 22)
			{
				vit = GetStatEnemyStatFormula(22, 24, 21);
				int_ = vit;
				dex = GetStatEnemyStatFormula(22, 28, 23);
				agi = GetStatEnemyStatFormula(22, 24, 19);
				luk = 19;
			}
			else if(level >= 23 && level <= 26)
			{
				vit = GetStatEnemyStatFormula(26, 34, 28);
				int_ = vit;
				dex = GetStatEnemyStatFormula(26, 38, 32);
				agi = GetStatEnemyStatFormula(26, 34, 28);
				luk = 19;
			}
			else if(level >= 27 && level <= 32)
			{
				vit = GetStatEnemyStatFormula(32, 43, 35);
				int_ = vit;
				dex = GetStatEnemyStatFormula(32, 45, 39);
				agi = GetStatEnemyStatFormula(32, 41, 35);
				luk = 19;
			}
			else if(level >= 33 && level <= 34)
			{
				vit = GetStatEnemyStatFormula(34, 46, 38);
				int_ = vit;
				dex = GetStatEnemyStatFormula(34, 48, 42);
				agi = GetStatEnemyStatFormula(34, 44, 38);
				luk = 19;
			}

			// Skills unlock by level threshold, independently of the stat bands.
			if(level >= 5)
			{
				GetSkill(SkillNames.Snipe).SetSkillLevel(1);
			}

			if(level >= 10)
			{
				GetSkill(SkillNames.Poison_Shot).SetSkillLevel(1);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Veteran_Elf_Archer:

			if(level >= 50 && level <= 54)
			{
				vit = GetStatEnemyStatFormula(54, 105, 95);
				int_ = vit;
				// EXP_FIRST_LEVEL here only supplies the number 100.
				dex = GetStatEnemyStatFormula(54, EXP_FIRST_LEVEL, 90);
				agi = GetStatEnemyStatFormula(54, 80, 75);
				luk = 19;
			}
			else if(level >= 55 && level <= 60)
			{
				vit = GetStatEnemyStatFormula(60, 135, 125);
				int_ = vit;
				dex = GetStatEnemyStatFormula(60, 130, 120);
				agi = GetStatEnemyStatFormula(60, 110, 105);
				luk = 19;
			}
			else if(level >= 61 && level <= 70)
			{
				vit = GetStatEnemyStatFormula(70, 175, 155);
				int_ = vit;
				dex = GetStatEnemyStatFormula(70, 170, 150);
				agi = GetStatEnemyStatFormula(70, 150, 130);
				luk = 19;
			}

			// Veteran skills are set at every level, whether or not a stat band matched.
			GetSkill(SkillNames.Burn_Shot).SetSkillLevel(5);
			GetSkill(SkillNames.Gravity_Shot).SetSkillLevel(5);
			GetSkill(SkillNames.Poison_Shot).SetSkillLevel(5);

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Master_Elf_Archer:

			if(level >= 80 && level <= 84)
			{
				vit = GetStatEnemyStatFormula(84, 210, 190);
				int_ = vit;
				dex = GetStatEnemyStatFormula(84, 210, 180);
				agi = GetStatEnemyStatFormula(84, 190, 170);
				luk = 24;
			}
			else if(level >= 85 && level <= 89)
			{
				vit = GetStatEnemyStatFormula(89, 310, 290);
				int_ = vit;
				dex = GetStatEnemyStatFormula(89, 260, 240);
				agi = GetStatEnemyStatFormula(89, 240, 220);
				luk = 24;
			}
			else if(level >= 90 && level <= 94)
			{
				vit = GetStatEnemyStatFormula(94, 460, 440);
				int_ = vit;
				dex = GetStatEnemyStatFormula(94, 410, 390);
				agi = GetStatEnemyStatFormula(94, 390, 370);
				luk = 24;
			}
			else if(level >= 95)
			{
				// The top band ends at MAX_LEVEL, so a level-99 enemy gets the band's last values.
				vit = GetStatEnemyStatFormula(MAX_LEVEL, 560, 540);
				int_ = vit;
				dex = GetStatEnemyStatFormula(MAX_LEVEL, 510, 490);
				agi = GetStatEnemyStatFormula(MAX_LEVEL, 490, 470);
				luk = 29;
			}

			// Master archers gain extra skills from level 90.
			if(level >= 90)
			{
				GetSkill(SkillNames.Attack_Up_All).SetSkillLevel(5);
				GetSkill(SkillNames.Snipe).SetSkillLevel(10);
			}

			GetSkill(SkillNames.Burn_Shot).SetSkillLevel(5);
			GetSkill(SkillNames.Gravity_Shot).SetSkillLevel(5);
			GetSkill(SkillNames.Poison_Shot).SetSkillLevel(5);

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Elf_Warrior:

			if(level >= 2 && level <= 4)
			{
				vit = GetStatEnemyStatFormula(4, 3, 1);
				int_ = vit;
				dex = GetStatEnemyStatFormula(4, 2, 1);
				str = GetStatEnemyStatFormula(4, 4, 1);
				// dex and 2 are ints, so the division truncates before RoundToInt: dex 5 gives agi
				// 2.
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(4, 3, 1);
			}
			else if(level >= 5 && level <= 8)
			{
				vit = GetStatEnemyStatFormula(8, 6, 4);
				int_ = vit;
				dex = GetStatEnemyStatFormula(8, 5, 3);
				str = GetStatEnemyStatFormula(8, 6, 5);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(8, 5, 4);
			}
			else if(level >= 9 && level <= 12)
			{
				vit = GetStatEnemyStatFormula(12, 8, 6);
				int_ = vit;
				dex = GetStatEnemyStatFormula(12, 8, 5);
				str = GetStatEnemyStatFormula(12, 9, 7);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(12, 8, 6);
			}
			else if(level >= 14 && level <= 16)
			{
				vit = GetStatEnemyStatFormula(16, 10, 8);
				int_ = vit;
				dex = GetStatEnemyStatFormula(16, 10, 8);
				str = GetStatEnemyStatFormula(16, 11, 9);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(16, 10, 8);
			}
			else if(level >= 17 && level <= 20)
			{
				vit = GetStatEnemyStatFormula(20, 20, 16);
				int_ = vit;
				dex = GetStatEnemyStatFormula(20, 20, 16);
				str = GetStatEnemyStatFormula(20, 22, 17);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 21 && level <= 22)
			{
				vit = GetStatEnemyStatFormula(22, 26, 22);
				int_ = vit;
				dex = GetStatEnemyStatFormula(22, 26, 22);
				agi = Mathf.RoundToInt(dex / 2);
				str = GetStatEnemyStatFormula(22, 28, 23);
				luk = 19;
			}
			else if(level >= 23 && level <= 26)
			{
				vit = GetStatEnemyStatFormula(26, 36, 30);
				int_ = vit;
				dex = GetStatEnemyStatFormula(26, 36, 30);
				str = GetStatEnemyStatFormula(26, 38, 32);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 27 && level <= 32)
			{
				vit = GetStatEnemyStatFormula(32, 43, 35);
				int_ = vit;
				dex = GetStatEnemyStatFormula(32, 43, 35);
				str = GetStatEnemyStatFormula(32, 44, 39);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 33 && level <= 34)
			{
				vit = GetStatEnemyStatFormula(34, 46, 39);
				int_ = vit;
				dex = GetStatEnemyStatFormula(34, 46, 39);
				str = GetStatEnemyStatFormula(34, 47, 44);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}

			if(level >= 5)
			{
				GetSkill(SkillNames.Slash).SetSkillLevel(1);
			}

			if(level >= 10)
			{
				GetSkill(SkillNames.Provoke).SetSkillLevel(1);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Veteran_Elf_Warrior:

			if(level >= 50 && level <= 54)
			{
				vit = GetStatEnemyStatFormula(54, 105, 95);
				int_ = vit;
				dex = GetStatEnemyStatFormula(54, 80, 75);
				str = GetStatEnemyStatFormula(54, EXP_FIRST_LEVEL, 90);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 55 && level <= 60)
			{
				vit = GetStatEnemyStatFormula(60, 135, 125);
				int_ = vit;
				dex = GetStatEnemyStatFormula(60, 110, 105);
				str = GetStatEnemyStatFormula(60, 130, 120);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 61 && level <= 70)
			{
				vit = GetStatEnemyStatFormula(70, 175, 155);
				int_ = vit;
				dex = GetStatEnemyStatFormula(70, 160, 140);
				str = GetStatEnemyStatFormula(70, 170, 150);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}

			GetSkill(SkillNames.Focused_Fire_Slash).SetSkillLevel(6);
			GetSkill(SkillNames.Focused_Ice_Slash).SetSkillLevel(6);
			GetSkill(SkillNames.Provoke).SetSkillLevel(3);

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Master_Elf_Warrior:

			if(level >= 80 && level <= 84)
			{
				vit = GetStatEnemyStatFormula(84, 220, 200);
				int_ = vit;
				dex = GetStatEnemyStatFormula(84, 210, 190);
				str = GetStatEnemyStatFormula(84, 200, 190);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 24;
			}
			else if(level >= 85 && level <= 89)
			{
				vit = GetStatEnemyStatFormula(89, 320, 300);
				int_ = vit;
				dex = GetStatEnemyStatFormula(89, 260, 245);
				str = GetStatEnemyStatFormula(89, 250, 240);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 24;
			}
			else if(level >= 90 && level <= 94)
			{
				vit = GetStatEnemyStatFormula(94, 470, 450);
				int_ = vit;
				dex = GetStatEnemyStatFormula(94, 410, 390);
				str = GetStatEnemyStatFormula(94, 400, 380);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 24;
			}
			else if(level >= 95)
			{
				// This band names 94 as its top level, so any level from 95 returns the listed
				// last values directly.
				vit = GetStatEnemyStatFormula(94, 570, 550);
				int_ = vit;
				dex = GetStatEnemyStatFormula(94, 510, 490);
				str = GetStatEnemyStatFormula(94, 500, 480);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 29;
			}

			// At level 90 and above, the higher skill set replaces the sub-90 set.
			if(level >= 90)
			{
				GetSkill(SkillNames.Attack_Down_All).SetSkillLevel(5);
				GetSkill(SkillNames.Focused_Fire_Slash).SetSkillLevel(10);
				GetSkill(SkillNames.Focused_Ice_Slash).SetSkillLevel(10);
				GetSkill(SkillNames.Provoke).SetSkillLevel(5);
			}
			else
			{
				GetSkill(SkillNames.Focused_Fire_Slash).SetSkillLevel(7);
				GetSkill(SkillNames.Focused_Ice_Slash).SetSkillLevel(7);
				GetSkill(SkillNames.Provoke).SetSkillLevel(4);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Elf_Fairy:

			if(level >= 2 && level <= 4)
			{
				vit = GetStatEnemyStatFormula(4, 2, 1);
				// Magic jobs mirror VIT into STR and take INT from their own curve; DEX stays 0.
				str = vit;
				int_ = GetStatEnemyStatFormula(4, 4, 1);
				agi = GetStatEnemyStatFormula(4, 2, 1);
				luk = GetStatEnemyStatFormula(4, 3, 1);
			}
			else if(level >= 5 && level <= 8)
			{
				vit = GetStatEnemyStatFormula(8, 5, 3);
				str = vit;
				int_ = GetStatEnemyStatFormula(8, 6, 5);
				agi = GetStatEnemyStatFormula(8, 5, 3);
				luk = GetStatEnemyStatFormula(8, 5, 4);
			}
			else if(level >= 9 && level <= 12)
			{
				vit = GetStatEnemyStatFormula(12, 7, 5);
				str = vit;
				int_ = GetStatEnemyStatFormula(12, 9, 7);
				agi = GetStatEnemyStatFormula(12, 7, 5);
				luk = GetStatEnemyStatFormula(12, 7, 6);
			}
			else if(level >= 14 && level <= 16)
			{
				vit = GetStatEnemyStatFormula(16, 9, 5);
				str = vit;
				int_ = GetStatEnemyStatFormula(16, 11, 9);
				agi = GetStatEnemyStatFormula(16, 9, 7);
				luk = GetStatEnemyStatFormula(16, 9, 8);
			}
			else if(level >= 17 && level <= 20)
			{
				vit = GetStatEnemyStatFormula(20, 18, 15);
				str = vit;
				int_ = GetStatEnemyStatFormula(20, 22, 18);
				agi = GetStatEnemyStatFormula(20, 18, 15);
				luk = 19;
			}
			else if(level >= 21 && level <= 22)
			{
				vit = GetStatEnemyStatFormula(22, 24, 21);
				str = vit;
				int_ = GetStatEnemyStatFormula(22, 28, 24);
				agi = GetStatEnemyStatFormula(22, 24, 21);
				luk = 19;
			}
			else if(level >= 23 && level <= 26)
			{
				vit = GetStatEnemyStatFormula(26, 34, 30);
				str = vit;
				int_ = GetStatEnemyStatFormula(26, 38, 34);
				agi = GetStatEnemyStatFormula(26, 34, 30);
				luk = 19;
			}
			else if(level >= 27 && level <= 32)
			{
				vit = GetStatEnemyStatFormula(32, 41, 35);
				str = vit;
				int_ = GetStatEnemyStatFormula(32, 45, 39);
				agi = GetStatEnemyStatFormula(32, 41, 35);
				luk = 19;
			}
			else if(level >= 33 && level <= 34)
			{
				vit = GetStatEnemyStatFormula(34, 45, 39);
				str = vit;
				int_ = GetStatEnemyStatFormula(34, 49, 43);
				agi = GetStatEnemyStatFormula(34, 45, 39);
				luk = 19;
			}

			if(level >= 5)
			{
				GetSkill(SkillNames.Poison).SetSkillLevel(1);
			}

			if(level >= 10)
			{
				GetSkill(SkillNames.Heal).SetSkillLevel(1);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Veteran_Elf_Fairy:

			if(level >= 50 && level <= 54)
			{
				vit = GetStatEnemyStatFormula(54, 105, 95);
				str = vit;
				int_ = GetStatEnemyStatFormula(54, EXP_FIRST_LEVEL, 90);
				agi = GetStatEnemyStatFormula(54, 80, 75);
				luk = 19;
			}
			else if(level >= 55 && level <= 60)
			{
				vit = GetStatEnemyStatFormula(60, 135, 115);
				str = vit;
				int_ = GetStatEnemyStatFormula(60, 120, 110);
				agi = GetStatEnemyStatFormula(60, EXP_FIRST_LEVEL, 95);
				luk = 19;
			}
			else if(level >= 61 && level <= 70)
			{
				vit = GetStatEnemyStatFormula(70, 175, 155);
				str = vit;
				int_ = GetStatEnemyStatFormula(70, 180, 160);
				agi = GetStatEnemyStatFormula(70, 150, 130);
				luk = 19;
			}

			GetSkill(SkillNames.Paralyze).SetSkillLevel(3);
			GetSkill(SkillNames.Heal_All).SetSkillLevel(3);
			GetSkill(SkillNames.Poison).SetSkillLevel(5);
			GetSkill(SkillNames.Cure).SetSkillLevel(5);

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Master_Elf_Fairy:

			if(level >= 80 && level <= 84)
			{
				vit = GetStatEnemyStatFormula(84, 210, 190);
				str = vit;
				int_ = GetStatEnemyStatFormula(84, 220, 200);
				agi = GetStatEnemyStatFormula(84, 180, 170);
				luk = 24;
			}
			else if(level >= 85 && level <= 89)
			{
				vit = GetStatEnemyStatFormula(89, 310, 290);
				str = vit;
				int_ = GetStatEnemyStatFormula(89, 270, 250);
				agi = GetStatEnemyStatFormula(89, 230, 220);
				luk = 24;
			}
			else if(level >= 90 && level <= 94)
			{
				vit = GetStatEnemyStatFormula(94, 470, 450);
				str = vit;
				int_ = GetStatEnemyStatFormula(94, 420, 400);
				agi = GetStatEnemyStatFormula(94, 380, 360);
				luk = 24;
			}
			else if(level >= 95)
			{
				// This band's curve tops out at 95, so levels 95 and above receive the listed last
				// values.
				vit = GetStatEnemyStatFormula(95, 570, 550);
				str = vit;
				int_ = GetStatEnemyStatFormula(95, 520, 500);
				agi = GetStatEnemyStatFormula(95, 480, 460);
				luk = 29;
			}

			if(level >= 90)
			{
				GetSkill(SkillNames.Defense_Down_All).SetSkillLevel(5);
				GetSkill(SkillNames.Paralyze).SetSkillLevel(5);
				GetSkill(SkillNames.Heal_All).SetSkillLevel(13);
				GetSkill(SkillNames.Poison_Bomb).SetSkillLevel(5);
				GetSkill(SkillNames.Cure_All).SetSkillLevel(5);
			}
			else
			{
				GetSkill(SkillNames.Paralyze).SetSkillLevel(4);
				GetSkill(SkillNames.Heal_All).SetSkillLevel(4);
				GetSkill(SkillNames.Poison).SetSkillLevel(5);
				GetSkill(SkillNames.Cure).SetSkillLevel(5);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Fire_Cat:

			if(level >= 2 && level <= 4)
			{
				vit = GetStatEnemyStatFormula(4, 2, 1);
				str = vit;
				int_ = GetStatEnemyStatFormula(4, 4, 1);
				agi = GetStatEnemyStatFormula(4, 2, 1);
				luk = GetStatEnemyStatFormula(4, 3, 1);
			}
			else if(level >= 5 && level <= 8)
			{
				vit = GetStatEnemyStatFormula(8, 5, 3);
				str = vit;
				int_ = GetStatEnemyStatFormula(8, 6, 5);
				agi = GetStatEnemyStatFormula(8, 5, 3);
				luk = GetStatEnemyStatFormula(8, 5, 4);
			}
			else if(level >= 9 && level <= 12)
			{
				vit = GetStatEnemyStatFormula(12, 8, 5);
				str = vit;
				int_ = GetStatEnemyStatFormula(12, 9, 7);
				agi = GetStatEnemyStatFormula(12, 7, 5);
				luk = GetStatEnemyStatFormula(12, 7, 6);
			}
			else if(level >= 14 && level <= 16)
			{
				vit = GetStatEnemyStatFormula(16, 9, 7);
				str = vit;
				int_ = GetStatEnemyStatFormula(16, 11, 9);
				agi = GetStatEnemyStatFormula(16, 9, 7);
				luk = GetStatEnemyStatFormula(16, 9, 8);
			}
			else if(level >= 17 && level <= 20)
			{
				vit = GetStatEnemyStatFormula(20, 18, 15);
				str = vit;
				int_ = GetStatEnemyStatFormula(20, 22, 18);
				agi = GetStatEnemyStatFormula(20, 18, 15);
				luk = 19;
			}
			else if(level >= 21 && level <= 22)
			{
				vit = GetStatEnemyStatFormula(22, 24, 21);
				str = vit;
				int_ = GetStatEnemyStatFormula(22, 28, 24);
				agi = GetStatEnemyStatFormula(22, 24, 21);
				luk = 19;
			}
			else if(level >= 23 && level <= 26)
			{
				vit = GetStatEnemyStatFormula(26, 34, 30);
				str = vit;
				int_ = GetStatEnemyStatFormula(26, 38, 34);
				agi = GetStatEnemyStatFormula(26, 34, 30);
				luk = 19;
			}
			else if(level >= 27 && level <= 32)
			{
				vit = GetStatEnemyStatFormula(32, 41, 35);
				str = vit;
				int_ = GetStatEnemyStatFormula(32, 45, 39);
				agi = GetStatEnemyStatFormula(32, 41, 35);
				luk = 19;
			}
			else if(level >= 33 && level <= 34)
			{
				vit = GetStatEnemyStatFormula(34, 45, 39);
				str = vit;
				int_ = GetStatEnemyStatFormula(34, 49, 43);
				agi = GetStatEnemyStatFormula(34, 45, 39);
				luk = 19;
			}

			// Fireball is granted at every level; Heal and Burn follow by threshold.
			GetSkill(SkillNames.Fireball).SetSkillLevel(1);

			if(level >= 10)
			{
				GetSkill(SkillNames.Heal).SetSkillLevel(1);
			}

			if(level >= 26)
			{
				GetSkill(SkillNames.Burn).SetSkillLevel(1);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Veteran_Fire_Cat:

			if(level >= 50 && level <= 54)
			{
				vit = GetStatEnemyStatFormula(54, 105, 95);
				str = vit;
				int_ = GetStatEnemyStatFormula(54, EXP_FIRST_LEVEL, 90);
				agi = GetStatEnemyStatFormula(54, 80, 75);
				luk = 19;
			}
			else if(level >= 55 && level <= 60)
			{
				vit = GetStatEnemyStatFormula(60, 135, 115);
				str = vit;
				int_ = GetStatEnemyStatFormula(60, 120, 110);
				agi = GetStatEnemyStatFormula(60, EXP_FIRST_LEVEL, 95);
				luk = 19;
			}
			else if(level >= 61 && level <= 70)
			{
				vit = GetStatEnemyStatFormula(70, 175, 155);
				str = vit;
				int_ = GetStatEnemyStatFormula(70, 180, 160);
				agi = GetStatEnemyStatFormula(70, 150, 130);
				luk = 19;
			}

			GetSkill(SkillNames.Paralyze).SetSkillLevel(3);
			GetSkill(SkillNames.Heal_All).SetSkillLevel(3);
			GetSkill(SkillNames.Fireball).SetSkillLevel(6);
			GetSkill(SkillNames.Cure).SetSkillLevel(5);

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Master_Fire_Cat:

			if(level >= 80 && level <= 84)
			{
				vit = GetStatEnemyStatFormula(84, 210, 190);
				str = vit;
				int_ = GetStatEnemyStatFormula(84, 220, 200);
				agi = GetStatEnemyStatFormula(84, 180, 170);
				luk = 24;
			}
			else if(level >= 85 && level <= 89)
			{
				vit = GetStatEnemyStatFormula(89, 310, 290);
				str = vit;
				int_ = GetStatEnemyStatFormula(89, 270, 250);
				agi = GetStatEnemyStatFormula(89, 230, 220);
				luk = 24;
			}
			else if(level >= 90 && level <= 94)
			{
				vit = GetStatEnemyStatFormula(94, 470, 450);
				str = vit;
				int_ = GetStatEnemyStatFormula(94, 420, 400);
				agi = GetStatEnemyStatFormula(94, 380, 360);
				luk = 24;
			}
			else if(level >= 95)
			{
				vit = GetStatEnemyStatFormula(MAX_LEVEL, 570, 550);
				str = vit;
				int_ = GetStatEnemyStatFormula(MAX_LEVEL, 520, 500);
				agi = GetStatEnemyStatFormula(MAX_LEVEL, 480, 460);
				luk = 29;
			}

			if(level >= 90)
			{
				GetSkill(SkillNames.Defense_Down_All).SetSkillLevel(5);
				GetSkill(SkillNames.Fireball).SetSkillLevel(10);
				GetSkill(SkillNames.Heal_All).SetSkillLevel(13);
				GetSkill(SkillNames.Paralyze).SetSkillLevel(5);
				GetSkill(SkillNames.Cure_All).SetSkillLevel(5);
			}
			else
			{
				GetSkill(SkillNames.Fireball).SetSkillLevel(6);
				GetSkill(SkillNames.Heal_All).SetSkillLevel(4);
				GetSkill(SkillNames.Paralyze).SetSkillLevel(4);
				GetSkill(SkillNames.Cure).SetSkillLevel(5);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Fire_Fox:

			if(level >= 2 && level <= 4)
			{
				vit = GetStatEnemyStatFormula(4, 3, 1);
				int_ = vit;
				dex = GetStatEnemyStatFormula(4, 2, 1);
				str = GetStatEnemyStatFormula(4, 4, 1);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(4, 3, 1);
			}
			else if(level >= 5 && level <= 8)
			{
				vit = GetStatEnemyStatFormula(8, 6, 4);
				int_ = vit;
				dex = GetStatEnemyStatFormula(8, 5, 3);
				str = GetStatEnemyStatFormula(8, 6, 5);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(8, 5, 4);
			}
			else if(level >= 9 && level <= 12)
			{
				vit = GetStatEnemyStatFormula(12, 8, 6);
				int_ = vit;
				dex = GetStatEnemyStatFormula(12, 8, 5);
				str = GetStatEnemyStatFormula(12, 9, 7);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(12, 8, 6);
			}
			else if(level >= 14 && level <= 16)
			{
				vit = GetStatEnemyStatFormula(16, 11, 8);
				int_ = vit;
				dex = GetStatEnemyStatFormula(16, 11, 7);
				str = GetStatEnemyStatFormula(16, 12, 9);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(16, 11, 8);
			}
			else if(level >= 17 && level <= 20)
			{
				vit = GetStatEnemyStatFormula(20, 20, 16);
				int_ = vit;
				dex = GetStatEnemyStatFormula(20, 20, 16);
				str = GetStatEnemyStatFormula(20, 22, 17);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 21 && level <= 22)
			{
				vit = GetStatEnemyStatFormula(22, 26, 22);
				int_ = vit;
				dex = GetStatEnemyStatFormula(22, 26, 22);
				str = GetStatEnemyStatFormula(22, 28, 23);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 23 && level <= 26)
			{
				vit = GetStatEnemyStatFormula(26, 36, 30);
				int_ = vit;
				dex = GetStatEnemyStatFormula(26, 36, 30);
				str = GetStatEnemyStatFormula(26, 38, 32);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 27 && level <= 32)
			{
				vit = GetStatEnemyStatFormula(32, 43, 35);
				int_ = vit;
				dex = GetStatEnemyStatFormula(32, 43, 35);
				str = GetStatEnemyStatFormula(32, 44, 39);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 33 && level <= 34)
			{
				vit = GetStatEnemyStatFormula(34, 46, 39);
				int_ = vit;
				dex = GetStatEnemyStatFormula(34, 46, 39);
				str = GetStatEnemyStatFormula(34, 47, 44);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}

			GetSkill(SkillNames.Fire_Claw_Strike).SetSkillLevel(1);

			if(level >= 10)
			{
				GetSkill(SkillNames.Provoke).SetSkillLevel(1);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Veteran_Fire_Fox:

			if(level >= 50 && level <= 54)
			{
				vit = GetStatEnemyStatFormula(54, 105, 95);
				int_ = vit;
				dex = GetStatEnemyStatFormula(54, 80, 75);
				str = GetStatEnemyStatFormula(54, EXP_FIRST_LEVEL, 90);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 55 && level <= 60)
			{
				vit = GetStatEnemyStatFormula(60, 135, 115);
				int_ = vit;
				dex = GetStatEnemyStatFormula(60, EXP_FIRST_LEVEL, 95);
				str = GetStatEnemyStatFormula(60, 120, EXP_FIRST_LEVEL);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 61 && level <= 70)
			{
				vit = GetStatEnemyStatFormula(70, 175, 155);
				int_ = vit;
				dex = GetStatEnemyStatFormula(70, 150, 125);
				str = GetStatEnemyStatFormula(70, 165, 145);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}

			GetSkill(SkillNames.Fire_Claw_Strike).SetSkillLevel(6);
			GetSkill(SkillNames.Provoke).SetSkillLevel(3);

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Master_Fire_Fox:

			if(level >= 80 && level <= 84)
			{
				vit = GetStatEnemyStatFormula(84, 220, 200);
				int_ = vit;
				dex = GetStatEnemyStatFormula(84, 210, 190);
				str = GetStatEnemyStatFormula(84, 200, 190);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 24;
			}
			else if(level >= 85 && level <= 89)
			{
				vit = GetStatEnemyStatFormula(89, 320, 300);
				int_ = vit;
				dex = GetStatEnemyStatFormula(89, 260, 245);
				str = GetStatEnemyStatFormula(89, 250, 240);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 24;
			}
			else if(level >= 90 && level <= 94)
			{
				vit = GetStatEnemyStatFormula(94, 470, 450);
				int_ = vit;
				dex = GetStatEnemyStatFormula(94, 410, 390);
				str = GetStatEnemyStatFormula(94, 400, 380);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 24;
			}
			else if(level >= 95)
			{
				vit = GetStatEnemyStatFormula(94, 570, 550);
				int_ = vit;
				dex = GetStatEnemyStatFormula(94, 510, 490);
				str = GetStatEnemyStatFormula(94, 500, 480);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 29;
			}

			if(level >= 90)
			{
				GetSkill(SkillNames.Attack_Up_All).SetSkillLevel(5);
				GetSkill(SkillNames.Fire_Claw_Strike).SetSkillLevel(10);
				GetSkill(SkillNames.Provoke).SetSkillLevel(5);
			}
			else
			{
				GetSkill(SkillNames.Fire_Claw_Strike).SetSkillLevel(7);
				GetSkill(SkillNames.Provoke).SetSkillLevel(4);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Fire_Wolf:

			if(level >= 2 && level <= 4)
			{
				vit = GetStatEnemyStatFormula(4, 4, 1);
				int_ = vit;
				dex = GetStatEnemyStatFormula(4, 3, 1);
				str = GetStatEnemyStatFormula(4, 5, 1);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(4, 4, 1);
			}
			else if(level >= 5 && level <= 8)
			{
				vit = GetStatEnemyStatFormula(8, 7, 4);
				int_ = vit;
				dex = GetStatEnemyStatFormula(8, 6, 3);
				str = GetStatEnemyStatFormula(8, 5, 4);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(8, 6, 4);
			}
			else if(level >= 9 && level <= 12)
			{
				vit = GetStatEnemyStatFormula(12, 10, 7);
				int_ = vit;
				dex = GetStatEnemyStatFormula(12, 10, 6);
				str = GetStatEnemyStatFormula(12, 11, 8);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(12, 10, 7);
			}
			else if(level >= 14 && level <= 16)
			{
				vit = GetStatEnemyStatFormula(16, 13, 10);
				int_ = vit;
				dex = GetStatEnemyStatFormula(16, 13, 10);
				str = GetStatEnemyStatFormula(16, 15, 11);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(16, 13, 10);
			}
			else if(level >= 17 && level <= 20)
			{
				vit = GetStatEnemyStatFormula(20, 23, 16);
				int_ = vit;
				dex = GetStatEnemyStatFormula(20, 23, 16);
				str = GetStatEnemyStatFormula(20, 25, 17);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 21 && level <= 22)
			{
				vit = GetStatEnemyStatFormula(22, 28, 22);
				int_ = vit;
				dex = GetStatEnemyStatFormula(22, 28, 22);
				str = GetStatEnemyStatFormula(22, 30, 23);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 23 && level <= 26)
			{
				vit = GetStatEnemyStatFormula(26, 38, 30);
				int_ = vit;
				dex = GetStatEnemyStatFormula(26, 38, 30);
				str = GetStatEnemyStatFormula(26, 40, 32);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 27 && level <= 32)
			{
				vit = GetStatEnemyStatFormula(32, 45, 35);
				int_ = vit;
				dex = GetStatEnemyStatFormula(32, 45, 35);
				str = GetStatEnemyStatFormula(32, 46, 39);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 33 && level <= 34)
			{
				vit = GetStatEnemyStatFormula(34, 48, 39);
				int_ = vit;
				dex = GetStatEnemyStatFormula(34, 48, 39);
				str = GetStatEnemyStatFormula(34, 50, 44);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}

			if(level >= 5)
			{
				GetSkill(SkillNames.Fire_Claw_Strike).SetSkillLevel(1);
			}

			if(level >= 10)
			{
				GetSkill(SkillNames.Berserk).SetSkillLevel(1);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Veteran_Fire_Wolf:

			if(level >= 50 && level <= 54)
			{
				vit = GetStatEnemyStatFormula(54, 115, 95);
				int_ = vit;
				dex = GetStatEnemyStatFormula(54, 80, 75);
				str = GetStatEnemyStatFormula(54, 110, 90);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 55 && level <= 60)
			{
				vit = GetStatEnemyStatFormula(60, 145, 115);
				int_ = vit;
				dex = GetStatEnemyStatFormula(60, EXP_FIRST_LEVEL, 95);
				str = GetStatEnemyStatFormula(60, 130, EXP_FIRST_LEVEL);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 61 && level <= 70)
			{
				vit = GetStatEnemyStatFormula(70, 195, 175);
				int_ = vit;
				dex = GetStatEnemyStatFormula(70, 150, 125);
				str = GetStatEnemyStatFormula(70, 185, 165);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}

			GetSkill(SkillNames.Fire_Claw_Strike).SetSkillLevel(6);
			GetSkill(SkillNames.Berserk).SetSkillLevel(2);

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;


			case Classes.Job.Master_Fire_Wolf:

			if(level >= 80 && level <= 84)
			{
				vit = GetStatEnemyStatFormula(84, 230, 210);
				int_ = vit;
				dex = GetStatEnemyStatFormula(84, 220, 200);
				str = GetStatEnemyStatFormula(84, 210, 190);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 24;
			}
			else if(level >= 85 && level <= 89)
			{
				vit = GetStatEnemyStatFormula(89, 330, 310);
				int_ = vit;
				dex = GetStatEnemyStatFormula(89, 270, 250);
				str = GetStatEnemyStatFormula(89, 260, 240);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 24;
			}
			else if(level >= 90 && level <= 94)
			{
				vit = GetStatEnemyStatFormula(94, 480, 460);
				int_ = vit;
				dex = GetStatEnemyStatFormula(94, 420, 400);
				str = GetStatEnemyStatFormula(94, 410, 390);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 24;
			}
			else if(level >= 95)
			{
				vit = GetStatEnemyStatFormula(MAX_LEVEL, 580, 560);
				int_ = vit;
				dex = GetStatEnemyStatFormula(MAX_LEVEL, 520, 500);
				str = GetStatEnemyStatFormula(MAX_LEVEL, 510, 490);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 29;
			}

			if(level >= 90)
			{
				GetSkill(SkillNames.Fire_Claw_Strike).SetSkillLevel(10);
				GetSkill(SkillNames.Berserk).SetSkillLevel(7);
			}
			else
			{
				GetSkill(SkillNames.Fire_Claw_Strike).SetSkillLevel(7);
				GetSkill(SkillNames.Berserk).SetSkillLevel(4);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Combat_Incarnate:

			// Levels up to 14 all use the level-16 curve. Levels 15 to 55 and above 60 fall in no
			// band and add no points.
			if(level <= 14)
			{
				vit = GetStatEnemyStatFormula(16, 16, 14);
				int_ = vit;
				dex = GetStatEnemyStatFormula(16, 16, 14);
				str = GetStatEnemyStatFormula(16, 18, 15);
				agi = Mathf.RoundToInt(dex / 2);
				luk = GetStatEnemyStatFormula(16, 13, 10);
			}
			else if(level >= 56 && level <= 60)
			{
				vit = GetStatEnemyStatFormula(60, 145, 115);
				int_ = vit;
				dex = GetStatEnemyStatFormula(60, EXP_FIRST_LEVEL, 95);
				str = GetStatEnemyStatFormula(60, 130, EXP_FIRST_LEVEL);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}

			GetSkill(SkillNames.Focused_Dark_Slash).SetSkillLevel(1);

			if(level >= 56)
			{
				GetSkill(SkillNames.Focused_Fire_Slash).SetSkillLevel(6);
				GetSkill(SkillNames.Focused_Ice_Slash).SetSkillLevel(6);
				GetSkill(SkillNames.Berserk).SetSkillLevel(3);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Pandemonium_Guard_M:

			if(level >= 35 && level <= 36)
			{
				vit = GetStatEnemyStatFormula(36, 50, 39);
				int_ = vit;
				dex = GetStatEnemyStatFormula(36, 50, 39);
				str = GetStatEnemyStatFormula(36, 55, 44);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 37 && level <= 38)
			{
				vit = GetStatEnemyStatFormula(38, 52, 41);
				int_ = vit;
				dex = GetStatEnemyStatFormula(38, 52, 41);
				str = GetStatEnemyStatFormula(38, 57, 46);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 39 && level <= 42)
			{
				vit = GetStatEnemyStatFormula(42, 58, 50);
				int_ = vit;
				dex = GetStatEnemyStatFormula(42, 58, 50);
				str = GetStatEnemyStatFormula(42, 63, 55);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 50 && level <= 54)
			{
				vit = GetStatEnemyStatFormula(54, 93, 88);
				int_ = vit;
				dex = GetStatEnemyStatFormula(54, 93, 88);
				str = GetStatEnemyStatFormula(54, EXP_FIRST_LEVEL, 90);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 55 && level <= 60)
			{
				vit = GetStatEnemyStatFormula(60, 125, 115);
				int_ = vit;
				dex = GetStatEnemyStatFormula(60, 125, 115);
				str = GetStatEnemyStatFormula(60, 135, 120);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 61 && level <= 70)
			{
				vit = GetStatEnemyStatFormula(70, 170, 150);
				int_ = vit;
				dex = GetStatEnemyStatFormula(70, 170, 150);
				str = GetStatEnemyStatFormula(70, 185, 165);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}

			if(level >= 10)
			{
				GetSkill(SkillNames.Berserk).SetSkillLevel(1);
			}

			// Level 49 falls to the last branch together with the levels above 61.
			if(level < 49)
			{
				GetSkill(SkillNames.Focused_Dark_Slash).SetSkillLevel(1);
			}
			else if(level >= 50 && level <= 61)
			{
				GetSkill(SkillNames.Focused_Dark_Slash).SetSkillLevel(5);
			}
			else
			{
				GetSkill(SkillNames.Focused_Dark_Slash).SetSkillLevel(8);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Pandemonium_Guard_F:

			if(level >= 35 && level <= 36)
			{
				vit = GetStatEnemyStatFormula(36, 55, 39);
				int_ = vit;
				dex = GetStatEnemyStatFormula(36, 50, 39);
				str = GetStatEnemyStatFormula(36, 50, 44);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 37 && level <= 38)
			{
				vit = GetStatEnemyStatFormula(38, 57, 41);
				int_ = vit;
				dex = GetStatEnemyStatFormula(38, 52, 41);
				str = GetStatEnemyStatFormula(38, 52, 46);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 39 && level <= 42)
			{
				vit = GetStatEnemyStatFormula(42, 63, 55);
				int_ = vit;
				dex = GetStatEnemyStatFormula(42, 58, 50);
				str = GetStatEnemyStatFormula(42, 58, 50);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 50 && level <= 54)
			{
				vit = GetStatEnemyStatFormula(54, 105, 95);
				int_ = vit;
				dex = GetStatEnemyStatFormula(54, EXP_FIRST_LEVEL, 90);
				str = GetStatEnemyStatFormula(54, 80, 75);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 55 && level <= 60)
			{
				vit = GetStatEnemyStatFormula(60, 135, 115);
				int_ = vit;
				dex = GetStatEnemyStatFormula(60, 120, 110);
				str = GetStatEnemyStatFormula(60, EXP_FIRST_LEVEL, 95);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}
			else if(level >= 61 && level <= 70)
			{
				vit = GetStatEnemyStatFormula(70, 185, 165);
				int_ = vit;
				dex = GetStatEnemyStatFormula(70, 170, 150);
				str = GetStatEnemyStatFormula(70, 160, 140);
				agi = Mathf.RoundToInt(dex / 2);
				luk = 19;
			}

			if(level >= 10)
			{
				GetSkill(SkillNames.Provoke).SetSkillLevel(1);
			}

			if(level < 49)
			{
				GetSkill(SkillNames.Focused_Dark_Slash).SetSkillLevel(1);
			}
			else if(level >= 50 && level <= 61)
			{
				GetSkill(SkillNames.Focused_Dark_Slash).SetSkillLevel(5);
			}
			else
			{
				GetSkill(SkillNames.Focused_Dark_Slash).SetSkillLevel(8);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.King_Right_Hand:

			// This job sets its skill level inside each band, so a level outside both bands leaves
			// that skill as the job list gave it.
			if(level >= 35 && level <= 38)
			{
				vit = GetStatEnemyStatFormula(38, 58, 42);
				int_ = vit;
				agi = GetStatEnemyStatFormula(38, 53, 47);
				str = GetStatEnemyStatFormula(38, 53, 42);
				luk = 19;

				GetSkill(SkillNames.Focused_Claw_Strike).SetSkillLevel(3);
			}
			else if(level >= 60 && level <= 66)
			{
				vit = GetStatEnemyStatFormula(66, 165, 155);
				int_ = vit;
				agi = GetStatEnemyStatFormula(66, 155, 144);
				str = GetStatEnemyStatFormula(66, 145, 135);
				luk = 19;

				GetSkill(SkillNames.Focused_Claw_Strike).SetSkillLevel(8);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.King_Left_Hand:

			if(level >= 40 && level <= 42)
			{
				vit = GetStatEnemyStatFormula(42, 70, 62);
				str = vit;
				agi = GetStatEnemyStatFormula(42, 63, 55);
				int_ = GetStatEnemyStatFormula(42, 76, 66);
				luk = 19;

				GetSkill(SkillNames.Poison).SetSkillLevel(1);
				GetSkill(SkillNames.Poison_Bomb).SetSkillLevel(1);
			}
			else if(level >= 60 && level <= 70)
			{
				vit = GetStatEnemyStatFormula(70, 195, 175);
				str = vit;
				agi = GetStatEnemyStatFormula(70, 185, 165);
				int_ = GetStatEnemyStatFormula(70, 195, 175);
				luk = 19;

				GetSkill(SkillNames.Poison).SetSkillLevel(5);
				GetSkill(SkillNames.Poison_Bomb).SetSkillLevel(5);
			}
			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Pandemonium_King:

			// Fixed points regardless of level.
			vit = 205;
			agi = vit;
			str = 205;
			int_ = 205;
			dex = 205;
			luk = 19;

			GetSkill(SkillNames.Enigma).SetSkillLevel(1);
			GetSkill(SkillNames.Darkness_Bomb).SetSkillLevel(10);
			GetSkill(SkillNames.Focused_Dark_Slash).SetSkillLevel(7);
			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Pandemonium_King_2:

			// Level 98 and levels 99 and above get distinct fixed sets; any other level uses the
			// smaller default set.
			if(level == 98)
			{
				vit = 1105;
				agi = 605;
				str = 605;
				int_ = 605;
				dex = 605;
				luk = 19;

				GetSkill(SkillNames.Enigma).SetSkillLevel(1);
			}
			else if(level >= 99)
			{
				vit = 1305;
				agi = 705;
				str = 705;
				int_ = 705;
				dex = 705;
				luk = 19;

				GetSkill(SkillNames.Multi_Darkness).SetSkillLevel(10);
				GetSkill(SkillNames.Mega_Ice_Bomb).SetSkillLevel(1);
				GetSkill(SkillNames.Mega_Fire_Bomb).SetSkillLevel(1);
				GetSkill(SkillNames.Dual_Dark_Dragon_Slash).SetSkillLevel(2);
			}
			else
			{
				vit = 210;
				agi = vit;
				str = 210;
				int_ = 210;
				dex = 210;
				luk = 19;

				GetSkill(SkillNames.Focused_Dark_Slash).SetSkillLevel(7);
				GetSkill(SkillNames.Dual_Dark_Dragon_Slash).SetSkillLevel(1);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Demon_Luna:

			// Level 99 gets larger points but only Multi_Ice_Slash is set here; other levels get
			// three skills.
			if(level == 99)
			{
				vit = 925;
				agi = 580;
				str = 580;
				int_ = 580;
				dex = 580;
				luk = 19;

				GetSkill(SkillNames.Multi_Ice_Slash).SetSkillLevel(10);
			}
			else
			{
				vit = 500;
				agi = 350;
				str = 350;
				int_ = 350;
				dex = 350;
				luk = 19;
				
				GetSkill(SkillNames.Multi_Ice_Slash).SetSkillLevel(10);
				GetSkill(SkillNames.Multi_Ice_Shard).SetSkillLevel(10);
				GetSkill(SkillNames.Mega_Ice_Bomb).SetSkillLevel(1);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

			case Classes.Job.Demon_Ryuu:

			// Same split as Demon_Luna, with fire skills.
			if(level == 99)
			{
				vit = 925;
				agi = 580;
				str = 580;
				int_ = 580;
				dex = 580;
				luk = 19;

				GetSkill(SkillNames.Multi_Fire_Slash).SetSkillLevel(10);
			}
			else
			{ 
				vit = 800;
				agi = 550;
				str = 550;
				int_ = 550;
				dex = 550;
				luk = 19;

				GetSkill(SkillNames.Multi_Fire_Slash).SetSkillLevel(10);
				GetSkill(SkillNames.Multi_Fireball).SetSkillLevel(10);
				GetSkill(SkillNames.Mega_Fire_Bomb).SetSkillLevel(1);
			}

			SetUpEnemyStats(str, int_, vit, dex, agi, luk);

			break;

            case Classes.Job.Fire_Guardian:
                
                // The guardian and mini-elf jobs below use fixed points at every level.
                vit = 1100;
                agi = 600;
                str = 600;
                int_ = 600;
                dex = 600;
                luk = 19;

                GetSkill(SkillNames.Fiery_Whip).SetSkillLevel(1);
                GetSkill(SkillNames.Multi_Fire_Whip).SetSkillLevel(1);

                SetUpEnemyStats(str, int_, vit, dex, agi, luk);
                break; 

            case Classes.Job.Fire_Guardian_Pet:

                vit = 900;
                agi = 575;
                str = 575;
                int_ = 575;
                dex = 575;
                luk = 19;

                GetSkill(SkillNames.Fiery_Claw_Strike).SetSkillLevel(1);
                GetSkill(SkillNames.Berserk).SetSkillLevel(7);

                SetUpEnemyStats(str, int_, vit, dex, agi, luk);
                break;

            case Classes.Job.Elf_Guardian:

                vit = 1100;
                agi = 600;
                str = 600;
                int_ = 600;
                dex = 600;
                luk = 19;

                GetSkill(SkillNames.Mega_Poison_Bomb).SetSkillLevel(1);

                SetUpEnemyStats(str, int_, vit, dex, agi, luk);

                break;

            case Classes.Job.Mini_Blue_Elf:

                vit = 900;
                agi = 575;
                str = 575;
                int_ = 575;
                dex = 575;
                luk = 19;

                GetSkill(SkillNames.Heal_All).SetSkillLevel(15);
                GetSkill(SkillNames.Mega_Ice_Bomb).SetSkillLevel(1);

                SetUpEnemyStats(str, int_, vit, dex, agi, luk);

                break;

            case Classes.Job.Mini_Red_Elf:

                vit = 900;
                agi = 575;
                str = 575;
                int_ = 575;
                dex = 575;
                luk = 19;

                GetSkill(SkillNames.Defense_Down_All).SetSkillLevel(5);
                GetSkill(SkillNames.Attack_Down_All).SetSkillLevel(5);
                GetSkill(SkillNames.Mega_Fire_Bomb).SetSkillLevel(1);

                SetUpEnemyStats(str, int_, vit, dex, agi, luk);

                break;

			default:

			// Unlisted jobs only log. No points are added, and HP and MP keep the values from
			// Init's earlier UpdateStats.
			Debug.Log(className + " stats not implemented.");

			break;
		}

	}

	private void InitClassSkills()
	{
		// Replaces any existing list with the job's skill set.
		_skills = new List<Skill>();
		_skills.AddRange(Classes.GetJobSkills(className));
	}

	/// <summary>
	/// Counts each timed buff and most ailments down by one, so an effect applied for 3 turns is
	/// cleared on the third call. A counter already at 0 is not touched, so an amount applied with
	/// 0 turns stays until something reapplies it. Poison, burn and defending are counted in
	/// UpdateStartOfTurn instead.
	/// </summary>
	public void UpdateEndOfTurn()
	{
		if(_atkBuffTurns > 0)
		{
			_atkBuffTurns--;
			if(_atkBuffTurns == 0)
			{
				_atkBuff = 0;
			}
		}

		if(_critBuffTurns > 0)
		{
			_critBuffTurns--;
			if(_critBuffTurns == 0)
			{
				_critBuff = 0;
			}
		}

		if(_defBuffTurns > 0)
		{
			_defBuffTurns--;
			if(_defBuffTurns == 0)
			{
				_defBuff = 0;
			}
		}

		if(_magBuffTurns > 0)
		{
			_magBuffTurns--;
			if(_magBuffTurns == 0)
			{
				_magBuff = 0;
			}
		}

		if(_spdBuffTurns > 0)
		{
			_spdBuffTurns--;
			if(_spdBuffTurns == 0)
			{
				_spdBuff = 0;
			}
		}

		if(_frozenTurns > 0)
		{
			_frozenTurns--;

			if(_frozenTurns == 0)
			{
				_frozen = false;
			}
		}

		if(_paralyzedTurns > 0)
		{
			_paralyzedTurns--;

			if(_paralyzedTurns == 0)
			{
				_paralyzed = false;
			}
		}

		if(_berserkTurns > 0)
		{
			_berserkTurns--;

			if(_berserkTurns == 0)
			{
				_berserk = 0;
			}
		}

		if(_confusedTurns > 0)
		{
			_confusedTurns--;

			if(_confusedTurns == 0)
			{
				_confused = false;
			}
		}

		if(_isStoppedTurns > 0)
		{
			_isStoppedTurns--;

			if(_isStoppedTurns == 0)
			{
				_isStopped = false;
			}
		}

		if(_isProvokedTurns > 0)
		{
			_isProvokedTurns--;

			if(_isProvokedTurns == 0)
			{
				_isProvoked = false;
			}

			else if(!IsProvokerAlive)
			{
				// Turns remained, but the provoker is null or at 0 HP, so the provocation ends now
				// instead of waiting out its counter.
				_isProvoked = false;
				_isProvokedTurns = 0;
			}
		}
	}

	/// <summary>
	/// Start-of-turn countdown for defending, poison and burn. Defending applied with 1 turn ends
	/// at the next call.
	/// </summary>
	public void UpdateStartOfTurn()
	{
		if(_isDefendingTurns > 0)
		{
			_isDefendingTurns--;

			if(_isDefendingTurns == 0)
			{
				_isDefending = false;
			}
		}

		if(_poisonedTurns > 0)
		{
			_poisonedTurns--;

			if(_poisonedTurns == 0)
			{
				_poisoned = 0;
			}
		}

		if(_burnedTurns > 0)
		{
			_burnedTurns--;

			if(_burnedTurns == 0)
			{
				_burned = 0;
			}
		}
	}

	/// <summary>
	/// Only defending and provocation are cleared here; buffs and other ailments survive the end of
	/// combat. Zero amounts turn the flags off and the turns are already 0.
	/// </summary>
	public void UpdateEndOfCombat()
	{
		if(_isDefendingTurns > 0)
		{
			_isDefendingTurns = 0;
			ApplyStatusEffect(StatusEffect.DEFEND, 0, 0);
		}

		if(_isProvokedTurns > 0)
		{
			_isProvokedTurns = 0;
			ApplyStatusEffect(StatusEffect.PROVOKED, 0, 0, null);
		}
	}

	/// <summary>
	/// Positive amounts are refused on a character at 0 HP, but zero and negative amounts pass,
	/// which lets Dead clear buffs after HP has already reached 0. A new amount replaces the old
	/// one and its turn count rather than stacking.
	/// </summary>
	public void ApplyBuff(Stats statToApply, float amountToApply, int turns)
	{
		if(amountToApply > 0 && hpInPercent <= 0)
		{
			return;
		}

		switch(statToApply)
		{
			case Stats.ATK: 
				
				_atkBuff = amountToApply; 
				_atkBuffTurns = turns; 
				break;

			case Stats.CRIT: 
				
				_critBuff = amountToApply; 
				_critBuffTurns = turns;
				break;

			case Stats.DEF: 
				
				_defBuff = amountToApply; 
				_defBuffTurns = turns;
				break;

			case Stats.MAG: 
				_magBuff = amountToApply; 
				_magBuffTurns = turns; 
				break;

			case Stats.SPD: 
				
				_spdBuff = amountToApply; 
				_spdBuffTurns = turns; 
				break;

			default: Debug.Log(statToApply.ToString() + " Buff not implemented."); break;
		}
	}

    /// <summary>
    /// Same guard as ApplyBuff. Flag ailments become true for any positive amount, while poison,
    /// burn and berserk keep the amount itself. PROVOKED needs the overload with an applier and
    /// only logs here.
    /// </summary>
    public void ApplyStatusEffect(StatusEffect statusEffectToApply, float amountToApply, int turns)
	{
		if(amountToApply > 0 && hpInPercent <= 0)
		{
			return;
		}

		switch(statusEffectToApply)
		{
		    case StatusEffect.POISONED: 
		            
			_poisoned = amountToApply; 
			_poisonedTurns = turns; 
			break;

		    case StatusEffect.FROZEN: 
		            
			_frozen = amountToApply > 0 ? true : false; 
			_frozenTurns = turns;
			break;

			case StatusEffect.PARALYZED: 
				
				_paralyzed = amountToApply > 0 ? true : false; 
				_paralyzedTurns = turns;
				break;

			case StatusEffect.BURNED: 
			    
				_burned = amountToApply; 
				_burnedTurns = turns;
				break;

			case StatusEffect.DEFEND: 
				
				_isDefending = amountToApply > 0 ? true : false; 
				_isDefendingTurns = turns; 
				break;

			case StatusEffect.CONFUSED: 
				
				_confused = amountToApply > 0 ? true : false; 
				_confusedTurns = turns;
				break;

			case StatusEffect.BERSERK: 
				_berserk = amountToApply; 
				_berserkTurns = turns; 
				break;

			case StatusEffect.STOP: 
				
				_isStopped = amountToApply > 0 ? true : false; 
				_isStoppedTurns = turns; 
				break;

			default: Debug.Log(statusEffectToApply.ToString() + " ApplyStatusEffect not implemented."); break;
		}
	}

	/// <summary>
	/// Only PROVOKED is handled. A 0 amount with a null applier clears the flag, the turns and the
	/// provoker together.
	/// </summary>
	public void ApplyStatusEffect(StatusEffect statusEffectToApply, float amountToApply, int turns, Character applier)
	{		
        if (amountToApply > 0 && hpInPercent <= 0)
        {
            return;
        }
		
        switch (statusEffectToApply)
        {
            case StatusEffect.PROVOKED:
                _isProvoked = amountToApply > 0 ? true : false;
                _isProvokedTurns = turns;
                _provoker = applier;
                break;
            default:
                Debug.Log(statusEffectToApply.ToString() + " ApplyStatusEffect (applier) not implemented.");
                break;
		}
	}

	/// <summary>
	/// Builds display entries keyed by ailment name, each holding turns left, a description and an
	/// icon sprite name. Up and down entries for a stat exclude each other, so Dictionary.Add never
	/// meets a duplicate key. Fractional buffs are shown times 100 (0.25 becomes 25%), while crit
	/// buffs are shown as they are.
	/// </summary>
	public Dictionary<string, string[]> GetAilmentInfo()
	{
		Dictionary<string, string[]> ailmentInfo = new Dictionary<string, string[]>();

		if(_atkBuff > 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Attack Up", _atkBuffTurns.ToString(), "Increase ATK by " + (atkBuff * 100).ToString() + "%.", "GUI01_Buff_Icon");
		}
		
		if(_atkBuff < 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Attack Down", _atkBuffTurns.ToString(), "Decrease ATK by " + (atkBuff * -1 * 100).ToString() + "%.", "GUI01_Debuff_Icon");
		}

		if(_magBuff > 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Magic Up", _magBuffTurns.ToString(), "Increase MAG by " + (magBuff * 100).ToString() + "%.", "GUI01_Buff_Icon");	
		}

		if(_magBuff < 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Magic Down", _magBuffTurns.ToString(), "Decrease MAG by " + (magBuff * -1 * 100).ToString() + "%.", "GUI01_Debuff_Icon");
		}
		
		if(_defBuff > 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Defense Up", _defBuffTurns.ToString(), "Increase DEF by " + (defBuff * 100).ToString() + "%.", "GUI01_Buff_Icon");
		}
		
		if(_defBuff < 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Defense Down", _defBuffTurns.ToString(), "Decrease DEF by " + (defBuff * -1 * 100).ToString() + "%.", "GUI01_Debuff_Icon");
		}
		
		if(_spdBuff > 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Speed Up", _spdBuffTurns.ToString(), "Increase SPD by " + (spdBuff * 100).ToString() + "%.", "GUI01_Buff_Icon");
		}
		
		if(_spdBuff < 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Speed Down", _spdBuffTurns.ToString(), "Decrease SPD by " + (spdBuff * -1 * 100).ToString() + "%.", "GUI01_Debuff_Icon");
		}

		if(_critBuff > 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Critical Up", _critBuffTurns.ToString(), "Increase CRIT by " + critBuff.ToString() + "%.", "GUI01_Buff_Icon");
		}
		
		if(_critBuff < 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Critical Down", _critBuffTurns.ToString(), "Decrease CRIT by " + (critBuff * -1).ToString() + "%.", "GUI01_Debuff_Icon");
		}

		if(_burned > 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Burned", _burnedTurns.ToString(), "Decrease HP by " + _burned.ToString() + "% of MAX HP per turn. HP can go to 0.", "GUI01_Debuff_Icon");
		}

		if(_poisoned > 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Poisoned", _poisonedTurns.ToString(), "At the start of turn, decrease HP by " + _poisoned.ToString() + "% of MAX HP. HP cannot go below 1.", "GUI01_Debuff_Icon");
		}

		if(_paralyzed)
		{
			AddAilmentInfo(ref ailmentInfo, "Paralyzed", _paralyzedTurns.ToString(), "Character's turn is skipped.", "GUI01_Debuff_Icon");
		}

		if(_frozen)
		{
			AddAilmentInfo(ref ailmentInfo, "Frozen", _frozenTurns.ToString(), "Character's turn is skipped and DEF is ignored. Ailment removed upon taking damage.", "GUI01_Debuff_Icon");
		}

		if(_isDefending)
		{
			// Defending and Stopped always report 1 turn left rather than their counters.
			AddAilmentInfo(ref ailmentInfo, "Defending", "1", "Reduce incoming damage by " + DEFEND_DAMAGE_REDUCTION + "%.", "GUI01_Buff_Icon");
		}

		if(_isStopped)
		{
			AddAilmentInfo(ref ailmentInfo, "Stopped", "1", "Character's turn is skipped.", "GUI01_Buff_Icon");
		}

		if(_confused)
		{
			AddAilmentInfo(ref ailmentInfo, "Confused", _confusedTurns.ToString(), "Randomly perform an offensive action on a random enemy or ally target.", "GUI01_Debuff_Icon");
		}

		if(_isProvoked)
		{
			AddAilmentInfo(ref ailmentInfo, "Provoked", _isProvokedTurns.ToString(), "Character can only attack the provoker." + (_provoker != null ? " Provoker: " + _provoker.charDisplayName + "." : string.Empty), "GUI01_Debuff_Icon");
		}

		if(_berserk > 0)
		{
			AddAilmentInfo(ref ailmentInfo, "Berserk", _berserkTurns.ToString(), "Increase ATK by " + (_berserk * 100).ToString() + "% and DEF is decreased by " + (_berserk * 100).ToString() + "%.", "GUI01_Buff_Icon");
		}

		return ailmentInfo;
	}
	
	private void AddAilmentInfo(ref Dictionary<string, string[]> ailmentInfo, string ailmentName, string ailmentTurnsLeft, string ailmentValue, string ailmentImgName)
	{
		// Stores the three strings in a fixed order: turns left, description, icon name.
		ailmentInfo.Add(ailmentName, new string[] {ailmentTurnsLeft, ailmentValue, ailmentImgName});
	}

	public void ChangeName(string newName)
	{
		_charDisplayName = newName;
	}
    
    /// <summary>
    /// Called from the currentHP setter once HP is already 0. The guards in ApplyBuff and
    /// ApplyStatusEffect block only positive amounts, so all of these zero writes go through.
    /// </summary>
    private void Dead()
    {
        // reset all effects
        ApplyBuff(Stats.ATK, 0, 0);
        ApplyBuff(Stats.CRIT, 0, 0);
        ApplyBuff(Stats.DEF, 0, 0);
        ApplyBuff(Stats.MAG, 0, 0);
        ApplyBuff(Stats.SPD, 0, 0);

        ApplyStatusEffect(StatusEffect.POISONED, 0, 0);
        ApplyStatusEffect(StatusEffect.BURNED, 0, 0);
        ApplyStatusEffect(StatusEffect.FROZEN, 0, 0);
        ApplyStatusEffect(StatusEffect.PARALYZED, 0, 0);
        ApplyStatusEffect(StatusEffect.DEFEND, 0, 0);
		ApplyStatusEffect(StatusEffect.BERSERK, 0, 0);
		ApplyStatusEffect(StatusEffect.CONFUSED, 0, 0);
		ApplyStatusEffect(StatusEffect.STOP, 0, 0);
        ApplyStatusEffect(StatusEffect.PROVOKED, 0, 0, null);
    }

	/// <summary>
	/// EXP needed to finish level_, on the curve from EXP_FIRST_LEVEL to EXP_LAST_LEVEL. Level 1
	/// needs 100, and each later step grows by a fixed factor.
	/// </summary>
	public int GetTotalEXPTNL(int level_)
	{
		return GetEXPRewardFormula(level_, MAX_LEVEL, EXP_LAST_LEVEL, EXP_FIRST_LEVEL);
	}

	/// <summary>
	/// Same curve shape fitted between the caller's end points and evaluated at this character's
	/// level.
	/// </summary>
	public int GetEXPReward(int expLastLevel, int expFirstLevel)
	{
		return GetEXPRewardFormula(level, MAX_LEVEL, expLastLevel, expFirstLevel);
	}

	/// <summary>
	/// Step of a gold curve built like GetEXPRewardFormula. Unlike it, the result has no lower
	/// bound, and the shortcut returns goldForLastLevel only at exactly MAX_LEVEL.
	/// </summary>
	public int GetGoldReward(int goldForLastLevel, int goldForFirstLevel)
	{
		if(level == MAX_LEVEL)
		{
			return goldForLastLevel;
		}

		float b =  Mathf.Log(goldForLastLevel / goldForFirstLevel)/ (MAX_LEVEL - 1);
		float a = (goldForFirstLevel /	(Mathf.Exp(b) - 1));
		
		int nextGold = Mathf.RoundToInt(a * (Mathf.Exp(b * level)));
		int currentGold = Mathf.RoundToInt(a * (Mathf.Exp(b * (level -1))));
		int nextDiffGold = nextGold - currentGold;
		
		return nextDiffGold;
	}

	/// <summary>
	/// Enemy stat step for this character's level, on a curve whose first step is
	/// statForFirstLevel. Any level at or above maxLevel returns statForLastLevel directly, and a
	/// rounded step below statForFirstLevel is raised to it.
	/// </summary>
	public int GetStatEnemyStatFormula(int maxLevel, int statForLastLevel, int statForFirstLevel)
	{
		if(level >= maxLevel)
		{
			return statForLastLevel;
		}
		// b spreads the log of the end ratio over maxLevel − 1 steps, and a is chosen so the first
		// step a·e^b − a equals statForFirstLevel. Each later step is the previous one times e^b.
		float b =  Mathf.Log(statForLastLevel / statForFirstLevel)/ (maxLevel - 1);
		float a = (statForFirstLevel /	(Mathf.Exp(b) - 1));
		
		int nextStat = Mathf.RoundToInt(a * (Mathf.Exp(b * level)));
		int currentStat = Mathf.RoundToInt(a * (Mathf.Exp(b * (level -1))));
		int nextDiffStat = nextStat - currentStat;
		
		if(nextDiffStat < statForFirstLevel)
		{
			nextDiffStat = statForFirstLevel;
		}
		
		return nextDiffStat;
	}

	/// <summary>
	/// Returns the difference between two consecutive rounded points of a·e^(b·level). The result
	/// is therefore the step for currentLevel, not a running total.
	/// </summary>
	private int GetEXPRewardFormula(int currentLevel, int maxLevel, int expLastLevel, int expFirstLevel)
	{
		if(currentLevel >= maxLevel)
		{
			return expLastLevel;
		}
		
		float b =  Mathf.Log(expLastLevel / expFirstLevel)/ (maxLevel - 1);
		float a = (expFirstLevel / (Mathf.Exp(b) - 1));
		
		// With the default end points, b ≈ 0.0705 and a ≈ 1369.5, so level 1 gives 1469 − 1369 =
		// 100.
		int nextEXP = Mathf.RoundToInt(a * (Mathf.Exp(b * currentLevel)));
		int currentEXP = Mathf.RoundToInt(a * (Mathf.Exp(b * (currentLevel -1))));
		int nextDiffEXP = nextEXP - currentEXP;
		
		// Rounding can leave an early step just under the intended first value, so the step is
		// floored at expFirstLevel.
		if(nextDiffEXP < expFirstLevel)
		{
			nextDiffEXP = expFirstLevel;
		}

		return nextDiffEXP;
	}

	/// <summary>
	/// nextEXP is computed before the EXP is added. A negative value is the overflow past this
	/// level, and it is given again after LevelUp has reset currentEXP. Example: needing 100 with
	/// 90 held, 30 EXP gives nextEXP −20, currentEXP 120, a level-up, then GiveEXP(20) on the new
	/// level. Large amounts chain several level-ups through recursion, and leftover EXP at
	/// MAX_LEVEL is dropped.
	/// </summary>
	public void GiveEXP(int amount, bool aliveOnly = false)
	{
		if(level >= MAX_LEVEL)
		{
			return;
		}

		// aliveOnly reads the raw field. The recursive overflow call passes no flag, so it is not
		// checked again.
		if(aliveOnly)
		{
			if(_currentHP <= 0)
			{
				return;
			}
		}

		int nextEXP = expToNextLevel - amount;
		currentEXP += amount;

		if(expToNextLevel <= 0)
		{
			LevelUp();
		}

		if(nextEXP < 0)
		{
			nextEXP *= -1;
			GiveEXP(nextEXP); 
		}
	}

	/// <summary>
	/// Grants one level's points, resets progress and sets the next EXP step; carrying overflow EXP
	/// is GiveEXP's job. Init passes true to skip the level-up sound.
	/// </summary>
	public void LevelUp(bool dontPlaySFX = false)
	{
		if(level >= MAX_LEVEL)
		{
			return;
		}

		if(!dontPlaySFX)
		{
			WSAudioManager.Instance.
			PlaySFX(WSAudioManager.SfxAudioName.sfx_level_up,
			        DemonRebellion.Instance.ConfigSettings.sfx_level_up);
		}

		_level++;
		_skillPoints += SKILL_POINTS_PER_LEVEL;
		_statPoints += STAT_POINTS_PER_LEVEL;
		currentEXP = 0;
		_totalEXPRequiredToNextLevel = GetTotalEXPTNL(_level);

		// This also runs when Init builds a character at level 99, enemies included.
		if(level >= MAX_LEVEL)
		{
			CheckLevel99Ach();
		}
	}

	/// <summary>
	/// Unlocks the achievement once five party members are at MAX_LEVEL, stopping the scan at the
	/// fifth. An achievement that is already unlocked returns at once.
	/// </summary>
	void CheckLevel99Ach ()
	{
		if(PlayerController.Instance.playerData.Achievements.IsAchievementUnlocked(Achievement.AchievementName.ACH_ULTIMATE_BEING))
		{
			return;
		}

		List<Character> partyMembers = PlayerController.Instance.allPartyMembers; 
		int lv99Count = 0;
		for (int i = 0; i < partyMembers.Count; i++) 
		{
			if(partyMembers[i].level == MAX_LEVEL)
			{
				lv99Count++;
			}

			if(lv99Count >= 5)
			{
				PlayerController.Instance.playerData.Achievements.UnlockAchievement(Achievement.AchievementName.ACH_ULTIMATE_BEING);
				break;
			}

		}
	}
	
	/// <summary>
	/// Derived stats are recomputed on every read, so this only refills HP and MP to their maxima
	/// when asked, which is the default. A missing name or missing class data logs and changes
	/// nothing.
	/// </summary>
	public void UpdateStats(bool alsoAssignCurrentValuesToMax = true)
	{
		if(String.IsNullOrEmpty(_charDisplayName) || ParsedClassData == null)
		{
			Debug.Log("UpdateStats() something is wrong?");
			return;
		}

		if(alsoAssignCurrentValuesToMax)
		{
			currentHP = maxHP;
			currentMP = maxMP;
		}
	}

	/// <summary>
	/// Steps run in a fixed order. DEF is subtracted unless ignored or frozen, 70% is kept when
	/// defending, non-enemies are scaled by the difficulty value, the result is rounded, and
	/// anything under 1 is raised to 1. Example: 100 raw against DEF 40 while defending, at
	/// difficulty 1.0, gives 60 × 0.7 = 42. The returned value is this computed damage, not the HP
	/// actually lost after clamping.
	/// </summary>
	public float TakeDamage(float amount, bool ignoreDefense = false, bool dontGoBelow1HP = false)
	{
		float damageValue = amount;

		// defense reduction
		if(!ignoreDefense && !frozen)
		{
			damageValue -= def;
		}

		// defend reduction
		if(isDefending)
		{
			damageValue *= 0.70f; // takes 70% of the damage
		}

		// if not enemy
		if(!isEnemy)
		{
			float difficultyModifier = DemonRebellionStatic.GetDifficultyValue(PlayerController.Instance.playerData.difficulty);
			damageValue *= difficultyModifier;

		}

		// round to integer
		damageValue = Mathf.Round(damageValue);

		// can't go below 1
		if(damageValue < 1)
		{
			damageValue = 1;
		}

		// Compares against HP before the hit.
		bool isCharacterGoingBelow1HP = (currentHP - damageValue) < 1;

		// With dontGoBelow1HP, a blow that would leave less than 1 HP sets HP to exactly 1, so
		// Dead is not triggered.
		if(dontGoBelow1HP && isCharacterGoingBelow1HP)
		{
			currentHP = 1;
		}
		else
		{
			currentHP -= damageValue;
		}
		
		// remove frozen when taking damage
		if(frozen)
		{
			// Because this runs after the DEF step, only the first hit while frozen ignores DEF.
			_frozenTurns = 0;
			_frozen = false;
		}

		return damageValue;
	}

	/// <summary>
	/// Rounds the amount and lets the currentHP setter cap it at maxHP. The rounded request is
	/// returned even when less was actually restored.
	/// </summary>
	public float RestoreHP(float amount)
	{
		float RestoreAmount = Mathf.Round(amount);
		currentHP += RestoreAmount;

		return RestoreAmount;
	}

	/// <summary>
	/// Cure levels are cumulative: 1 removes poison, 2 adds burn, 3 freeze, 4 paralysis, and 5 adds
	/// stop, every negative buff and provocation. Positive buffs are kept. IsAilmentedAndCurable
	/// and the STATUS_EFFECTS description tag follow the same thresholds.
	/// </summary>
	public void Cure(int skillLevel)
	{
		if(skillLevel >= 1)
		{
				ApplyStatusEffect(StatusEffect.POISONED, 0, 0);
		}
		
		if(skillLevel >= 2)
		{
				ApplyStatusEffect(StatusEffect.BURNED, 0, 0);
		}
		
		if(skillLevel >= 3)
		{
				ApplyStatusEffect(StatusEffect.FROZEN, 0, 0);
		}
		
		if(skillLevel >= 4)
		{
				ApplyStatusEffect(StatusEffect.PARALYZED, 0, 0);
		}

		if(skillLevel >= 5)
		{
			ApplyStatusEffect(StatusEffect.STOP, 0, 0);
			
			if(_atkBuff < 0)
			{
				ApplyBuff(Stats.ATK, 0, 0);
			}
			
			if(_critBuff < 0)
			{
				ApplyBuff(Stats.CRIT, 0, 0);
			}
			
			if(_defBuff < 0)
			{
				ApplyBuff(Stats.DEF, 0, 0);
			}
			
			if(_magBuff < 0)
			{
				ApplyBuff(Stats.MAG, 0, 0);
			}
			
			if(_spdBuff < 0)
			{
				ApplyBuff(Stats.SPD, 0, 0);
			}

			ApplyStatusEffect(StatusEffect.PROVOKED, 0, 0, null);
		}

	}

	/// <summary>
	/// Same as RestoreHP, bounded by the currentMP setter and returning the rounded request.
	/// </summary>
	public float RestoreMP(float amount)
	{
		float RestoreAmount = Mathf.Round(amount);
		currentMP += RestoreAmount;

		return RestoreAmount;
	}

	public Item EquipItem(Item item, int equipSlotIndex)
	{
        // Swaps the slot and returns what was there, which may be null.
        Item itemPrevEquipped = equipments[equipSlotIndex];
        equipments[equipSlotIndex] = item;

		// Self-assignment passes HP and MP through getter and setter, trimming them to the new
		// maxima: 480 HP with a new maximum of 450 becomes 450.
		currentHP = currentHP;
		currentMP = currentMP;

        return itemPrevEquipped;
	}

	public Item EquipItem(Item item)
	{
		// The slot is chosen from the item's type by GetEquipIndex.
		return EquipItem(item, GetEquipIndex(item));
	}

	/// <summary>
	/// Unequipping does not reassign HP and MP; the getters trim them on the next read.
	/// </summary>
	public Item UnequipItem(int index)
	{
		Item itemPrevEquipped = equipments[index];
		equipments[index] = null;
		
		return itemPrevEquipped;
	}
	
	public int GetEquipIndex(Item item)
	{
		int index = 0;

		// Types not listed keep index 0, the weapon slot.
		switch(item.itemType)
		{
			case ItemTypes.Weapon: index = 0; break;
			case ItemTypes.Armor: index = 1; break;
			case ItemTypes.Accessory: index = 2; break;
            case ItemTypes.Headgear: index = 3; break;
            case ItemTypes.Gloves: index = 4; break;
            case ItemTypes.Shoes: index= 5; break;
		}

		return index;
	}

	/// <summary>
	/// Spends the skill's MP cost and reports success when there is enough MP; with too little,
	/// nothing is deducted. A null entry logs and returns false.
	/// </summary>
	public bool UseSkill(int skillIndex)
	{
		Skill skillToUse = skills[skillIndex];

		if(skillToUse == null)
		{
            Debug.LogError(skillIndex + " index not found. UseSkill error.");
			return false;
		}

		if(currentMP < skillToUse.mpCost)
		{
			return false;
		}
		else
		{
			currentMP -= skillToUse.mpCost;
			return true;
		}
	}

    /// <summary>
    /// Same MP check for a skill object that need not be in this character's list.
    /// </summary>
    public bool UseSkill(Skill skillToUse_)
    {
        if (currentMP < skillToUse_.mpCost)
        {
            return false;
        }
        else
        {
            currentMP -= skillToUse_.mpCost;
            return true;
        }
    }

	/// <summary>
	/// Copies literal text and replaces each {TAG} with GetParsedStr's value, dropping the braces
	/// themselves. An unclosed tag at the end is still replaced. Example: "Deals {ATK+POW%} damage"
	/// with ATK 200 and power 1.5 gives "Deals 300 damage".
	/// </summary>
	public string ParseSkillDescription(Skill skill_)
	{
		string unparsedSkillDescription = skill_.skillDescription;
		string parsedString = string.Empty;
		string toBeParsedStr = string.Empty;
		bool willParse = false;

		for(int i = 0; i < unparsedSkillDescription.Length; i++)
		{
			char currentChar = unparsedSkillDescription[i];

			if(currentChar == '{')
			{
				willParse = true;
			}
			else if(currentChar == '}')
			{
				willParse = false;
				parsedString += GetParsedStr(toBeParsedStr, skill_);
				toBeParsedStr = string.Empty;
			}
			else if(!willParse)
			{
				parsedString += currentChar;
			}
			else
			{
				toBeParsedStr += currentChar;
			}
		}

		// Handles a final tag with no closing brace.
		if(!string.IsNullOrEmpty(toBeParsedStr))
		{
			willParse = false;
			parsedString += GetParsedStr(toBeParsedStr, skill_);
			toBeParsedStr = string.Empty;
		}
	
		return parsedString;
	}

	public void SetSkillandStatPointsToZero()
	{
		_skillPoints = 0;
		_statPoints = 0;
	}

	/// <summary>
	/// Adds a skill only when the list does not already hold that key.
	/// </summary>
	public void AddSkill(SkillNames skillName)
	{
        if(GetSkill(skillName) == null)
        {
            skills.Add(new Skill(skillName));
        }
	}

	public void SortSkills()
	{
		// Order by type: Offensive_P, Offensive_M, Defensive, Debuff, Buff, then everything else.
		// Ties are ordered by display name. A new list is assigned.
		_skills = skills.
                        OrderBy(x => x.skillType == SkillType.Offensive_P ? 1 :
								               x.skillType == SkillType.Offensive_M ? 2 :
                                               x.skillType == SkillType.Defensive ? 3 :
                                               x.skillType == SkillType.Debuff ? 4 :
                                               x.skillType == SkillType.Buff ? 5 : 6).
								ThenBy(x => x.skillDisplayName).ToList();
	}

	/// <summary>
	/// Linear scan returning the first entry with that key, or null when the job lacks the skill.
	/// </summary>
	public Skill GetSkill(SkillNames skillName)
	{
        for(int i = 0; i < skills.Count; i++)
        {
            if(skills[i].skillDictionaryKey == skillName)
            {
                return skills[i];
            }
        }

        return null;
	}
    
    /// <summary>
    /// With true, returns learned skills flagged as usable anywhere. Otherwise returns learned
    /// non-passive skills; while a living provoker holds the character, Defensive, Buff, all-enemy
    /// skills and any skill whose key contains "Multi" are left out.
    /// </summary>
    public List<Skill> GetActiveSkills(bool areTheSkillsUsableAnywhere)
    {
        List<Skill> activeSkills = new List<Skill>();

        if(areTheSkillsUsableAnywhere)
        {
            for (int i = 0; i < skills.Count; i++)
            {
                if (skills[i].currentSkillLevel > 0 && skills[i].usableAnywhere)
                {
                    activeSkills.Add(skills[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < skills.Count; i++)
            {
                if (skills[i].currentSkillLevel > 0 && skills[i].skillType != SkillType.Passive)
                {
                    // A provoked character with a living provoker is handled only by this first
                    // branch; the second covers everyone else.
                    if (isProvoked 
                        && IsProvokerAlive
                        && skills[i].skillType != SkillType.Defensive
                        && skills[i].skillType != SkillType.Buff
                        && skills[i].usage != Usage.ALL_ENEMIES
						&& !skills[i].skillDictionaryKey.ToString().Contains("Multi"))
                    {
                        activeSkills.Add(skills[i]);
                    }
                    else if (!isProvoked || !IsProvokerAlive)
                    {
                        activeSkills.Add(skills[i]);
                    }
                }
            }
        }
        
        return activeSkills;
    }

	/// <summary>
	/// Any skill above level 0 counts, passives included, regardless of where it is usable.
	/// </summary>
	public List<Skill> GetLearnedSkills()
	{
		List<Skill> learnedSkills = new List<Skill>();
		
		for (int i = 0; i < skills.Count; i++)
		{
			if (skills[i].currentSkillLevel > 0)
			{
				learnedSkills.Add(skills[i]);
			}
		}
		
		return learnedSkills;
	}

	/// <summary>
	/// Matches by the key's enum name and returns −1 when absent.
	/// </summary>
	public int GetSkillIndex(string skillID)
	{
		for (int i = 0; i < skills.Count; i++)
		{
			if(skills[i].skillDictionaryKey.ToString().Equals(skillID))
			{
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Sums one stat over all six slots, treating empty slots as 0. indexToExclude zeroes one slot,
	/// and the default −1 excludes none. A null array returns 0, but a non-null array must have at
	/// least six entries.
	/// </summary>
	public float GetAllEquipStat(Stats stat, int indexToExclude = -1)
	{
		if(_equipments == null)
		{
			return 0;
		}

		float statGot_ = _equipments[0] == null ? 0 : _equipments[0].GetStat(stat);
		float statGot_1 = _equipments[1] == null ? 0 : _equipments[1].GetStat(stat);
		float statGot_2 = _equipments[2] == null ? 0 : _equipments[2].GetStat(stat);
		float statGot_3 = _equipments[3] == null ? 0 : _equipments[3].GetStat(stat);
		float statGot_4 = _equipments[4] == null ? 0 : _equipments[4].GetStat(stat);
		float statGot_5 = _equipments[5] == null ? 0 : _equipments[5].GetStat(stat);

		if(indexToExclude == 0){ statGot_ = 0; }
		if(indexToExclude == 1){ statGot_1 = 0; }
		if(indexToExclude == 2){ statGot_2 = 0; }
		if(indexToExclude == 3){ statGot_3 = 0; }
		if(indexToExclude == 4){ statGot_4 = 0; }
		if(indexToExclude == 5){ statGot_5 = 0; }

		return statGot_ + statGot_1 + statGot_2 + statGot_3 + statGot_4 + statGot_5;
	}

    public Skill GetNormalAttackSkill()
    {
        // The weapon slot's skillForVFX wins. The enemy fallback runs only when the equipment
        // array is null or empty; an array with no weapon goes straight to Slash.
        if(equipments != null && equipments.Length > 0)
        {
            Item mainWeapon = equipments[0];

            if (mainWeapon != null && mainWeapon.skillForVFX != null)
            {
				return mainWeapon.skillForVFX;
            }
        }
        else if (isEnemy)
        {
            // Job names are compared lower-cased, and "archer" is tested before "fire".
            if (className.ToString().ToLower().Contains("archer"))
            {
				return new Skill(SkillNames.Snipe);   
            }
            else if (className.ToString().ToLower().Contains("fire"))
            {
				return new Skill(SkillNames.Claw_Strike);
            }
        }

		return new Skill(SkillNames.Slash); 
    }

	/// <summary>
	/// For most stats the result is (primary stat × job modifier, summed where two stats feed one
	/// value) × (1 + mastery power / 100), using equipped values unless applyEquipAsWell is false.
	/// Example: STR 20 × 2 plus DEX 10 × 1 = 50, and Attack_Mastery power 10 gives 55. Unsupported
	/// stats log and return 0.
	/// </summary>
	public float GetStatFormula(Stats stat, bool applyEquipAsWell = true)
	{
		if(stat == Stats.MAX_HP)
		{
			float masteryValue = 1.0f;
			Skill skill = GetSkill(SkillNames.HP_Mastery);
			if(skill != null && skill.currentSkillLevel >= 1)
			{
				masteryValue = 1 + (skill.power / 100.0f);
			}

			if(!applyEquipAsWell)
			{
				return vitWithNoEquip * vitHPModifierWithNoEquip * masteryValue; 
			}
			 
			return vit * vitHPModifier * masteryValue;
		}
		else if(stat == Stats.MAX_MP)
		{
			float masteryValue = 1.0f;
			Skill skill = GetSkill(SkillNames.MP_Mastery);
			if(skill != null && skill.currentSkillLevel >= 1)
			{
				masteryValue = 1 + (skill.power / 100.0f);
			}

			if(!applyEquipAsWell)
			{
				return intelWithNoEquip * intelMPModifierWithNoEquip * masteryValue;
			}
		
			return intel * intelMPModifier * masteryValue;
		}
		else if(stat == Stats.ATK)
		{
			float masteryValue = 1.0f;
			Skill skill = GetSkill(SkillNames.Attack_Mastery);
			if(skill != null && skill.currentSkillLevel >= 1)
			{
				masteryValue = 1 + (skill.power / 100.0f);
			}

			if(!applyEquipAsWell)
			{
				return ((strWithNoEquip * strAtkModifierWithNoEquip) + (dexWithNoEquip * dexAtkModifierWithNoEquip)) * masteryValue;
			}

			return ((str * strAtkModifier) + (dex * dexAtkModifier)) * masteryValue;
		}
		else if(stat == Stats.DEF)
		{
			float masteryValue = 1.0f;
			Skill skill = GetSkill(SkillNames.Defense_Mastery);
			if(skill != null && skill.currentSkillLevel >= 1)
			{
				masteryValue = 1 + (skill.power / 100.0f);
			}

			if(!applyEquipAsWell)
			{
				return ((vitWithNoEquip * vitDefModifierWithNoEquip) + (strWithNoEquip * strDefModifierWithNoEquip)) * masteryValue;
			}

			return ((vit * vitDefModifier) + (str * strDefModifier)) * masteryValue;
		}
		else if(stat == Stats.MAG)
		{
			float masteryValue = 1.0f;
			Skill skill = GetSkill(SkillNames.Magic_Mastery);
			if(skill != null && skill.currentSkillLevel >= 1)
			{
				masteryValue = 1 + (skill.power / 100.0f);
			}
        
            if(!applyEquipAsWell)
            {
                return intelWithNoEquip * intelMagModifierWithNoEquip * masteryValue;
            }

			return intel * intelMagModifier * masteryValue;
		}
		else if(stat == Stats.SPD)
		{
			float masteryValue = 1.0f;
            Skill skill = GetSkill(SkillNames.Speed_Mastery);
            if(skill != null && skill.currentSkillLevel >= 1)
            {
                masteryValue = 1 + (skill.power / 100.0f);
            }

            if(!applyEquipAsWell)
            {
				return agiWithNoEquip * agiSpdModifierWithNoEquip * masteryValue;
            }

			return agi * agiSpdModifier  * masteryValue;
		}
		else if(stat == Stats.CRIT)
		{
			float masteryValue = 1.0f;
            Skill skill = GetSkill(SkillNames.Luck_Mastery);
            if(skill != null && skill.currentSkillLevel >= 1)
            {
                // CRIT adds the mastery value rather than multiplying by it.
                masteryValue = skill.power;
            }
			
			if(!applyEquipAsWell)
			{
				return lukWithNoEquip * lukCritModifierWithNoEquip + masteryValue;
			}

			return luk * lukCritModifier + masteryValue;
		}
		else if(stat == Stats.CRIT_DAMAGE)
		{	
			// Crit damage has no mastery term.
			if(!applyEquipAsWell)
			{
				return lukWithNoEquip * critDmgModifierWithNoEquip;
			}

			return luk * critDmgModifier;
		}

		Debug.LogError("Not a supported stat: " + stat.ToString());

		return 0;
	}

	/// <summary>
	/// Adds points without spending stat points, reads the unbuffed stat, then removes the same
	/// points, reporting what the stat would be after that allocation. Both calls must name the
	/// same stat for the points to net out.
	/// </summary>
	public float GetTempStat(Stats stat, int tempAmountToUpgrade, Stats tempStatToUpgrade)
	{
		UpgradePrimStat(tempAmountToUpgrade, tempStatToUpgrade);
		float statValue = GetStat(stat, true);
		UpgradePrimStat(-tempAmountToUpgrade, tempStatToUpgrade);

		return statValue;
	}

	/// <summary>
	/// ignoreBuff affects only ATK, MAG, DEF and CRIT; SPD always includes its buff. Unknown stats
	/// log and return −1.
	/// </summary>
	public float GetStat(Stats stat, bool ignoreBuff)
	{
		float stat_ = -1;
		
		if(stat == Stats.MAX_HP) { stat_ = maxHP; }
		else if(stat == Stats.MAX_MP) { stat_ = maxMP; }
		else if(stat == Stats.ATK) { stat_ = ignoreBuff ? atkWithNoBuff : atk; }
		else if(stat == Stats.MAG) { stat_ = ignoreBuff ? magWithNoBuff : mag; }
		else if(stat == Stats.DEF) { stat_ = ignoreBuff ? defWithNoBuff : def; }
		else if(stat == Stats.SPD) { stat_ = spd; }
		else if(stat == Stats.STR) { stat_ = str; }
		else if(stat == Stats.STR_ATK_MODIFIER) { stat_ = strAtkModifier; }
		else if(stat == Stats.STR_DEF_MODIFIER) { stat_ = strDefModifier; }
		else if(stat == Stats.INTEL) { stat_ = intel; }
		else if(stat == Stats.INTEL_MAG_MODIFIER) { stat_ = intelMagModifier; }
		else if(stat == Stats.INTEL_MP_MODIFIER) { stat_ = intelMPModifier; }
		else if(stat == Stats.VIT) { stat_ = vit; }
		else if(stat == Stats.VIT_HP_MODIFIER) { stat_ = vitHPModifier; }
		else if(stat == Stats.VIT_DEF_MODIFIER) { stat_ = vitDefModifier; }
		else if(stat == Stats.DEX) { stat_ = dex; }
		else if(stat == Stats.DEX_ATK_MODIFIER) { stat_ = dexAtkModifier; }
		else if(stat == Stats.AGI) { stat_ = agi; }
		else if(stat == Stats.AGI_SPD_MODIFIER) { stat_ = agiSpdModifier; }
		else if(stat == Stats.LUK) { stat_ = luk; }
		else if(stat == Stats.LUK_CRIT_MODIFIER) { stat_ = lukCritModifier; }
		else if(stat == Stats.CRIT) { stat_ = ignoreBuff ? critWithNoBuff : crit; }
		else if(stat == Stats.AILMENT_RES) { stat_ = ailmentRes; }
		else if(stat == Stats.CRIT_DAMAGE) { stat_ = critDmg; }
		else 
		{
			Debug.LogError("Stat not found: " + stat.ToString());
		}

		return stat_;
	}

	/// <summary>
	/// Returns the raw buff amount for the five buffable stats; unknown stats log and return 0.
	/// </summary>
	public float GetStatBuff(Stats stat)
	{
		float stat_ = 0;

		if(stat == Stats.ATK) { stat_ = atkBuff; }
		else if(stat == Stats.MAG) { stat_ = magBuff; }
		else if(stat == Stats.DEF) { stat_ = defBuff; }
		else if(stat == Stats.SPD) { stat_ = spdBuff; }
		else if(stat == Stats.CRIT) { stat_ = critBuff; }
		else 
		{
			Debug.LogError("Stat buff not found: " + stat.ToString());
		}
		
		return stat_;
	}

	/// <summary>
	/// Returns false without spending when no points remain or the matching skill refuses the
	/// upgrade at this level. Otherwise one point is spent.
	/// </summary>
	public bool UpgradeSkill(Skill skill_)
	{
		if(skillPoints <= 0)
		{
			return false;
		}

		for(int i = 0; i < _skills.Count; i++)
		{
			if(_skills[i].skillDictionaryKey == skill_.skillDictionaryKey)
			{
				if(!_skills[i].UpgradeSkill(level))
				{
					return false;
				}
				break;
			}
		}

		_skillPoints--;

		return true;
	}

	/// <summary>
	/// A skill at level 0 is refused first. Otherwise one point is refunded once the matching skill
	/// steps down.
	/// </summary>
	public bool DeUpgradeSkill(Skill skill_)
	{
		if(skill_.currentSkillLevel == 0)
		{
			return false;
		}

		for(int i = 0; i < _skills.Count; i++)
		{
			if(_skills[i].skillDictionaryKey == skill_.skillDictionaryKey)
			{
				if(!_skills[i].DeUpgradeSkill())
				{
					return false;
				}
				break;
			}
		}
		
		_skillPoints++;
		
		return true;
	}

	/// <summary>
	/// With validateStatPoints, points are spent one at a time until they run out, so asking for 5
	/// with 3 left adds 3. Without it, the raw amount, negative included, is added and neither
	/// points nor HP/MP change, which GetTempStat relies on.
	/// </summary>
	public bool UpgradePrimStat(int amount, Stats whichStat, bool validateStatPoints = false)
	{
		int amountToAdded = amount;

		if(validateStatPoints)
		{
			if(_statPoints <= 0)
			{
				return false;
			}
			
			amountToAdded = 0;
			while(amountToAdded != amount)
			{
				amountToAdded++;
				_statPoints--;
				
				if(_statPoints <= 0)
				{
					break;
				}
			}
		}
		
		if(whichStat == Stats.STR)
		{
			_pointsInStr += amountToAdded;
		}
		else if(whichStat == Stats.AGI)
		{
			_pointsInAgi += amountToAdded;
		}
		else if(whichStat == Stats.VIT)
		{
			_pointsInVit += amountToAdded;
		}
		else if(whichStat == Stats.DEX)
		{
			_pointsInDex += amountToAdded;
		}
		else if(whichStat == Stats.INTEL)
		{
			_pointsInInt += amountToAdded;
		}
		else if(whichStat == Stats.LUK)
		{
			_pointsInLuk += amountToAdded;
		}
		else
		{
			Debug.LogError("Should only upgrade Prim Stat. Nothing happened: " + whichStat.ToString());
			return false;
		}

		// After a real allocation, HP and MP pass through their getters and setters so they stay
		// within the new maxima.
		if(validateStatPoints)
		{
			currentMP = currentMP;
			currentHP = currentHP;
		}
		
		return true;
	}

	/// <summary>
	/// Removes one point at a time until the amount is reached or the stat has none left, then
	/// refunds exactly the removed count. Asking for 3 with 2 allocated removes 2, refunds 2 and
	/// returns true; nothing removed returns false.
	/// </summary>
	public bool DegradePrimStat(float amount, Stats whichStat)
	{
		int count = 0;
		
		if(whichStat == Stats.STR)
		{
			while(count != amount)
			{
				if(_pointsInStr > 0)
				{
					_pointsInStr -= 1;
					count++;
				}
				else
				{
					break;
				}
			}
		}
		else if(whichStat == Stats.AGI)
		{
			while(count != amount)
			{
				if(_pointsInAgi > 0)
				{
					_pointsInAgi -= 1;
					count++;
				}
				else
				{
					break;
				}
			}
		}
		else if(whichStat == Stats.VIT)
		{
			while(count != amount)
			{
				if(_pointsInVit > 0)
				{
					_pointsInVit -= 1;
					count++;
				}
				else
				{
					break;
				}
			}
		}
		else if(whichStat == Stats.DEX)
		{
			while(count != amount)
			{
				if(_pointsInDex > 0)
				{
					_pointsInDex -= 1;
					count++;
				}
				else
				{
					break;
				}
			}
		}
		else if(whichStat == Stats.INTEL)
		{
			while(count != amount)
			{
				if(_pointsInInt > 0)
				{
					_pointsInInt -= 1;
					count++;
				}
				else
				{
					break;
				}
			}
		}
		else if(whichStat == Stats.LUK)
		{
			while(count != amount)
			{
				if(_pointsInLuk > 0)
				{
					_pointsInLuk -= 1;
					count++;
				}
				else
				{
					break;
				}
			}
		}
		else
		{
			Debug.LogError("Should only upgrade Prim Stat. Nothing happened: " + whichStat.ToString());
			return false;
		}

		if(count > 0)
		{
			currentMP = currentMP;
			currentHP = currentHP;
			_statPoints += count;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Maps a slot index to an ItemTypes value by adding 1, which GetStatFromACertainEquip undoes,
	/// so ItemTypes values must sit one above the slot indices. Only the item's own value for this
	/// stat is subtracted; primary stats it grants still count through GetStatFormula.
	/// </summary>
	public float GetStatButExcludeAnEquip(int indexToExclude, Stats stat)
	{
		// 0: weapon, 1: armor, 2: accessory
		return GetStat(stat, true) - GetStatFromACertainEquip((ItemTypes)(indexToExclude + 1), stat);
	}

	public float GetStatFromACertainEquip(ItemTypes itemType, Stats stat)
	{
		// Inverse of the +1 mapping: the ItemTypes value 1 reads slot 0, the weapon.
		int index = ((int)itemType)-1;
        
		return _equipments[index] == null ? 0 : _equipments[index].GetStat(stat);
	}

	/// <summary>
	/// Slot getters follow the fixed indices from GetEquipIndex.
	/// </summary>
	public Item GetWeapon()
	{
		return equipments[0];
	}

	public Item GetArmor()
	{
		return equipments[1];
	}

	public Item GetAccessory()
	{
		return equipments[2];
	}

    public Item GetHeadgear()
    {
        return equipments[3];
    }

    public Item GetGloves()
    {
        return equipments[4];
    }

    public Item GetBoots()
    {
        return equipments[5];
    }

	/// <summary>
	/// Mirrors Cure's thresholds for poison, burn, freeze, paralysis and negative buffs. Stop and
	/// provocation are not checked.
	/// </summary>
	public bool IsAilmentedAndCurable(int skillLevel)
	{
		if(skillLevel >= 1 && poisoned > 0)
		{
			return true;
		}

		if(skillLevel >= 2 && burned > 0)
		{
			return true;
		}

		if(skillLevel >= 3 && frozen)
		{
			return true;
		}
		
		if(skillLevel >= 4 && paralyzed)
		{
			return true;
		}

		if(skillLevel >= 5 && GetIsStatDown())
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// True if any of the five buff amounts is negative.
	/// </summary>
	private bool GetIsStatDown()
	{
		if(atkBuff < 0)
		{
			return true;
		}
		
		if(defBuff < 0)
		{
			return true;
		}

		if(magBuff < 0)
		{
			return true;
		}
		
		if(spdBuff < 0)
		{
			return true;
		}

		if(critBuff < 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Tag lookup for ParseSkillDescription; unknown tags return a visible marker string. POW%
	/// shows power times 100, so 0.5 becomes "50".
	/// </summary>
	private string GetParsedStr(string parsedStr, Skill skill_)
	{
		if(parsedStr.Equals("POW%"))
		{
			return (skill_.power * 100).ToString();
		}
		else if(parsedStr.Equals("POW"))
		{
			return skill_.power.ToString();
		}
		else if(parsedStr.Equals("MAG"))
		{
			return mag.ToString();
		}
		else if(parsedStr.Equals("ATK+POW%"))
		{
			return GetAtkPowPercentDamage(skill_).ToString();
		}
		else if(parsedStr.Equals("MAG+POW%"))
		{
			return GetMagPowPercentDamage(skill_).ToString();
		}
		else if(parsedStr.Equals("TURN"))
		{
			return buffTurns.ToString();
		}
		else if(parsedStr.Equals("ITURN"))
		{
			return immobolizeTurns.ToString ();
		}
		else if(parsedStr.Equals("STATUS_EFFECTS"))
		{
            // Builds Cure's list from the skill level: 0 or 1 gives "Poison", 3 gives "Poison,
            // Burn, and Freeze", and 5 or more replaces the list with a blanket phrase.
            string statusEffectsInvolved = string.Empty;

			if(skill_.currentSkillLevel >= 0)
			{
				statusEffectsInvolved += "Poison";
			}

			if(skill_.currentSkillLevel >= 2)
			{
				if(skill_.currentSkillLevel == 2)
				{
					statusEffectsInvolved += ", and Burn";
				}
				else
				{
					statusEffectsInvolved += ", Burn";
				}
			}
			
			if(skill_.currentSkillLevel >= 3)
			{
				if(skill_.currentSkillLevel == 3)
				{
					statusEffectsInvolved += ", and Freeze";
				}
				else
				{
					statusEffectsInvolved += ", Freeze";
				}
			}
			
			if(skill_.currentSkillLevel >= 4)
			{
				if(skill_.currentSkillLevel == 4)
				{
					statusEffectsInvolved += ", and Paralyze";
				}
				else
				{
					statusEffectsInvolved += ", Paralyze";
				}
			}

            if(skill_.currentSkillLevel >= 5)
            {
                statusEffectsInvolved = "all negative status effects";
            }

			return statusEffectsInvolved;
		}

		return "Character.cs - [*NOT SUPPORTED*]";
	}

	public float GetAtkPowPercentDamage(Skill skill_)
	{
		// Preview for the ATK+POW% tag: 200 ATK with power 1.5 gives 300.
		return Mathf.Round(atk * skill_.power);
	}

	public float GetMagPowPercentDamage(Skill skill_)
	{
		// Preview for the MAG+POW% tag, built the same way from mag.
		return Mathf.Round(mag * skill_.power);
	}

	public float GetPercent(Skill skill_)
	{
		return skill_.GetPercent();
	}

	/// <summary>
	/// critChance is a percent: 25 succeeds when a roll between 0 and 100 falls below 25, about a
	/// quarter of the time, and 0 or less never succeeds.
	/// </summary>
	public static bool IsCrit(float critChance)
	{
		return critChance > UnityEngine.Random.Range(0.0f, 100.0f);
	}
	#endregion
}
