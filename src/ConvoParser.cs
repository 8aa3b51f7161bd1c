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
    /// Turns CSV text into one record per data line: stage id, expression and message. Quotes group
    /// text but are never kept, and a comma inside quotes is always added to the message, whatever
    /// column it appears in.
    /// </summary>
    public static List<ParsedConvoData> ParseConvoData(string data)
    {
        var convoData = new List<ParsedConvoData>();

        var stageID = string.Empty;
        var expressionString = string.Empty;
        var convoMessage = string.Empty;
        int columnIndex = 0;

        // Characters from the header lines still build up in the three fields until the third
        // newline. The first record therefore starts with that leftover text.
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

                // A newline ends the record even inside quotes, and the quote flag is not reset. A
                // line that does not end in '\n' is not returned.
                case '\n': // '\n'
                    if (linesToSkip <= 0)
                    {
                        columnIndex = 0;
                        convoData.Add(new ParsedConvoData(stageID, expressionString, convoMessage));
                        stageID = string.Empty;
                        expressionString = string.Empty;
                        convoMessage = string.Empty;
                    }
                    else
                    {
                        linesToSkip--;
                    }
                    break;

                case '\r':
                    break;

                // Characters past the third column are dropped.
                default:
                    switch (columnIndex)
                    {
                        case 0:
                            stageID += charArray[i];
                            break;

                        case 1:
                            expressionString += charArray[i];
                            break;

                        case 2:
                            convoMessage += charArray[i];
                            break;
                    }
                    break;
            }
        }
        return convoData;
    }
}
