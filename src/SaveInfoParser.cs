using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public static class SaveInfoParser {
	/// <summary>
	/// Zero means the first line is data too, because the lineCount of 1 never satisfies the skip
	/// check.
	/// </summary>
	private const int NUMBER_OF_LINES_TO_IGNORE = 0; // Skip past the number of lines for metadata and headers. Update this if the number of rows change.
	
	public static List<SaveInfo> ParseSaveInfoData( string data ) {
		if ( !data.EndsWith ( "\n" ) ) data += "\n";
		// Create storage for parsed data.
		List<SaveInfo> rows = new List<SaveInfo>();

		// These vars will store each key in the dictionary lookup table for this parser.
		string saveNumStr = string.Empty;
		string saveDifficultyStr = string.Empty;
		string saveGameTimeStr = string.Empty;
		string saveGoldStr = string.Empty;

		int count = 0;
		int lineCount = 1;
		bool ignore = false;
		
		for ( int i = 0 ; i < data.Length ; i++ ) {
			char c = data[i];
			
			/* Skip header lines, if any are configured. */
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
				// Any parse failure still adds a row, so list positions stay aligned with the
				// lines.
				try {
					// Blank fields become 0. Difficulty is cast from its integer with no range
					// check.
					rows.Add ( new SaveInfo ( string.IsNullOrEmpty ( saveNumStr ) ? 0 : Convert.ToInt32 ( saveNumStr ),
				                         ( Difficulty ) ( string.IsNullOrEmpty ( saveDifficultyStr ) ? 0 : Convert.ToInt32 ( saveDifficultyStr ) ),
				                         string.IsNullOrEmpty ( saveGameTimeStr ) ? 0 : Convert.ToSingle ( saveGameTimeStr, CultureInfo.InvariantCulture ),
				                         string.IsNullOrEmpty ( saveGoldStr ) ? 0 : Convert.ToSingle ( saveGoldStr, CultureInfo.InvariantCulture ) ) );
				} catch {
					// The fallback is save 0 on Experienced with no time or gold.
					rows.Add ( new SaveInfo ( 0, Difficulty.Experienced, 0, 0 ) );
				}
				
				saveNumStr = string.Empty;
				saveDifficultyStr = string.Empty;
				saveGameTimeStr = string.Empty;
				saveGoldStr = string.Empty;
				
				continue;
			}
			
			// Ignore anything that deals with \r or carriage return.
			if ( c == '\r' ) {
				continue;
			}
			
			// Index 0 is the save number.
			if ( count == 0 ) {
				saveNumStr += c;
				continue;
			}
			
			// Index 1 is the Difficulty enum value.
			if ( count == 1 ) {
				saveDifficultyStr += c;
				continue;
			}
			
			// Index 2 is the game time.
			if ( count == 2 ) {
				saveGameTimeStr += c;
				continue;
			}
			
			// Index 3 is the gold.
			if ( count == 3 ) {
				saveGoldStr += c;
				continue;
			}
		}
		return rows;
	}
}
