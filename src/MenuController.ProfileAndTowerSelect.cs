/*
 * Handles what happens when an entry is picked in the tower, profile, map, status, skill,
 * equipment, item, stat-upgrade and world-map menus, and runs the fade-driven scene changes those
 * picks start. Most handlers take the selected entry's IDString, compare it with an enum member
 * name, and then do one of two things: close the current menu and Init another by its type name,
 * or open a popup over it with SwitchMenuToPopup. The state shared between handlers is
 * _currentMenu, which is reassigned to move input focus, and _currentTowerMenuItem, which tells
 * OnMapMenuItemSelect how to treat a room pick. Scene changes follow one pattern: a handler is
 * added to WSGFade.fadeOutCompleteEvent, then FadeOut is called, and the handler removes itself
 * first when it runs.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using DG.Tweening;

public partial class MenuController : MonoBehaviour {

    //Main popup menu for difficulty
    public void InitDifficultyPopupMenu(PopupMenu popupMenu, float parentMenuRectWidth, bool isStandalone = false) {
        // Permadeath is offered only on the scene named "title". In any other scene the array is
        // one entry shorter, so the Difficulty value with the highest index is left out.
        bool hasPermadeath = SceneManager.GetActiveScene().name.Equals("title");
        int enumLength = WSGUtility.GetEnumLength(typeof(Difficulty));
        // Example: with a four-member Difficulty enum, the title scene lists indices 0 to 3 and
        // any other scene lists indices 0 to 2.
        string[] difficultyMenuItems = new string[hasPermadeath ? enumLength : enumLength - 1];
        // The popup is given the parent's width plus a 10-unit gap. When isStandalone is true the
        // gap is 0.
        float buffer = 10f;
        if (isStandalone) {
            buffer = 0f;
        }
        for (int i = 0; i < difficultyMenuItems.Length; i++) {
            // Each entry's text is the enum name for its index, so the entries appear in the order
            // of the enum's underlying values, starting at 0.
            difficultyMenuItems[i] = ((Difficulty)i).ToString();
        }
        popupMenu.InitPopupMenu("DIFFICULTY", difficultyMenuItems, Menu.PopupMenuItem.Difficulty, -Vector3.one, parentMenuRectWidth + buffer);
        //manually make this the current menu if only one
        if (isStandalone) {
            _isActive = true;
            _currentMenu = popupMenu;
            _currentMenu.MenuIndex = 0;
        }
    }

    /// <summary>
    /// Builds the right, left and up arrow sprites, each with an outline twin, only the first time.
    /// Later calls only show them again. Each outline is given the same position, scale and
    /// rotation as its arrow so that it lies exactly over it, and it starts hidden. The left arrow
    /// is the same image mirrored by an x scale of -1, and the up arrow is the same image rotated
    /// 90 degrees.
    /// </summary>
    public void InitHallwayArrows() {
        // Only the arrow field is checked, but its outline is created in the same block, so an
        // arrow and its outline always exist together.
        if (_hallwayRightArrow == null) {
            _hallwayRightArrow = WSGSpriteManager.CreateSprite();
            _hallwayRightArrow.MyTransform.parent = MyTransform;
            _hallwayRightArrow.Init("GUI01_HallwayArrow", true, new Vector3(1848f, -919.6f), "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
            _hallwayRightArrow.SetAlpha(0.88235295f, true);
            _hallwayRightArrow.name = "hallway_right";

            _hallwayRightArrowHighlight = WSGSpriteManager.CreateSprite();
            _hallwayRightArrowHighlight.MyTransform.parent = MyTransform;
            _hallwayRightArrowHighlight.Init("GUI01_HallwayArrow_Outline", true, new Vector3(1848f, -919.6f), "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
            _hallwayRightArrowHighlight.color = DemonRebellionStatic.THEME_MAIN_COLOR;
            _hallwayRightArrowHighlight.name = "hallway_right_outline";
            _hallwayRightArrowHighlight.gameObject.SetActive(false);
        }
        if (_hallwayLeftArrow == null) {
            _hallwayLeftArrow = WSGSpriteManager.CreateSprite();
            _hallwayLeftArrow.MyTransform.parent = MyTransform;
            _hallwayLeftArrow.Init("GUI01_HallwayArrow", true, new Vector3(1740f, -919.6f), "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
            _hallwayLeftArrow.Scale = new Vector3(-1f, 1f, 1f);
            _hallwayLeftArrow.SetAlpha(0.88235295f, true);
            _hallwayLeftArrow.name = "hallway_left";

            _hallwayLeftArrowHighlight = WSGSpriteManager.CreateSprite();
            _hallwayLeftArrowHighlight.MyTransform.parent = MyTransform;
            _hallwayLeftArrowHighlight.Init("GUI01_HallwayArrow_Outline", true, new Vector3(1740f, -919.6f), "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
            _hallwayLeftArrowHighlight.Scale = new Vector3(-1f, 1f, 1f);
            _hallwayLeftArrowHighlight.color = DemonRebellionStatic.THEME_MAIN_COLOR;
            _hallwayLeftArrowHighlight.name = "hallway_left_outline";
            _hallwayLeftArrowHighlight.gameObject.SetActive(false);
        }
        if (_hallwayUpArrow == null) {
            _hallwayUpArrow = WSGSpriteManager.CreateSprite();
            _hallwayUpArrow.MyTransform.parent = MyTransform;
            _hallwayUpArrow.Init("GUI01_HallwayArrow", true, new Vector3(1794.5f, -868.2f), "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
            _hallwayUpArrow.Rotation = new Vector3(0f, 0f, 90f);
            _hallwayUpArrow.SetAlpha(0.88235295f, true);
            _hallwayUpArrow.name = "hallway_up";

            _hallwayUpArrowHighlight = WSGSpriteManager.CreateSprite();
            _hallwayUpArrowHighlight.MyTransform.parent = MyTransform;
            _hallwayUpArrowHighlight.Init("GUI01_HallwayArrow_Outline", true, new Vector3(1794.5f, -868.2f), "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
            _hallwayUpArrowHighlight.Rotation = new Vector3(0f, 0f, 90f);
            _hallwayUpArrowHighlight.color = DemonRebellionStatic.THEME_MAIN_COLOR;
            _hallwayUpArrowHighlight.name = "hallway_up_outline";
            _hallwayUpArrowHighlight.gameObject.SetActive(false);
        }
        // Only the three base arrows are shown here. The outline highlights keep whatever active
        // state they already had.
        _hallwayRightArrow.gameObject.SetActive(true);
        _hallwayLeftArrow.gameObject.SetActive(true);
        _hallwayUpArrow.gameObject.SetActive(true);

    }

    /// <summary>
    /// Deactivates all six sprites without destroying them, so a later InitHallwayArrows reuses the
    /// same objects. The null checks let this run before the arrows have ever been built.
    /// </summary>
    public void HideHallwayArrows() {
        if (_hallwayRightArrow != null) {
            _hallwayRightArrow.gameObject.SetActive(false);
        }

        if (_hallwayLeftArrow != null) {
            _hallwayLeftArrow.gameObject.SetActive(false);
        }

        if (_hallwayUpArrow != null) {
            _hallwayUpArrow.gameObject.SetActive(false);
        }

        if (_hallwayRightArrowHighlight != null) {
            _hallwayRightArrowHighlight.gameObject.SetActive(false);
        }

        if (_hallwayLeftArrowHighlight != null) {
            _hallwayLeftArrowHighlight.gameObject.SetActive(false);
        }

        if (_hallwayUpArrowHighlight != null) {
            _hallwayUpArrowHighlight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A menu with one page or none returns without a sound or a page change. After a page turn the
    /// cursor is reset to the first entry of the new page.
    /// </summary>
    protected void SelectPage(bool increasePage) {
        if (_currentMenu.NumberOfPages <= 1) {
            return;
        }
        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_switch_page, DemonRebellion.Instance.ConfigSettings.menu_ui_switch_page);
        _currentMenu.SetPage(increasePage);
        _currentMenu.MenuIndex = 0;
    }

    /// <summary>
    /// Runs when a fade-out completes, and removes itself from the event first so that later fades
    /// do not call it again. The floor number is built by joining every digit in the selected
    /// entry's text, in order. For example "Floor 12" gives "12", which becomes 12. The menu is
    /// closed before the floor change, and then the screen fades back in over 0.5 seconds.
    /// </summary>
    public void OnWaypointSelect() {
        WSGFade.fadeOutCompleteEvent -= OnWaypointSelect;
        string levelString = string.Empty;
        char character;
        string tempLevelString = _currentMenu.GetCurrentlySelectedTextMenu().text;
        for (int i = 0; i < tempLevelString.Length; i++) {
            character = tempLevelString[i];
            if (Char.IsDigit(character)) {
                levelString += character;
            }
        }
        CloseMenu(true);
        DemonRebellion.Instance.MoveToNextFloor(Convert.ToInt32(levelString));
        WSGFade.FadeIn(0.5f);
    }

    /// <summary>
    /// If menuCommand is empty, the IDString of the selected tower menu entry is used, so a caller
    /// can either pass a command name or let the selection decide. Each branch compares the command
    /// with an enum member's name.
    /// </summary>
    protected void OnTowerMenuItemSelect(string menuCommand = "") {
        if (string.IsNullOrEmpty(menuCommand)) {
            menuCommand = _towerMenu.GetCurrentlySelectedTextMenu().IDString;
        }
        if (menuCommand.Equals(TowerMenu.TowerMenuItems.NextRoom.ToString())) {
            CloseMenu(true);
            // The choice is stored before the map opens. OnMapMenuItemSelect reads it later to
            // tell a normal room move from fast travel.
            _currentTowerMenuItem = TowerMenu.TowerMenuItems.NextRoom;
            // The map can be acted on (READ_WRITE) only when the player's tower destination is
            // ROOM. Otherwise it opens READ_ONLY.
            if (DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.ROOM) {
                Init(typeof(MapMenu).ToString(), MenuMode.READ_WRITE);
            } else {
                Init(typeof(MapMenu).ToString(), MenuMode.READ_ONLY);
            }
        } else if (menuCommand.Equals(TowerMenu.TowerMenuItems.FastTravel.ToString())) {
            CloseMenu(true);
            _currentTowerMenuItem = TowerMenu.TowerMenuItems.FastTravel;
            Init(typeof(MapMenu).ToString(), MenuMode.READ_WRITE);
        } else if (menuCommand.Equals(TowerMenu.TowerMenuItems.Profile.ToString())) {
            CloseMenu(true);
            _currentTowerMenuItem = TowerMenu.TowerMenuItems.Profile;
            Init(typeof(ProfileMenu).ToString(), MenuMode.READ_WRITE);
        } else if (menuCommand.Equals(TowerMenu.TowerMenuItems.ExitFloor.ToString())) {
            // ExitFloor and NextFloor leave the menu open and start an EventManager coroutine.
            // That coroutine decides what happens next.
            StartCoroutine(EventManager.Instance.CheckSameFloorEvent());
        } else if (menuCommand.Equals(TowerMenu.TowerMenuItems.ExitCastle.ToString())) {
            FadetoPandemonium();
        } else if (menuCommand.Equals(TowerMenu.TowerMenuItems.Waypoint.ToString())) {
            // Waypoint, chest, demon circle and fountain choices open a popup over the tower menu
            // instead of closing it.
            TowerMenu.InitCastleWaypointPopup();
            SwitchMenuToPopup(true);
        } else if (menuCommand.Equals(TowerMenu.TowerMenuItems.NextFloor.ToString())) {
            StartCoroutine(EventManager.Instance.CheckNextFloorEvent());
        } else if (menuCommand.Equals(TowerMenu.TowerMenuItems.InspectChest.ToString())) {
            _currentTowerMenuItem = TowerMenu.TowerMenuItems.InspectChest;
            TowerMenu.InitChestPopupMenu();
            SwitchMenuToPopup(true);
        } else if (menuCommand.Equals(TowerMenu.TowerMenuItems.InspectDemonCircle.ToString())) {
            _currentTowerMenuItem = TowerMenu.TowerMenuItems.InspectDemonCircle;
            TowerMenu.InitDemonCircleMenu();
            SwitchMenuToPopup(true);
        } else if (menuCommand.Equals(TowerMenu.TowerMenuItems.InspectFountain.ToString())) {
            _currentTowerMenuItem = TowerMenu.TowerMenuItems.InspectFountain;
            TowerMenu.InitFountainPopupMenu();
            SwitchMenuToPopup(true);
        } else if (menuCommand.Equals(TowerMenu.TowerMenuItems.CloseMenu.ToString())) {
            CloseMenu(true);
        } else {
            print(menuCommand + " not implemented");
        }
    }

    /// <summary>
    /// Uses the same dispatch scheme as the tower menu. Screens opened from the profile close it
    /// with CloseMenu(false), while the CG and CloseMenu branches use CloseMenu(true). Save, Load,
    /// Difficulty and Formation open popups over the profile.
    /// </summary>
    protected void OnProfileMenuItemSelect(string menuCommand = "") {
        if (string.IsNullOrEmpty(menuCommand)) {
            menuCommand = _profileMenu.GetCurrentlySelectedTextMenu().IDString;
        }
        if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.Items.ToString())) {
            CloseMenu(false);
            Init(typeof(ItemMenu).ToString(), MenuMode.READ_WRITE);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.Equipment.ToString())) {
            CloseMenu(false);
            Init(typeof(EquipMenu).ToString(), MenuMode.READ_WRITE);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.Skills.ToString())) {
            CloseMenu(false);
            Init(typeof(SkillMenu).ToString(), MenuMode.READ_WRITE);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.Status.ToString())) {
            CloseMenu(false);
            Init(typeof(StatusMenu).ToString(), MenuMode.READ_WRITE);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.UpgradeStats.ToString())) {
            CloseMenu(false);
            Init(typeof(UpgradeStatMenu).ToString(), MenuMode.READ_WRITE);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.UpgradeSkills.ToString())) {
            CloseMenu(false);
            Init(typeof(UpgradeSkillMenu).ToString(), MenuMode.READ_WRITE);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.Save.ToString())) {
            _profileMenu.InitSavePopupMenu();
            SwitchMenuToPopup(true);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.Load.ToString())) {
            _profileMenu.InitLoadPopupMenu();
            SwitchMenuToPopup(true);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.Options.ToString())) {
            CloseMenu(false);
            Init(typeof(OptionsMenu).ToString(), MenuMode.READ_WRITE);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.Difficulty.ToString())) {
            // On a Permadeath save, choosing Difficulty does nothing, so the difficulty cannot be
            // changed after it is set.
            if (PlayerController.Instance.playerData.difficulty != Difficulty.Permadeath) {
                _profileMenu.InitDifficultyPopupMenu();
                SwitchMenuToPopup(true);
            }
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.Formation.ToString())) {
            _profileMenu.InitFormationPopupMenu(false);
            SwitchMenuToPopup(true);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.Journal.ToString())) {
            CloseMenu(false);
            Init(typeof(JournalMenu).ToString(), MenuMode.READ_WRITE);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.CG.ToString())) {
            // Closes the menu, shows the BG17_End sprite at the origin on the popup UI layer,
            // starts a cooldown of 0.1 seconds, and hides the character portraits. The sprite and
            // the cooldown are kept in _cgSpr and _cgCD.
            CloseMenu(true);
            _cgSpr = WSGSpriteManager.CreateSprite();
            _cgSpr.Init("BG17_End", true, Vector3.zero, "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
            _cgCD = new WSGCooldown(0.1f, 0.1f);
            RevealCharacterPortraits(false);
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.TitleScreen.ToString())) {
            // The confirmation box is placed to the right of the current menu, at its position
            // plus its width plus 10 units. The wording of "Yes" depends on whether the save is
            // Permadeath.
            SetConfirmationBox("RETURN TO TITLE SCREEN?", ConfirmationBox.ConfirmationFor.ReturnToTitleScreen, _currentMenu.MenuRect.MyTransform.position + new Vector3(_currentMenu.MenuRect.Width + 10f, 0f, 0f), new string[] { "No", PlayerController.Instance.playerData.difficulty == Difficulty.Permadeath ? "Yes - Permadeath file will be saved." : "Yes - All unsaved data will be lost" });
        } else if (menuCommand.Equals(ProfileMenu.ProfileMenuItems.CloseMenu.ToString())) {
            // BackIndex is reset to 0 before the profile is left. The menu that opens next is
            // chosen from the current location, and any location not listed falls back to
            // TowerMenu.
            _profileMenu.BackIndex = 0;
            CloseMenu(true);
            if (DemonRebellion.Instance.CurrentLocation == Location.Plaza) {
                Init(typeof(TownMenu).ToString(), MenuMode.READ_WRITE);
            } else if (DemonRebellion.Instance.CurrentLocation == Location.Pandemonium_Entrance) {
                Init(typeof(PandemoniumMenu).ToString(), MenuMode.READ_WRITE);
            } else if (DemonRebellion.Instance.CurrentLocation == Location.World_Map) {
                Init(typeof(WorldMapMenu).ToString(), MenuMode.READ_WRITE);
            } else if (DemonRebellion.Instance.CurrentLocation == Location.TowerSelection) {
                Init(typeof(TowerSelectMenu).ToString(), MenuMode.READ_WRITE);
            } else {
                Init(typeof(TowerMenu).ToString(), MenuMode.READ_WRITE);
            }
        } else {
            print(menuCommand + " Not implemented yet");
        }
    }

    /// <summary>
    /// Reads the room number from the end of the selected GameObject's name. The loop walks
    /// backward while the characters are digits, adding each one to the front, and stops at the
    /// first non-digit. For example "room_15" gives "15", which becomes 15.
    /// </summary>
    protected void OnMapMenuItemSelect() {
        string roomNumberString = string.Empty;
        string gameObjName = _currentMenu.currentlySelectedGO.name;
        for (int i = gameObjName.Length - 1; i > 0; i--) {
            char charac = gameObjName[i];
            if (char.IsDigit(charac)) {
                roomNumberString = charac + roomNumberString.Substring(0);
            } else {
                break;
            }
        }
        int roomNumberSelected = Convert.ToInt32(roomNumberString);

        // When the tower menu choice was FastTravel, a successful jump closes the map, plays the
        // confirm sound and reopens TowerMenu. Any other choice attempts a normal move, which on
        // success closes the map, plays the door sound and checks events. If either call returns
        // false, nothing happens and the map stays open.
        if (currentTowerMenuItem == TowerMenu.TowerMenuItems.FastTravel) {
            if (DemonRebellion.Instance.FastTravelToRoom(roomNumberSelected)) {
                CloseMenu(true);
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
                Init(typeof(TowerMenu).ToString(), MenuMode.READ_WRITE);
            }
        } else if (DemonRebellion.Instance.MoveToNextRoom(roomNumberSelected)) {
            CloseMenu(true);
            DemonRebellion.Instance.PlayDoorSound();
            EventManager.Instance.CheckEvents();
        }
    }

    /// <summary>
    /// The options depend on context. In battle, an enemy gets Spoils, Skills and Status Effects,
    /// and a party member gets Skills and Status Effects. Outside battle the options are Equipment,
    /// Skills and Status Effects.
    /// </summary>
    protected void OnStatusMenuSelect() {
        string[] confirmationBoxItems = null;
        if (BattleManager.Instance.isBattling) {
            if (StatusMenu.character.isEnemy) {
                confirmationBoxItems = new string[] { "Spoils", "Skills", "Status Effects" };
            } else {
                confirmationBoxItems = new string[] { "Skills", "Status Effects" };
            }
        } else {
            confirmationBoxItems = new string[] { "Equipment", "Skills", "Status Effects" };
        }

        // The box is placed below the status menu: its y is lowered by the menu's height plus 10
        // units. Its width is set to the menu's content width.
        Vector3 confirmBoxPos = StatusMenu.MenuRect.MyTransform.position;
        confirmBoxPos.y -= StatusMenu.MenuRect.Height + 10;
        SetConfirmationBox("VIEW", ConfirmationBox.ConfirmationFor.StatusMenu, confirmBoxPos, new Vector3(StatusMenu.MenuRect.ContentDimensions.x, -1f), confirmationBoxItems);
    }

    /// <summary>
    /// Clears the selected entry's text, icon and right-text colours and recycles its highlight
    /// sprite before focus moves to ConfirmationBox. Assigning MenuIndex its own value runs the
    /// property setter on the new current menu. _beforeSwitchMenuIndex is then reset to 0.
    /// </summary>
    private void DeActivateStatusMenuSelect() {
        _currentMenu.ResetCurrentlySelectedTextColor();
        _currentMenu.ResetCurrentlySelectedIconColor();
        _currentMenu.ResetCurrentlySelectedRightTextColor();
        _currentMenu.RecycleHighlightSlicedSprite();
        _currentMenu = ConfirmationBox;
        StatusMenu.ChangeMenuFocus(StatusMenu.MenuFocus.CharacterSelect);
        _currentMenu.MenuIndex = _currentMenu.MenuIndex;
        _beforeSwitchMenuIndex = 0;
    }

    protected void OnSkillMenuSelect() {
        // Only a character with HP above 0 who canAct can open the skill popup. Otherwise the
        // error sound plays.
        if (SkillMenu.character.currentHP > 0 && SkillMenu.character.canAct) {
            // If the first popup button reads "empty" (any letter case), the character has no
            // skill to use, so only the error sound plays.
            if (SkillMenu.popupMenu.GetActiveTextButtonCount() > 0 && SkillMenu.popupMenu.TextButtons[0].text.ToLower().Equals("empty")) {//Skill is empty, shouldn't be something you can do
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
            } else {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
                SwitchMenuToPopup(true);
            }
        } else {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
        }

    }

    /// <summary>
    /// Moves input focus from character selection to that character's equipment list, with the
    /// cursor on the first slot.
    /// </summary>
    protected void OnEquipMenuSelect() {
        _currentMenu = EquipMenu.equipmentMenu;
        EquipMenu.ChangeMenuFocus(StatusMenu.MenuFocus.Equipment);
        _currentMenu.MenuIndex = 0;
    }

    /// <summary>
    /// Reverses OnEquipMenuSelect: the equipment list is deactivated and its popup closed, then
    /// focus returns to EquipMenu's character selection and _beforeSwitchMenuIndex is reset to 0.
    /// </summary>
    private void DeActivateEquipMenuSelect() {
        _currentMenu.DeActivateMenu();
        _currentMenu.ClosePopupMenu();
        _currentMenu = EquipMenu;
        EquipMenu.ChangeMenuFocus(StatusMenu.MenuFocus.CharacterSelect);
        _beforeSwitchMenuIndex = 0;
    }

    protected void OnItemMenuSelect() {
        if (_previousMenu == null) {//Don't have previous menu, meaning it's in item popup menu
            int numberOfActiveMenuInPopup = _currentMenu.popupMenu.GetActiveTextButtonCount();
            // The popup opens when it has more than one active button, or when its single button's
            // IDString is not "Empty". A list holding only "Empty" plays the error sound instead.
            if (numberOfActiveMenuInPopup > 1 || !_currentMenu.popupMenu.GetMIRINORTextMesh(0).IDString.Equals("Empty")) {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
                SwitchMenuToPopup(true);
            } else {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
            }
        } else {//Previous menu is not null, it's in a confirmation box, carry on
            SetUpItemConfirmationBox();
        }
    }

    protected void OnItemPopupMenuSelect() {
        print("I HERE");
    }

    /// <summary>
    /// Shows the stat popup and sets its parentMenu to the upgrade menu, so that
    /// CloseUpgradeStatPopupMenu can tell where focus should go back to.
    /// </summary>
    protected void OnUpgradeStatMenuSelect() {
        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
        _upgradeStatMenu.ShowPopupStatMenu();
        _currentMenu = _upgradeStatMenu.popupStatMenu;
        _currentMenu.parentMenu = _upgradeStatMenu;
        _currentMenu.MenuIndex = 0;
    }

    protected void CloseUpgradeStatPopupMenu() {
        // The parent's type name is read before the popup is closed. Focus goes back to
        // _upgradeStatMenu when that parent is an UpgradeStatMenu, and assigning MenuIndex to
        // itself reapplies the selection through the setter.
        string previousMenuString = _currentMenu.parentMenu.GetType().ToString();
        _currentMenu.CloseMenu();
        if (previousMenuString.Equals(typeof(UpgradeStatMenu).ToString())) {
            _currentMenu = _upgradeStatMenu;
        }
        _currentMenu.MenuIndex = _currentMenu.MenuIndex;
    }

    protected void OnStatUpgradeSelect(bool isIncrease, int amount) {
        bool success = false;
        // The popup entry's IDString chooses the stat, and "INT" maps to Stats.INTEL. The
        // character ID comes from the entry selected in the main upgrade menu. isIncrease chooses
        // between UpgradeStat and DegradeStat for the given amount.
        switch (UpgradeStatMenu.popupStatMenu.GetCurrentlySelectedTextMenu().IDString) {
            case "STR":
                success = isIncrease ? PlayerController.Instance.UpgradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.STR, amount) : PlayerController.Instance.DegradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.STR, amount);
                break;
            case "INT":
                success = isIncrease ? PlayerController.Instance.UpgradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.INTEL, amount) : PlayerController.Instance.DegradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.INTEL, amount);
                break;
            case "VIT":
                success = isIncrease ? PlayerController.Instance.UpgradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.VIT, amount) : PlayerController.Instance.DegradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.VIT, amount);
                break;
            case "DEX":
                success = isIncrease ? PlayerController.Instance.UpgradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.DEX, amount) : PlayerController.Instance.DegradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.DEX, amount);
                break;
            case "AGI":
                success = isIncrease ? PlayerController.Instance.UpgradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.AGI, amount) : PlayerController.Instance.DegradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.AGI, amount);
                break;
            case "LUK":
                success = isIncrease ? PlayerController.Instance.UpgradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.LUK, amount) : PlayerController.Instance.DegradeStat(_upgradeStatMenu.GetCurrentlySelectedTextMenu().ID, Stats.LUK, amount);
                break;
            // An unknown IDString leaves success false, so only the error sound follows.
            default:
                print(UpgradeStatMenu.popupStatMenu.GetCurrentlySelectedTextMenu().IDString + " not found");
                break;
        }
        
        // On success the upgrade menu is refreshed to show the new values and the learn sound
        // plays. Any refused change plays the error sound.
        if (success) {
            _upgradeStatMenu.Refresh();
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_learn, DemonRebellion.Instance.ConfigSettings.menu_ui_learn);
        } else {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
        }
    }

    protected void OnUpgradeSkillMenuSelect() {
        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
        // Moves focus into the skill popup with the cursor on its first entry. No parent link is
        // set here, unlike the stat popup.
        _currentMenu = _upgradeSkillMenu.skillPopupMenu;
        _currentMenu.MenuIndex = 0;
    }

    protected void OnClassMenuPopupSelect() {
        SwitchMenuToPopup(true);
    }

    #region Coroutine Related
    /// <summary>
    /// Runs after a fade-out and removes itself from the event first. It passes -1 to
    /// MoveToNextFloor, whereas OnSameFloor passes the current FloorNumber.
    /// </summary>
    private void OnNewFloor() {
        WSGFade.fadeOutCompleteEvent -= OnNewFloor;
        CloseMenu(true);
        DemonRebellion.Instance.MoveToNextFloor(-1);
        WSGFade.FadeIn(0.5f);
    }

    private void OnSameFloor() {
        WSGFade.fadeOutCompleteEvent -= OnSameFloor;
        CloseMenu(true);
        DemonRebellion.Instance.MoveToNextFloor(DemonRebellion.Instance.FloorNumber);
        WSGFade.FadeIn(0.5f);
    }

    /// <summary>
    /// Clears the location, hides the confirmation box, closes the menu and recycles the
    /// background. It then replaces the player data with fresh Experienced data, hides the battle
    /// portraits and loads the "title" scene.
    /// </summary>
    private void OnReturnToTitleScreenComplete() {
        WSGFade.fadeOutCompleteEvent -= OnReturnToTitleScreenComplete;
        DemonRebellion.Instance.CurrentLocation = Location.None;
        SwitchToConfirmationBox(false);
        CloseMenu(true);
        RecycleBGImage();
        PlayerController.Instance.NewPlayerData(Difficulty.Experienced, 0);
        BattleMenu.SetBattlePortraitsVisible(false);
        DemonRebellion.Instance.LoadLevel("title");
        WSGFade.FadeIn(0.5f);
    }

    private void OnLoadComplete() {
        WSGFade.fadeOutCompleteEvent -= OnLoadComplete;
        // The scene comes from the saved locationLoadingDetails. "elf_floor" also starts the
        // stitched onwards music and marks the first load into the tower. "town" restores the
        // saved location. Any other value sends the player to "town" at the Plaza.
        ProfileMenu.BackIndex = 0;
        string levelToLoad = PlayerController.Instance.playerData.locationLoadingDetails;
        if (levelToLoad.Equals("elf_floor")) {
            WSAudioManager.Instance.PlayBGMFadeStitch(WSAudioManager.BgmAudioName.onwards_a, DemonRebellion.Instance.ConfigSettings.bgm_onwards, WSAudioManager.BgmAudioName.onwards_b, -1f);
            DemonRebellion.Instance.CurrentLocation = Location.Tower;
            DemonRebellion.Instance.IsFirstLoadToTower = true;
        } else if (levelToLoad.Equals("town")) {
            DemonRebellion.Instance.CurrentLocation = PlayerController.Instance.playerData.savedLocation;
        } else if (levelToLoad.Equals("world_map")) {
            DemonRebellion.Instance.CurrentLocation = Location.World_Map;
        } else {
            print(levelToLoad +" not supported? Putting player to town.");
            levelToLoad = "town";
            DemonRebellion.Instance.CurrentLocation = Location.Plaza;
        }
        // A load from the title has had no battle yet, so this makes the party's portraits as a
        // new game's first battle does.
        BattleMenu.CreateOrRenewPortraits();
        DemonRebellion.Instance.LoadLevel(levelToLoad);
    }
    #endregion

    #region Worldmap related

    public void OnWorldMapMenuSelect() {
        // Each destination is reached by fading out with its own completion handler attached.
        // RebellionTown goes through FadetoTown. An unknown ID prints its name and does nothing
        // else.
        switch (_worldMapMenu.GetCurrentlySelectedTextMenu().IDString) {
            case "RebellionTown":
                FadetoTown();
                break;
            case "TowerofIncarnation":
                WSGFade.fadeOutCompleteEvent += OnExitToTowerSelect;
                WSGFade.FadeOut(0.5f);
                break;
            case "Pandemonium":
                WSGFade.fadeOutCompleteEvent += OnExitToPandemoniumEntranceSelect;
                WSGFade.FadeOut(0.5f);
                break;
            case "BlackMarket":
                WSGFade.fadeOutCompleteEvent += OnExitToBlackMarketSelect;
                WSGFade.FadeOut(0.5f);
                break;
            case "Battlegrounds":
                WSGFade.fadeOutCompleteEvent += OnExitToBattlegroundSelect;
                WSGFade.FadeOut(0.5f);
                break;
            default:
                print("Could not find: " + _worldMapMenu.GetCurrentlySelectedTextMenu().IDString);
                break;
        }
    }

    /// <summary>
    /// The handler is added before FadeOut is called, so the completion event reaches it. Every
    /// handler used this way removes itself when it runs.
    /// </summary>
    public void FadeToCastle() {
        WSGFade.fadeOutCompleteEvent += OnCastleEnterSelect;
        WSGFade.FadeOut(0.5f);
    }

    public void FadetoTown() {
        WSGFade.fadeOutCompleteEvent += OnExitToTownSelect;
        WSGFade.FadeOut(0.5f);
    }

    public void FadetoPandemonium() {
        WSGFade.fadeOutCompleteEvent += OnExitToPandemoniumEntranceSelect;
        WSGFade.FadeOut(0.5f);
    }

    /// <summary>
    /// Entering the castle resets the saved map data, sets the location to Tower with IsCastle
    /// true, plays the giant door sound and loads "elf_floor". No fade-in is started here.
    /// </summary>
    private void OnCastleEnterSelect() {
        WSGFade.fadeOutCompleteEvent -= OnCastleEnterSelect;
        PlayerController.Instance.playerData.mapData.ResetMapData();
        DemonRebellion.Instance.CurrentLocation = Location.Tower;
        DemonRebellion.Instance.IsCastle = true;
        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_door_giant_open, DemonRebellion.Instance.ConfigSettings.sfx_door_giant_open, false, false, true);
        DemonRebellion.Instance.LoadLevel("elf_floor");
    }

    #endregion
}
