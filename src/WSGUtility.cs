using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Small helpers for enums, display text, chat choices and the save folder.
/// </summary>
public static class WSGUtility
{
    // Length of an inline colour code such as "^CFF0000FF".
    private const int INLINE_COLOR_LENGTH = 10;
    // Chat text is "prompt#choice#choice...": the prompt may be empty.
    private const char CHOICE_SEPARATOR = '#';

    public static int GetEnumLength(Type enumType)
    {
        return Enum.GetValues(enumType).Length;
    }

    /// <summary>
    /// The mesh's text with line breaks put between words so no line is wider than maxWidth, as
    /// the mesh measures it. Existing line breaks are kept; a single word wider than maxWidth
    /// stays on its own line.
    /// </summary>
    public static string GetFormatedParagraph(WSGTextMesh textMesh, float maxWidth)
    {
        List<string> lines = new List<string>();
        foreach (string paragraph in textMesh.text.Split('\n'))
        {
            string line = string.Empty;
            foreach (string word in paragraph.Split(' '))
            {
                string longerLine = line.Length == 0 ? word : line + " " + word;
                if (line.Length > 0 && textMesh.GetEstimatedBounds(longerLine).size.x > maxWidth)
                {
                    lines.Add(line);
                    line = word;
                }
                else
                {
                    line = longerLine;
                }
            }
            lines.Add(line);
        }
        return string.Join("\n", lines);
    }

    /// <summary>
    /// "UpgradeStats" gives "Upgrade Stats" and "Alpha1" gives "Alpha 1". Only a lower-case letter
    /// followed by a capital or a digit is split, so inline colour codes are left whole.
    /// </summary>
    public static string SpaceBtwnCapAndNums(string str)
    {
        return Regex.Replace(str, "([a-z])([A-Z0-9])", "$1 $2");
    }

    /// <summary>
    /// Drops a leading inline colour code, e.g. "^C979797FFLuna" gives "Luna".
    /// </summary>
    public static string RemoveInlineInitial(string str)
    {
        if (str.StartsWith("^C") && str.Length >= INLINE_COLOR_LENGTH)
            return str.Substring(INLINE_COLOR_LENGTH);
        return str;
    }

    public static string GetKMKeyString(KeyCode keyCode)
    {
        return SpaceBtwnCapAndNums(keyCode.ToString());
    }

    public static string GetSavePath()
    {
        return Application.persistentDataPath + "/";
    }

    public static string[] ParseChoices(string str)
    {
        string[] parts = str.Split(CHOICE_SEPARATOR);
        string[] choices = new string[parts.Length - 1];
        Array.Copy(parts, 1, choices, 0, choices.Length);
        return choices;
    }

    public static string ParseChoicesText(string str)
    {
        return str.Substring(0, str.IndexOf(CHOICE_SEPARATOR));
    }

    public static string GetYesOrNo(this bool value)
    {
        return value ? "Yes" : "No";
    }

    public static bool GetBool(this string value)
    {
        return value.ToLower().Equals("yes");
    }
}
