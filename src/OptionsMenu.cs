/*
 * Runs the options screen: Gameplay, Sounds and Controls entries each open a popup listing
 * settings fetched from DemonRebellion.Instance.ConfigSettings, followed by a final Reset to
 * Default row. The three cached dictionaries share a row layout: [0] is the label (also the
 * current value that UpdateVol parses and ValidateEnteredKey compares), [2] the popup item text,
 * [3] the description, then option value/description pairs from [4]. popupMenu.MenuIndex is the
 * shared cursor; each lookup turns it into a key by listing the dictionary's keys, which matches
 * the popup only because its rows were built by enumerating the same dictionary. Changes go
 * through ApplySettings or ResetSettings, after which the category is reloaded with reInitSettings
 * true and the popup rebuilt so labels show the stored values. Key rebinding reads raw Unity input
 * each frame and checks it against the current control bindings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class OptionsMenu : Menu 
{	
	#region Events
	public delegate void OnPressEvent(WSGTextMesh txtBtn);
	/// <summary>
	/// Raised from InRayCast when the left mouse button is released over a text button; subscribers
	/// decide which entry was pressed.
	/// </summary>
	public event OnPressEvent menuItemEvent;
	
	public delegate void OnHoverEvent(WSGTextMesh txtBtn);
	/// <summary>
	/// Raised on each InRayCast call that hits a text button, not only when the hovered button
	/// changes.
	/// </summary>
	public event OnHoverEvent menuHoverEvent;

	public delegate void OnConfigSuccess();
	/// <summary>
	/// Raised after a value is applied by selection or key assignment, and on confirm in the sound
	/// popup; the Reset methods and the arrow-key volume steps do not raise it.
	/// </summary>
	public event OnConfigSuccess configSuccessEvent;
	#endregion

	#region IsInRecruitMenu
	/// <summary>
	/// Order fixes the top-level buttons: Init casts 0..2 back to these names.
	/// </summary>
	public enum OptionsMenuItems { Gameplay, Sounds, Controls }
	
	/// <summary>
	/// Set only by Init and exposed read-only.
	/// </summary>
	private bool _isRecruitMenu = false;
	public bool IsRecruitMenu 
	{
		get { return _isRecruitMenu; }
	}
	#endregion

	private Dictionary<string,string[]> _gameplaySettings;
	private Dictionary<string,string[]> _kmSettings;
	private Dictionary<string,string[]> _soundSettings;
	private Vector3 MIN_POPUP_DIMENSIONS = new Vector3(500, -1);
	#region INIT
	/// <summary>
	/// Initializes config menu items.
	/// </summary>
	/// <param name="isRecruitMenu">If set to <c>true</c> is recruit menu.</param>
	public void Init(bool isRecruitMenu = false)
	{
		// The gameplay cache is emptied on every Init, so the next InitGameplaySettings reloads
		// it; the sound and control caches survive repeated Init calls and reload only when empty
		// or forced.
		_gameplaySettings = new Dictionary<string,string[]>();
		_kmSettings = _kmSettings == null? new Dictionary<string,string[]>() : _kmSettings;
		_soundSettings = _soundSettings == null? new Dictionary<string, string[]>() : _soundSettings;
		
		gameObject.SetActive(true);
		_isRecruitMenu = isRecruitMenu;

		ClearTextLists();
		
		//Initialize text menu items
		for ( int i = 0; i < WSGUtility.GetEnumLength(typeof(OptionsMenuItems)); i++ )
		{
			// Values 0..2 become the names Gameplay, Sounds, Controls; any underscore would be
			// shown as a space.
			textButtonNames.Add( ((OptionsMenuItems)i).ToString().Replace("_", " ") );
		}
		name = "Headquarters Menu";
		
		ReCreateMenu("OPTIONS", string.Empty);
	}
	#endregion

	#region Initialization
	/// <summary>
	/// Reloads from ConfigSettings only when the cache is empty or reInitSettings is true, then
	/// always rebuilds the popup; callers pass true after changing a value so the labels show it.
	/// </summary>
	public void InitGameplaySettings( bool reInitSettings = false)
	{
		if ( _gameplaySettings.Count == 0 || reInitSettings)
		{
			_gameplaySettings = DemonRebellion.Instance.ConfigSettings.GetGameplaySettingList();
		}
		
		InitSettingPopupMenu(_gameplaySettings,  "GAMEPLAY SETTINGS", "VALUE", PopupMenuItem.GameplayOptions);
	}
	public string GetGameplaySettingsKey()
	{
		// Precondition: the popup shows gameplay settings and the cursor is on a setting row,
		// since the reset row's index equals the key count and is out of range here.
		return _gameplaySettings.Keys.ToList()[ popupMenu.MenuIndex ];
	}
	
	public void InitSoundsSettings(bool reInitSettings = false)
	{
		if ( _soundSettings.Count == 0 || reInitSettings )
		{
			_soundSettings = DemonRebellion.Instance.ConfigSettings.GetSoundControlSettingList();
		}
		
		InitSettingPopupMenu(_soundSettings, "SOUND SETTINGS", "VALUE", PopupMenuItem.SoundOptions);
	}
	
	public void InitControlSettings(bool reInitSettings = false) 
	{
		if ( _kmSettings.Count == 0 || reInitSettings)
		{
			_kmSettings = DemonRebellion.Instance.ConfigSettings.GetKMControlSettingList();
		}
		
		InitSettingPopupMenu(_kmSettings , "CONTROL SETTINGS", "VALUE", PopupMenuItem.ControlOptions); 
	}
	
	/// <summary>
	/// Builds count+1 rows, one per setting in dictionary order, then a Reset to Default row with a
	/// blank label; three settings give rows 0-2 with reset at 3, the index the description getters
	/// compare with popupMenu.LastIndex.
	/// </summary>
	private void InitSettingPopupMenu( Dictionary<string, string[]> settings_ , string leftTitle , string rightTitle, PopupMenuItem menuType)
	{
		string[] values = new string[settings_.Keys.Count + 1];
		string[] labels  = new string[settings_.Keys.Count + 1];
		
		int i = 0;
		foreach (KeyValuePair<string, string[]> val in settings_)
		{
			values[i] = val.Value[2];
			labels[i] = val.Value[0];
			i++;
		}
		values[i] = "Reset to Default";
		labels[i] = " ";
		
		popupMenu.InitPopupMenu(leftTitle, rightTitle, values, labels, menuType, MIN_POPUP_DIMENSIONS, MenuRect.Width + 10);

	}
	#endregion
	#region Keyboard Update
	
	/// <summary>
	/// Called while the sound popup takes input. Confirm raises configSuccessEvent; only rows 0 and
	/// 1 (BGM and SFX, per UpdateVol) react to arrows, left/right stepping by 1 and up/down by 5.
	/// </summary>
	public void UpdateChangingSounds() {
		if ( DemonRebellion.Instance.PressedConfirmKey() ) {
			OnConfigItemSuccess();
		} else if ( popupMenu.MenuIndex < 2) {
			if ( DemonRebellion.Instance.PressedLeftKey(true) ) {
				UpdateVol(-1f);
			} else if ( DemonRebellion.Instance.PressedRightKey(true) ) {
				UpdateVol(1f);
			} else if ( DemonRebellion.Instance.PressedUpKey(true) ) {
				UpdateVol(5f);
			} else if ( DemonRebellion.Instance.PressedDownKey(true) ) {
				UpdateVol(-5f);
			} 
		}
	}
	
	/// <summary>
	/// Parses the row's label [0] minus its last character as a percentage, adds amount and stores
	/// a fraction: a label of 50 plus one trailing character with amount 5 gives 55, then 0.55
	/// passed to ApplySettings.
	/// </summary>
	private void UpdateVol(float amount) {
		//set
		string[] settings;
		_soundSettings.TryGetValue(_soundSettings.Keys.ToList()[popupMenu.MenuIndex], out settings);
		float val = System.Convert.ToSingle(settings[0].Substring(0, settings[0].Length - 1));
		val += amount;
		val = val / 100;
		DemonRebellion.Instance.ConfigSettings.ApplySettings(_soundSettings.Keys.ToList()[popupMenu.MenuIndex].ToString(), val.ToString());
		
		// Reload after applying so [0] holds the new value; the next step must parse it rather
		// than the old one.
		InitSoundsSettings(true);
		popupMenu.MenuIndex = popupMenu.MenuIndex;
		// Push the stored volume to the audio manager, row 1 being SFX and row 0 BGM, then play
		// the confirm sound as feedback.
		if (popupMenu.MenuIndex == 1) {
			WSAudioManager.Instance.ChangeSFXMasterVolume(DemonRebellion.Instance.ConfigSettings.SFXVolume);
		}
		else if ( popupMenu.MenuIndex == 0) {
			WSAudioManager.Instance.ChangeBGMMasterVolume(DemonRebellion.Instance.ConfigSettings.BGMVolume);
		}
		WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm,DemonRebellion.Instance.ConfigSettings.menu_ui_confirm,false);
	}
	/// <summary>
	/// Special key found by ValidateExtraKeys in the current call; reset to None at the start of
	/// every UpdateChangingKeys.
	/// </summary>
	KeyCode customKey = KeyCode.None;
	/// <summary>
	/// Called each frame while a control row waits for a new key. The back key returns without
	/// binding anything and Shift or Control is rejected; special keys are checked first, otherwise
	/// characters from Input.inputString are used.
	/// </summary>
	public void UpdateChangingKeys() {
		
		customKey = KeyCode.None;
		if (Input.GetKeyDown( DemonRebellion.Instance.ConfigSettings.KM_BackKey))
		{
			return;
		}
		
		if( Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift) || Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl) )
		{
			MenuController.Instance.InitHelpToolTip("The key you have entered is already in used, is invalid, or is not supported.");
		}
		else if ( !ValidateExtraKeys() ) {
			// A keypad key that failed validation still sets customKey; skipping inputString then
			// keeps any character that keypad press also typed from being bound as an ordinary
			// key.
			if ( !IsNumPadKeys() )
			{
				foreach (char key in Input.inputString )
				{
					// Lowercasing gives Unity's KeyCode value for letters and digits, e.g. 'Q'
					// becomes 'q' (113), which is KeyCode.Q.
					char newKey = System.Convert.ToChar(key.ToString().ToLower()); 
					if ( !ValidateEnteredKey( (KeyCode)newKey) ) // This key is already in use! 
					{
						MenuController.Instance.InitHelpToolTip("The key you have entered is already in used, is invalid, or is not supported.");
						// Stops at the first rejected character; earlier valid characters from the
						// same string are already assigned.
						break;
					}
					else 
					{
						AssignKey((KeyCode)newKey);
					}
				}
			}	
		} else {
			// ValidateExtraKeys returned true, so customKey is an accepted special key.
			AssignKey(customKey);
		}		
	}
	
	/// <summary>
	/// Stores the key's enum name (e.g. Q) for the row at MenuIndex, raises configSuccessEvent,
	/// then reloads the controls so [0] holds the new binding for later duplicate checks.
	/// </summary>
	private void AssignKey(KeyCode key_) 
	{
		//set
		DemonRebellion.Instance.ConfigSettings.ApplySettings( _kmSettings.Keys.ToList()[popupMenu.MenuIndex].ToString(), key_.ToString());
		OnConfigItemSuccess();
		InitControlSettings(true);
		popupMenu.MenuIndex = popupMenu.MenuIndex;
	}
	#endregion
	
	#region Click Update
	/// <summary>
	/// index picks one of the option values of the row at MenuIndex, in the order
	/// GetGameplaySettingValues returns them.
	/// </summary>
	public void OnGameplaySettingsSelect(int index)
	{
		string key = _gameplaySettings.Keys.ToList()[popupMenu.MenuIndex].ToString();
		//set
		DemonRebellion.Instance.ConfigSettings.ApplySettings(key, GetGameplaySettingValues()[index]);
		
		OnConfigItemSuccess();
		InitGameplaySettings(true);
		popupMenu.MenuIndex = popupMenu.MenuIndex;
	}
	
	public void OnSoundSettingsSelect(int index)
	{
		string key = _soundSettings.Keys.ToList()[popupMenu.MenuIndex].ToString();
		//set
		DemonRebellion.Instance.ConfigSettings.ApplySettings(key, GetSoundSettingValues()[index]);
		
		OnConfigItemSuccess();
		InitSoundsSettings(true);
		popupMenu.MenuIndex = popupMenu.MenuIndex;
	}
	
	public void OnControlSettingsSelect (int index)
	{
		string key = _kmSettings.Keys.ToList()[popupMenu.MenuIndex].ToString();
		//set
		DemonRebellion.Instance.ConfigSettings.ApplySettings(key, GetControlSettingValues()[index]);

		OnConfigItemSuccess();
		InitControlSettings(true);
		popupMenu.MenuIndex = popupMenu.MenuIndex;
	}

	/// <summary>
	/// Resets every control key by name, then reloads and rebuilds the popup.
	/// </summary>
	public void ResetControlSettings() {
		foreach (KeyValuePair<string, string[]> set in _kmSettings) {
			DemonRebellion.Instance.ConfigSettings.ResetSettings(set.Key.ToString());
		}
		InitControlSettings(true);
		popupMenu.MenuIndex = popupMenu.MenuIndex;
	}
	public void ResetGameplaySettings() {
		foreach (KeyValuePair<string, string[]> set in _gameplaySettings) {
			DemonRebellion.Instance.ConfigSettings.ResetSettings(set.Key.ToString());
		}
		InitGameplaySettings(true);
		popupMenu.MenuIndex = popupMenu.MenuIndex;
	}
	public void ResetSoundSettings() {
		foreach (KeyValuePair<string, string[]> set in _soundSettings) {
			DemonRebellion.Instance.ConfigSettings.ResetSettings(set.Key.ToString());
		}
		// Both master volumes are re-sent so playback follows the reset values; the other Reset
		// methods have no such step.
		WSAudioManager.Instance.ChangeSFXMasterVolume(DemonRebellion.Instance.ConfigSettings.SFXVolume);
		WSAudioManager.Instance.ChangeBGMMasterVolume(DemonRebellion.Instance.ConfigSettings.BGMVolume);
		InitSoundsSettings(true);
		popupMenu.MenuIndex = popupMenu.MenuIndex;
	}
	#endregion

	#region Get Set
	/// <summary>
	/// The reset row gets fixed text and other rows return [3]; the confirm-key hint is appended
	/// only when the open popup is ControlOptions.
	/// </summary>
	public string GetSoundSettingDescription(int index)
	{
		if (_soundSettings == null) return string.Empty;
		if ( index == popupMenu.LastIndex)
			return "Reset all 'Sounds' settings to default.";
		// index is a row index here, unlike the value-description getters, which take an option
		// index within the cursor row.
		string text = _soundSettings[_soundSettings.Keys.ToList()[index]][3];
		if (popupMenu.currentPopupMenu == PopupMenuItem.ControlOptions) {
			text = text + ". Press [" +  DemonRebellion.Instance.ConfigSettings.KM_ConfirmKey.ToString() + "] to change the setting.";
		}
		return text;
	}
	public string GetGameplaySettingDescription(int index)
	{
		if (_gameplaySettings == null) return string.Empty;
		if ( index == popupMenu.LastIndex)
			return "Reset all 'Gameplay' settings to default.";
		string text = _gameplaySettings[_gameplaySettings.Keys.ToList()[index]][3];
		if (popupMenu.currentPopupMenu == PopupMenuItem.ControlOptions) {
			text = text + ". Press [" +  DemonRebellion.Instance.ConfigSettings.KM_ConfirmKey.ToString() + "] to change the setting.";
		}
		return text;
	}

	public string[] GetGameplaySettingValues()
	{
		if (_gameplaySettings == null) return null;
		// Options sit in pairs after the first four fields: a row of length 10 gives (10-4)/2 = 3
		// values at [4], [6], [8], and integer division drops any odd leftover field.
		string[] settingValues = new string[(_gameplaySettings[_gameplaySettings.Keys.ToList()[popupMenu.MenuIndex]].Length - 4) / 2];
		for (int i = 0; i < settingValues.Length; i++) {
			settingValues[i] = _gameplaySettings[_gameplaySettings.Keys.ToList()[popupMenu.MenuIndex]][(i * 2) + 4];
		}
		return settingValues;
	}
	public string[] GetSoundSettingValues()
	{
		if (_soundSettings == null) return null;
		string[] settingValues = new string[(_soundSettings[_soundSettings.Keys.ToList()[popupMenu.MenuIndex]].Length - 4) / 2];
		for (int i = 0; i < settingValues.Length; i++) {
			settingValues[i] = _soundSettings[_soundSettings.Keys.ToList()[popupMenu.MenuIndex]][(i * 2) + 4];
		}
		return settingValues;
	}
	
	public string[] GetControlSettingValues()
	{
		if (_kmSettings == null) return null;
		string[] settingValues = new string[(_kmSettings[_kmSettings.Keys.ToList()[popupMenu.MenuIndex]].Length - 4) / 2];
		for (int i = 0; i < settingValues.Length; i++) {
			settingValues[i] = _kmSettings[_kmSettings.Keys.ToList()[popupMenu.MenuIndex]][(i * 2) + 4];
		}
		return settingValues;
	}
	
	public string GetGameplaySettingValueDescription(int index)
	{
		if (_gameplaySettings == null) return null;
		// Maps an option index to its description, the field after its value: index 1 gives
		// 1*2+1+4 = 7.
		index = index * 2 + 1 + 4;
		return _gameplaySettings[_gameplaySettings.Keys.ToList()[popupMenu.MenuIndex]][index];
	}
	
	public string GetSoundSettingValueDescription(int index)
	{
		if (_soundSettings == null) return null;
		index = index * 2 + 1 + 4;
		return _soundSettings[_soundSettings.Keys.ToList()[popupMenu.MenuIndex]][index];
	}
	
	public string GetControlSettingValueDescription(int index)
	{
		if (_kmSettings == null) return null;
		index = index * 2 + 1 + 4;
		return _kmSettings[_kmSettings.Keys.ToList()[popupMenu.MenuIndex]][index];
	}
	
	/// <summary>
	/// Same as the other description getters but never appends the confirm-key hint.
	/// </summary>
	public string GetKMSettingDescription(int index)
	{
		if (_kmSettings == null) return string.Empty;
		if ( index == popupMenu.LastIndex)
			return "Reset all 'Controls' settings to default.";
		string text = _kmSettings[_kmSettings.Keys.ToList()[index]][3];
		return text;
	}

	#endregion
	
	#region Validate Key
	
	/// <summary>
	/// Determines whether the custom key is pressed a numpad key.
	/// </summary>
	/// <returns><c>true</c> if is numpad key; otherwise, <c>false</c>.</returns>
	private bool IsNumPadKeys() {
		// Depends on customKey, which ValidateExtraKeys sets earlier in the same
		// UpdateChangingKeys call.
		if (customKey == KeyCode.Keypad0 || customKey == KeyCode.Keypad1 || customKey == KeyCode.Keypad2 || customKey == KeyCode.Keypad3 || customKey == KeyCode.Keypad4 
		    ||customKey == KeyCode.Keypad5 || customKey == KeyCode.Keypad6 || customKey == KeyCode.Keypad7 || customKey == KeyCode.Keypad8 || customKey == KeyCode.Keypad9
		    ||customKey == KeyCode.KeypadDivide || customKey == KeyCode.KeypadMinus || customKey == KeyCode.KeypadPlus || customKey == KeyCode.KeypadPeriod || customKey == KeyCode.KeypadEnter || customKey == KeyCode.KeypadMultiply)
			return true;
		return false;
	}
	/// <summary>
	/// Determines whether this key pressed is invalid.
	/// </summary>
	/// <returns><c>true</c> if this instance is extra key; otherwise, <c>false</c>.</returns>
	private bool ValidateExtraKeys ()
	{
		if (Input.GetKeyDown (KeyCode.F1)) {	
			customKey = KeyCode.F1;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F2)) {
			customKey = KeyCode.F2;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F3)) {
			customKey = KeyCode.F3;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F4)) {
			customKey = KeyCode.F4;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F5)) {
			customKey = KeyCode.F5;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F6)) {
			customKey = KeyCode.F6;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F7)) {
			customKey = KeyCode.F7;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F8)) {
			customKey = KeyCode.F8;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F9)) {
			customKey = KeyCode.F9;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F10)) {
			customKey = KeyCode.F10;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F11)) {
			customKey = KeyCode.F11;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.F12)) {
			customKey = KeyCode.F12;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.Home)) {
			customKey = KeyCode.Home ;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.End)) {
			customKey = KeyCode.End ;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.PageUp)) {
			customKey = KeyCode.PageUp ;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.PageDown)) {
			customKey = KeyCode.PageDown ;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.Insert)) {
			customKey = KeyCode.Insert ;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.Delete)) {
			customKey = KeyCode.Delete ;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.UpArrow)) {
			customKey = KeyCode.UpArrow ;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			customKey = KeyCode.LeftArrow ;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.RightArrow)) {
			customKey = KeyCode.RightArrow ;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.DownArrow)) {
			customKey = KeyCode.DownArrow ;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown (KeyCode.Tab)) {
			customKey = KeyCode.Tab ;
			return ValidateEnteredKey(customKey);
		} 
		else if (Input.GetKeyDown(KeyCode.Keypad0)) {
			customKey = KeyCode.Keypad0;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.Keypad1)) {
			customKey = KeyCode.Keypad1;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.Keypad2)) {
			customKey = KeyCode.Keypad2;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.Keypad3)) {
			customKey = KeyCode.Keypad3;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.Keypad4)) {
			customKey = KeyCode.Keypad4;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.Keypad5)) {
			customKey = KeyCode.Keypad5;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.Keypad6)) {
			customKey = KeyCode.Keypad6;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.Keypad7)) {
			customKey = KeyCode.Keypad7;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.Keypad8)) {
			customKey = KeyCode.Keypad8;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.Keypad9)) {
			customKey = KeyCode.Keypad9;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.KeypadDivide)) {
			customKey = KeyCode.KeypadDivide;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.KeypadEnter)) {
			customKey = KeyCode.KeypadEnter;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.KeypadEquals)) {
			customKey = KeyCode.KeypadEquals;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.KeypadMinus)) {
			customKey = KeyCode.KeypadMinus;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.KeypadMultiply)) {
			customKey = KeyCode.KeypadMultiply;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.KeypadPeriod)) {
			customKey = KeyCode.KeypadPeriod;
			return ValidateEnteredKey(customKey);
		} else if (Input.GetKeyDown(KeyCode.KeypadPlus)) {
			customKey = KeyCode.KeypadPlus;
			return ValidateEnteredKey(customKey);
		}
		// No listed key pressed, so customKey stays None.
		return false;
	}
	
	/// <summary>
	/// Validates a keycode pressed. Ensures that there are no conflicting keys between the menus.
	/// </summary>
	/// <returns><c>true</c>, if entered key hasn't been assigned already in controls list, <c>false</c> otherwise.</returns>
	private bool ValidateEnteredKey(KeyCode key_)
	{
		// Compares by enum name, e.g. KeyCode.Q against a stored Q; the row being edited is
		// included, so rebinding a row to its own key is rejected too.
		bool isKeyInUse = false;
		foreach (KeyValuePair<string, string[]> control in _kmSettings) {
			if (control.Value[0].Equals(key_.ToString())) {
				isKeyInUse = true;
				break;
			}
		}
		
		// Escape, Return and Numlock are always refused; every rejection also shows the help
		// tooltip.
		if (isKeyInUse || key_ == KeyCode.Escape || key_ == KeyCode.Return || key_ == KeyCode.Numlock)
		{
			MenuController.Instance.InitHelpToolTip("The key you have entered is already in used, is invalid, or is not supported.");
			return false;
		}
		else return true;
	}
	#endregion
	
	#region RayCast Hit
	// ray from the camera by the mouse cursor to detect if an menu item obj is hit
	protected override void InRayCast(Transform target)
	{
		// Only objects with a WSGTextMesh count as menu items; hover fires on every hit and press
		// only when the left button is released over the item.
		WSGTextMesh txtBtn = target.GetComponent<WSGTextMesh>();
		if (txtBtn != null)
		{
			OnHoverMenuItem (txtBtn);
			if(Input.GetMouseButtonUp(0))
			{
				OnPressMenuItem(txtBtn);
			}
		}
	}
	
	protected void OnPressMenuItem(WSGTextMesh txtBtn)
	{
		// The null check makes raising with no subscribers a no-op.
		if ( menuItemEvent != null ) 
		{
			menuItemEvent(txtBtn);
		}
	}
	
	protected void OnHoverMenuItem(WSGTextMesh txtBtn)
	{
		if ( menuHoverEvent != null ) 
		{
			menuHoverEvent(txtBtn);
		}
	}
	protected void OnConfigItemSuccess() 
	{
		if ( configSuccessEvent != null ) {
			configSuccessEvent();
		}
	}
	
	//Initialize On MouseOver Tooltip
	protected override void InitHelpToolTip (int menuIndex)
	{
		// menuIndex indexes textButtonNames, so it must lie within the names added in Init.
		MenuController.Instance.InitHelpToolTip(textButtonNames[menuIndex] + ".");
	}
	#endregion
}
