/*
 * Wraps one item's parsed data, which it either receives through a constructor or fetches lazily
 * from DataManager by _itemName, and exposes every field through read-only properties. Stats can
 * be read by name, via GetStat, or in bulk by expanding {TOKEN} placeholders in the description
 * text. Sell price and equipment status are derived from the value and type fields. Static helpers
 * build items from item names.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable] //allows Unity to see this class
public class Item {

	/// <summary>
	/// Only public field, so it is what Unity serializes; the lazy parsedItemData getter uses it to
	/// refetch the data when _parsedItemData is null.
	/// </summary>
	public ItemNames _itemName;

	/// <summary>
	/// Cache filled on the first read of skillForVFX.
	/// </summary>
	Skill _skillForVFX;

	/// <summary>
	/// Stays null until a constructor sets it or parsedItemData first looks it up.
	/// </summary>
	ParsedItemData _parsedItemData;



	/// <summary>
	/// Leaves _parsedItemData null, so the first property read looks up data using whatever
	/// _itemName holds at that time.
	/// </summary>
	public Item() {

	}

	public Item(ParsedItemData parsedItemData_) {
		_parsedItemData = parsedItemData_;
		// Reads through the property, which returns the field just set; if the argument was null,
		// it would instead look up data by the still-default _itemName.
		_itemName = parsedItemData.itemDictionaryKey;
	}

	/* WRAPPER FUNCTIONS */
	public ItemNames itemDictionaryKey{ get{return parsedItemData.itemDictionaryKey;} }
	/// <summary>
	/// Every wrapper goes through the lazy parsedItemData getter, so any of them can trigger the
	/// first DataManager lookup.
	/// </summary>
	public ItemTypes itemType{ get{ return parsedItemData.itemType;} }
	public string itemDisplayName{ get{ return parsedItemData.itemDisplayName;} }
	public string itemDescription{ get{ return parsedItemData.itemDescription;} }
	public int value{ get{ return parsedItemData.value;} }
	public float hp{ get{ return parsedItemData.hp;} }
	public float mp{ get{ return parsedItemData.mp;} }
	public float atk{ get{ return parsedItemData.atk;} }
	public float mag{ get{ return parsedItemData.mag;} }
	public float def{ get{ return parsedItemData.def;} }
	public float spd{ get{ return parsedItemData.spd;} }
	public float str{ get{return parsedItemData.str;} }
	public float strAtkModifier{ get{return parsedItemData.strAtkModifier;} }
	public float strDefModifier{ get{return parsedItemData.strDefModifier;} }
	public float intel{ get{return parsedItemData.intel;} }
	public float intelMagModifier{ get{return parsedItemData.intelMagModifier;} }
	public float intelMPModifier{ get{return parsedItemData.intelMPModifier;} }
	public float vit{ get{return parsedItemData.vit;} }
	public float vitHPModifier{ get{return parsedItemData.vitHPModifier;} }
	public float vitDefModifier{ get{return parsedItemData.vitDefModifier;} }
	public float dex{ get{return parsedItemData.dex;} }
	public float dexAtkModifier{ get{return parsedItemData.dexAtkModifier;} }
	public float agi{ get{return parsedItemData.agi;} }
	public float agiSpdModifier{ get{return parsedItemData.agiSpdModifier;} }
	public float luk{ get{return parsedItemData.luk;} }
	public float lukCritModifier{ get{return parsedItemData.lukCritModifier;} }
	public float crit{ get{ return parsedItemData.crit; } }
	public float critDmg{ get{ return parsedItemData.critDmg; } }
	public float ailmentRes { get { return parsedItemData.ailmentRes; } }
	public Usage usage{ get{ return parsedItemData.usage;} }


	
	/// <summary>
	/// Built once from the skill name stored in the item data; later reads return the same Skill
	/// instance.
	/// </summary>
	public Skill skillForVFX{ 
		get{
			if(_skillForVFX == null) {
				_skillForVFX = new Skill(DataManager.Instance.GetParsedSkillData(parsedItemData.skillNameForVFX));
			}
			return _skillForVFX;
		} 
	}

	ParsedItemData parsedItemData {
		get {
			if(_parsedItemData == null)
				_parsedItemData = DataManager.Instance.GetParsedItemData(_itemName);
			return _parsedItemData;
		}
	}



	/// <summary>
	/// A third of value, rounded to the nearest int: value 100 gives 33.33, so 33, and value 50
	/// gives 16.67, so 17. An int divided by 3 never ends in .5, so rounding ties cannot occur.
	/// </summary>
	public int sellPrice{ get { return Mathf.RoundToInt(value/3.0f) ; } }
	
	/// <summary>
	/// Consumable, Soul and Misc are the only types that cannot be equipped.
	/// </summary>
	public bool isEquipment { 
		get {
			// Exactly these six types count as equipment; any other type returns false.
			if(itemType == ItemTypes.Weapon ||
			   itemType == ItemTypes.Armor ||
				itemType == ItemTypes.Accessory ||
				itemType == ItemTypes.Headgear ||
				itemType == ItemTypes.Gloves ||
				itemType == ItemTypes.Shoes){
					return true;
				}
			
			return false;
		}
	}
	
	
	public string GetItemDescription() {
		return GetItemDescription(this);
	}

	/// <summary>
	/// Copies characters outside braces as they are and collects the characters inside braces as a
	/// token. At each '}', the token is replaced by GetParsedStr's result and the braces are
	/// dropped. Example: "Heals {HP} HP." with hp 50 becomes "Heals 50 HP.". A stray '}' expands an
	/// empty token to "[*NOT SUPPORTED*]".
	/// </summary>
	public static string GetItemDescription(Item item) {
		string itemDescription = string.Empty;
		
		string parsedStr = string.Empty;
		
		string stringToParse = item.itemDescription;
		
		bool isParsed = false;
		for(int i = 0; i < stringToParse.Length; i++) {
			char c = stringToParse[i];
			if(c == '{') {
				isParsed = true;
			} else if(c == '}') {
				isParsed = false;
				
				itemDescription += GetParsedStr(parsedStr, item);
				
				parsedStr = string.Empty;
			} else {
				
				if(isParsed) {
					parsedStr += c;
				} else {
					itemDescription += c;
				}
			}
			
		}
		
		// Handles a token left open at the end of the text: it is still expanded, as if a closing
		// brace were present.
		if(!string.IsNullOrEmpty(parsedStr)) {
			isParsed = false;
			
			itemDescription += GetParsedStr(parsedStr, item);
			
			parsedStr = string.Empty;
		}
		
		return itemDescription;
	}

	//Returns -1 if the stat isn't found
	public float GetStat(Stats stat) {
		// Maps each listed Stats value to its wrapper property. Any other value logs an error and
		// yields -1.
		if(stat == Stats.MAX_HP) {
			return hp;
		} else if(stat == Stats.MAX_MP) {
			return mp;
		} else if(stat == Stats.ATK) {
			return atk;
		} else if(stat == Stats.MAG) {
			return mag;
		} else if(stat == Stats.DEF) {
			return def;
		} else if(stat == Stats.SPD) {
			return spd;
		} else if(stat == Stats.STR) {
			return str;
		} else if(stat == Stats.STR_ATK_MODIFIER) {
			return strAtkModifier;
		} else if(stat == Stats.STR_DEF_MODIFIER) {
			return strDefModifier;
		} else if(stat == Stats.INTEL) {
			return intel;
		} else if(stat == Stats.INTEL_MAG_MODIFIER) {
			return intelMagModifier;
		} else if(stat == Stats.INTEL_MP_MODIFIER) {
			return intelMPModifier;
		} else if(stat == Stats.VIT) {
			return vit;
		} else if(stat == Stats.VIT_HP_MODIFIER) {
			return vitHPModifier;
		} else if(stat == Stats.VIT_DEF_MODIFIER) {
			return vitDefModifier;
		} else if(stat == Stats.DEX) {
			return dex;
		} else if(stat == Stats.DEX_ATK_MODIFIER) {
			return dexAtkModifier;
		} else if(stat == Stats.AGI) {
			return agi;
		} else if(stat == Stats.AGI_SPD_MODIFIER) {
			return agiSpdModifier;
		} else if(stat == Stats.LUK) {
			return luk;
		} else if(stat == Stats.LUK_CRIT_MODIFIER) {
			return lukCritModifier;
		} else if(stat == Stats.CRIT) {
			return crit;
		} else if(stat == Stats.CRIT_DAMAGE) {
			return critDmg;
		} else if (stat == Stats.AILMENT_RES) {
			return ailmentRes;
		}
		Debug.LogError("Stat not found: " + stat.ToString());
		return -1;
	}



	/// <summary>
	/// Fetches the data immediately, unlike the parameterless constructor.
	/// </summary>
	public static Item CreateItem(ItemNames itemToCreate) {
		return new Item(DataManager.Instance.GetParsedItemData(itemToCreate));
	}

	/// <summary>
	/// Creates one new Item per name, in list order. Duplicate names give separate instances, and
	/// an empty list gives an empty list.
	/// </summary>
	public static List<Item> GetItemsFromItemNames(List<ItemNames> itemNames) {
		List<Item> returnItems = new List<Item>();
		for(int i = 0; i < itemNames.Count; i++) {
			returnItems.Add(new Item(DataManager.Instance.GetParsedItemData(itemNames[i])));
		}
		return returnItems;
	}

	/// <summary>
	/// Returns a separator only when text has already been added, so the STATS list never starts
	/// with a comma.
	/// </summary>
	static string CommaIfNotEmpty(string s) {
		if(!string.IsNullOrEmpty(s))
			return ", ";
		return string.Empty;
	}


	static string GetParsedStr(string parsedStr, Item item) {
		string returnStr = string.Empty;
		
		// Tokens must match exactly, including case. Numbers are formatted with float.ToString.
		if(parsedStr.Equals("HP"))
			return item.hp.ToString();
		
		if(parsedStr.Equals("MP"))
			return item.mp.ToString();
		
		// Treats hp as a fraction: 0.25 renders as "25".
		if(parsedStr.Equals("HP%"))
			return (item.hp*100).ToString();
		
		if(parsedStr.Equals("ATK"))
			return item.atk.ToString();
		
		// Lists only positive stats, in fixed order: hp 10, atk 5 gives "HP +10, ATK +5". When no
		// stat is positive, this returns an empty string. The modifier stats and critDmg are never
		// listed here.
		if(parsedStr.Equals("STATS")) {
			
			if(item.hp > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "HP +" + item.hp.ToString();
			if(item.mp > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "MP +" + item.mp.ToString();
			if(item.atk > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "ATK +" + item.atk.ToString();
			if(item.mag > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "MAG +" + item.mag.ToString();
			if(item.def > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "DEF +" + item.def.ToString();
			if(item.spd > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "SPD +" + item.spd.ToString();
			if(item.str > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "STR +" + item.str.ToString();
			if(item.intel > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "INT +" + item.intel.ToString();
			if(item.vit > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "VIT +" + item.vit.ToString();
			if(item.dex > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "DEX +" + item.dex.ToString();
			if(item.agi > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "AGI +" + item.agi.ToString();
			if(item.luk > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "LUK +" + item.luk.ToString();
			if(item.crit > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "CRIT +" + item.crit.ToString();
			if (item.ailmentRes > 0)
				returnStr += CommaIfNotEmpty(returnStr) + "AIL RES +" + item.ailmentRes.ToString();
			
			return returnStr;
		}
		
		if(parsedStr.Equals("ATK%"))
			return (item.atk*100).ToString();
		
		// Any unrecognised token is rendered as this marker text.
		return "[*NOT SUPPORTED*]";
	}


}
