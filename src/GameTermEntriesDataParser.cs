using System.Collections.Generic;

/// <summary>
/// Turns CSV text into tag and description pairs, with ids assigned in line order from 0. Unlike
/// the other parsers, header lines are dropped completely, so none of their text reaches the first
/// entry.
/// </summary>
public static class GameTermEntriesDataParser
{
    private const int NUMBER_OF_LINES_TO_IGNORE = 1;
    /// <summary>
    /// Column positions in the file. Changing a column's place in the file means updating these
    /// values.
    /// </summary>
    private const int COLUMN_INDEX_TAG = 0;
    private const int COLUMN_INDEX_DESC = 1;

    public static List<ParsedGameTermEntriesData> ParseGameTermEntriesData(string data)
    {
        if (!data.EndsWith("\n")) data += "\n";
        var entriesData = new List<ParsedGameTermEntriesData>();

        var entryTag = string.Empty;
        var entryDesc = string.Empty;
        int columnIndex = 0;

        int linesToSkip = NUMBER_OF_LINES_TO_IGNORE;
        int entryID = 0;

        bool escapedToken = false;
        var charArray = data.ToCharArray();

        for (int i = 0; i < charArray.Length; i++)
        {
            // header lines are skipped whole
            if (linesToSkip > 0)
            {
                if (charArray[i] == '\n')
                {
                    linesToSkip--;
                }
                continue;
            }

            switch (charArray[i])
            {
                // A comma inside quotes is kept in whichever column is current. Only unquoted
                // commas move to the next column.
                case ',':
                    if (!escapedToken)
                    {
                        columnIndex++;
                    }
                    else
                    {
                        // don't forget to append
                        switch (columnIndex)
                        {
                            case COLUMN_INDEX_TAG:
                                entryTag += charArray[i];
                                break;
                            case COLUMN_INDEX_DESC:
                                entryDesc += charArray[i];
                                break;
                        }
                    }
                    break;

                case '"':
                    escapedToken = !escapedToken;
                    break;

                // A newline ends the entry even inside quotes. A blank line still produces an entry
                // with empty fields and uses up an id.
                case '\n': // '\n'
                    columnIndex = 0;
                    entriesData.Add(new ParsedGameTermEntriesData(entryID, entryTag, entryDesc));
                    entryTag = string.Empty;
                    entryDesc = string.Empty;
                    entryID++;
                    break;

                case '\r':
                    break;

                // Characters in a third or later column are dropped.
                default:
                    switch (columnIndex)
                    {
                        case COLUMN_INDEX_TAG:
                            entryTag += charArray[i];
                            break;
                        case COLUMN_INDEX_DESC:
                            entryDesc += charArray[i];
                            break;
                    }
                    break;
            }
        }

        return entriesData;
    }
}
