using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Class table: after one header row, one row per Classes.Job in enum order. Same character-by-
/// character row scanning as the item parser; a final row without a trailing newline is
/// terminated first.
/// </summary>
public static class ClassDataParser {
	private const int NUMBER_OF_LINES_TO_IGNORE = 1; // Skip past the number of lines for metadata and headers.
	private const int NUMBER_OF_COLUMNS = 24;

	/// <summary>
	/// The job is the row's position among data rows, not a column, so reordering rows changes
	/// which Classes.Job each row gets. Columns: display name, maxHP, maxMP, atk, mag, def, spd,
	/// str, strAtkModifier, strDefModifier, intel, intelMagModifier, intelMPModifier, vit,
	/// vitHPModifier, vitDefModifier, dex, dexAtkModifier, agi, agiSpdModifier, luk,
	/// lukCritModifier, crit, ailmentRes.
	/// </summary>
	public static List<ParsedClassData> ParseClassData( string data ) {
		if ( !data.EndsWith ( "\n" ) ) data += "\n";
		List<ParsedClassData> rows = new List<ParsedClassData>();

		// One text per column, built one character at a time.
		string[] f = new string[NUMBER_OF_COLUMNS];
		int classID = 0;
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
			if ( c == ',' && ignore == false ) {
				count++;
				continue;
			} else if ( c == '"' ) {
				ignore = !ignore;
				continue;
			} else if ( c == '\n' ) {
				rows.Add ( new ParsedClassData( classID, f[0],
				                               Convert.ToInt32(f[1]), Convert.ToInt32(f[2]),
				                               Convert.ToInt32(f[3]), Convert.ToInt32(f[4]), Convert.ToInt32(f[5]), Convert.ToInt32(f[6]),
				                               Convert.ToInt32(f[7]), Convert.ToSingle(f[8], CultureInfo.InvariantCulture), Convert.ToSingle(f[9], CultureInfo.InvariantCulture),
				                               Convert.ToInt32(f[10]), Convert.ToSingle(f[11], CultureInfo.InvariantCulture), Convert.ToSingle(f[12], CultureInfo.InvariantCulture),
				                               Convert.ToInt32(f[13]), Convert.ToSingle(f[14], CultureInfo.InvariantCulture), Convert.ToSingle(f[15], CultureInfo.InvariantCulture),
				                               Convert.ToInt32(f[16]), Convert.ToSingle(f[17], CultureInfo.InvariantCulture),
				                               Convert.ToInt32(f[18]), Convert.ToSingle(f[19], CultureInfo.InvariantCulture),
				                               Convert.ToInt32(f[20]), Convert.ToSingle(f[21], CultureInfo.InvariantCulture),
				                               Convert.ToSingle(f[22], CultureInfo.InvariantCulture), Convert.ToSingle(f[23], CultureInfo.InvariantCulture) ) );
				// Incremented per row so the next row maps to the next Classes.Job value.
				classID++;
				count = 0;
				f = new string[NUMBER_OF_COLUMNS];
				continue;
			}

			// Ignore anything that deals with \r or carriage return.
			if ( c == '\r' ) {
				continue;
			}

			// Columns past the last one are dropped.
			if ( count < NUMBER_OF_COLUMNS ) {
				f[count] += c;
			}
		}
		return rows;
	}
}
