/*
 * Builds a character status panel beside a name list and keeps it in sync with the selected name.
 * Init fills textButtonNames with the active turn-list characters in battle or the whole party
 * otherwise. It then builds the list, the stat panel, and the equipment, skill and ailment popups
 * in that order, because each one is placed relative to the one before. SelectMenu maps the chosen
 * button back to a character and rebuilds those panels. Stat rows are pairs of title and value
 * meshes at fixed indices 0 to 18, which GetStatusValueListStatIndex exposes. CloseMenu recycles
 * everything so the next build starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatusMenu: Menu {
#region Enums and Events
	/// <summary>
	/// Set only through ChangeMenuFocus and read by GetMenuPosition, where Equipment routes cursor
	/// positions to the equipment popup.
	/// </summary>
	public enum MenuFocus {CharacterSelect, Equipment, Skill, Spoils, StatusEffect};

	public delegate void OnPressEvent(WSGTextMesh txtBtn);
	/// <summary>
	/// Raised by InRayCast on the frame the left mouse button is released over a text mesh.
	/// </summary>
	public event OnPressEvent menuItemEvent;

	public delegate void OnHoverEvent(WSGTextMesh txtBtn);
	/// <summary>
	/// Raised by InRayCast on every call where the ray hits a text mesh, so it can fire many frames
	/// in a row.
	/// </summary>
	public event OnHoverEvent menuHoverEvent;
#endregion

	private MenuFocus _menuFocus;
	public MenuFocus menuFocus {
		get {
			return _menuFocus;
		}
	}
	
	/// <summary>
	/// C# events with no subscribers are null, so invoking without the check would throw.
	/// </summary>
	protected void OnPressMenuItem(WSGTextMesh txtBtn) {
		if(menuItemEvent != null) {
			menuItemEvent(txtBtn);
		}
	}
	
	protected void OnHoverMenuItem(WSGTextMesh txtBtn) {
		if(menuHoverEvent != null) {
			menuHoverEvent(txtBtn);
		}
	}

	// For Inspect
	[SerializeField] protected MIRINORRectWithStroke statusMenuRect;
	[SerializeField] private WSGTextMesh _statusHeadingTM; // Menu Text
	[SerializeField] private WSGSlicedSprite _statusLine;
	/// <summary>
	/// The two lists are parallel: entry i of each forms one row, and the indices are fixed by
	/// CreateStatusMenu.
	/// </summary>
	[SerializeField] private List<WSGTextMesh> _statusTitleList = new List<WSGTextMesh>();	// Character Title
	[SerializeField] protected List<WSGTextMesh> _statusValueList = new List<WSGTextMesh>();	// Status Value

	/// <summary>
	/// Init overwrites this on every call (true in battle, false otherwise), so the serialized
	/// value only holds until the first Init.
	/// </summary>
	[SerializeField] protected bool dontCreateEquipMenu = false;
	[SerializeField] protected bool dontCreateSkillMenu = false;
	[SerializeField] private EquipmentPopupMenu _equipmentMenu;
	[SerializeField] private PopupMenu _spoilsMenu;
	[SerializeField] private PopupMenu _ailmentsMenu;

	public EquipmentPopupMenu equipmentMenu {
		get {
			return _equipmentMenu;
		}
	}

	/// <summary>
	/// Created on first access; ailmentsMenu below is also created lazily.
	/// </summary>
	public PopupMenu spoilsMenu {
		get {
			if(_spoilsMenu == null) {
				_spoilsMenu = CreatePopupMenu();
			}
			return _spoilsMenu;
		}
	}

	public PopupMenu ailmentsMenu {
		get {
			if(_ailmentsMenu == null) {
				_ailmentsMenu = CreatePopupMenu();
			}
			return _ailmentsMenu;
		}
	}

	public Character character {
		get {
			return characterToView;
		}
	}

	/// <summary>
	/// Remembered so SelectMenu can rebuild the equipment popup with the same layout as the last
	/// CreateEquipMenu call.
	/// </summary>
	[SerializeField] private bool _canEquip;

	/// <summary>
	/// Null until CreateStatusMenu falls back to the first party member or SelectMenu picks one.
	/// </summary>
	protected Character characterToView;
	
	protected bool _showStatusWindow = true;
	protected bool _showDifferentCharacterSprite = true;
	/// <summary>
	/// True only when the current menu type string matches this class's type name. It turns on the
	/// coloured buff values and the ailments popup.
	/// </summary>
	private bool _isStatusMenu;
	public virtual void Init() {
		ClearTextLists();
		// If this is battling then we need to see who's in the battle and display their names
		if(BattleManager.Instance.isBattling) {
			// Only active and enabled portraits add a name, so button i is the i-th active
			// portrait. GetActiveTurnListCharacter reverses this mapping.
			for(int i = 0; i < MenuController.Instance.BattleMenu.turnListPortraits.Count; i++) {
				if(MenuController.Instance.BattleMenu.turnListPortraits[i].isActiveAndEnabled) {
					textButtonNames.Add(MenuController.Instance.BattleMenu.turnListPortraits[i].character.charDisplayName);
				}
			}
		} else { // If this is on the world map the get the player party names instead
			for(int i = 0; i < PlayerController.Instance.allPartyMembers.Count; i++) {
				textButtonNames.Add(PlayerController.Instance.allPartyMembers[i].charDisplayName);
			}
		}
	
		this.name = "Status Menu";
		string title = "STATUS";

		_isStatusMenu = MenuController.Instance.CurrentMenuTypeString.Equals(typeof(StatusMenu).ToString());
		// Inspect Title
		if(BattleManager.Instance.isBattling) {
			dontCreateEquipMenu = true;
			title = "INSPECT";
			
			// On the first open characterToView may still be null, and CreateSpoilsMenu then
			// returns without doing anything.
			CreateSpoilsMenu();
		} else {
			dontCreateEquipMenu = false;
		}
		
		// Must come before CreateStatusMenu, which takes its x position from the list rect.
		ReCreateMenu(title, new Vector2(230, -1), string.Empty);
		CreateStatusMenu();
		// The equipment popup uses statusMenuRect, the skill popup sits right of it, and the
		// ailments popup sits right of the skill popup, so this order is required.
		CreateEquipMenu(characterToView);
		CreateSkillMenu();
		CreateAilmentsMenu();
	}
	
	public void CreateSpoilsMenu() {
		if(characterToView == null) {
			return;
		}

		// Allies get no spoils, so an open spoils popup is closed. Enemies get their loot list,
		// matched to the panel's content width and placed 10 units below the panel's bottom edge.
		if(!characterToView.isEnemy) {
			spoilsMenu.CloseMenu();
		} else {
			spoilsMenu.InitSpoilView(LootTable.GetRewards(characterToView, true), 
				new Vector2(statusMenuRect.ContentDimensions.x, -1),
				statusMenuRect.MyTransform.localPosition.x, statusMenuRect.MyTransform.localPosition.y - statusMenuRect.Height - 10);
		}
	}

	public void CreateSkillMenu() {
		if(!dontCreateSkillMenu) {
			// Placed 10 units right of the status panel's right edge.
			popupMenu.Init("SKILLS", 10, characterToView, characterToView.GetLearnedSkills(), PopupMenuItem.ViewSkill, "MP", true, statusMenuRect.MyTransform.localPosition.x + statusMenuRect.Width + 10, 0);
		}
	}

	public void CreateAilmentsMenu() {
		if(characterToView == null 
			|| !_isStatusMenu) {
			return;
		}
		// A 350-wide popup placed 10 units right of the skill popup and top-aligned with the
		// status panel.
		ailmentsMenu.InitAilmentView(characterToView,
			new Vector2(350, -1),
			popupMenu.MenuRect.MyTransform.localPosition.x + popupMenu.MenuRect.Width + 10, statusMenuRect.MyTransform.localPosition.y);
	}

	public void CreateStatusMenu() {
		// The rect is reused across rebuilds and created only when missing.
		if(statusMenuRect == null)
			statusMenuRect = MIRINORRectWithStroke.CreateMIRINORRectWithStroke();
		
		UpdateTitle();

		Vector2 statRectContentDimension = new Vector2(550,377);
		statusMenuRect.MyTransform.parent = MenuContainerTransform;
		
		// Example: if the list rect sits at x 20 and is 230 wide, the panel starts at x 260. With
		// no list rect it starts at 0.
		float xPos = _menuRect == null ? 0 : MenuRect.MyTransform.localPosition.x + MenuRect.Width + 10;	// Create right next to menu
	
		statusMenuRect.MyTransform.localPosition = new Vector3(xPos, 0, 0);
		statusMenuRect.name = "Status Menu";

		statusMenuRect.Init("GUI01_whitesquare", 
			"PopupUI", 0, 
			DemonRebellionStatic.THEME_INNER_COLOR, 
			DemonRebellionStatic.THEME_MAIN_COLOR, 
			statRectContentDimension, 
			Vector4.one, new Vector4(5,5,5,50), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.UpperLeft);
		
		_statusHeadingTM.MyTransform.parent = statusMenuRect.borderAreaSlicedSprite.MyTransform;
		_statusHeadingTM.MyTransform.localPosition = new Vector3(statusMenuRect.BorderLeft, 0, 0);

		// The negative valueMargin adds a 5-unit gap below each row. extraPadding adds 15 units
		// around the divider line.
		float titleMargin = 10f;
		float valueMargin = -5f;
		float extraPadding = -15f;

		float columnOffset = 250;

		// Requires a non-empty party when no character has been chosen yet.
		if(characterToView == null) {
			characterToView = PlayerController.Instance.allPartyMembers[0];
		}

		// Status Value Creation
		// Column 1
		CreateStatusTM(0, ref statusMenuRect, "LV", characterToView.level.ToString(), new Vector3(titleMargin, -60+valueMargin));
		// Each row's y is the previous value mesh's y, minus its height, minus 5. Example: row 0's
		// title is at -65, so its value is at -59. With a height of 20, row 1's title lands at
		// -84.
		CreateStatusTM(1, ref statusMenuRect, "HP", (characterToView.currentHP.ToString() + "/" + characterToView.maxHP.ToString()), 					new Vector3(titleMargin, (_statusValueList[0].MyTransform.localPosition.y - _statusValueList[0].height) + valueMargin));
		CreateStatusTM(2, ref statusMenuRect, "MP", (characterToView.currentMP.ToString() + "/" + characterToView.maxMP.ToString()),					new Vector3(titleMargin, (_statusValueList[1].MyTransform.localPosition.y - _statusValueList[1].height) + valueMargin));

		// Column 2
		CreateStatusTM(3, ref statusMenuRect, "CLS", characterToView.jobDisplayName.ToString().Replace("_"," "), 		new Vector3(columnOffset, -60+valueMargin));
		// Enemies in battle and characters at level 99 or above get blank EXP/NEXT rows. The rows
		// are still created, so indices 4 and 5 exist and later indices stay aligned.
		if((BattleManager.Instance.isBattling && characterToView.isEnemy)
			|| characterToView.level >= 99) {
			// Column 2 rows take their y from column 1's value meshes, so the two columns line up.
			CreateStatusTM(4, ref statusMenuRect, string.Empty, string.Empty, 	new Vector3(columnOffset, (_statusValueList[0].MyTransform.localPosition.y - _statusValueList[0].height) + valueMargin));
			CreateStatusTM(5, ref statusMenuRect, string.Empty, string.Empty, 	new Vector3(columnOffset, (_statusValueList[1].MyTransform.localPosition.y - _statusValueList[1].height) + valueMargin));
		} else {
			CreateStatusTM(4, ref statusMenuRect, "EXP", characterToView.currentEXP.ToString(), 		new Vector3(columnOffset, (_statusValueList[0].MyTransform.localPosition.y - _statusValueList[0].height) + valueMargin));
			CreateStatusTM(5, ref statusMenuRect, "NEXT", characterToView.expToNextLevel.ToString(), 		new Vector3(columnOffset, (_statusValueList[1].MyTransform.localPosition.y - _statusValueList[1].height)+ valueMargin));
		}

		if(_statusLine == null) {
			_statusLine = WSGSpriteManager.CreateSlicedSprite();
		}
		_statusLine.MyTransform.parent = statusMenuRect.borderAreaSlicedSprite.MyTransform;
		// The divider is centred across the border width and placed 15 units below the bottom of
		// the MP value (index 2). It is then sized to the full width and 5 high.
		_statusLine.Init("GUI01_whitesquare", true,
			new Vector3(statusMenuRect.borderAreaSlicedSprite.dimensions.x / 2f, (_statusValueList[2].MyTransform.localPosition.y - _statusValueList[2].height) + extraPadding, 0),
			"PopupUI", 2, DemonRebellionStatic.THEME_MAIN_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
		_statusLine.SetDimensions(statusMenuRect.borderAreaSlicedSprite.dimensions.x, 5, tk2dBaseSprite.Anchor.MiddleCenter); 
		_statusLine.SetBorder(1, 1, 1, 1, false);
		
		// Column A
		CreateStatusTM(6, ref statusMenuRect, "ATK", _isStatusMenu ? GetStatString(characterToView.atk, characterToView.atkWithNoBuff) : characterToView.atkWithNoBuff.ToString(),
		               new Vector3(titleMargin, _statusLine.MyTransform.localPosition.y + extraPadding));
		CreateStatusTM(7, ref statusMenuRect, "MAG", _isStatusMenu ? GetStatString(characterToView.mag, characterToView.magWithNoBuff) : characterToView.magWithNoBuff.ToString(),
		               new Vector3(titleMargin, (_statusValueList[6].MyTransform.localPosition.y - _statusValueList[6].height) + valueMargin));
		CreateStatusTM(8, ref statusMenuRect, "DEF", _isStatusMenu ? GetStatString(characterToView.def, characterToView.defWithNoBuff) : characterToView.defWithNoBuff.ToString(), 
		               new Vector3(titleMargin,(_statusValueList[7].MyTransform.localPosition.y - _statusValueList[7].height) + valueMargin));
		CreateStatusTM(9, ref statusMenuRect, "SPD",  _isStatusMenu ? GetStatString(characterToView.spd, characterToView.spdWithNoBuff) : characterToView.spdWithNoBuff.ToString(), 
		               new Vector3(titleMargin,(_statusValueList[8].MyTransform.localPosition.y - _statusValueList[8].height) + valueMargin));

		CreateStatusTM(10, ref statusMenuRect, "CRIT", (_isStatusMenu ? GetStatString(characterToView.crit, characterToView.critWithNoBuff) : characterToView.critWithNoBuff.ToString()) + "%", 	
		               new Vector3(titleMargin, (_statusValueList[9].MyTransform.localPosition.y - _statusValueList[9].height) + valueMargin));
		// Crit damage has no buff comparison and is always shown plain.
		CreateStatusTM(11, ref statusMenuRect, "C-DMG", characterToView.critDmg.ToString(), 	
		               new Vector3(titleMargin, (_statusValueList[10].MyTransform.localPosition.y - _statusValueList[10].height) + valueMargin));

		// Column B
		CreateStatusTM(12, ref statusMenuRect, "STR", characterToView.str.ToString(),new Vector3(195, _statusLine.MyTransform.localPosition.y + extraPadding));
		CreateStatusTM(13, ref statusMenuRect, "INT", characterToView.intel.ToString(),new Vector3(195, (_statusValueList[6].MyTransform.localPosition.y - _statusValueList[6].height)+ valueMargin));
		CreateStatusTM(14, ref statusMenuRect, "VIT", characterToView.vit.ToString(), new Vector3(195, (_statusValueList[7].MyTransform.localPosition.y - _statusValueList[7].height)+ valueMargin));    
		CreateStatusTM(15, ref statusMenuRect, "DEX", characterToView.dex.ToString(),new Vector3(195, (_statusValueList[8].MyTransform.localPosition.y - _statusValueList[8].height) + valueMargin));
		CreateStatusTM(16, ref statusMenuRect, "AGI", characterToView.agi.ToString(), new Vector3(195, (_statusValueList[9].MyTransform.localPosition.y - _statusValueList[9].height)+ valueMargin));
		// LUK stacks under AGI's value mesh (index 16) instead of a column A row.
		CreateStatusTM(17, ref statusMenuRect, "LUK", characterToView.luk.ToString(), new Vector3(195, (_statusValueList[16].MyTransform.localPosition.y - _statusValueList[16].height)+ valueMargin));

		// A single third-column entry at x 380, level with the first row below the divider.
		CreateStatusTM(18, ref statusMenuRect, "AIL RES", characterToView.ailmentRes.ToString(), new Vector3(380, _statusLine.MyTransform.localPosition.y + extraPadding));
	}

	/// <summary>
	/// Adds one colour prefix when the buffed value is higher and another when it is lower; equal
	/// values stay plain. Example: 120 against 100 returns the first prefix followed by "120".
	/// </summary>
	protected string GetStatString(float buffValue, float noBuffValue) {
		if(buffValue > noBuffValue) {
			return "^C58CEFFFF" + buffValue.ToString();
		} else if(buffValue < noBuffValue) {
			return "^CFF3A3EFF" + buffValue.ToString();
		} else {
			return buffValue.ToString();
		}
	}

	/// <summary>
	/// Before a character is chosen, the heading uses the first name in the list. Either name is
	/// upper-cased.
	/// </summary>
	protected void UpdateTitle() {
		if(_statusHeadingTM == null) {
			_statusHeadingTM = WSGSpriteManager.CreateTextMesh();
		}

		string name = string.Empty;
		if(characterToView == null) {
			name = textButtonNames[0].ToUpper();
		} else {
			name = characterToView.charDisplayName.ToUpper();
		}
		
		_statusHeadingTM.Init(name, DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_HEADING_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", 2, DemonRebellionStatic.MENU_HEADING_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperLeft);
	}

	/// <summary>
	/// Rebuilds the whole panel, reusing the existing meshes and reinitialising their text and
	/// positions.
	/// </summary>
	public void RenewStatusMenu() {
		CreateStatusMenu();
	}

	public virtual void ChangeMenuFocus(MenuFocus menuFocus_) {
		_menuFocus = menuFocus_;
	}

	/// <summary>
	/// A missing row is added at the end of the list. Callers must therefore create indices in
	/// increasing order with no gaps, or a skipped index would misalign both lists and the indexing
	/// would throw. Null entries are replaced in place.
	/// </summary>
	protected void CreateStatusTM(int index, ref MIRINORRectWithStroke statusMenuRect, string titleText, string valueText, Vector3 localPosOffset) {
		// Status Titles
		if(index >= _statusTitleList.Count) {	// If not found, add a new one
			_statusTitleList.Add(WSGSpriteManager.CreateTextMesh());
		} else if(_statusTitleList[index] == null) {// If found but null then create a new one
			_statusTitleList[index] = WSGSpriteManager.CreateTextMesh();
		}

		_statusTitleList[index].name = titleText;
		_statusTitleList[index].Init(titleText, DemonRebellionStatic.GetFontSize(DemonRebellionStatic.STAT_TITLE_FONT_SIZE), "MyraidPro_Bolddata","PopupUI", 2, DemonRebellionStatic.THEME_MAIN_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperLeft);
		_statusTitleList[index].MyTransform.parent = statusMenuRect.borderAreaSlicedSprite.MyTransform;
		_statusTitleList[index].MyTransform.localPosition = new Vector3(statusMenuRect.BorderLeft + localPosOffset.x, localPosOffset.y, 0);

		// Character Status Values
		if(index >= _statusValueList.Count) { // If not found, add a new one
			_statusValueList.Add(WSGSpriteManager.CreateTextMesh());
		} else if(_statusValueList[index] == null) { // If found but null then create a new one
			_statusValueList[index] = WSGSpriteManager.CreateTextMesh();
		}

		_statusValueList[index].Init(valueText, DemonRebellionStatic.GetFontSize(DemonRebellionStatic.STAT_FONT_SIZE), "MyraidPro_BoldItalicdata","PopupUI",2, Color.white, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperLeft);
		_statusValueList[index].MyTransform.parent = statusMenuRect.borderAreaSlicedSprite.MyTransform;
		// The value sits 5 units right of the title's measured width and 6 units higher.
		_statusValueList[index].MyTransform.localPosition = new Vector3(_statusTitleList[index].MyTransform.localPosition.x + _statusTitleList[index].width + 5, _statusTitleList[index].MyTransform.localPosition.y + 6, 0); // + 6 for bigger than title font size higher
	}

	// Equipment Menu
	protected void CreateEquipMenu(Character characterToView, bool canEquip_ = false) {
		if(!dontCreateEquipMenu) {
			_canEquip = canEquip_;

			if(_equipmentMenu == null) {
				_equipmentMenu = EquipmentPopupMenu.CreateMenu();
				_equipmentMenu.MyTransform.parent = MyTransform;
				_equipmentMenu.MyTransform.localPosition = Vector3.zero;
			}

			if(_canEquip == false) {
				_equipmentMenu.Init(characterToView, statusMenuRect);
			} else {
				_equipmentMenu.Init(characterToView, 
				                    statusMenuRect,
				                    statusMenuRect.Width + 10, statusMenuRect.Height + 10);
			}
		}
	}

	public override void SelectMenu(int menuIndex) {
		base.SelectMenu(menuIndex);

		// If You are in BATTLE, THEN you need to update whom is in here as well
		if (_showStatusWindow) {
			UpdateTitle();
			// The button ID counts active turn-list portraits in battle and indexes the party list
			// elsewhere, matching how Init filled textButtonNames.
			if(BattleManager.Instance.isBattling) {
				characterToView = GetActiveTurnListCharacter(currentlySelectedTextMenu.ID);
				
				// Need to update the turnlisptportraits
				MenuController.Instance.BattleMenu.UpdateCharacterTurnList(new List<Character>() { characterToView });
				CreateSpoilsMenu();

				// Enemies are highlighted in EnemyManager while they are being inspected. Choosing
				// an ally clears any enemy highlight.
				if(characterToView.isEnemy) {
					EnemyManager.Instance.SelectEnemy(characterToView);
				} else {
					EnemyManager.Instance.DeSelectEnemies();
				}

			} else {
				characterToView = PlayerController.Instance.allPartyMembers[currentlySelectedTextMenu.ID];
			}
			
			// Same rebuild order as Init, since each popup is placed from the previous one.
			RenewStatusMenu();
			CreateEquipMenu(characterToView, _canEquip);
			CreateSkillMenu();
			CreateAilmentsMenu();
		}

		if(_showDifferentCharacterSprite) {
			if(!BattleManager.Instance.isBattling) {
				// The portrait sprite is shown only outside battle.
				MenuController.Instance.ShowCharSprite(string.Empty, characterToView.ParsedPortraitData.characterName, "UI", 0);
			}
		}
	}

	/// <summary>
	/// Counts only active portraits. Example: with active flags [on, off, on], button ID 1 returns
	/// the character at index 2. An ID past the active count returns null.
	/// </summary>
	private Character GetActiveTurnListCharacter(int buttonID) {
		int activeIndex = 0;
		for(int i = 0; i < MenuController.Instance.BattleMenu.turnListPortraits.Count; i++) {
			if(MenuController.Instance.BattleMenu.turnListPortraits[i].isActiveAndEnabled) {
				if(activeIndex == buttonID) {
					return MenuController.Instance.BattleMenu.turnListPortraits[i].character;
				}
				activeIndex++;
			}
		}
		return null;
	}

	public override Vector3 GetMenuPosition(int menuIndex) {
		if(_menuFocus == MenuFocus.Equipment) {
			return equipmentMenu.GetMenuPosition(menuIndex);
		} 
		return TextButtons[menuIndex].MyTransform.position;
	}

	/// <summary>
	/// Hover fires on every hit. Press fires only on the frame button 0 is released.
	/// </summary>
	protected override void InRayCast(Transform target) {
		
		WSGTextMesh textMesh = target.GetComponent<WSGTextMesh>();
		if(textMesh != null) {
			OnHoverMenuItem(textMesh);
			if(Input.GetMouseButtonUp(0)) {
				OnPressMenuItem(textMesh);
			}
		}
	}

	public override void CloseMenu() {
		if(BattleManager.Instance.isBattling) {
			EnemyManager.Instance.DeSelectEnemies();
		}

		// The lists are emptied after recycling, so the next build adds all meshes afresh through
		// CreateStatusTM.
		for(int i = 0; i < _statusTitleList.Count; i++) {
			_statusTitleList[i].Recycle();
		}
		_statusTitleList.Clear();
		for(int i = 0; i < _statusValueList.Count; i++) {
			_statusValueList[i].Recycle();
		}
		_statusValueList.Clear();

		// The heading and divider are nulled so UpdateTitle and CreateStatusMenu create new ones.
		// statusMenuRect keeps its reference.
		if(_statusHeadingTM != null) {
			_statusHeadingTM.Recycle();
			_statusHeadingTM = null;
		}
		
		if(_statusLine != null) {
			_statusLine.Recycle();
			_statusLine = null;
		}
		
		if(statusMenuRect != null) {
			statusMenuRect.Recycle();
		}
		
		if(_equipmentMenu != null) {
			_equipmentMenu.CloseMenu();
		}

		if(_spoilsMenu != null) {
			_spoilsMenu.CloseMenu();
		}


		base.CloseMenu();
	}

	protected override void InitHelpToolTip(int menuIndex) {
		if(BattleManager.Instance.isBattling) {
			// Relies on textButtonNames indices matching the menu indices that Init produced.
			MenuController.Instance.InitHelpToolTip("Inspect " + textButtonNames[menuIndex] + ".");
		} else {
			MenuController.Instance.InitHelpToolTip("View " + textButtonNames[menuIndex] + "'s status information.");
		}
	}

	/// <summary>
	/// Returns the row index of a stat's value mesh. LV, CLS, EXP and NEXT (0, 3, 4, 5) have no
	/// stat. Unlisted stats print a message and return -1, so callers must check for it before
	/// indexing.
	/// </summary>
	public static int GetStatusValueListStatIndex(Stats stat) {
		switch(stat) {
		case Stats.MAX_HP:
			return 1;
		case Stats.MAX_MP:
			return 2;
		case Stats.ATK:
			return 6;
		case Stats.MAG:
			return 7;
		case Stats.DEF:
			return 8;
		case Stats.SPD:
			return 9;
		case Stats.CRIT:
			return 10;
		case Stats.CRIT_DAMAGE:
			return 11;
		case Stats.STR:
			return 12;
		case Stats.INTEL:
			return 13;
		case Stats.VIT:
			return 14;
		case Stats.DEX:
			return 15;
		case Stats.AGI:
			return 16;
		case Stats.LUK:
			return 17;
		case Stats.AILMENT_RES:
			return 18;
		default:
			print(stat + " not supported.");
			break;
		}
		return -1;
	}
	/// <summary>
	/// Returns false only for the nine listed modifier stats and true for all others, including
	/// stats that GetStatusValueListStatIndex does not map.
	/// </summary>
	public static bool IsShownInStatus(Stats stat) {
		if(stat == Stats.STR_ATK_MODIFIER
			|| stat == Stats.STR_DEF_MODIFIER
			|| stat == Stats.INTEL_MAG_MODIFIER
			|| stat == Stats.INTEL_MP_MODIFIER
			|| stat == Stats.VIT_HP_MODIFIER
			|| stat == Stats.VIT_DEF_MODIFIER
			|| stat == Stats.DEX_ATK_MODIFIER
			|| stat == Stats.AGI_SPD_MODIFIER
			|| stat == Stats.LUK_CRIT_MODIFIER) {
			return false;
		}
		return true;
	}
}
