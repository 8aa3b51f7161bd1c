/*
 * Holds the game-wide constants for the battle and menu UI (status popup text, difficulty
 * multipliers, inline color codes, font and sprite names, layers, font sizes and colors) and small
 * helpers built on them. GetFontSize turns a size into a text scale relative to MAX_FONT_SIZE. The
 * difficulty helpers map a Difficulty to a multiplier, to a display percentage and to a tooltip
 * that embeds that percentage. SetHPText and SetMPText write a character's current value into a
 * text mesh, colored by how much remains. The Color fields are static but not readonly, so any
 * assignment changes them for every later reader.
 */
using UnityEngine;

public static class DemonRebellionStatic
{
	/// <summary>
	/// Battle UI, effects, literals
	/// </summary>
	public const string CYCLEINFO_ATK_UP_STR = "+ATK";
	public const string CYCLEINFO_ATK_DOWN_STR = "-ATK";
	public const string CYCLEINFO_DEF_UP_STR = "+DEF";
	public const string CYCLEINFO_DEF_DOWN_STR = "-DEF";
	public const string CYCLEINFO_CRIT_UP_STR = "+CRIT";
	public const string CYCLEINFO_CRIT_DOWN_STR = "-CRIT";
	public const string CYCLEINFO_MAG_UP_STR = "+MAG";
	public const string CYCLEINFO_MAG_DOWN_STR = "-MAG";
	public const string CYCLEINFO_SPD_UP_STR = "+SPD";
	public const string CYCLEINFO_SPD_DOWN_STR = "-SPD";
	public const string CYCLEINFO_POISONED_STR = "POISONED";
	public const string CYCLEINFO_BURNED_STR = "BURNED";
	public const string CYCLEINFO_STOPPED_STR = "STOPPED";
	public const string CYCLEINFO_PARALYZED_STR = "PARALYZED";
	public const string CYCLEINFO_CONFUSED_STR = "CONFUSED";
	public const string CYCLEINFO_PROVOKED_STR = "PROVOKED";
	public const string CYCLEINFO_FROZEN_STR = "FROZEN";
	public const string CYCLEINFO_DEFEND_STR = "DEFENDING";
	public const string CYCLEINFO_BERSERK_STR = "BERSERK";
	public const string CYCLEINFO_STAT_POINT_STR = "STAT POINTS!";
	public const string CYCLEINFO_SKILL_POINT_STR = "SKILL POINTS!";
	public const string RESIST_STR = "RESISTED";
	public const string CURE_STR = "CURED";

	/// <summary>
	/// These are read through GetDifficultyValue. GetDifficultyValueToDisplay hard-codes the
	/// matching percentage, (1 − multiplier) × 100, so 0.75 shows 25 and 1.25 shows −25. Changing a
	/// value here leaves the tooltips unchanged.
	/// </summary>
	public const float EXPERIENCED_DIFFICULTY 	= 1.0f;
	public const float BEGINNER_DIFFICULTY		= 0.75f;
	public const float NEWBIE_DIFFICULTY	= 0.5f;
	public const float VETERAN_DIFFICULTY		= 1.25f;
	public const float PERMADEATH_DIFFICULTY    = 1.0f;


	/// <summary>
	/// Inline colors are text codes, a ^C prefix followed by eight hex digits, so they can be
	/// concatenated into strings.
	/// </summary>
	public const string LOCKED_INLINE_COLOR 	= "^C979797FF";
	public const string INSUFFICIENT_POINT_COLOR = "^CFF0000FF";
	public const string BUFF_INLINE_COLOR 		= "^C58CEFFFF";
	public const string DEBUFF_INLINE_COLOR		= "^CFF3A3EFF";
	public const string MENU_ITEM_FONT 			= "MyraidPro_Bolddata";
	public const string MENU_HEADING_FONT 		= "MyraidPro_Bolddata";
	public const string MENU_ITEM_FONT_SELECTED = "MyraidPro_BoldItalicdata";
	public const string BATTLE_PORTRAIT_INFO_FONT = "MyraidProLight_BoldItalicStrokedata";
	public const string BATTLE_PORTRAIT_HPMP_FONT = "MyraidPro_BoldItalicStrokedata";
	public const string DAMAGE_FONT = "MyraidProLight_BoldItalicStrokedata";

	public const string WHITESQUARE_SLICE_SPRITE = "GUI01_whitesquare";
	public const string BUFF_ICON_IMG_NAME = "GUI01_Buff_Icon";
	public const string DEBUFF_ICON_IMG_NAME = "GUI01_Debuff_Icon";

	public const string DIM_SORT_LAYER = "Dim";
	public const string UI_SORT_LAYER = "UI";
	public const string POPUP_UI_SORT_LAYER = "PopupUI";
	public const string VFX_SORT_LAYER = "VFX";

	public const int GAMEOBJECT_UI_LAYER = 5;
	public const int GAMEOBJECT_VFX_LAYER = 8;
	/// <summary>
	/// GetFontSize divides these sizes by MAX_FONT_SIZE. For example, 33.33 becomes a scale of
	/// about 0.476 on y and z and 0.506 on x.
	/// </summary>
	public const float MENU_ITEM_FONT_SIZE = 33.33f;
	public const float STAT_TITLE_FONT_SIZE = 27f;
	public const float STAT_FONT_SIZE = 34f;
	public const float PORTRAIT_INFO_SIZE = 30f;
	public const float PORTRAIT_HPMP_SIZE = 28f;
	public const float MENU_HEADING_FONT_SIZE = 40f;
	public const float COMMAND_MENU_FONT_SIZE = 50f;
	/// <summary>
	/// At 80 this exceeds MAX_FONT_SIZE (70). GetFontSize clamps it to scale 1 and logs an error
	/// unless allowGreaterThanMaxSize is true, in which case it gives about 1.143 (1.173 on x).
	/// </summary>
	public const float DAMAGE_TEXT_FONT_SIZE = 80f;

	public const float SHAKE_DURATION = 0.5f;

	public const float MAX_FONT_SIZE = 70f;
	public const float MENU_PADDING = 10f;
	/// <summary>
	/// GetFontSize adds this to the x scale only, so every text's x scale is a fixed 0.03 larger
	/// than its y scale.
	/// </summary>
	public const float FONT_X_OFFSET_SCALE = 0.03f;
	public const float BATTLE_MAP_WIDTH = 5622f;
	public const float BATTLE_MAP_HEIGHT = 1900f;
	public const int UI_LAYER_MASK = 5;

	/// <summary>
	/// Colors
	/// </summary>
	public static Color BACKLINE_COLOR	= new Color(0.6823530f, 0.6823530f, 0.6823530f);
	/// <summary>
	/// The map node colors below read these theme colors during static initialization, which runs
	/// in textual order. Moving these lines below their readers would hand those readers all-zero
	/// colors.
	/// </summary>
	public static Color THEME_MAIN_COLOR = new Color(0.9843137f, 0.6862745f, 0.3647059f, 1f);
	public static Color THEME_INNER_COLOR = new Color(0, 0, 0, 0.7843137f);

	public static Color MENU_HEADING_COLOR = Color.black;
	public static Color MENU_ITEM_SELECTED_COLOR = Color.black;
	public static Color MENU_ITEM_COLOR = Color.white;

	public static Color MAPNODE_BORDER_COLOR = Color.black;
	public static Color MAPNODE_INACTIVE_COLOR = new Color(0.1294118f, 0.1294118f, 0.1294118f, 0);
	/// <summary>
	/// Color is a struct, so this copies THEME_MAIN_COLOR once at type initialization. Later
	/// assignments to THEME_MAIN_COLOR do not reach it.
	/// </summary>
	public static Color MAPNODE_ACTIVE_COLOR = THEME_MAIN_COLOR;
	public static Color MAPNODE_CURRENT_LOCATION_COLOR = Color.green;
	/// <summary>
	/// Only the alpha of THEME_INNER_COLOR (0.7843137) is taken, giving black at that opacity. Like
	/// MAPNODE_ACTIVE_COLOR, it is a one-time copy.
	/// </summary>
	public static Color MAPNODE_COVER_COLOR = new Color(0,0,0,THEME_INNER_COLOR.a);

	public static Color PORTRAIT_BG_COLOR = new Color(0, 0, 0, 0.6666667f);
	public static Color PORTRAIT_ENEMY_COLOR = new Color(0.8313726f, 0.3490196f, 0.3490196f, 1f);
	public static Color PORTRAIT_INFO_COLOR = Color.white;
	public static Color COMMAND_MENU_ACTIVE_COLOR = Color.white;

	public static Color HP_BAR_COLOR	= new Color(1f,0.7764706f,0f,1f);
	public static Color HP_COLOR = Color.white;
	public static Color HP_LOW_COLOR = Color.red;
	public static Color HP_MED_COLOR = Color.yellow;
	public static Color MP_COLOR = Color.white;
	public static Color MP_BAR_COLOR = new Color(0f,0.8235294f,1f,1f);

	public static Color DIM_COLOR = new Color(0,0,0,0.5647059f);
	public static Color ENEMY_SELECTED_COLOR = new Color(0.8313726f, 0.3490196f, 0.3490196f, 1f);
	public static Color BAR_BG_COLOR = Color.black;

	public static Color DEAD_PORTRAIT_COLOR = new Color(0.3333333f, 0.3333333f, 0.3333333f, 1f);
	public static Color BUFF_PORTRAIT_COLOR = new Color(0.345098f, 0.8117647f, 1f, 1f);
	public static Color DEBUFF_PORTRAIT_COLOR = new Color(1f,0.227451f,0.2431373f,1);

	public static Color FREEZE_COLOR 	= new Color(0.1098039f, 0.6705883f, 1f, 1f);
	public static Color PARALYZE_COLOR 	= Color.yellow;
	public static Color CONFUSED_COLOR 	= new Color(0.5764706f, 0.1686275f, 1f, 1f);
	public static Color STOPPED_COLOR	= new Color(0.945098f, 0.6039216f, 1f, 1f);
	/// <summary>
	/// Methods
	/// </summary>
	public static Vector3 GetFontSize(float fontSize, bool allowGreaterThanMaxSize = false)
	{
		var fSize = fontSize;

		// Sizes above MAX_FONT_SIZE are clamped to scale 1 and logged as an error unless the caller
		// passes true, in which case the scale may exceed 1.
		if(!allowGreaterThanMaxSize)
		{
			if(fSize > MAX_FONT_SIZE)
			{
				fSize = MAX_FONT_SIZE;
				UnityEngine.Debug.LogError("Font is larger than max font size. Setting font to match MAX_FONT_SIZE. Set parameter to true or change font size.");
			}
		}

		// The scale is the size's fraction of MAX_FONT_SIZE, with FONT_X_OFFSET_SCALE added on x
		// only. For example, 35 gives (0.53, 0.5, 0.5), and 140 with the flag set gives (2.03, 2,
		// 2). A size of 0 gives (0.03, 0, 0), and negative sizes pass through unchanged.
		var scaler = fSize / MAX_FONT_SIZE;
		return new Vector3(scaler + FONT_X_OFFSET_SCALE,
			               scaler ,
						   scaler );
	}

	/// <summary>
	/// Any value outside the five listed cases, such as an out-of-range cast integer, falls back to
	/// the Experienced 1.0 instead of throwing.
	/// </summary>
	public static float GetDifficultyValue(Difficulty difficulty)
	{
		switch(difficulty)
		{
			case Difficulty.Experienced:
				return DemonRebellionStatic.EXPERIENCED_DIFFICULTY;
			case Difficulty.Beginner:
				return DemonRebellionStatic.BEGINNER_DIFFICULTY;
			case Difficulty.Newbie:
				return DemonRebellionStatic.NEWBIE_DIFFICULTY;
			case Difficulty.Veteran:
				return DemonRebellionStatic.VETERAN_DIFFICULTY;
			case Difficulty.Permadeath:
				return DemonRebellionStatic.PERMADEATH_DIFFICULTY;
			default:
				return DemonRebellionStatic.EXPERIENCED_DIFFICULTY;
		}
	}

	/// <summary>
	/// Returns the percentage shown in tooltips, positive for less damage and negative for more,
	/// and 0 for unknown values. The numbers are literals rather than values computed from
	/// GetDifficultyValue, so the two switches match only by hand.
	/// </summary>
	public static float GetDifficultyValueToDisplay(Difficulty difficulty)
	{
		switch(difficulty)
		{
			case Difficulty.Experienced:
				return 0.0f;
			case Difficulty.Beginner:
				return 25.0f;
			case Difficulty.Newbie:
				return 50.0f;
			case Difficulty.Veteran:
				return -25.0f;
			case Difficulty.Permadeath:
				return 0.0f;
			default:
				return 0.0f;
		}
	}

	/// <summary>
	/// Appends to an empty string, one branch per difficulty, and a value matching no branch
	/// returns the empty string. Only Beginner, Newbie and Veteran embed the percentage. For
	/// Beginner the tooltip reads "Enemies do 25% less damage to you."
	/// </summary>
	public static string GetDifficultyTooltip(Difficulty difficulty)
	{
		var tooltip = string.Empty;
		//normal
		if(difficulty == Difficulty.Experienced)
		{
			tooltip += "Recommended. Normal Mode.\n"+
					  "\nYou can change the difficulty in-game.\n" +
					  "\nFor players who are experienced, loves, and understands the core fundamentals of a JRPG or turn-based combat games.";
		}
		else if(difficulty == Difficulty.Beginner)
		{
			tooltip += "Easy Mode.\n"+
					  "\nYou can change the difficulty in-game.\n" +
					  "\nFor players who usually find 'Experienced' or 'Normal' difficulty hard.\n" +
					  "\nEnemies do "+DemonRebellionStatic.GetDifficultyValueToDisplay(difficulty)+ 
					  "% less damage to you.";
		}
		else if(difficulty == Difficulty.Newbie)
		{
			tooltip += "Very Easy Mode.\n"+
					  "\nYou can change the difficulty in-game.\n" +
					  "\nFor players who usually find the 'Easy' difficulty hard.\n" +
					  "\nEnemies do "+DemonRebellionStatic.GetDifficultyValueToDisplay(difficulty)+ 
					  "% less damage to you.";
		}
		else if(difficulty == Difficulty.Veteran)
		{
			tooltip += "Hard Mode.\n"+
					  "\nYou can change the difficulty in-game.\n" +
					  "\nFor players who are extremely experienced in the genre and likes to overcome unfair battles, or finds the 'Experienced' difficulty too easy.\n" +
					  "\nEnemies do "+DemonRebellionStatic.GetDifficultyValueToDisplay(difficulty) * -1.0f+ 
					  "% more damage to you.";
		}
		else if(difficulty == Difficulty.Permadeath)
		{
			tooltip += "'Experienced' difficulty with Permadeath. Not recommended for first playthrough.\n"+
					  "\nYou CANNOT change the difficulty in-game.\n" +
					  "\nFor hardcore players and for those who wants a challenge on their second playthrough.\n" +
					  "\n1. When all your party members die, you will return to the title screen, and you will be unable to load your Permadeath save file.\n" +
					  "\n2. Manual save is disabled. The game will automatically save for you.\n"+
					  "\n3. The game will only save after you complete the Prologue.\n" +
					  "\n4. You can't escape.";
		}

		return tooltip;
	}

	/// <summary>
	/// Shows only the current HP, colored by hpInPercent as a fraction: above 0.5 it is white,
	/// above 0.25 yellow, otherwise red. Values on a boundary fall to the lower band, so exactly
	/// 0.5 is yellow and exactly 0.25 is red.
	/// </summary>
	public static void SetHPText(Character character, WSGTextMesh hpTM)
	{
		var hp = character.currentHP.ToString();

		if(character.hpInPercent > 0.5f)
		{
			hpTM.SetColorAndText(hp, DemonRebellionStatic.HP_COLOR);
		}
		else if(character.hpInPercent > 0.25f)
		{
			hpTM.SetColorAndText(hp, DemonRebellionStatic.HP_MED_COLOR);
		}
		else
		{
			hpTM.SetColorAndText(hp, DemonRebellionStatic.HP_LOW_COLOR);
		}
	}

	/// <summary>
	/// Uses the same thresholds and the same HP palette (HP_COLOR, HP_MED_COLOR, HP_LOW_COLOR) as
	/// SetHPText, driven by mpInPercent.
	/// </summary>
	public static void SetMPText(Character character, WSGTextMesh mpTM)
	{
		var mp = character.currentMP.ToString();

		if(character.mpInPercent > 0.5f)
		{
			mpTM.SetColorAndText(mp, DemonRebellionStatic.HP_COLOR);
		}
		else if(character.mpInPercent > 0.25f)
		{
			mpTM.SetColorAndText(mp, DemonRebellionStatic.HP_MED_COLOR);
		}
		else
		{
			mpTM.SetColorAndText(mp, DemonRebellionStatic.HP_LOW_COLOR);
		}
	}
}
