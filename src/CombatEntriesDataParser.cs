using UnityEngine;
using System.Collections.Generic;

// Version 3
public static class CombatEntriesDataParser
{
    private const int NUMBER_OF_LINES_TO_IGNORE = 1;

    /// <summary>
    /// Turns CSV text into one entry per data line, keeping only the first column as the message.
    /// Ids are assigned in line order from 0, so adding or removing a line shifts the id of every
    /// line after it.
    /// </summary>
    public static List<ParsedCombatEntriesData> ParseCombatEntriesData(string data)
    {
        var entriesData = new List<ParsedCombatEntriesData>();

        // Builds up the first-column text of the current line. It is reset only when a counted
        // line ends.
        var entryMessage = string.Empty;
        int columnIndex = 0;

        // Skips the header row. Header text is still appended to entryMessage, and it stays there
        // until the first counted newline.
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
                // A comma outside quotes moves to the next column, and those columns are never
                // stored. A comma inside quotes is appended to the message no matter which column
                // is current.
                case ',':
                    if (!escapedToken)
                    {
                        columnIndex++;
                    }
                    else
                    {
                        // don't forget to append
                        entryMessage += charArray[i];
                    }
                    break;

                // Quote characters only toggle the flag and are never stored, so a doubled quote
                // ("") adds nothing to the text.
                case '"':
                    escapedToken = !escapedToken;
                    break;

                // A newline ends the entry even inside quotes. Only lines that end in '\n' are
                // added, so a last line with no newline is not returned.
                case '\n': // '\n'
                    if (linesToSkip <= 0)
                    {
                        columnIndex = 0;
                        entriesData.Add(new ParsedCombatEntriesData(entryID, entryMessage));
                        entryMessage = string.Empty;
                        entryID++;
                    }
                    else
                    {
                        linesToSkip--;
                    }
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
                    }
                    break;
            }
        }

        return entriesData;
    }
}
