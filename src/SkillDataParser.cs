/*
 * Turns comma-separated skill table text into ParsedSkillData objects, one per row after a single
 * header line. ParseSkillData walks the text one character at a time and appends each character to
 * the buffer of the current column. At each line end it converts the buffers into one object and
 * clears them for the next row. GetIntArray and GetPowers split the per-level columns into arrays
 * sized by the row's max skill level. Name, type and usage columns are mapped to enum members by
 * name lookups. Short per-level lists and unknown names are logged through Unity's Debug and
 * filled with defaults, while malformed numbers make Convert throw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class SkillDataParser
{
    /// <summary>
    /// Number of leading lines skipped before any row is parsed; with 1, everything up to and
    /// including the first '\n' is dropped.
    /// </summary>
    private const int NUMBER_OF_LINES_TO_IGNORE = 1;
    
    public static List<ParsedSkillData> ParseSkillData(string data)
    {
        // Empty input becomes just "\n", which is consumed as the header's end, so the result is
        // an empty list; null input throws from EndsWith.
        if (!data.EndsWith("\n")) data += "\n";
        List<ParsedSkillData> skillDataToReturn = new List<ParsedSkillData>();
        // Each buffer collects the characters of one column of the current row and is emptied once
        // the row is built.
        string skillNameString = string.Empty;
        string skillTypeString = string.Empty;
        string descriptionString = string.Empty;
        string useInCombatString = string.Empty;
        string maxSkillLevelString = string.Empty;
        string enemyExpForLevelString = string.Empty;
        string cooldownString = string.Empty;
        string powerString = string.Empty;
        string usableString = string.Empty;
        string usageString = string.Empty;
        string spriteString = string.Empty;
        string partnerEquipableString = string.Empty;
        string bonusHitpointsString = string.Empty;
        string bonusAttackString = string.Empty;
        string bonusDefenseString = string.Empty;
        string bonusSpeedString = string.Empty;

        // indexBeingRead is the zero-based column being filled, lineBeingRead is only advanced
        // while the header is skipped, and isTextType is true between an opening and a closing
        // quote.
        int indexBeingRead = 0;
        int lineBeingRead = 1;
        bool isTextType = false;
        // A row is only added when its '\n' is reached; a final row was given one above.
        for (int i = 0; i < data.Length; ++i)
        {
            char currentChar = data[i];
            
            // Ignore first line
            if (lineBeingRead <= NUMBER_OF_LINES_TO_IGNORE)
            {
                if (currentChar == '\n')
                {
                    lineBeingRead++;
                }
                
                continue;
            }
            
            // If inside quotes, don't acknowledge commas
            if (currentChar == ',' && !isTextType)
            {
                // Commas are never stored, so a column with no text between two commas keeps an
                // empty buffer.
                indexBeingRead++;
                continue;
            }
            else if (currentChar == '"')
            {
                // Quote characters are dropped and only flip the mode, so a quoted "5,4,3" reaches
                // its column as 5,4,3 and an empty pair "" adds nothing.
                isTextType = !isTextType;
                continue;
            }
            else if (currentChar == '\n')
            {
                indexBeingRead = 0;
                // Max level sizes every per-level array; an empty or non-numeric field makes
                // Convert.ToInt32 throw FormatException, so no blank rows may follow the header.
                int maxSkillLevel = Convert.ToInt32(maxSkillLevelString);
                // An empty attack bonus becomes 0 and an empty defense bonus copies attack, so
                // "2.5" with a blank defense gives 2.5 for both.
                float bonusAttack = string.IsNullOrEmpty(bonusAttackString) ? 0f : Convert.ToSingle(bonusAttackString, CultureInfo.InvariantCulture);
                float bonusDefense = string.IsNullOrEmpty(bonusDefenseString)
                    ? bonusAttack
                    : Convert.ToSingle(bonusDefenseString, CultureInfo.InvariantCulture);
                // The usable and in-combat flags are true only for the exact text "1"; the
                // partner, hitpoints and speed columns are passed on as raw strings.
                skillDataToReturn.Add(
                    new ParsedSkillData(GetSkillNameEnum(skillNameString), GetSkillTypeEnum(skillTypeString),
                        descriptionString, spriteString, Convert.ToInt32(maxSkillLevelString), GetIntArray(maxSkillLevel, enemyExpForLevelString),
                        GetIntArray(maxSkillLevel, cooldownString),
                        GetPowers(maxSkillLevel, powerString), usableString.Equals("1"),
                        GetUsageEnum(usageString),
                        useInCombatString.Equals("1"), partnerEquipableString, bonusHitpointsString, bonusAttack,
                        bonusDefense, bonusSpeedString));
                // Every buffer is cleared so that a row with fewer columns does not inherit values
                // from the row before it.
                skillNameString = string.Empty;
                skillTypeString = string.Empty;
                descriptionString = string.Empty;
                spriteString = string.Empty;
                maxSkillLevelString = string.Empty;
                enemyExpForLevelString = string.Empty;
                cooldownString = string.Empty;
                powerString = string.Empty;
                usableString = string.Empty;
                usageString = string.Empty;
                useInCombatString = string.Empty;
                partnerEquipableString = string.Empty;
                bonusHitpointsString = string.Empty;
                bonusAttackString = string.Empty;
                bonusDefenseString = string.Empty;
                bonusSpeedString = string.Empty;
                continue;
            }
            // Ignore carriage returns
            else if (currentChar == '\r')
            {
                // Dropping '\r' lets CRLF line endings parse the same as '\n' endings.
                continue;
            }
            
            // Columns past index 15 match no case, so their characters are discarded.
            switch (indexBeingRead)
            {
                case 0:
                    skillNameString += currentChar;
                    break;
                case 1:
                    skillTypeString += currentChar;
                    break;
                case 2:
                    descriptionString += currentChar;
                    break;
                case 3:
                    spriteString += currentChar;
                    break;
                case 4:
                    maxSkillLevelString += currentChar;
                    break;
                case 5:
                    enemyExpForLevelString += currentChar;
                    break;
                case 6:
                    cooldownString += currentChar;
                    break;
                case 7:
                    powerString += currentChar;
                    break;
                case 8:
                    usableString += currentChar;
                    break;
                case 9:
                    usageString += currentChar;
                    break;
                case 10:
                    useInCombatString += currentChar;
                    break;
                case 11:
                    partnerEquipableString += currentChar;
                    break;
                case 12:
                    bonusHitpointsString += currentChar;
                    break;
                case 13:
                    bonusAttackString += currentChar;
                    break;
                case 14:
                    bonusDefenseString += currentChar;
                    break;
                case 15:
                    bonusSpeedString += currentChar;
                    break;
            }
        }

        return skillDataToReturn;
    }

    /// <summary>
    /// Splits a comma list into exactly maxSkillLevel ints, one per level from index 0; for
    /// example, maxSkillLevel 3 with "5,4" gives [5,4,0] and logs 2 and 3, while a fourth entry
    /// would throw IndexOutOfRangeException.
    /// </summary>
    private static int[] GetIntArray(int maxSkillLevel, string intData)
    {
        int[] intArrayToReturn = new int[maxSkillLevel];
        string currentString = string.Empty;
        int intsIndex = 0;
        for (int i = 0; i < intData.Length; ++i)
        {
            char currentChar = intData[i];
            if (currentChar == ',')
            {
                // An empty entry, as in "5,,3", makes Convert.ToInt32 throw FormatException.
                intArrayToReturn[intsIndex] = Convert.ToInt32(currentString);
                intsIndex++;
                currentString = string.Empty;
                continue;
            }
            else
            {
                currentString += currentChar;
            }
        }

        // The last entry has no trailing comma, so it is stored here; with a trailing comma
        // nothing is pending.
        if (!string.IsNullOrEmpty(currentString))
        {
            intArrayToReturn[intsIndex] = Convert.ToInt32(currentString);
            intsIndex++;
            currentString = string.Empty;
        }

        // Fewer entries than levels are only logged, and the unfilled slots stay 0.
        if (intsIndex != maxSkillLevel)
        {
            Debug.Log($"GetIntArray - intArrayToReturn is not equal to maxSkillLevel. Missing data? | {intsIndex} and {maxSkillLevel}");
        }
            
        return intArrayToReturn;
    }
    
        /// <summary>
        /// Same rules as GetIntArray, but for float powers, read with a dot as the decimal
        /// separator.
        /// </summary>
        private static float[] GetPowers(int maxSkillLevel, string floatData)
    {
        // A maxSkillLevel of 0 gives an empty array, and any entry then throws
        // IndexOutOfRangeException.
        float[] powers = new float[maxSkillLevel];
        string currentString = string.Empty;
        int powersIndex = 0;
        for (int i = 0; i < floatData.Length; ++i)
        {
            char currentChar = floatData[i];
            if (currentChar == ',')
            {
                powers[powersIndex] = Convert.ToSingle(currentString, CultureInfo.InvariantCulture);
                powersIndex++;
                currentString = string.Empty;
                continue;
            }
            else
            {
                currentString += currentChar;
            }
        }

        if (!string.IsNullOrEmpty(currentString))
        {
            powers[powersIndex] = Convert.ToSingle(currentString, CultureInfo.InvariantCulture);
            powersIndex++;
            currentString = string.Empty;
        }

        if (powersIndex != maxSkillLevel)
        {
            Debug.Log($"GetPowers - powersIndex is not equal to maxSkillLevel. Missing data? | {powersIndex} and {maxSkillLevel}");
        }
            
        return powers;
    }

    /// <summary>
    /// Compares each member's upper-cased name with the input as given, so only upper-case input
    /// can match; anything else logs an error and falls back to Usage.NONE.
    /// </summary>
    public static Usage GetUsageEnum(string usage)
    {
        // Each index from 0 up to WSGUtility.GetEnumLength's result is cast to the enum, so only
        // members whose values lie in that range can be found.
        for (int i = 0; i < WSGUtility.GetEnumLength(typeof(Usage)); ++i)
        {
            if (((Usage) i).ToString().ToUpper().Equals(usage))
            {
                return (Usage) i;
            }
        }
        
        Debug.LogError($"Cannot find usage: {usage}. Returning Usage.None. Fix this.");
        return Usage.NONE;
    }
    
    /// <summary>
    /// Both sides are upper-cased, so the match ignores case; an unknown name logs an error and
    /// returns SkillNames.Heal.
    /// </summary>
    public static SkillNames GetSkillNamesEnum(string skillName)
    {
        for (int i = 0; i < WSGUtility.GetEnumLength(typeof(SkillNames)); ++i)
        {
            if (((SkillNames) i).ToString().ToUpper().Equals(skillName.ToUpper()))
            {
                return (SkillNames) i;
            }
        }
        
        Debug.LogError($"Cannot find SkillNames: {skillName}. Returning SkillNames.Heal. Fix this.");
        return SkillNames.Heal;
    }
    
        /// <summary>
        /// The member name is upper-cased but the input is not, so only upper-case input matches;
        /// otherwise this logs and returns SkillType.Defensive.
        /// </summary>
        public static SkillType GetSkillTypeEnum(string skillType)
    {
        for (int i = 0; i < WSGUtility.GetEnumLength(typeof(Usage)); ++i)
        {
            if (((SkillType) i).ToString().ToUpper().Equals(skillType))
            {
                return (SkillType) i;
            }
        }
        
        Debug.LogError($"Cannot find usage: {skillType}. Returning Usage.Defensive. Fix this.");
        return SkillType.Defensive;
    }
    
    /// <summary>
    /// ParseSkillData uses this for the name column; it ignores case like GetSkillNamesEnum, but an
    /// unknown name falls back to SkillNames.Attack_Up.
    /// </summary>
    public static SkillNames GetSkillNameEnum(string skillName)
    {
        for (int i = 0; i < WSGUtility.GetEnumLength(typeof(SkillNames)); ++i)
        {
            if (((SkillNames) i).ToString().ToUpper().Equals(skillName.ToUpper()))
            {
                return (SkillNames) i;
            }
        }
        
        Debug.LogError($"Cannot find usage: {skillName}. Returning SkillNames.Attack_Up. Fix this.");
        return SkillNames.Attack_Up;
    }
}
