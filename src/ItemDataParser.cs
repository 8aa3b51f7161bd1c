using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Turns item table text into records, one per row after the header. A final row without a
/// trailing newline is terminated first.
/// </summary>
public static class ItemDataParser {
	private const int NUMBER_OF_LINES_TO_IGNORE = 1; // Skip past the number of lines for metadata and headers. Update this if the number of rows change.

	/// <summary>
	/// The item ID is the row's position among data rows, not a column, so reordering rows changes
	/// which ItemNames key each row gets.
	/// </summary>
	public static List<ParsedItemData> ParseItemData( string data ) {
		if ( !data.EndsWith ( "\n" ) ) data += "\n";
		// Create storage for parsed data.
		List<ParsedItemData> rows = new List<ParsedItemData>();
		
		// These vars will store each key in the dictionary lookup table for this parser.
		int itemID = 0;
		string itemType = string.Empty;
		string itemDisplayName = string.Empty;
		string itemDesc = string.Empty;
		string value = string.Empty;

		string hp = string.Empty;
		string mp = string.Empty;
		string atk = string.Empty;
		string mag = string.Empty;
		string def = string.Empty;
		string spd = string.Empty;

		string str = string.Empty;
		string strAtkModifier = string.Empty;
		string strDefModifier = string.Empty;
		
		string intel = string.Empty;
		string intelMagModifier = string.Empty;
		string intelMPModifier = string.Empty;
		
		string vit = string.Empty;
		string vitHPModifier = string.Empty;
		string vitDefModifier = string.Empty;
		
		string dex = string.Empty;
		string dexAtkModifier = string.Empty;
		
		string agi = string.Empty;
		string agiSpdModifier = string.Empty;
		
		string luk = string.Empty;
		string lukCritModifier = string.Empty;

		string critProb = string.Empty;
		string critDmg = string.Empty;
		string ailmentRes = string.Empty;

		string usage = string.Empty;
		string skillNameAVFX = string.Empty;

		int count = 0;
		int lineCount = 1;
		bool ignore = false;

		// Fields are built one character at a time, and the comma count decides which field the
		// character goes to.
		for ( int i = 0 ; i < data.Length ; i++ ) {
			char c = data[i];

			/* Ignore the first line of data since it contains only headers. */
			if ( lineCount <= NUMBER_OF_LINES_TO_IGNORE ) {
				if ( c == '\n' ) {
					lineCount++;
				}
				continue;
			}

			/* If not a comma, as long as it's not in a quote block, which means the quote is part of a string. */
			if ( c == ',' && ignore == false ) {
				count++;
				continue;
			} else if ( c == '"' ) {
				ignore = !ignore;
				continue;
			} else if ( c == '\n' ) {
				count = 0;
				// Slash is the default when the row leaves the effect skill column empty.
				SkillNames skillName = SkillNames.Slash;
				if ( !string.IsNullOrEmpty ( skillNameAVFX ) ) {
					skillName = SkillDataParser.GetSkillNamesEnum(skillNameAVFX);
				}
				// Convert.ToInt32 and ToSingle throw on empty or non-numeric text, so every
				// numeric column must be filled on every row.
				rows.Add ( new ParsedItemData( itemID, 
				                              GetItemTypeEnum(itemType), 
				                              itemDisplayName, 
				                              itemDesc, 
				                              Convert.ToInt32(value, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(hp, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(mp, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(atk, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(mag, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(def, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(spd, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(str, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(strAtkModifier, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(strDefModifier, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(intel, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(intelMagModifier, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(intelMPModifier, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(vit, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(vitHPModifier, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(vitDefModifier, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(dex, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(dexAtkModifier, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(agi, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(agiSpdModifier, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(luk, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(lukCritModifier, CultureInfo.InvariantCulture),
				                              Convert.ToSingle(critProb, CultureInfo.InvariantCulture), 
				                              Convert.ToSingle(critDmg, CultureInfo.InvariantCulture),
				                              Convert.ToSingle(ailmentRes, CultureInfo.InvariantCulture),
				                              GetUsageEnum(usage),
											  skillName) );
				// Incremented per row so the next row maps to the next ItemNames value.
				itemID++;

				itemType = string.Empty;
				itemDisplayName = string.Empty;
				itemDesc = string.Empty;
				value = string.Empty;
				hp = string.Empty;
				mp = string.Empty;
				atk = string.Empty;
				mag = string.Empty;
				def = string.Empty;
				spd = string.Empty;
				str = string.Empty;
				strAtkModifier = string.Empty;
				strDefModifier = string.Empty;
				intel = string.Empty;
				intelMagModifier = string.Empty;
				intelMPModifier = string.Empty;
				vit = string.Empty;
				vitHPModifier = string.Empty;
				vitDefModifier = string.Empty;
				dex = string.Empty;
				dexAtkModifier = string.Empty;
				agi = string.Empty;
				agiSpdModifier = string.Empty;
				luk = string.Empty;
				lukCritModifier = string.Empty;
				critProb = string.Empty;
				critDmg = string.Empty;
				ailmentRes = string.Empty;
				usage = string.Empty;
				skillNameAVFX = string.Empty;
				continue;
			}

			// Ignore anything that deals with \r or carriage return.
			if ( c == '\r' ) {
				continue;
			}

			// Index 0 is ItemType enum.
			if ( count == 0 ) {
				itemType += c;
				continue;
			}
			
			// Index 1 is itemDisplayName.
			if ( count == 1 ) {
				itemDisplayName += c;
				continue;
			}
			
			// Index 2 is itemDesc.
			if ( count == 2 ) {
				itemDesc += c;
				continue;
			}
			
			// Index 3 is goldValue.
			if ( count == 3 ) {
				value += c;
				continue;
			}
			
			// Index 4 is hp.
			if ( count == 4 ) {
				hp += c;
				continue;
			}
			
			// Index 5 is mp.
			if ( count == 5 ) {
				mp += c;
				continue;
			}
			
			// Index 6 is atk.
			if ( count == 6 ) {
				atk += c;
				continue;
			}
			
			// Index 7 is mag.
			if ( count == 7 ) {
				mag += c;
				continue;
			}
			
			// Index 8 is def.
			if ( count == 8 ) {
				def += c;
				continue;
			}
			
			// Index 9 is spd.
			if ( count == 9 ) {
				spd += c;
				continue;
			}
			
			// Index 10 is str.
			if ( count == 10 ) {
				str += c;
				continue;
			}

			// Index 11 is strAtkModifier.
			if ( count == 11 ) {
				strAtkModifier += c;
				continue;
			}

			// Index 12 is strDefModifier.
			if ( count == 12 ) {
				strDefModifier += c;
				continue;
			}

			// Index 13 is intel.
			if ( count == 13 ) {
				intel += c;
				continue;
			}

			// Index 14 is intelMagModifier.
			if ( count == 14 ) {
				intelMagModifier += c;
				continue;
			}

			// Index 15 is intelMPModifier.
			if ( count == 15 ) {
				intelMPModifier += c;
				continue;
			}

			// Index 16 is vit.
			if ( count == 16 ) {
				vit += c;
				continue;
			}

			// Index 17 is vitHPModifier.
			if ( count == 17 ) {
				vitHPModifier += c;
				continue;
			}

			// Index 18 is vitDefModifier.
			if ( count == 18 ) {
				vitDefModifier += c;
				continue;
			}
			
			// Index 19 is dex.
			if ( count == 19 ) {
				dex += c;
				continue;
			}
			
			// Index 20 is dexAtkModifier.
			if ( count == 20 ) {
				dexAtkModifier += c;
				continue;
			}
			
			// Index 21 is agi.
			if ( count == 21 ) {
				agi += c;
				continue;
			}
			
			// Index 22 is agiSpdModifier.
			if ( count == 22 ) {
				agiSpdModifier += c;
				continue;
			}
			
			// Index 23 is luk.
			if ( count == 23 ) {
				luk += c;
				continue;
			}
			
			// Index 24 is lukCritModifier.
			if ( count == 24 ) {
				lukCritModifier += c;
				continue;
			}

			// Index 25 is critProb.
			if ( count == 25 ) {
				critProb += c;
				continue;
			}

			// Index 26 is critDmg.
			if ( count == 26 ) {
				critDmg += c;
				continue;
			}

			// Index 27 is ailmentRes.
			if ( count == 27 ) {
				ailmentRes += c;
				continue;
			}

			// Index 28 is usage.
			if ( count == 28 ) {
				usage += c;
				continue;
			}

			// Index 29 is skillNameAVFX.
			if ( count == 29 ) {
				skillNameAVFX += c;
				continue;
			}
		}

		return rows;
	}

	/// <summary>
	/// The match ignores case on both sides. An unknown name logs an error and falls back to Arrow
	/// rather than throwing.
	/// </summary>
	public static ItemNames GetItemNamesEnum( string itemName ) {
		for ( int i = 0 ; i < WSGUtility.GetEnumLength(typeof(ItemNames)) ; i++ ) {
			if ( ( ( ItemNames ) i ).ToString().ToUpper().Equals ( itemName.ToUpper() ) ) {
				return ( ItemNames ) i;
			}
		}
		Debug.LogError ( "Cannot find itemName: " + itemName + ". Returning ItemNames.Arrow. Fix this." );
		
		return ItemNames.Arrow;
	}

	/// <summary>
	/// Only the enum name is upper-cased, so the table value must already be upper case to match.
	/// Otherwise the lookup logs an error and falls back to Accessory.
	/// </summary>
	private static ItemTypes GetItemTypeEnum( string itemType ) {
		for ( int i = 0 ; i < WSGUtility.GetEnumLength(typeof(ItemTypes)) ; i++ ) {
			if ( ( ( ItemTypes ) i ).ToString().ToUpper().Equals ( itemType ) ) {
				return ( ItemTypes ) i;
			}
		}
		Debug.LogError ( "Cannot find itemType: " + itemType + ". Returning ItemTypes.Accessory. Fix this." );
		
		return ItemTypes.Accessory;
	}

	private static Usage GetUsageEnum( string usage ) {
		return SkillDataParser.GetUsageEnum(usage);
	}
}
