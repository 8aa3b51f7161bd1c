/*
 * Turns portrait table text into ParsedPortraitData records, one per row after a single header
 * line. It walks the text one character at a time, appending each character to the buffer for the
 * current column; unquoted commas advance the column. A newline converts the buffers, builds the
 * record and clears them. Double quotes toggle a mode in which commas are kept as text, and the
 * quote characters themselves are dropped. GetCharacterName maps the first column's name to a
 * CharacterNames value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public static class PortraitParser {
	private const int NUMBER_OF_LINES_TO_IGNORE = 1; // Skip past the number of lines for metadata and headers. Update this if the number of rows change.
	
	public static List<ParsedPortraitData> ParsePortraitData( string data ) {
		// Create storage for parsed data.
		List<ParsedPortraitData> rows = new List<ParsedPortraitData>();

		// These vars will store each key in the dictionary lookup table for this parser.
		string defName = string.Empty;
		// These buffers follow table columns 1 through 12 in order, after defName at column 0;
		// characters in columns past 12 match no branch and are discarded.
		string mainSpriteName = string.Empty;
		string mainPortXStr = string.Empty;
		string battlePortName = string.Empty;
		string activeTurnPortName = string.Empty;
		string statPortName = string.Empty;
		string turnListPortName = string.Empty;
		string battleTilePortName = string.Empty;
		string charDmgXStr = string.Empty;
		string charDmgYStr = string.Empty;
		string charCenterXStr = string.Empty;
		string charCenterYStr = string.Empty;
		string charDesc = string.Empty;

		// count is the current column index, lineCount tracks header lines passed, and ignore is
		// true while inside a quoted cell.
		int count = 0;
		int lineCount = 1;
		bool ignore = false;
		// Appending a final newline lets the last row be emitted even without a trailing line
		// break; empty data skips this and returns an empty list.
		if ( data.Length > 0 && data[data.Length - 1] != '\n' ) data += "\n";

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
				// Quotes are tested before commas and newlines, so a cell written as "a,b" fills
				// one column with a,b. A newline inside quotes still ends the row, because the
				// newline branch does not look at ignore.
				ignore = !ignore;
				continue;
			} else if ( !ignore && c == ',' ) {
				count++;
				continue;
			} else if ( c == '\n' ) {
				count = 0;
				// Empty numeric cells take defaults: main X becomes 960 and every offset becomes
				// 0. For example, cells "" and "12.5" give mainPortX 960 and charDmgX 12.5.
				// Non-empty text that is not a number makes Convert.ToSingle throw, and nothing
				// here catches it. InvariantCulture makes '.' the decimal separator.
				float mainPortX = string.IsNullOrEmpty(mainPortXStr) ? 960 : Convert.ToSingle(mainPortXStr, CultureInfo.InvariantCulture);
				float charDmgX = string.IsNullOrEmpty(charDmgXStr) ? 0 : Convert.ToSingle(charDmgXStr, CultureInfo.InvariantCulture);
				float charDmgY = string.IsNullOrEmpty(charDmgYStr) ? 0 : Convert.ToSingle(charDmgYStr, CultureInfo.InvariantCulture);
				Vector3 dmgPos = new Vector3 ( charDmgX, charDmgY, 0 );
				float charCenterX = string.IsNullOrEmpty(charCenterXStr) ? 0 : Convert.ToSingle(charCenterXStr, CultureInfo.InvariantCulture);
				float charCenterY = string.IsNullOrEmpty(charCenterYStr) ? 0 : Convert.ToSingle(charCenterYStr, CultureInfo.InvariantCulture);
				Vector3 charCenterPos = new Vector3 ( charCenterX, charCenterY, 0 );
				// The enum is looked up from defName, and the same text is stored unchanged as the
				// default name.
				rows.Add ( new ParsedPortraitData ( GetCharacterName ( defName ),
				                                   defName, 
				                                   mainSpriteName,
				                                   mainPortX,
				                                   battlePortName, 
				                                   activeTurnPortName, 
				                                   statPortName, 
				                                   turnListPortName,
				                                   battleTilePortName,
				                                   dmgPos,
				                                   charCenterPos,
				                                   charDesc ) );

				// Every buffer must be cleared here, or its text would carry into the same column
				// of the next row.
				defName = string.Empty;
				mainSpriteName = string.Empty;
				mainPortXStr = string.Empty;
				battlePortName = string.Empty;
				activeTurnPortName = string.Empty;
				statPortName = string.Empty;
				turnListPortName = string.Empty;
				battleTilePortName = string.Empty;
				charDmgXStr = string.Empty;
				charDmgYStr = string.Empty;
				charCenterXStr = string.Empty;
				charCenterYStr = string.Empty;
				charDesc = string.Empty;
				continue;
			}

			// Ignore anything that deals with \r or carriage return.
			if ( c == '\r' ) {
				// Dropping '\r' lets CRLF text parse like LF text; a '\r' inside quotes is dropped
				// as well.
				continue;
			}

			// Index 0
			if ( count == 0 ) {
				defName += c;
				continue;
			}

			// Index 1
			if ( count == 1 ) {
				mainSpriteName += c;
				continue;
			}

			// Index 2
			if ( count == 2 ) {
				mainPortXStr += c;
				continue;
			}

			// Index 3
			if ( count == 3 ) {
				battlePortName += c;
				continue;
			}

			// Index 4
			if ( count == 4 ) {
				activeTurnPortName += c;
				continue;
			}

			// Index 5
			if ( count == 5 ) {
				statPortName += c;
				continue;
			}

			// Index 6
			if ( count == 6 ) {
				turnListPortName += c;
				continue;
			}

			// Index 7
			if ( count == 7 ) {
				battleTilePortName += c;
				continue;
			}

			// Index 8
			if ( count == 8 ) {
				charDmgXStr += c;
				continue;
			}

			// Index 9
			if ( count == 9 ) {
				charDmgYStr += c;
				continue;
			}

			// Index 10
			if ( count == 10 ) {
				charCenterXStr += c;
				continue;
			}

			// Index 11
			if ( count == 11 ) {
				charCenterYStr += c;
				continue;
			}

			// Index 12
			if ( count == 12 ) {
				charDesc += c;
				continue;
			}
		}
		return rows;
	}

	/// <summary>
	/// Casts each index 0, 1, 2 and up, below the count WSGUtility.GetEnumLength returns, to
	/// CharacterNames. Both sides are lowercased with underscores turned to spaces, so "ABC_DEF"
	/// and "abc def" match the same member.
	/// </summary>
	public static CharacterNames GetCharacterName( string defName ) {
		for ( int i = 0 ; i < WSGUtility.GetEnumLength(typeof(CharacterNames)) ; i++ ) {
			string charName = ( ( CharacterNames ) i ).ToString().ToLower().Replace ( "_", " " );
			// No whitespace is trimmed, so a leading or trailing space in the cell prevents any
			// match.
			string defNameLeftTrimmed = defName.ToLower().Replace ( "_", " " );
			if ( charName.Equals ( defNameLeftTrimmed ) ) {
				return ( CharacterNames ) i;
			}
		}
		// An unmatched name logs an error and returns CharacterNames.None instead of throwing, so
		// the row is still added.
		Debug.LogError ( "Cannot find itemType: " + defName + ". Returning CharacterNames.None. Fix this." );
		
		return CharacterNames.None;
	}
}
