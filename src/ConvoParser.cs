using UnityEngine;
using System.Collections.Generic;

// Version 3
public static class ConvoParser
{
    /// <summary>
    /// The first three lines are treated as header rows.
    /// </summary>
    private const int NUMBER_OF_LINES_TO_IGNORE = 3;

    /// <summary>
    /// Turns CSV text into one record per data line: key, next key, speaker, emotion, display name
    /// and message. Quotes group text but are never kept, and a comma inside quotes is always added
    /// to the message, whatever column it appears in.
    /// </summary>
    public static List<ParsedConvoData> ParseConvoData(string data)
    {
        if (!data.EndsWith("\n")) data += "\n";
        var convoData = new List<ParsedConvoData>();

        var stageID = string.Empty;
        var nextKeyString = string.Empty;
        var charNameString = string.Empty;
        var expressionString = string.Empty;
        var displayNameString = string.Empty;
        var convoMessage = string.Empty;
        int columnIndex = 0;

        int linesToSkip = NUMBER_OF_LINES_TO_IGNORE;

        bool escapedToken = false;
        var charArray = data.ToCharArray();

        for (int i = 0; i < charArray.Length; i++)
        {
            switch (charArray[i])
            {
                case ',':
                    if (!escapedToken)
                    {
                        columnIndex++;
                    }
                    else
                    {
                        // don't forget to append
                        convoMessage += charArray[i];
                    }
                    break;

                case '"':
                    escapedToken = !escapedToken;
                    break;

                // A newline ends the record even inside quotes, and the quote flag is not reset.
                case '\n': // '\n'
                    if (linesToSkip <= 0)
                    {
                        convoData.Add(new ParsedConvoData(GetConvoKey(stageID), GetConvoKey(nextKeyString), PortraitParser.GetCharacterName(charNameString), expressionString, displayNameString, convoMessage));
                    }
                    else
                    {
                        linesToSkip--;
                    }
                    columnIndex = 0;
                    stageID = string.Empty;
                    nextKeyString = string.Empty;
                    charNameString = string.Empty;
                    expressionString = string.Empty;
                    displayNameString = string.Empty;
                    convoMessage = string.Empty;
                    break;

                case '\r':
                    break;

                // Characters past the sixth column are dropped.
                default:
                    switch (columnIndex)
                    {
                        case 0:
                            stageID += charArray[i];
                            break;

                        case 1:
                            nextKeyString += charArray[i];
                            break;

                        case 2:
                            charNameString += charArray[i];
                            break;

                        case 3:
                            expressionString += charArray[i];
                            break;

                        case 4:
                            displayNameString += charArray[i];
                            break;

                        case 5:
                            convoMessage += charArray[i];
                            break;
                    }
                    break;
            }
        }
        return convoData;
    }

    /// <summary>
    /// Only the enum name is upper-cased, so the key must already be upper case. An unknown key
    /// logs an error and returns NONE.
    /// </summary>
    private static ConvoKeys GetConvoKey(string key)
    {
        for (int i = 0; i < WSGUtility.GetEnumLength(typeof(ConvoKeys)); i++)
        {
            if (((ConvoKeys)i).ToString().ToUpper().Equals(key))
            {
                return (ConvoKeys)i;
            }
        }
        Debug.LogError("Cannot find ConvoKeys: " + key + ". Returning ConvoKeys.NONE. Fix this.");
        return ConvoKeys.NONE;
    }
}
