using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Quest table: ID, type, name, complete description, incomplete description.
/// </summary>
public static class QuestDataParser {
	private const int NUMBER_OF_LINES_TO_IGNORE = 1; // Skip past the number of lines for metadata and headers. Update this if the number of rows change.
	
	public static List<ParsedQuestData> ParseQuestData( string data ) {
		// Ensure the final row is terminated so it gets added.
		if ( !data.EndsWith ( "\n" ) ) {
			data += "\n";
		}
		// Create storage for parsed data.
		List<ParsedQuestData> rows = new List<ParsedQuestData>();

		// These vars will store each key in the dictionary lookup table for this parser.
		string questIDStr = string.Empty;
		string questTypeStr = string.Empty;
		string questName = string.Empty;
		string questIncompleteDesc = string.Empty;
		string questCompleteDesc = string.Empty;
		
		int count = 0;
		int lineCount = 1;
		bool ignore = false;
		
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
			if ( c == '"' ) {
				ignore = !ignore;
				continue;
			} else if ( !ignore && c == ',' ) {
				count++;
				continue;
			} else if ( c == '\n' ) {
				count = 0;
				// A blank complete description copies the incomplete one.
				if ( string.IsNullOrEmpty ( questCompleteDesc ) ) {
					questCompleteDesc = questIncompleteDesc;
				}
				// Passes incomplete before complete into a constructor whose parameters are
				// incomplete-then-complete.
				rows.Add ( new ParsedQuestData ( GetQuestIDFromString ( questIDStr ),
				                                GetQuestTypeFromString ( questTypeStr ),
				                                questName,
				                                questIncompleteDesc,
				                                questCompleteDesc ) );

				questIDStr = string.Empty;
				questTypeStr = string.Empty;
				questName = string.Empty;
				questCompleteDesc = string.Empty;
				questIncompleteDesc = string.Empty;

				continue;
			}
			
			// Ignore anything that deals with \r or carriage return.
			if ( c == '\r' ) {
				continue;
			}

			// Index 0 is Quest.QuestID enum.
			if ( count == 0 ) {
				questIDStr += c;
				continue;
			}
			
			// Index 1 is Quest.QuestType enum.
			if ( count == 1 ) {
				questTypeStr += c;
				continue;
			}
			
			// Index 2 is questName.
			if ( count == 2 ) {
				questName += c;
				continue;
			}
			
			// Index 3
			if ( count == 3 ) {
				questCompleteDesc += c;
				continue;
			}
			
			// Index 4
			if ( count == 4 ) {
				questIncompleteDesc += c;
				continue;
			}
		}
		return rows;
	}

	private static Quest.QuestID GetQuestIDFromString( string key ) {
		for ( int i = 0 ; i < WSGUtility.GetEnumLength(typeof(Quest.QuestID)) ; i++ ) {
			// Only the enum name is upper-cased, so the key must already be upper case. An unknown
			// key logs an error and returns PROLOGUE.
			if ( ( ( Quest.QuestID ) i ).ToString().ToUpper().Equals ( key ) ) {
				return ( Quest.QuestID ) i;
			}
		}
		Debug.LogError ( "Cannot find Quest.QuestID: " + key + ". Returning Quest.QuestID.PROLOGUE. Fix this." );
		
		return Quest.QuestID.PROLOGUE;
	}
	
	private static Quest.QuestType GetQuestTypeFromString( string key ) {
		for ( int i = 0 ; i < WSGUtility.GetEnumLength(typeof(Quest.QuestType)) ; i++ ) {
			// Same rule as the ID lookup. An unknown key logs an error and returns SIDE.
			if ( ( ( Quest.QuestType ) i ).ToString().ToUpper().Equals ( key ) ) {
				return ( Quest.QuestType ) i;
			}
		}
		Debug.LogError ( "Cannot find Quest.QuestType: " + key + ". Returning Quest.QuestType.SIDE. Fix this." );
		
		return Quest.QuestType.SIDE;
	}
}
