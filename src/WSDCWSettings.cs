/*
 * Holds every player-facing option (keyboard bindings, controller mode and inversion flags, master
 * and per-clip volumes, display, inn, help-button and reminder choices) and persists them as one
 * XML file. The menu reads three dictionaries keyed by setting codes, then sends a code back with
 * the chosen text to ApplySettings or with nothing to ResetSettings, and both switch on those same
 * code strings. The controls getters turn the mode and inversion flags into input name strings.
 * LoadGameOptions deserializes the file or falls back to a fresh instance, and SaveGameOptions
 * overwrites it. Both the constructor and the apply and reset paths reach into the
 * PlayerController, DemonRebellion and MenuController singletons, so those must exist before any
 * of them run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
/// <summary>
/// WSDCW settings. Handles all configurations changed at the start of the game and in config menu.
/// All configurations that require a change in the config menu must be defined in this file for the menu to update properly.
/// The configurations that is defined in GetGameplaySettingList, GetKMControlSettingList, and GetSoundControlSettingList will be shown in the configuration menu.
/// Adding a configuration.
/// 1. Choose whether or not the configuration would need to be updated in-game when you select/hover the configuration.
///	2. Choose what class the configuration to appear in (Gameplay, KM/Controller, Sound)
///	3. Define the configuration value
///	4. Add options to read the configuration value
///	5. Add a configuration display to the correct list. Developer must make sure there are 3 definitions to read: the current value being set, the value to change to, and the message that appears in the menu.
///	6. In the ApplySettings, add the configuration code. The code must be the value.
///	7. In the ResetSettings, add the configuration code and what the default value is to reset to.
///	8. In MenuController, add the configuration code and what needs to happen when the configuration values changes.
///	9. Test!
/// </summary>

[System.Xml.Serialization.XmlRootAttribute("WSDCWS_Config_Settings")]
public class WSDCWSettings
{

	public const int NUM_OF_CONFIG_THAT_IS_NOT_KEYKEY_CONFIG = 5;	// Adding a new config not keykey config? Increase this value.

	// Developer: Defaults to be set on game's first start up.
	private const KeyCode MOVE_UP_KEY = KeyCode.UpArrow;
	/// <summary>
	/// These key defaults also fill the second (default) slot of the KM_* menu entries and are what
	/// ResetSettings restores, so changing one moves the first-run value, the menu's default and
	/// the reset target together.
	/// </summary>
	private const KeyCode MOVE_DOWN_KEY = KeyCode.DownArrow;
	private const KeyCode MOVE_RIGHT_KEY = KeyCode.RightArrow;
	private const KeyCode MOVE_LEFT_KEY = KeyCode.LeftArrow;
	private const KeyCode CONFIRM_KEY = KeyCode.Z;
	private const KeyCode BACK_KEY = KeyCode.X;
	private const KeyCode CLASS_SKILL_1_KEY = KeyCode.S;
	private const KeyCode CLASS_SKILL_2_KEY = KeyCode.D;
	private const KeyCode CLASS_SKILL_3_KEY = KeyCode.F;
	private const KeyCode CLASS_SKILL_4_KEY = KeyCode.G;

	private const KeyCode SOUL_MERGE = KeyCode.Alpha4;

	private const string MINDY_HEX_COLOR = "FD9AC1";
	private const string MINZY_HEX_COLOR = "E0ABFF";

	/// <summary>
	/// Used in three places: the constructor, the default slot of the InnRestDuration entry and
	/// ResetSettings.
	/// </summary>
	private const InnDuration INN_DURATION = InnDuration.Half;
	private const HelpButtonConfig COMBAT_HELP_BUTTON = HelpButtonConfig.Prologue;

	/// <summary>
	/// The Scale entry in GetGameplaySettingList writes StretchToFit into its default slot directly
	/// instead of reading this constant.
	/// </summary>
	private const tk2dCameraResolutionOverride.AutoScaleMode SCALE_MODE = tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit;

	/// <summary>
	/// Input names that the controls getters hand out as plain strings, so each must match the
	/// consuming input setup character for character.
	/// </summary>
	private const string PS4_DPAD_X_KEY = "PS4 DPadX";
	private const string PS4_DPAD_X_INVERT_KEY = "PS4 DPadX Invert";
	private const string PS4_DPAD_Y_KEY = "PS4 DPadY";
	private const string PS4_CONFIRM_KEY = "PS4 Confirm";
	private const string PS4_ESCAPE_KEY = "PS4 Escape";
	private const string PS4_DPAD_Y_MAC_KEY = "Mac PS4 DPadY";
	private const string PS4_CONFIRM_LINUX_KEY = "Linux PS4 Confirm";
	private const string PS4_ESCAPE_LINUX_KEY = "Linux PS4 Escape";

	private const string XBOX_DPAD_X_KEY = "XBox DPadX";
	private const string XBOX_DPAD_X_INVERT_KEY = "XBox DPadX Invert";
	/// <summary>
	/// These Linux XBox names hold the same text as PS4 entries above, so the two controller modes
	/// share those inputs on that platform.
	/// </summary>
	private const string XBOX_DPAD_X_LINUX_KEY = "PS4 DPadX";
	private const string XBOX_DPAD_X_INVERT_LINUX_KEY = "PS4 DPadX Invert";
	private const string XBOX_DPAD_Y_KEY = "XBox DPadY";
	private const string XBOX_DPAD_Y_INVERT_KEY = "XBox DPadY Invert";
	private const string XBOX_DPAD_Y_LINUX_KEY = "Mac PS4 DPadY";
	private const string XBOX_DPAD_Y_INVERT_LINUX_KEY = "PS4 DPadY";
	private const string XBOX_DPAD_UP_MAC_KEY = "Mac XBox DPad Up";
	private const string XBOX_DPAD_DOWN_MAC_KEY = "Mac XBox DPad Down";
	private const string XBOX_DPAD_LEFT_MAC_KEY = "Mac XBox DPad Left";
	private const string XBOX_DPAD_RIGHT_MAC_KEY = "Mac XBox DPad Right";
	private const string XBOX_CONFIRM_KEY = "XBox Confirm";
	private const string XBOX_CONFIRM_MAC_KEY = "Mac XBox Confirm";
	private const string XBOX_ESCAPE_KEY = "XBox Escape";
	private const string XBOX_ESCAPE_MAC_KEY = "Mac XBox Escape";

	private const string HORIZONTAL_AXIS = "Horizontal";
	private const string HORIZONTAL_INVERT_AXIS = "Horizontal Invert";
	private const string VERTICAL_AXIS = "Vertical";
	private const string VERTICAL_INVERT_AXIS = "Vertical Invert";

	private const ControllerMode CONTROLLER_MODE = ControllerMode.XBOX_STEAM;

	/// <summary>
	/// Exposed again through DEFAULT_BGM_VOLUME and DEFAULT_SFX_VOLUME, which the sound menu and
	/// ResetSettings read.
	/// </summary>
	private const float BACKGROUND_MUSIC_VOLUME = 0.25f;
	private const float SFX_VOLUME = 0.55f;

	/// <summary>
	/// Applied through the RunInBackground property in the constructor and in ResetSettings, so
	/// Application.runInBackground follows it.
	/// </summary>
	private const bool RUN_IN_BACKGROUND = false;

	/// <summary>
	/// The menu shows these names with '_' replaced by '/', for example "XBOX/STEAM", and
	/// ApplySettings maps text back by looking for "xbox" anywhere in it; every other text becomes
	/// PS4.
	/// </summary>
	public enum ControllerMode
    {
		XBOX_STEAM,
		PS4
	}

	/// <summary>
	/// Parsed back from menu text by GetCombatButton with an exact, case-sensitive match; unmatched
	/// text becomes Never.
	/// </summary>
	public enum HelpButtonConfig
    {
		Prologue,
		Always,
		Never
    }

	/// <summary>
	/// ApplySettings maps the menu labels onto these values by substring, because the label "Yes,
	/// Hide Option 3" does not equal the member name.
	/// </summary>
	public enum DoorWarning
    {
		Yes,
		YesHideOption3,
		No
    }
	
	public enum ScreenMode
    {
		Fullscreen,
		Windowed
    }

	/// <summary>
	/// Parsed back by GetPointReminder with an exact match; unmatched text becomes Both.
	/// </summary>
	public enum PointReminder
    {
		Both,
		Stats,
		Skills,
		Disable
    }

	// File name
	private const string FILENAME = "WSDCW_Config_Settings.xml";

	/// <summary>
	/// Public fields are written to the XML as elements named after the field, and the menu codes
	/// "KM_UpKey" and so on use these same names.
	/// </summary>
	public KeyCode KM_UpKey;    // key that will need to be saved
	public KeyCode KM_DownKey;  // key that will need to be saved
	public KeyCode KM_LeftKey;  // key that will need to be saved
	public KeyCode KM_RightKey; // key that will need to be saved
	public KeyCode KM_ConfirmKey;   // key that will need to be saved
	public KeyCode KM_BackKey;  // key that will need to be saved

	/// <summary>
	/// Read by the controls region to pick which input name strings to return.
	/// </summary>
	public ControllerMode controllerMode;
	public bool invertDPadControllerY, invertDPadControllerX;
	public bool invertLeftStickYAxis, invertLeftStickXAxis;

	public DoorWarning eventDoorWarning;
	public PointReminder pointReminder;

	/// <summary>
	/// Per-track music levels, each defaulted to 0.5 by the constructor. XmlSerializer matches
	/// elements by field name, so renaming one makes a saved value be ignored on load and the
	/// constructor default kept.
	/// </summary>
	public float bgm_and_it_begins;
	public float bgm_peace_in_mind;
	public float bgm_final_adventure;
	public float bgm_new_adventure;
	public float bgm_adventure_continues;
	public float bgm_let_the_battle_begin;
	public float bgm_battle_continues;
	public float bgm_dancing_with_the_elf_guardian;
	public float bgm_dancing_with_the_fire_guardian;
	public float bmg_final_battle;
	public float bgm_onwards;
	public float bgm_victory;
	public float bgm_end_of_the_world;
	public float bgm_evil_plans;
	public float bgm_shopping_district;
	public float bgm_congraulations;
	public float bgm_night_night;

	/// <summary>
	/// Per-clip effect levels. GetSFXVolume hands back only those that have a case in its switch,
	/// and unlike BGMVolume and SFXVolume nothing here is clamped.
	/// </summary>
	public float sfx_bomb_darkness;
	public float sfx_bomb_fire;
	public float sfx_bomb_fireball;
	public float sfx_bomb_ice;
	public float sfx_bomb_poison;
	public float sfx_buff_attack_up;
	public float sfx_buff_berserk;
	public float sfx_buff_crit_up;
	public float sfx_buff_defense_up;
	public float sfx_buff_heal;
	public float sfx_buff_hit_up;
	public float sfx_buff_magic_up;
	public float sfx_buff_restore_magic;
	public float sfx_buff_speed;
	public float sfx_chest_open;
	public float sfx_damage;
	public float sfx_damage_critical;
	public float sfx_death;
	public float sfx_resurrect;
	public float sfx_shot_base;
	public float sfx_shot_freeze;
	public float sfx_shot_gravity;
	public float sfx_slash;
	public float sfx_slash_darkness;
	public float sfx_slash_fire;
	public float sfx_slash_ice;
	public float sfx_spell_burn;
	public float sfx_spell_clawstrike;
	public float sfx_spell_confusion;
	public float sfx_spell_darkness;
	public float sfx_spell_freeze;
	public float sfx_spell_ice_shard;
	public float sfx_spell_paralyze;
	public float sfx_spell_poison;
	public float sfx_spell_provoke;
	public float menu_ui_back;
	public float menu_ui_confirm;
	public float menu_ui_learn;
	public float menu_ui_nav;
	public float menu_ui_switch_page;
	public float sfx_door_wood_open;
	public float sfx_door_metal_open;
	public float sfx_door_giant_open;
	public float sfx_boss_dragon_slash;
	public float sfx_boss_enigma;
	public float sfx_buy;
	public float sfx_cure;
	public float sfx_damage_group;
	public float sfx_debuff_attack_down;
	public float sfx_debuff_crit_down;
	public float sfx_debuff_defense_down;
	public float sfx_debuff_hit_down;
	public float sfx_debuff_magic_down;
	public float sfx_debuff_speed_down;
	public float sfx_fire_claw_group;
	public float sfx_fire_claw_single;
	public float sfx_fire_whip_group;
	public float sfx_fire_whip_single;
	public float sfx_fountain;
	public float sfx_level_up;
	public float sfx_number_popup;
	public float sfx_rain_of_arrows;
	public float sfx_select_highlight;
	public float sfx_sell;
	public float sfx_shot_burn;
	public float sfx_shot_poison;
	public float sfx_xp_bar_increase;

	public float menu_ui_error;

	public float sfx_fs_grass;
	public float sfx_fs_dirt;
	public float sfx_fs_stone;

	/// <summary>
	/// The reverb fields carry XmlIgnore, so they are never written or read and take these
	/// initializer values on every construction, including a load.
	/// </summary>
	[XmlIgnore]
	public int audioReverbPreset;
	[XmlIgnore]
	public float audioReverb_DryLevel;
	[XmlIgnore]
	public float audioReverb_Room = -10000;
	[XmlIgnore]
	public float audioReverb_RoomHF = -10000;
	[XmlIgnore]
	public float audioReverb_RoomLF;
	[XmlIgnore]
	public float audioReverb_DecayTime = 1;
	[XmlIgnore]
	public float audioReverb_DecayHFRatio = 1;
	[XmlIgnore]
	public float audioReverb_ReflectionsLevel = -2602;
	[XmlIgnore]
	public float audioReverb_ReflectionsDelay;
	[XmlIgnore]
	public float audioReverb_ReverbLevel = 200;
	[XmlIgnore]
	public float audioReverb_ReverbDelay = 0.011f;
	[XmlIgnore]
	public float audioReverb_Diffusion;
	[XmlIgnore]
	public float audioReverb_Density;
	[XmlIgnore]
	public float audioReverb_HF_Reference = 5000;
	[XmlIgnore]
	public float audioReverb_LF_Reference = 250;

	/// <summary>
	/// The field shares its name with the InnDuration enum type; C# resolves InnDuration.Full to
	/// the type and InnDuration.ToString() to this field.
	/// </summary>
	public InnDuration InnDuration;
	public HelpButtonConfig CombatHelpButton;

	/// <summary>
	/// Private backing fields are not serialized themselves; the XML carries them through the
	/// public BGMVolume and SFXVolume properties, so loading runs the clamping setters.
	/// </summary>
	float _backgroundMusicVolume;
	float _sfxVolume;
	public bool RecoverySFX;
	/// <summary>
	/// Both default to true; their menu entries only appear once the matching game event is
	/// completed.
	/// </summary>
	public bool DemonLuna, DemonRyuu;

	/// <summary>
	/// Persisted through the public RunInBackground property, so loading a file also pushes the
	/// saved value into Application.runInBackground.
	/// </summary>
	bool _runInBackground;
	public bool AutoSteamLeaderboardSubmit;
	[XmlIgnore]
	private bool _hasSetSteamPopup;

	public bool ScaleToFit;
	/// <summary>
	/// Copied onto the player camera and the GUI camera's resolution override by the constructor,
	/// by the Scale case in ApplySettings and by ResetSettings.
	/// </summary>
	public tk2dCameraResolutionOverride.AutoScaleMode scaleMode;
	
	/// <summary>
	/// The last resolution this class set or saw at construction; the Resolution menu entry shows
	/// it as the current value.
	/// </summary>
	[XmlIgnore]
	private int cachedWidth = Screen.width;
	[XmlIgnore]
	private int cachedHeight = Screen.height;
	
	/// <summary>
	/// Defaults are set in the constructor (1920 by 1080, disabled); these public fields are saved
	/// with the rest.
	/// </summary>
	public int Custom_Resolution_Override_Width;
	public int Custom_Resolution_Override_Height;
	public bool Enable_Custom_Resolution_Override;

	/// <summary>
    /// Initializes the config settings to it's default value if it doesn't exist.
    /// </summary>
	public WSDCWSettings()
    {

		// XmlSerializer builds the object through this constructor before filling in elements, so
		// every value here is both the first-run default and the value kept for any element
		// missing from a loaded file.
		KM_UpKey = MOVE_UP_KEY;
		KM_DownKey = MOVE_DOWN_KEY;
		KM_RightKey = MOVE_RIGHT_KEY;
		KM_LeftKey = MOVE_LEFT_KEY;
		KM_ConfirmKey = CONFIRM_KEY;
		KM_BackKey = BACK_KEY;

		controllerMode = CONTROLLER_MODE;
		invertDPadControllerX = false;
		invertDPadControllerY = false;
		invertLeftStickXAxis = false;
		invertLeftStickYAxis = false;

		eventDoorWarning = DoorWarning.YesHideOption3;
		pointReminder = PointReminder.Both;
		DemonLuna = true;
		DemonRyuu = true;


		// Per-clip defaults sit between 0.25 and 0.95; they are written as given, with no clamp.
		sfx_bomb_darkness = 0.85f;
		sfx_bomb_fire = 0.85f;
		sfx_bomb_fireball = 0.65f;
		sfx_bomb_ice = 0.75f;
		sfx_bomb_poison = 0.9f;
		sfx_buff_attack_up = 0.5f;
		sfx_buff_berserk = 0.5f;
		sfx_buff_crit_up = 0.5f;
		sfx_buff_defense_up = 0.4f;
		sfx_buff_heal = 0.4f;
		sfx_buff_hit_up = 0.9f;
		sfx_buff_magic_up = 0.5f;
		sfx_buff_restore_magic = 0.4f;
		sfx_buff_speed = 0.35f;
		sfx_chest_open = 0.5f;
		sfx_damage = 0.4f;
		sfx_damage_critical = 0.5f;
		sfx_death = 0.5f;
		sfx_resurrect = 0.5f;
		sfx_shot_base = 0.5f;
		sfx_shot_freeze = 0.5f;
		sfx_shot_gravity = 0.5f;
		sfx_slash = 0.6f;
		sfx_slash_darkness = 0.5f;
		sfx_slash_fire = 0.5f;
		sfx_slash_ice = 0.5f;
		sfx_spell_burn = 0.65f;
		sfx_spell_clawstrike = 0.65f;
		sfx_spell_confusion = 0.5f;
		sfx_spell_darkness = 0.7f;
		sfx_spell_freeze = 0.5f;
		sfx_spell_ice_shard = 0.5f;
		sfx_spell_paralyze = 0.5f;
		sfx_spell_poison = 0.5f;
		sfx_spell_provoke = 0.5f;
		menu_ui_back = 0.3f;
		menu_ui_confirm = 0.3f;
		menu_ui_learn = 0.4f;
		menu_ui_nav = 0.4f;
		menu_ui_switch_page = 0.35f;
		sfx_door_wood_open = 0.5f;
		sfx_door_metal_open = 0.5f;
		sfx_door_giant_open = 0.5f;
		sfx_boss_dragon_slash = 0.95f;
		sfx_boss_enigma = 0.95f;
		sfx_buy = 0.5f;
		sfx_cure = 0.35f;
		sfx_damage_group = 0.5f;
		sfx_debuff_attack_down = 0.5f;
		sfx_debuff_crit_down = 0.5f;
		sfx_debuff_defense_down = 0.5f;
		sfx_debuff_hit_down = 0.5f;
		sfx_debuff_magic_down = 0.5f;
		sfx_debuff_speed_down = 0.5f;
		sfx_fire_claw_group = 0.5f;
		sfx_fire_claw_single = 0.55f;
		sfx_fire_whip_group = 0.5f;
		sfx_fire_whip_single = 0.5f;
		sfx_fountain = 0.5f;
		sfx_level_up = 0.5f;
		sfx_number_popup = 0.5f;
		sfx_rain_of_arrows = 0.5f;
		sfx_select_highlight = 0.35f;
		sfx_sell = 0.5f;
		sfx_shot_burn = 0.5f;
		sfx_shot_poison = 0.5f;
		sfx_xp_bar_increase = 0.25f;
		menu_ui_error = 0.25f;
		sfx_fs_grass = 0.5f;
		sfx_fs_dirt = 0.5f;
		sfx_fs_stone = 0.5f;

		bgm_and_it_begins = 0.5f;
		bgm_peace_in_mind = 0.5f;
		bgm_final_adventure = 0.5f;
		bgm_new_adventure = 0.5f;
		bgm_adventure_continues = 0.5f;
		bgm_let_the_battle_begin = 0.5f;
		bgm_battle_continues = 0.5f;
		bgm_dancing_with_the_elf_guardian = 0.5f;
		bgm_dancing_with_the_fire_guardian = 0.5f;
		bmg_final_battle = 0.5f;
		bgm_onwards = 0.5f;
		bgm_victory = 0.5f;
		bgm_end_of_the_world = 0.5f;
		bgm_evil_plans = 0.5f;
		bgm_shopping_district = 0.5f;
		bgm_congraulations = 0.5f;
		bgm_night_night = 0.5f;

		InnDuration = INN_DURATION;
		CombatHelpButton = COMBAT_HELP_BUTTON;

		// Assigned through the properties rather than the backing fields so the 0 to 1 clamp runs.
		BGMVolume = BACKGROUND_MUSIC_VOLUME;
		SFXVolume = SFX_VOLUME;
		RecoverySFX = true;

		AutoSteamLeaderboardSubmit = true;

		scaleMode = SCALE_MODE;

		// Dereferences PlayerController.Instance.cam and DemonRebellion.Instance.GUICamera, so
		// both singletons must exist before construction, and that includes construction during
		// LoadGameOptions.
		PlayerController.Instance.cam.CurrentResolutionOverride.autoScaleMode = scaleMode;
		DemonRebellion.Instance.GUICamera.GetComponent<tk2dCamera>().CurrentResolutionOverride.autoScaleMode = scaleMode;

		Custom_Resolution_Override_Width = 1920;
		Custom_Resolution_Override_Height = 1080;
		Enable_Custom_Resolution_Override = false;

		// Refreshes the size the Resolution menu entry reports as current.
		cachedWidth = Screen.width;
		cachedHeight = Screen.height;

		// Goes through the property so Application.runInBackground is updated along with the
		// field.
		RunInBackground = RUN_IN_BACKGROUND;
	}

	/// <summary>
	/// Master music level held in 0..1: the setter stores the value, then clamps, so 1.3 becomes 1
	/// and -0.2 becomes 0. NaN fails both comparisons and is stored as is.
	/// </summary>
	public float BGMVolume
    {
		get
        {
			return _backgroundMusicVolume;
        }
		set
        {
			_backgroundMusicVolume = value;
			if (_backgroundMusicVolume < 0)
				_backgroundMusicVolume = 0;
			else if (_backgroundMusicVolume > 1)
				_backgroundMusicVolume = 1;
        }
    }

	/// <summary>
	/// Same clamp as BGMVolume: 1.5 is stored as 1 and -1 as 0.
	/// </summary>
	public float SFXVolume
    {
		get
        {
			return _sfxVolume;
        }
		set
        {
			_sfxVolume = value;
			if (_sfxVolume < 0)
				_sfxVolume = 0;
			else if (_sfxVolume > 1)
				_sfxVolume = 1;
		}
    }

	/// <summary>
	/// The setter mirrors every assignment straight into Application.runInBackground, so the field
	/// and the engine flag change together.
	/// </summary>
	public bool RunInBackground
    {
		get
        {
			return _runInBackground;
        }
		set
        {
			_runInBackground = value;
			Application.runInBackground = value;
        }
    }

	/// <summary>
	/// Getter only, so XmlSerializer does not write it.
	/// </summary>
	public bool HasSetSteamPopup { get { return _hasSetSteamPopup; } }

	/// <summary>
	/// Get-only properties, so they are left out of the XML; they let callers reach the private
	/// constants.
	/// </summary>
	public float DEFAULT_BGM_VOLUME
    {
		get
        {
			return BACKGROUND_MUSIC_VOLUME;
        }
    }

	public float DEFAULT_SFX_VOLUME
	{
		get
		{
			return SFX_VOLUME;
		}
	}

	/// <summary>
	/// Each entry maps a setting code to an array laid out as current value, default value, title,
	/// title description, then pairs of option label and option description. Adding a code that is
	/// already present throws ArgumentException.
	/// </summary>
	public Dictionary<string, string[]> GetGameplaySettingList()
    {
		Dictionary<string, string[]> gameplaySettingList = new Dictionary<string, string[]>();

		gameplaySettingList.Add("Resolution", GetResolutionForGameplaySettings());
		// The current slot reads Screen.fullScreen rather than a field; ResetSettings has an empty
		// case for ScreenMode, so the default slot here is display only.
		gameplaySettingList.Add("ScreenMode",
			new string[] { Screen.fullScreen.GetYesOrNo(), false.GetYesOrNo(),
				"Full Screen", "Full Screen: Full Screen or Windowed Mode. http://developer.example/borderless/",
				"Yes", "Yes: Switch to Full Screen.",
				"No", "No: Switch to Windowed Mode. For Borderless: http://developer.example/borderless/"});
		// The current slot holds the enum name (FitVisible or StretchToFit) while the option
		// labels are "Fit" and "Stretch"; ApplySettings accepts either form by substring.
		gameplaySettingList.Add("Scale",
			new string[] { scaleMode.ToString(),
				tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit.ToString(),
				"Scale Mode", "Scale Mode: Scales the game.",
				"Fit",
				"Fit: Black bars are shown if Aspect Ratio is not 16:9.",
				"Stretch",
				"Stretch: The game will scale itself to fit the window."});
		
		gameplaySettingList.Add("RunInBackground",
			new string[] { RunInBackground.GetYesOrNo(), RUN_IN_BACKGROUND.GetYesOrNo(),
				"Run in Background", "Run in Background: Should the game continue to run while out of focus?",
				"Yes", "Yes: The game will continue to run while out of focus.",
				"No", "No: The game will pause while out of focus."});
		// Option labels are the enum names themselves, so GetInnDuration's exact string match
		// recognizes them.
		gameplaySettingList.Add("InnRestDuration",
			new string[] { InnDuration.ToString(), INN_DURATION.ToString(),
				"Inn - Rest Duration",   "Inn - Rest Duration: Time it takes to fade out and in while resting in the Inn.",
				InnDuration.Full.ToString(), InnDuration.Full.ToString() + ": Rest duration is synchronized with the rest fanfare.",
				InnDuration.Half.ToString(), InnDuration.Half.ToString() + ": Rest duration is reduced by half. Interrupts the rest fanfare.",
				InnDuration.Instant.ToString(), InnDuration.Instant.ToString() + ": Rest duration is instant. Disables the fade in and out transition and rest fanfare."});
		gameplaySettingList.Add("CombatHelpButton",
			new string[] { CombatHelpButton.ToString(), COMBAT_HELP_BUTTON.ToString(),
				"Combat Help Button", "Combat Help Button: A button that displays during combat.",
				HelpButtonConfig.Prologue.ToString(), HelpButtonConfig.Prologue.ToString() + ": The 'HELP' button will only be shown during Prologue.",
				HelpButtonConfig.Always.ToString(), HelpButtonConfig.Always.ToString() + ": The 'HELP' button will not be hidden after Prologue.",
				HelpButtonConfig.Never.ToString(), HelpButtonConfig.Never.ToString() + ": The 'HELP' button will be hidden in combat, even during Prologue."});

		// The current slot is the enum name, for example "YesHideOption3", which differs from the
		// option label "Yes, Hide Option 3".
		gameplaySettingList.Add("EventDoorWarning",
			new string[] { eventDoorWarning.ToString(), DoorWarning.YesHideOption3.ToString(),
				"Event Door Warning", "Event Door Warning: Should the game warn you before you enter an event door?",
				"Yes", "Yes: Stacie will prompt a message before you enter the room.",
				"Yes, Hide Option 3", "Yes, Hide Option 3: Stacie will prompt a message without the 3rd option.",
				"No", "No: Stacie will not prompt a message before you enter the room."});
		gameplaySettingList.Add("NewPointsReminder",
			new string[] { pointReminder.ToString(), PointReminder.Both.ToString(),
				"New Points Reminder", "New Points Reminder: Reminds you that you have undistributed stat and/or skill points.",
				PointReminder.Both.ToString(), PointReminder.Both.ToString() + ": Game will remind you that you have undistributed stat and/or skill points.",
				PointReminder.Stats.ToString(), PointReminder.Stats.ToString() + ": Game will remind you that you have undistributed stat points, but not skill points.",
				PointReminder.Skills.ToString(), PointReminder.Skills.ToString() + ": Game will remind you that you have undistributed skill points, but not stat points.",
				PointReminder.Disable.ToString(), PointReminder.Disable.ToString() + ": Game will not remind you that you have undistributed stat and skill points."});
		// Added only after the event is completed, so the dictionary's size depends on game
		// progress.
		if (PlayerController.Instance.IsGameEventCompleted(GameEventType.DEMON_LUNA))
			gameplaySettingList.Add("DemonLuna",
				new string[] { DemonLuna.GetYesOrNo(), false.GetYesOrNo(),
					"Demon Luna", "Demon Luna: During battle, should Luna turn into Demon Luna?",
					"Yes", "Yes: Luna turns into Demon Luna.",
					"No", "No: Luna does not turn into Demon Luna."});
		if (PlayerController.Instance.IsGameEventCompleted(GameEventType.DEMON_RYUU))
			gameplaySettingList.Add("DemonRyuu",
				new string[] { DemonRyuu.GetYesOrNo(), false.GetYesOrNo(),
					"Demon Ryuu", "Demon Ryuu: During battle, should Ryuu turn into Demon Ryuu?",
					"Yes", "Yes: Ryuu turns into Demon Ryuu.",
					"No", "No: Ryuu does not turn into Demon Ryuu."});

		return gameplaySettingList;
    }

	/// <summary>
	/// Builds the Resolution entry in the same layout as the other entries: current, default,
	/// title, description, then one label and description pair per supported resolution.
	/// </summary>
	public string[] GetResolutionForGameplaySettings()
    {
		// The array size is 4 header slots plus two per resolution. With no resolutions two slots
		// are still reserved for the fallback entry.
		// For example, 3 resolutions give 10 slots.
		string[] resolution = new string[4 + Mathf.Max(Screen.resolutions.Length, 1) * 2];
		int ctr = 0;

		Resolution[] res = Screen.resolutions;
		// Current size is formatted "W x H" with spaces; the default slot below is "1920x1080"
		// without them.
		resolution[ctr++] = cachedWidth + " x " + cachedHeight;
		resolution[ctr++] = "1920x1080";
		resolution[ctr++] = "Resolution";
		resolution[ctr++] = "Resolution: Changes the Screen Resolution. Only supports 16:9 Aspect Ratio.";

		if (res.Length > 0)
		{
			// Walks Screen.resolutions from its last element to its first. For example, [1280x720,
			// 1920x1080] gives "1920 x 1080" and its description, then "1280 x 720" and its
			// description.
			for(int i = res.Length - 1; i >= 0; i--)
			{
				string itemRes = res[i].width + " x " + res[i].height;
				resolution[ctr++] = itemRes;
				string itemResDesc = itemRes + ": Changes resolution to specified value.";
				resolution[ctr++] = itemResDesc;
			}
		}
		else
		{
			// Fallback pair used when the platform reports no resolutions, filling the two slots
			// reserved by Mathf.Max.
			resolution[ctr++] = "? x ?";
			resolution[ctr++] = ": Can't find other supported resolutions.";
		}
		return resolution;
	}

	/// <summary>
	/// Same array layout as the gameplay list, except the six KM_* key entries stop after the title
	/// description with no option pairs.
	/// </summary>
	public Dictionary<string, string[]> GetKMControlSettingList()
    {
		Dictionary<string, string[]> kmControlSettingList = new Dictionary<string, string[]>();

		// Labels swap '_' for '/', so XBOX_STEAM appears as "XBOX/STEAM"; ApplySettings recognizes
		// it by the "xbox" substring.
		kmControlSettingList.Add("Controller",
			new string[] { controllerMode.ToString().Replace('_','/'), CONTROLLER_MODE.ToString().Replace('_', '/'),
				"Controller", "Controller: If using a Controller, let the game know what kind of Controller.",
				ControllerMode.XBOX_STEAM.ToString().Replace('_', '/'), ControllerMode.XBOX_STEAM.ToString().Replace('_', '/') + ": Game will detect Xbox/Steam Controller Inputs. A = Confirm. B = Back.",
				ControllerMode.PS4.ToString().Replace('_', '/'), ControllerMode.PS4.ToString().Replace('_', '/') + ": Game will detect PS4 Controller Inputs. X = Confirm. B = Back."});
		kmControlSettingList.Add("ControllerInvertY",
			new string[] { invertDPadControllerY.GetYesOrNo(), false.GetYesOrNo(),
				"D-pad Invert Y", "D-pad Invert Y: Invert D-pad's Y Axis?",
				"Yes", "Yes: Controller's D-pad's Y Axis will be inverted.",
				"No", "No: Controller's D-pad's Y Axis will NOT be inverted."});
		kmControlSettingList.Add("ControllerInvertX",
			new string[] { invertDPadControllerX.GetYesOrNo(), false.GetYesOrNo(),
				"D-pad Invert X", "D-pad Invert X: Invert D-pad's X Axis?",
				"Yes", "Yes: Controller's D-pad's X Axis will be inverted.",
				"No", "No: Controller's D-pad's X Axis will NOT be inverted."});
		kmControlSettingList.Add("ControllerInvertYStick",
			new string[] { invertLeftStickYAxis.GetYesOrNo(), false.GetYesOrNo(),
				"Left Stick Invert Y", "Left Stick Invert Y: Invert Left Stick's Y Axis?",
				"Yes", "Yes: Controller's Left Stick's Y Axis will be inverted.",
				"No", "No: Controller's Left Stick's Y Axis will NOT be inverted."});
		kmControlSettingList.Add("ControllerInvertXStick",
			new string[] { invertLeftStickXAxis.GetYesOrNo(), false.GetYesOrNo(),
				"Left Stick Invert X", "Left Stick Invert X: Invert Left Stick's X Axis?",
				"Yes", "Yes: Controller's Left Stick's X Axis will be inverted.",
				"No", "No: Controller's Left Stick's X Axis will NOT be inverted."});
		kmControlSettingList.Add("KM_UpKey",
			new string[] { KM_UpKey.ToString(), MOVE_UP_KEY.ToString(),
				"Up", "Up: D-pad or Left Stick for Controllers. Only Keyboard's key bind can be changed."});
		kmControlSettingList.Add("KM_LeftKey",
			new string[] { KM_LeftKey.ToString(), MOVE_LEFT_KEY.ToString(),
				"Left", "Left: D-pad or Left Stick for Controllers. Only Keyboard's key bind can be changed."});
		kmControlSettingList.Add("KM_DownKey",
			new string[] { KM_DownKey.ToString(), MOVE_DOWN_KEY.ToString(),
				"Down", "Down:  D-pad or Left Stick for Controllers. Only Keyboard's key bind can be changed."});
		kmControlSettingList.Add("KM_RightKey",
			new string[] { KM_RightKey.ToString(), MOVE_RIGHT_KEY.ToString(),
				"Right", "Right: D-pad or Left Stick for Controllers. Only Keyboard's key bind can be changed."});
		kmControlSettingList.Add("KM_ConfirmKey",
			new string[] { KM_ConfirmKey.ToString(), CONFIRM_KEY.ToString(),
				"Confirm", "Confirm: A for XBOX/STEAM. X for PS4. Only Keyboard's key bind can be changed."});
		kmControlSettingList.Add("KM_BackKey",
			new string[] { KM_BackKey.ToString(), BACK_KEY.ToString(),
				"Back", "Back: B for XBOX/STEAM. O for PS4. Only Keyboard's key bind can be changed."});

		return kmControlSettingList;
    }

	public Dictionary<string, string[]> GetSoundControlSettingList()
    {
		Dictionary<string, string[]> soundControlSettingList = new Dictionary<string, string[]>();
		// The current slot shows a percentage (0.25 gives "25%") while the default slot is the raw
		// float text ("0.25"). ApplySettings parses with Convert.ToSingle, so it needs the plain
		// number, not the percentage.
		soundControlSettingList.Add("BGM_Volume",
			new string[] { Mathf.RoundToInt(BGMVolume * 100) + "%", DEFAULT_BGM_VOLUME.ToString(),
				"BGM Volume", "BGM Volume: Affects only the background music"});
		soundControlSettingList.Add("SFX_Volume",
			new string[] { Mathf.RoundToInt(SFXVolume * 100) + "%", DEFAULT_SFX_VOLUME.ToString(),
				"SFX Volume", "SFX Volume: Affects only sound effects"});
		soundControlSettingList.Add("RecoverySFX",
			new string[] { RecoverySFX.GetYesOrNo(), true.GetYesOrNo(),
				"Recovery SFX", "Recovery SFX: A SFX that is played when you recover HP/MP at the start of turn.",
				"Yes", "Yes: A SFX will be played when you recover HP/MP at the start of turn.",
				"No", "No: A SFX will not be played when you recover HP/MP at the start of turn."});
		return soundControlSettingList;
	}

	/// <summary>
	/// Every call, unknown codes included, first sets DemonRebellion.Instance.OptionHasChanged,
	/// then the switch stores the parsed value. Codes must match the dictionary keys exactly,
	/// including case.
	/// </summary>
	public void ApplySettings(string configSettingCode, string newSetting)
    {
		DemonRebellion.Instance.OptionHasChanged = true;

		switch (configSettingCode)
        {
			case "Controller":
				// Lowercased substring test: "XBOX/STEAM" gives XBOX_STEAM, while "PS4" or any
				// other text gives PS4.
				controllerMode = newSetting.ToLower().Contains("xbox") ? ControllerMode.XBOX_STEAM : ControllerMode.PS4;
				break;
			case "ControllerInvertY":
				invertDPadControllerY = newSetting.GetBool();
				break;
			case "ControllerInvertX":
				invertDPadControllerX = newSetting.GetBool();
				break;
			case "ControllerInvertYStick":
				invertLeftStickYAxis = newSetting.GetBool();
				break;
			case "ControllerInvertXStick":
				invertLeftStickXAxis = newSetting.GetBool();
				break;
			case "KM_UpKey":
				// Enum.Parse is case-sensitive here and throws ArgumentException for a name
				// KeyCode does not contain, leaving the binding unchanged.
				KM_UpKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), newSetting);
				break;
			case "KM_DownKey":
				KM_DownKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), newSetting);
				break;
			case "KM_RightKey":
				KM_RightKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), newSetting);
				break;
			case "KM_LeftKey":
				KM_LeftKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), newSetting);
				break;
			case "KM_ConfirmKey":
				KM_ConfirmKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), newSetting);
				break;
			case "KM_BackKey":
				KM_BackKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), newSetting);
				break;
			case "BGM_Volume":
				// Convert.ToSingle uses the current culture and throws FormatException on text
				// such as "25%"; in-range numbers pass, and "1.5" is clamped to 1 by the setter.
				BGMVolume = System.Convert.ToSingle(newSetting);
				break;
			case "SFX_Volume":
				SFXVolume = System.Convert.ToSingle(newSetting);
				break;
			case "RecoverySFX":
				RecoverySFX = newSetting.GetBool();
				break;
			case "RunInBackground":
				RunInBackground = newSetting.GetBool();
				break;
			case "InnRestDuration":
				InnDuration = GetInnDuration(newSetting);
				break;
			case "CombatHelpButton":
				CombatHelpButton = GetCombatButton(newSetting);
				break;
			case "Resolution":
				// "1280 x 720" parses to [1280, 720]; only when both numbers are positive is the
				// screen resized, keeping the current full-screen state, and the cached size
				// updated for the next menu build.
				int[] resValue = GetResolutionValues(newSetting);
				int resWidth = 0, resHeight = 0;

				if(resValue != null && resValue.Length == 2 && resValue[0] > 0 && resValue[1] > 0)
                {
					resWidth = resValue[0];
					resHeight = resValue[1];
                }
				
				if(resWidth > 0 && resHeight > 0)
                {
					Screen.SetResolution(resWidth, resHeight, Screen.fullScreen);
					cachedWidth = resWidth;
					cachedHeight = resHeight;
                }
				break;
			case "Scale":
				// "fit" is tested before "stretch": "Fit" gives FitVisible and "Stretch" gives
				// StretchToFit. Text with neither leaves scaleMode as it was, though it is still
				// pushed to both cameras.
				if (newSetting.ToLower().Contains("fit"))
					scaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitVisible;
				else if (newSetting.ToLower().Contains("stretch"))
					scaleMode = tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit;

				PlayerController.Instance.cam.CurrentResolutionOverride.autoScaleMode = scaleMode;
				DemonRebellion.Instance.GUICamera.GetComponent<tk2dCamera>().CurrentResolutionOverride.autoScaleMode = scaleMode;
				break;
			case "ScreenMode":
				// No field here records this choice, so it is not part of the saved XML.
				Screen.fullScreen = newSetting.GetBool(); 
				break;
			case "DemonLuna":
				DemonLuna = newSetting.GetBool();
				// The battle portraits are rebuilt right away so the change shows without
				// re-entering the menu.
				MenuController.Instance.BattleMenu.CreateOrRenewPortraits();
				break;
			case "DemonRyuu":
				DemonRyuu = newSetting.GetBool();
				MenuController.Instance.BattleMenu.CreateOrRenewPortraits();
				break;
			case "EventDoorWarning":
				// "hide" is tested before the exact "yes", so "Yes, Hide Option 3" and
				// "YesHideOption3" both give YesHideOption3, "Yes" gives Yes, and every other text
				// gives No.
				if (newSetting.ToLower().Contains("hide"))
					eventDoorWarning = DoorWarning.YesHideOption3;
				else if (newSetting.ToLower().Equals("yes"))
					eventDoorWarning = DoorWarning.Yes;
				else
					eventDoorWarning = DoorWarning.No;
				break;
			case "NewPointsReminder":
				pointReminder = GetPointReminder(newSetting);
				break;
			default:
				// The OptionHasChanged flag set above stays set even for an unrecognized code.
				Debug.Log(configSettingCode + " ApplySettings - configSettingCode not implemented.");
				break;
        }

    }

    #region controls
    /// <summary>
    /// Picks one of four axis names from the controller mode and the X inversion flag.
    /// </summary>
    public string GetDPadX()
    {
		if(controllerMode == ControllerMode.XBOX_STEAM)
        {
			if (invertDPadControllerX)
				return XBOX_DPAD_X_INVERT_KEY;
			else
				return XBOX_DPAD_X_KEY;
        }
		else
        {
			if (invertDPadControllerX)
				return PS4_DPAD_X_INVERT_KEY;
			else
				return PS4_DPAD_X_KEY;
		}
		
	}

	/// <summary>
	/// On Mac the XBox D-pad is four separate inputs, so inversion is done by swapping the opposite
	/// direction's name instead of using an inverted axis.
	/// </summary>
	public string GetXBoxDPadUpMac() { return invertDPadControllerY ? XBOX_DPAD_DOWN_MAC_KEY : XBOX_DPAD_UP_MAC_KEY; }
	public string GetXBoxDPadDownMac() { return invertDPadControllerY ? XBOX_DPAD_UP_MAC_KEY : XBOX_DPAD_DOWN_MAC_KEY; }
	public string GetXBoxDPadLeftMac() { return invertDPadControllerX ? XBOX_DPAD_RIGHT_MAC_KEY : XBOX_DPAD_LEFT_MAC_KEY; }
	public string GetXBoxDPadRightMac() { return invertDPadControllerX ? XBOX_DPAD_LEFT_MAC_KEY : XBOX_DPAD_RIGHT_MAC_KEY; }

	/// <summary>
	/// Left-stick inversion works the same way for both controller modes.
	/// </summary>
	public string GetHorizontalAxis() { return !invertLeftStickXAxis ? HORIZONTAL_AXIS : HORIZONTAL_INVERT_AXIS; }

	public string GetVerticalAxis() { return !invertLeftStickYAxis ? VERTICAL_AXIS : VERTICAL_INVERT_AXIS; }

	/// <summary>
	/// Picks the vertical D-pad name from the controller mode and the Y inversion flag.
	/// </summary>
	public string GetDPadY()
	{
		if(controllerMode == ControllerMode.XBOX_STEAM)
        {
			if (invertDPadControllerY)
				return XBOX_DPAD_Y_INVERT_KEY;
			else
				return XBOX_DPAD_Y_KEY;
		}
		else
        {
			if (invertDPadControllerY)
				return PS4_DPAD_Y_MAC_KEY;
			else
				return PS4_DPAD_Y_KEY;
        }

	}

	/// <summary>
	/// Confirm and escape names depend only on the controller mode; the inversion flags play no
	/// part.
	/// </summary>
	public string ControllerConfirmKey()
    {
		if (controllerMode == ControllerMode.XBOX_STEAM)
			return XBOX_CONFIRM_KEY;
		else
			return PS4_CONFIRM_KEY;
	}

	public string ControllerEscapeKey()
    {
		if (controllerMode == ControllerMode.XBOX_STEAM)
			return XBOX_ESCAPE_KEY;
		else
			return PS4_ESCAPE_KEY;
	}

	#endregion controls

	#region helper_methods
	/// <summary>
	/// Reads digits and '.' into a buffer and skips spaces; any other character ends the current
	/// number and stores it in the next slot. With "1920 x 1080": "1920" fills slot 0 at 'x', and
	/// "1080" fills slot 1 after the loop.
	/// </summary>
	private int[] GetResolutionValues(string resString)
    {
		int[] resValues = new int[2];
		string toInt = string.Empty;
		int valuesCtr = 0;
		foreach(char c in resString)
        {
			if (c == ' ')
				continue;
			if(char.IsDigit(c) || c == '.')
				toInt += c;
			else
            {
				// Convert.ToInt32 throws FormatException on an empty buffer (text that starts with
				// a non-digit or has two separators in a row) or on a buffer containing '.'. A
				// third number runs past the two-slot array.
				resValues[valuesCtr] = System.Convert.ToInt32(toInt);
				++valuesCtr;
				toInt = string.Empty;
            }
        }
		resValues[valuesCtr] = System.Convert.ToInt32(toInt);
		return resValues;
	}
	#endregion

	/// <summary>
	/// Restores one setting, named by the same codes ApplySettings uses, to its constant default,
	/// and also sets OptionHasChanged first.
	/// </summary>
	public void ResetSettings(string configSettingCode)
    {
		DemonRebellion.Instance.OptionHasChanged = true;

		switch (configSettingCode)
		{
			case "Controller":
				controllerMode = CONTROLLER_MODE;
				break;
			case "ControllerInvertY":
				invertDPadControllerY = false;
				break;
			case "ControllerInvertX":
				invertDPadControllerX = false;
				break;
			case "ControllerInvertYStick":
				invertLeftStickYAxis = false;
				break;
			case "ControllerInvertXStick":
				invertLeftStickXAxis = false;
				break;
			case "KM_UpKey":
				KM_UpKey = MOVE_UP_KEY;
				break;
			case "KM_DownKey":
				KM_DownKey = MOVE_DOWN_KEY;
				break;
			case "KM_RightKey":
				KM_RightKey = MOVE_RIGHT_KEY;
				break;
			case "KM_LeftKey":
				KM_LeftKey = MOVE_LEFT_KEY;
				break;
			case "KM_ConfirmKey":
				KM_ConfirmKey = CONFIRM_KEY;
				break;
			case "KM_BackKey":
				KM_BackKey = BACK_KEY;
				break;
			case "BGM_Volume":
				BGMVolume = DEFAULT_BGM_VOLUME;
				break;
			case "SFX_Volume":
				SFXVolume = DEFAULT_SFX_VOLUME;
				break;
			case "RecoverySFX":
				RecoverySFX = true;
				break;
			case "RunInBackground":
				RunInBackground = RUN_IN_BACKGROUND;
				break;
			case "InnRestDuration":
				InnDuration = INN_DURATION;
				break;
			case "CombatHelpButton":
				CombatHelpButton = COMBAT_HELP_BUTTON;
				break;
			// Resolution and ScreenMode have empty cases, so resetting them changes nothing beyond
			// the OptionHasChanged flag.
			case "Resolution":
				break;
			case "Scale":
				scaleMode = SCALE_MODE;
				// The restored mode is pushed to both cameras, just as in ApplySettings.
				PlayerController.Instance.cam.CurrentResolutionOverride.autoScaleMode = scaleMode;
				DemonRebellion.Instance.GUICamera.GetComponent<tk2dCamera>().CurrentResolutionOverride.autoScaleMode = scaleMode;
				break;
			case "ScreenMode":
				break;
			case "DemonLuna":
				DemonLuna = true;
				// Portraits are rebuilt so the restored value shows in battle at once.
				MenuController.Instance.BattleMenu.CreateOrRenewPortraits();
				break;
			case "DemonRyuu":
				DemonRyuu = true;
				MenuController.Instance.BattleMenu.CreateOrRenewPortraits();
				break;
			case "EventDoorWarning":
				eventDoorWarning = DoorWarning.YesHideOption3;
				break;
			case "NewPointsReminder":
				pointReminder = PointReminder.Both;
				break;
			default:
				Debug.Log(configSettingCode + " ResetSettings - configSettingCode not implemented.");
				break;
		}
	}

	/// <summary>
	/// Exact, case-sensitive comparison with the enum names; any other text, "half" included,
	/// returns Full.
	/// </summary>
	public InnDuration GetInnDuration(string s)
    {
		if (s.Equals(InnDuration.Half.ToString()))
			return InnDuration.Half;
		else if (s.Equals(InnDuration.Instant.ToString()))
			return InnDuration.Instant;
		else
			return InnDuration.Full;
	}

	/// <summary>
	/// Unmatched text returns Both, the same value the constructor and ResetSettings use.
	/// </summary>
	public PointReminder GetPointReminder(string s)
	{
		if (s.Equals(PointReminder.Disable.ToString()))
			return PointReminder.Disable;
		else if (s.Equals(PointReminder.Skills.ToString()))
			return PointReminder.Skills;
		else if (s.Equals(PointReminder.Stats.ToString()))
			return PointReminder.Stats;
		else
			return PointReminder.Both;
	}

	/// <summary>
	/// Unmatched text returns Never, which differs from the Prologue default.
	/// </summary>
	public HelpButtonConfig GetCombatButton(string s)
	{
		if (s.Equals(HelpButtonConfig.Prologue.ToString()))
			return HelpButtonConfig.Prologue;
		else if (s.Equals(HelpButtonConfig.Always.ToString()))
			return HelpButtonConfig.Always;
		else
			return HelpButtonConfig.Never;
	}

	/// <summary>
	/// Maps a clip enum value to its stored level. A name without a case here logs an error and
	/// returns 0.
	/// </summary>
	public float GetSFXVolume(WSAudioManager.SfxAudioName sfxName)
	{
		switch (sfxName)
		{
			case WSAudioManager.SfxAudioName.sfx_bomb_darkness:
				return sfx_bomb_darkness;
			case WSAudioManager.SfxAudioName.sfx_bomb_fire:
				return sfx_bomb_fire;
			case WSAudioManager.SfxAudioName.sfx_bomb_fireball:
				return sfx_bomb_fireball;
			case WSAudioManager.SfxAudioName.sfx_bomb_ice:
				return sfx_bomb_ice;
			case WSAudioManager.SfxAudioName.sfx_bomb_poison:
				return sfx_bomb_poison;
			case WSAudioManager.SfxAudioName.sfx_buff_attack_up:
				return sfx_buff_attack_up;
			case WSAudioManager.SfxAudioName.sfx_buff_berserk:
				return sfx_buff_berserk;
			case WSAudioManager.SfxAudioName.sfx_buff_crit_up:
				return sfx_buff_crit_up;
			case WSAudioManager.SfxAudioName.sfx_buff_defense_up:
				return sfx_buff_defense_up;
			case WSAudioManager.SfxAudioName.sfx_buff_heal:
				return sfx_buff_heal;
			case WSAudioManager.SfxAudioName.sfx_buff_hit_up:
				return sfx_buff_hit_up;
			case WSAudioManager.SfxAudioName.sfx_buff_magic_up:
				return sfx_buff_magic_up;
			case WSAudioManager.SfxAudioName.sfx_buff_restore_magic:
				return sfx_buff_restore_magic;
			case WSAudioManager.SfxAudioName.sfx_buff_speed:
				return sfx_buff_speed;
			case WSAudioManager.SfxAudioName.sfx_chest_open:
				return sfx_chest_open;
			case WSAudioManager.SfxAudioName.sfx_damage:
				return sfx_damage;
			case WSAudioManager.SfxAudioName.sfx_damage_critical:
				return sfx_damage_critical;
			case WSAudioManager.SfxAudioName.sfx_death:
				return sfx_death;
			case WSAudioManager.SfxAudioName.sfx_resurrect:
				return sfx_resurrect;
			case WSAudioManager.SfxAudioName.sfx_shot_base:
				return sfx_shot_base;
			case WSAudioManager.SfxAudioName.sfx_shot_freeze:
				return sfx_shot_freeze;
			case WSAudioManager.SfxAudioName.sfx_shot_gravity:
				return sfx_shot_gravity;
			case WSAudioManager.SfxAudioName.sfx_slash:
				return sfx_slash;
			case WSAudioManager.SfxAudioName.sfx_slash_darkness:
				return sfx_slash_darkness;
			case WSAudioManager.SfxAudioName.sfx_slash_fire:
				return sfx_slash_fire;
			case WSAudioManager.SfxAudioName.sfx_slash_ice:
				return sfx_slash_ice;
			case WSAudioManager.SfxAudioName.sfx_spell_burn:
				return sfx_spell_burn;
			case WSAudioManager.SfxAudioName.sfx_spell_clawstrike:
				return sfx_spell_clawstrike;
			case WSAudioManager.SfxAudioName.sfx_spell_confusion:
				return sfx_spell_confusion;
			case WSAudioManager.SfxAudioName.sfx_spell_darkness:
				return sfx_spell_darkness;
			case WSAudioManager.SfxAudioName.sfx_spell_freeze:
				return sfx_spell_freeze;
			case WSAudioManager.SfxAudioName.sfx_spell_ice_shard:
				return sfx_spell_ice_shard;
			case WSAudioManager.SfxAudioName.sfx_spell_paralyze:
				return sfx_spell_paralyze;
			case WSAudioManager.SfxAudioName.sfx_spell_poison:
				return sfx_spell_poison;
			case WSAudioManager.SfxAudioName.sfx_spell_provoke:
				return sfx_spell_provoke;
			case WSAudioManager.SfxAudioName.sfx_boss_dragon_slash:
				return sfx_boss_dragon_slash;
			case WSAudioManager.SfxAudioName.sfx_boss_enigma:
				return sfx_boss_enigma;
			case WSAudioManager.SfxAudioName.sfx_cure:
				return sfx_cure;
			case WSAudioManager.SfxAudioName.sfx_debuff_attack_down:
				return sfx_debuff_attack_down;
			case WSAudioManager.SfxAudioName.sfx_debuff_crit_down:
				return sfx_debuff_crit_down;
			case WSAudioManager.SfxAudioName.sfx_debuff_defense_down:
				return sfx_debuff_defense_down;
			case WSAudioManager.SfxAudioName.sfx_debuff_hit_down:
				return sfx_debuff_hit_down;
			case WSAudioManager.SfxAudioName.sfx_debuff_magic_down:
				return sfx_debuff_magic_down;
			case WSAudioManager.SfxAudioName.sfx_debuff_speed_down:
				return sfx_debuff_speed_down;
			case WSAudioManager.SfxAudioName.sfx_fire_claw_group:
				return sfx_fire_claw_group;
			case WSAudioManager.SfxAudioName.sfx_fire_claw_single:
				return sfx_fire_claw_single;
			case WSAudioManager.SfxAudioName.sfx_fire_whip_group:
				return sfx_fire_whip_group;
			case WSAudioManager.SfxAudioName.sfx_fire_whip_single:
				return sfx_fire_whip_single;
			case WSAudioManager.SfxAudioName.sfx_rain_of_arrows:
				return sfx_rain_of_arrows;
			case WSAudioManager.SfxAudioName.sfx_shot_burn:
				return sfx_shot_burn;
			case WSAudioManager.SfxAudioName.sfx_shot_poison:
				return sfx_shot_poison;
			default:
				Debug.LogError("Cannot find SFX: " + sfxName.ToString());
				return 0;

		}
	}

    #region save_load

    /// <summary>
    /// Loads the config settings.
    /// </summary>
    /// <returns>The game options.</returns>
    public static WSDCWSettings LoadGameOptions()
	{
		// The file must have the root element WSDCWS_Config_Settings from the class attribute, or
		// Deserialize throws and the catch below returns defaults.
		var serializer = new XmlSerializer(typeof(WSDCWSettings));
		FileStream stream;
		
		try
        {
			// The path is built by plain concatenation, so no separator is inserted between the
			// save path and the file name. Any open failure, a missing file included, lands in the
			// catch.
			stream = new FileStream(WSGUtility.GetSavePath() + FILENAME, FileMode.Open);
		}
		catch
        {
			// A fresh default instance is returned with OptionHasChanged set, marking the defaults
			// as changed.
			DemonRebellion.Instance.OptionHasChanged = true;
			return new WSDCWSettings();
        }

		try
		{
			// XmlSerializer builds the object through the constructor, then overwrites each field
			// and property it finds in the file.
			var result = serializer.Deserialize(stream) as WSDCWSettings;
			stream.Close();
			return result;
		}
		catch
        {
			// On a parse failure the stream is closed before the defaults are returned, so the
			// file is not left open.
			stream.Close();
			DemonRebellion.Instance.OptionHasChanged = true;
			return new WSDCWSettings();
        }
	}

	/// <summary>
	/// Saves the game options.
	/// </summary>
	public void SaveGameOptions()
	{
		var serializer = new XmlSerializer(typeof(WSDCWSettings));
		FileStream stream = null;
		
		try
        {
			// FileMode.Create replaces any existing file, so each save rewrites every serialized
			// field.
			stream = new FileStream(WSGUtility.GetSavePath() + FILENAME, FileMode.Create);
		}
		catch
        {
		}
		
		// If opening failed, the catch above swallowed the exception, and the null check means
		// nothing is written.
		if (stream != null)
        {
			serializer.Serialize(stream, this);
			stream.Close();
		}
	}
    #endregion
}
