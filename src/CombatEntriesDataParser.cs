using UnityEngine;
using System.Collections.Generic;

// Version 3
public static class CombatEntriesDataParser
{
    private const int NUMBER_OF_LINES_TO_IGNORE = 1;

    /// <summary>
    /// Turns CSV text into one entry per data line: title and description.
    /// Ids are assigned in line order from 0, so adding or removing a line shifts the id of every
    /// line after it.
    /// </summary>
    public static List<ParsedCombatEntriesData> ParseCombatEntriesData(string data)
    {
        if (!data.EndsWith("\n")) data += "\n";
        var entriesData = new List<ParsedCombatEntriesData>();

        // Builds up the first-column text of the current line.
        var entryMessage = string.Empty;
        var entryDesc = string.Empty;
        int columnIndex = 0;

        // Skips the header row.
        int linesToSkip = NUMBER_OF_LINES_TO_IGNORE;
        int entryID = 0;

        // True while inside double quotes. Commas inside quotes are kept as text instead of
        // starting a new column.
        bool escapedToken = false;
        var charArray = data.ToCharArray();

        for (int i = 0; i < charArray.Length; i++)
        {
            switch (charArray[i])
            {
                // A comma outside quotes moves to the next column. A comma inside quotes is
                // appended to the current column's text.
                case ',':
                    if (!escapedToken)
                    {
                        columnIndex++;
                    }
                    else if (columnIndex == 0)
                    {
                        // don't forget to append
                        entryMessage += charArray[i];
                    }
                    else
                    {
                        entryDesc += charArray[i];
                    }
                    break;

                // Quote characters only toggle the flag and are never stored, so a doubled quote
                // ("") adds nothing to the text.
                case '"':
                    escapedToken = !escapedToken;
                    break;

                // A newline ends the entry even inside quotes.
                case '\n': // '\n'
                    if (linesToSkip <= 0)
                    {
                        entriesData.Add(new ParsedCombatEntriesData(entryID, entryMessage, entryDesc));
                        entryID++;
                    }
                    else
                    {
                        linesToSkip--;
                    }
                    columnIndex = 0;
                    entryMessage = string.Empty;
                    entryDesc = string.Empty;
                    break;

                // Dropped so that CRLF files give the same text as LF files.
                case '\r':
                    break;

                default:
                    switch (columnIndex)
                    {
                        case 0:
                            entryMessage += charArray[i];
                            break;
                        case 1:
                            entryDesc += charArray[i];
                            break;
                    }
                    break;
            }
        }

        return entriesData;
    }
}
