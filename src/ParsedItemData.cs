/*
 * Serializable record of one item row: display text, gold value, flat stats, per-stat modifiers,
 * critical and ailment figures, a Usage value and a SkillNames value. ItemDataParser.ParseItemData
 * builds one per data row and converts each cell before calling the constructor.
 */
using UnityEngine;
using System;

[Serializable]
public class ParsedItemData {
	public ItemNames itemDictionaryKey;
	public ItemTypes itemType;
	public string itemDisplayName;
	public string itemDescription;
	public int value;
	public float hp;
	public float mp;
	public float atk;
	public float mag;
	public float def;
	public float spd;
	public float str;
	public float strAtkModifier;
	public float strDefModifier;
	public float intel;
	public float intelMagModifier;
	public float intelMPModifier;
	public float vit;
	public float vitHPModifier;
	public float vitDefModifier;
	public float dex;
	public float dexAtkModifier;
	public float agi;
	public float agiSpdModifier;
	public float luk;
	public float lukCritModifier;
	/// <summary>
	/// ItemDataParser fills crit from the table's critProb column, which sits just before critDmg.
	/// </summary>
	public float crit;
	public float critDmg;
	public float ailmentRes;
	public Usage usage;
	public SkillNames skillNameForVFX;
	
	/// <summary>
	/// ItemDataParser passes its row counter as itemID_, starting at 0 for the first data row. The
	/// ItemNames cast therefore matches only when table rows follow the enum's order; for example,
	/// the third data row becomes (ItemNames)2.
	/// </summary>
	public ParsedItemData( int itemID_, ItemTypes itemType_, string itemDisplayName_, string itemDesc_, int value_, float hp_, float mp_, float atk_, float mag_, float def_, float spd_, float str_, float strAtkModifier_, float strDefModifier_, float intel_, float intelMagModifier_, float intelMPModifier_, float vit_, float vitHPModifier_, float vitDefModifier_, float dex_, float dexAtkModifier_, float agi_, float agiSpdModifier_, float luk_, float lukCritModifier_, float crit_, float critDmg_, float ailmentRes_, Usage usage_, SkillNames skillNameForVFX_ ) {

		// itemDictionaryKey is the equivalent string within the ItemNames enum.
		itemDictionaryKey = ( ItemNames ) itemID_;
		itemType = itemType_;
		itemDisplayName = itemDisplayName_;
		itemDescription = itemDesc_;
		value = value_;
		hp = hp_;
		mp = mp_;
		atk = atk_;
		mag = mag_;
		def = def_;
		spd = spd_;
		str = str_;
		strAtkModifier = strAtkModifier_;
		strDefModifier = strDefModifier_;
		intel = intel_;
		intelMagModifier = intelMagModifier_;
		intelMPModifier = intelMPModifier_;
		vit = vit_;
		vitHPModifier = vitHPModifier_;
		vitDefModifier = vitDefModifier_;
		dex = dex_;
		dexAtkModifier = dexAtkModifier_;
		agi = agi_;
		agiSpdModifier = agiSpdModifier_;
		luk = luk_;
		lukCritModifier = lukCritModifier_;
		crit = crit_;
		critDmg = critDmg_;
		ailmentRes = ailmentRes_;
		usage = usage_;
		skillNameForVFX = skillNameForVFX_;
	}

	/// <summary>
	/// Reports only the enum key, display name and description.
	/// </summary>
	public string GetDebugInfo() {
		string s = string.Empty;
		s += "ItemNames enum/key: " + itemDictionaryKey.ToString();
		s += "\nItem Display Name: " + itemDisplayName;
		s += "\nItem Description: " + itemDescription;
		
		return s;
	}
}
