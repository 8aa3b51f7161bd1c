/*
 * Turns comma-separated layout text into records of sprite name, position and canvas size.
 * ParsePhotoshopData reads the first line as the canvas width and height, then copies those two
 * values into a WSGPSData for each later line. GetSpriteNamesFromParsedData lists the names in the
 * same order.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WSGPSData
{
    public string SpriteName;
    public float XPos;
    public float YPos;

    public float CanvasWidth;
    public float CanvasHeight;

    public WSGPSData(string sprName, float xPos, float yPos, float canvasWidth, float canvasHeight)
    {
        SpriteName = sprName;

        XPos = xPos;
        YPos = yPos;

        CanvasWidth = canvasWidth;
        CanvasHeight = canvasHeight;
    }

    public Vector3 PhotoshopPosition
    {
        get { return new Vector3(XPos, YPos, 0); }
    }

    public Vector3 Position
    {
        // Y is negated, so a record at (10, 20) gives (10, -20, 0), while PhotoshopPosition keeps
        // the values as read.
        get { return new Vector3(XPos, -YPos, 0); }
    }

    public Vector3 Canvas
    {
        get { return new Vector3(CanvasWidth, CanvasHeight, 0); }
    }

    public Vector3 CanvasYOnly
    {
        get { return new Vector3(0, CanvasHeight, 0); }
    }
}

public static class WSGPSDataParser
{
    /// <summary>
    /// The first line holds "width,height" for the canvas, and each later line holds "name,x,y".
    /// Fields past these are ignored and '\r' is skipped. A last line without '\n' is given one.
    /// </summary>
    public static List<WSGPSData> ParsePhotoshopData(string data)
    {
        // Without a trailing newline, the last line would never reach the newline branch and its
        // record would be dropped.
        if (!data.EndsWith("\n")) data += "\n";
        List<WSGPSData> parsedPSData = new List<WSGPSData>();

        string spriteName = string.Empty;
        string xPos = string.Empty;
        string yPos = string.Empty;
        // Counts commas on the current line to pick which field the next character goes to; it
        // resets at each newline.
        int commaCount = 0;

        string canvasWidth = string.Empty;
        string canvasHeight = string.Empty;
        bool canvasGrabbed = false;

        float cWidth = 0;
        float cHeight = 0;

        for (int i = 0; i < data.Length; ++i)
        {
            char c = data[i];

            if (c == ',')
                commaCount++;
            else if (c == '\n')
            {
                commaCount = 0;
                // Example: for the text 800,600 then bg,10,20 on the next line, the first newline
                // sets an 800 by 600 canvas and the second adds bg at x 10, y 20 with that canvas.
                if (!canvasGrabbed)
                {
                    canvasGrabbed = true;
                    // Convert.ToSingle parses using the invariant culture and throws on empty or
                    // malformed text, such as a missing field.
                    cWidth = System.Convert.ToSingle(canvasWidth, System.Globalization.CultureInfo.InvariantCulture);
                    cHeight = System.Convert.ToSingle(canvasHeight, System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    parsedPSData.Add(new WSGPSData(spriteName, System.Convert.ToSingle(xPos, System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToSingle(yPos, System.Globalization.CultureInfo.InvariantCulture), cWidth, cHeight));
                    // The per-line buffers are cleared after each record, but the canvas values
                    // carry over to every later record.
                    spriteName = string.Empty;
                    xPos = string.Empty;
                    yPos = string.Empty;
                }
            }
            else if(c != '\r')
            {
                if (!canvasGrabbed)
                {
                    if (commaCount == 0)
                        canvasWidth += c;
                    else if (commaCount == 1)
                        canvasHeight += c;
                }
                else
                {
                    if (commaCount == 0)
                        spriteName += c;
                    else if (commaCount == 1)
                        xPos += c;
                    else if (commaCount == 2)
                        yPos += c;
                }
            }
        }
        
        return parsedPSData;
    }

    public static List<string> GetSpriteNamesFromParsedData(List<WSGPSData> parsedData)
    {
        List<string> spriteNames = new List<string>();

        for (int i = 0; i < parsedData.Count; ++i)
        {
            // Keeps the parsed order and any duplicate names; an empty list gives an empty result.
            spriteNames.Add(parsedData[i].SpriteName);
        }

        return spriteNames;
    }
}
