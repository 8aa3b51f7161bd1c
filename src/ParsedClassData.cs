/*
 * Holds one class's base stats and per-stat modifiers as a serializable record. The full
 * constructor copies each argument into its field and casts the integer ID to Classes.Job.
 * GetDebugInfo returns a short summary. The parameterless constructor leaves every field at its
 * default value.
 */
using UnityEngine;
using System;

[Serializable]
public class ParsedClassData {
	public Classes.Job jobKey;
	public string jobDisplayName;

	public int maxHP;
	public int maxMP;
	
	public int atk;
	public int mag;
	public int def;
	public int spd;
	public int str;
	public float strAtkModifier;
	public float strDefModifier;

	public int intel;
	public float intelMagModifier;
	public float intelMPModifier;

	public int vit;
	public float vitHPModifier;
	public float vitDefModifier;

	public int dex;
	public float dexAtkModifier;

	public int agi;
	public float agiSpdModifier;
	
	public int luk;
	public float lukCritModifier;
	
	public float crit;
	public float ailmentRes;

	public ParsedClassData() {}

	public ParsedClassData( int charNameID_, string jobName_, int maxHP_, int maxMP_, int atk_, int mag_, int def_, int spd_, int str_, float strAtkModifier_, float strDefModifier_, int intel_, float intelMagModifier_, float intelMPModifier_, int vit_, float vitHPModifier_, float vitDefModifier_, int dex_, float dexAtkModifier_, int agi_, float agiSpdModifier_, int luk_, float lukCritModifier_, float crit_, float ailmentRes_ ) {
		// Casting an int to an enum does no range check, so an ID past the defined Classes.Job
		// members is stored as its bare number.
		jobKey = ( Classes.Job ) charNameID_;
		jobDisplayName = jobName_;
		maxHP = maxHP_;
		maxMP = maxMP_;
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
		ailmentRes = ailmentRes_;
	}

	/// <summary>
	/// Lists only the job key, maxHP and maxMP, one per line; the other stats are left out.
	/// </summary>
	public string GetDebugInfo() {
		string s = string.Empty;
		s += "Class Name: " + jobKey.ToString();
		s += "\nHP: " + maxHP;
		s += "\nMP: " + maxMP;
		
		return s;
	}
}
