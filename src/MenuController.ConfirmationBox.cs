/*
 * Builds the menu controller's confirmation box and acts on the choice made in it. The SetUp
 * methods and the SetConfirmationBox overloads fill the shared ConfirmationBox through Init and
 * then show it with SwitchToConfirmationBox(true). When a line is picked, OnConfirmationBoxSelect
 * branches on ConfirmationBox.confirmationFor, then on the option's IDString or the box's
 * MenuIndex. It acts through PlayerController, the shop, profile, status or skill menus, or a
 * screen fade, and most branches then hide the box again. The branches lean on shared fields
 * (_currentMenu, _previousMenu, _beforeConfirmationBoxMenu, _itemMenu, _saveFile), which must be
 * set before the box opens. The last three methods move battle targeting to the battle menu once a
 * skill's MP check passes.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public partial class MenuController : MonoBehaviour
{
    /// <summary>
    /// Runs as a fade-out completion handler. It closes the menus, puts the player in the Plaza,
    /// picks the town music from quest progress, checks pending events and fades back in over 0.5
    /// seconds. If the player has no DEFEND_THE_GATE quest, the null check sends play to the peace
    /// music.
    /// </summary>
    private void OnExitBackToTownSelect()
    {
        // Unsubscribes first, because the event keeps its handlers; without this the town reset
        // would run again on every later fade-out.
        WSGFade.fadeOutCompleteEvent -= this.OnExitBackToTownSelect;
        CloseMenu(true);
        DemonRebellion.Instance.CurrentLocation = Location.Plaza;
        Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);

        // Three music cases: quest held but open plays evil plans; quest completed but
        // CIVIL_WAR_00001 not yet seen plays victory; anything else plays peace in mind.
        if (q != null && !q.IsCompleted)
            WSAudioManager.Instance.PlayBGMFadeStitch(WSAudioManager.BgmAudioName.evil_plans_a, DemonRebellion.Instance.ConfigSettings.bgm_evil_plans, WSAudioManager.BgmAudioName.evil_plans_b, -1f, 0f);
        else if (q!=null && q.IsCompleted && !PlayerController.Instance.playerData.HasSeenEvent(ConvoKeys.CIVIL_WAR_00001))
            WSAudioManager.Instance.PlayBGMFadeStitch(WSAudioManager.BgmAudioName.victory_a, DemonRebellion.Instance.ConfigSettings.bgm_victory, WSAudioManager.BgmAudioName.victory_b, -1f, 0f);
        else
            WSAudioManager.Instance.PlayBGMFadeStitch(WSAudioManager.BgmAudioName.peace_in_mind_a, DemonRebellion.Instance.ConfigSettings.bgm_peace_in_mind, WSAudioManager.BgmAudioName.peace_in_mind_b, -1f, 0f);
        
        // Events are checked while the screen is still faded out, before the fade-in starts.
        EventManager.Instance.CheckEvents();
        WSGFade.FadeIn(0.5f);
    }

    /// <summary>
    /// Closes the open sub-menu, leaves popup mode, then closes the whole controller, in that
    /// order.
    /// </summary>
    private void ClosePopupAndRefreshToTowerMenu()
    {
        _currentMenu.CloseMenu();
        SwitchMenuToPopup(false);
        CloseMenu(true);
    }

    /// <summary>
    /// Builds the item box for the item under the cursor. _currentMenu must be a PopupMenu here, or
    /// the cast throws. With no item selected it plays the error sound and opens nothing. Otherwise
    /// the options depend on the shop mode (sell or buy), then on the item type.
    /// </summary>
    public void SetUpItemConfirmationBox()
    {
        Item selectedItem = ((PopupMenu)_currentMenu).GetSelectedItem();

        if (selectedItem == null) {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
            return;
        }
        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
        string[] options;
        // The title defaults to the item's name; two buy cases replace it with a warning.
        string confirmationText = selectedItem.itemDisplayName;

        // It's an Equipment, so someone may want to purchase this item
        Item itemToEquipMaybe = null;
        // Sell mode offers a single sale and a sale of every copy held. Example: sell price 12 and
        // 3 copies give "Sell Item for 12 Gold" and "Sell ALL 'name' for 36 Gold".
        if (_itemMenu != null && _itemMenu.CurrentItemMenuMode == ItemMenu.ItemMenuMode.Sell) {
            //  number of this same Item we have in the inventory, for displaying the "Sell ALL" option
            int itemCount = PlayerController.Instance.GetItems(selectedItem.itemDictionaryKey).Count;

            int sellPrice = selectedItem.sellPrice;
            options = new string[] { "Sell Item for " + sellPrice.ToString() + " Gold", "Sell ALL '" + selectedItem.itemDisplayName + "' for " + Mathf.RoundToInt(sellPrice * itemCount).ToString() + " Gold", "Cancel" };
        } else if (_itemMenu != null && _itemMenu.CurrentItemMenuMode == ItemMenu.ItemMenuMode.Buy) {
            // Buy checks run in order: gold first, then bag space, then equipment. Example: a 100
            // gold item with 80 gold held gives only "OK" under "CAN'T AFFORD THIS ITEM", even if
            // the bag is also full.
            if (selectedItem.value > PlayerController.Instance.playerData.gold) {
                options = new string[] { "OK" };
                confirmationText = "CAN'T AFFORD THIS ITEM";
            } else if (PlayerController.Instance.IsBagFull()) {
                options = new string[] { "OK" };
                // Shows the stored item count against a fixed 3000, e.g. "BAG IS FULL. 3000/3000".
                confirmationText = "BAG IS FULL. " + PlayerController.Instance.playerData.storageItems.Count.ToString() + "/" + 3000.ToString();
            } else if (selectedItem.isEquipment) {
                // Equipment gets one line per party member between the buy and cancel lines. With
                // 3 members the array has 5 lines: 0 buy only, 1 to 3 buy for a member, 4 cancel.
                // The Buyfor branch relies on this layout when it subtracts 1 from the index.
                List<Character> charsInFormation = PlayerController.Instance.allPartyMembers;
                options = new string[charsInFormation.Count + 2];
                options[0] = "Buy Item for " + selectedItem.value.ToString() + " Gold";
                for (int i = 0; i < charsInFormation.Count; i++) {
                    options[i + 1] = "Buy for " + charsInFormation[i].charDisplayName + ".";
                }
                options[options.Length - 1] = "Cancel";

                // The item goes to the box only when there is someone to equip it; otherwise null
                // is passed.
                if (charsInFormation.Count != 0)
                    itemToEquipMaybe = selectedItem;
            } else {
                options = new string[] { "Buy Item for " + selectedItem.value.ToString() + " Gold", "Cancel" };
            }
        } else if (selectedItem.itemType == ItemTypes.Consumable) {
            // The previous menu is compared by type name; from the battle menu the discard line is
            // left out.
            if (PreviousMenuTypeString.Equals(typeof(BattleMenu).ToString())) {
                options = new string[] { "Use Item", "Cancel" };
            } else {
                options = new string[] { "Use Item", "Cancel", "Discard Item" };
            }
        } else {
            options = new string[] { "Cancel", "Discard Item" };
        }

        // Places the box 10 units to the right of the current menu's right edge, level with its
        // position.
        SetConfirmationBox(confirmationText,
                    ConfirmationBox.ConfirmationFor.Item,
                    _currentMenu.MenuRect.MyTransform.position + new Vector3(_currentMenu.MenuRect.Width + 10f, 0f, 0f),
                    itemToEquipMaybe,
                    options);
    }

    /// <summary>
    /// Passes -Vector3.one as content dimensions, the value these overloads use when no size is
    /// given, then shows the box.
    /// </summary>
    public void SetConfirmationBox(string title, ConfirmationBox.ConfirmationFor confirmationFor_, Vector3 pos, params string[] options)
    {
        ConfirmationBox.Init(title, confirmationFor_, pos, -Vector3.one, options);
        SwitchToConfirmationBox(true);
    }

    /// <summary>
    /// With rePosOnly the box already open is only moved and resized to follow the skill popup.
    /// Otherwise a new two-option upgrade box is opened with the confirm sound.
    /// </summary>
    public void SetUpUpgradeSkillConfirmationBox(bool rePosOnly = false)
    {
        if (rePosOnly) {
            ConfirmationBox.MenuRect.MyTransform.position = (new Vector3(UpgradeSkillMenu.skillPopupMenu.popupMenu.MenuRect.MyTransform.position.x, UpgradeSkillMenu.skillPopupMenu.popupMenu.MenuRect.MyTransform.position.y - (UpgradeSkillMenu.skillPopupMenu.popupMenu.MenuRect.Height + 10f), 0.0f));
            ConfirmationBox.MenuRect.SetWidthDimensions(UpgradeSkillMenu.skillPopupMenu.popupMenu.MenuRect.ContentDimensions.x);
            ConfirmationBox.MenuIndex = ConfirmationBox.MenuIndex; //hacky
        } else {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
            // The box sits under the skill popup, 10 units below its bottom edge: a popup at y 600
            // with height 200 puts the box at y 390. Its width is the popup's content width; -1 is
            // passed for height.
            SetConfirmationBox("UPGRADE SKILL", ConfirmationBox.ConfirmationFor.UpgradeSkill,
                (new Vector3(UpgradeSkillMenu.skillPopupMenu.popupMenu.MenuRect.MyTransform.position.x, UpgradeSkillMenu.skillPopupMenu.popupMenu.MenuRect.MyTransform.position.y - (UpgradeSkillMenu.skillPopupMenu.popupMenu.MenuRect.Height + 10f), 0.0f)),
                (new Vector3(UpgradeSkillMenu.skillPopupMenu.popupMenu.MenuRect.ContentDimensions.x, -1f)),
                new string[] { "Increase Skill Level", "Decrease Skill Level" });
        }
    }

    /// <summary>
    /// Same as the plain overload but hands the item to Init, e.g. equipment that may be bought for
    /// a party member.
    /// </summary>
    public void SetConfirmationBox(string title, ConfirmationBox.ConfirmationFor confirmationFor_, Vector3 pos, Item item_, params string[] options)
    {
        ConfirmationBox.Init(title, confirmationFor_, pos, -Vector3.one, item_, options);
        SwitchToConfirmationBox(true);
    }

    /// <summary>
    /// Same as the plain overload but with explicit content dimensions.
    /// </summary>
    public void SetConfirmationBox(string title, ConfirmationBox.ConfirmationFor confirmationFor_, Vector3 pos, Vector3 contentDimens, params string[] options)
    {
        ConfirmationBox.Init(title, confirmationFor_, pos, contentDimens, options);
        SwitchToConfirmationBox(true);
    }

    /// <summary>
    /// Positions the box itself. By default it sits near the top-left at (10, 1025). With the help
    /// tooltip open it goes just under the tooltip: a tooltip 80 high gives y = 1080 - 80 = 1000.
    /// </summary>
    public void SetConfirmationBox(string title, ConfirmationBox.ConfirmationFor confirmationFor_, params string[] options)
    {
        Vector3 pos;
        if (_helpTooltip == null || !_helpTooltip.IsActive)
            pos = new Vector3(10f, 1025f, 0f);
        else
            pos = new Vector3(5f, 1080f - _helpTooltip.tooltipBG.dimensions.y, 0f);

        // Init runs before the chat branch because that branch reads the box's Height and
        // BorderTop to place it.
        ConfirmationBox.Init(title, confirmationFor_, pos, -Vector3.one, options);
        if (confirmationFor_ == ConfirmationBox.ConfirmationFor.ChatChoice) {
            // A chat plays with no menu open; the box takes the input until a choice is picked,
            // from the next frame on.
            _isActive = true;
            _stopUpdateOnce = true;
            if (_chatMenu != null && _chatMenu.IsActive) {
                // Over an open chat window, the box is lifted so its bottom clears the chat
                // background by 10 units: y = chat height + box height - top border + 10.
                pos = new Vector3(15f, _chatMenu.convoBGSprite.dimensions.y + ConfirmationBox.MenuRect.Height - ConfirmationBox.MenuRect.BorderTop + 10f, 0f);
                ConfirmationBox.MenuRect.MyTransform.position = pos;
            }
        }
        SwitchToConfirmationBox(true);
    }

    /// <summary>
    /// Clears _previousMenu when it refers to the same menu as the current one.
    /// </summary>
    public void RemoveDuplicatePreviousMenu()
    {
        if (PreviousMenu == CurrentMenu)
            _previousMenu = null;
    }

    /// <summary>
    /// Handles a pick in the box. Most kinds match the option's IDString; UpgradeSkill,
    /// UpgradeStats, StatusMenu and Formation match the box's MenuIndex. An unknown IDString is
    /// only logged, and the box stays open.
    /// </summary>
    private void OnConfirmationBoxSelect(WSGTextMesh txtMesh)
    {
        // A plain OK box only closes.
        if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.OK) {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
            SwitchToConfirmationBox(false);
        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.ReturnToTitleScreen) {
            // Only "No" counts as a refusal; any other pick saves the permadeath state and fades
            // to the title screen.
            if (txtMesh.IDString.Equals("No")) {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                SwitchToConfirmationBox(false);
            } else {
                PlayerController.Instance.SavePermaDeath();

                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                // The completion handler is attached before the fade starts, so it is in place
                // when the fade-out ends.
                WSGFade.fadeOutCompleteEvent += this.OnReturnToTitleScreenComplete;
                WSGFade.FadeOut(0.5f);
            }
        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.Save) {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
            if (txtMesh.IDString.Equals("Yes")) {
                // The save slot is the ID of the line selected in the previous menu's popup, cast
                // to SaveFile.
                PlayerController.Instance.SavePlayerData((SaveFile)_previousMenu.popupMenu.GetCurrentlySelectedTextMenu().ID);
                SwitchToConfirmationBox(false);

                // The save list is rebuilt so the slot shows the new data, and the box reopens as
                // "SAVE COMPLETE" with a single OK. It keeps the Save kind, so that OK lands in
                // the next branch and just closes.
                _profileMenu.InitSavePopupMenu();
                _profileMenu.popupMenu.MenuIndex = _profileMenu.popupMenu.MenuIndex; //hacky
                SetConfirmationBox("SAVE COMPLETE", ConfirmationBox.ConfirmationFor.Save, _currentMenu.MenuRect.MyTransform.position + new Vector3(_currentMenu.MenuRect.Width + 10f, 0f, 0f), "OK");
            } else if (txtMesh.IDString.Equals("No") || txtMesh.IDString.Equals("OK")) {
                SwitchToConfirmationBox(false);
            } else
                Debug.Log(txtMesh.IDString + " Not Implemented?");
        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.Load) {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
            if (txtMesh.IDString.Equals("Yes")) {
                // loadSuccessful is the negation of what LoadGame returns. When it is true the
                // permadeath failure box opens, as a plain OK box. Otherwise "LOAD COMPLETE" opens
                // with the Load kind, so its OK reaches the fade-out branch below.
                bool loadSuccessful = !PlayerController.Instance.LoadGame(_saveFile);
                SwitchToConfirmationBox(false);
                if (loadSuccessful) {
                    SetConfirmationBox("FAILED TO LOAD - PERMADEATH", ConfirmationBox.ConfirmationFor.OK, _currentMenu.MenuRect.MyTransform.position + new Vector3(_currentMenu.MenuRect.Width + 10f, 0f, 0f), "This save file is marked dead. OK.");
                } else {
                    SetConfirmationBox("LOAD COMPLETE", ConfirmationBox.ConfirmationFor.Load, _currentMenu.MenuRect.MyTransform.position + new Vector3(_currentMenu.MenuRect.Width + 10f, 0f, 0f), "OK");
                }

            } else if (txtMesh.IDString.Equals("No")) {
                SwitchToConfirmationBox(false);
            } else if (txtMesh.IDString.Equals("OK")) {
                // The OK after a load fades out and lets OnLoadComplete finish the change of
                // scene.
                WSGFade.fadeOutCompleteEvent += this.OnLoadComplete;
                WSGFade.FadeOut(0.5f);
            } else
                Debug.Log(txtMesh.IDString + " Not Implemented?");
        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.Permadeath) {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
            if (txtMesh.IDString.Equals("Yes")) {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                // Creates permadeath player data in the slot held in _saveFile.
                PlayerController.Instance.NewPlayerData(Difficulty.Permadeath, (int)_saveFile);


                // The title screen manager is looked up by object name. When it is found, its
                // update is stopped and its menus are closed along with the box. The menu close
                // and fade to town below run either way.
                GameObject titleScreenManager = GameObject.Find("_titleScreenManager");
                if (titleScreenManager != null) {
                    TitleScreenManager titleScreenManager_ = titleScreenManager.GetComponent<TitleScreenManager>();
                    if (titleScreenManager_ != null) {
                        titleScreenManager_.SetStopUpdate(true);
                        SwitchToConfirmationBox(false);
                        _currentMenu.CloseMenu();
                        titleScreenManager_.CloseMenu();
                    }
                }

                CloseMenu(true);
                FadetoTown();
            } else if (txtMesh.IDString.Equals("No")) {
                SwitchToConfirmationBox(false);
            } else
                Debug.Log(txtMesh.IDString + " Not Implemented?");
        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.ResetKMSettings) {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
            if (txtMesh.IDString.Equals("Yes")) {
                // Each reset kind works the same way: "Yes" resets its group of settings and
                // closes, "No" only closes, and anything else is logged.
                OptionsMenu.ResetControlSettings();
                SwitchToConfirmationBox(false);
            } else if (txtMesh.IDString.Equals("No")) {
                SwitchToConfirmationBox(false);
            } else
                Debug.Log(txtMesh.IDString + " Not Implemented?");

        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.ResetGameplaySettings) {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
            if (txtMesh.IDString.Equals("Yes")) {
                OptionsMenu.ResetGameplaySettings();
                SwitchToConfirmationBox(false);
            } else if (txtMesh.IDString.Equals("No")) {
                SwitchToConfirmationBox(false);
            } else
                Debug.Log(txtMesh.IDString + " Not Implemented?");

        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.ResetSoundsSettings) {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
            if (txtMesh.IDString.Equals("Yes")) {
                OptionsMenu.ResetSoundSettings();
                SwitchToConfirmationBox(false);
            } else if (txtMesh.IDString.Equals("No")) {
                SwitchToConfirmationBox(false);
            } else
                Debug.Log(txtMesh.IDString + " Not Implemented?");

        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.ChatChoice) {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
            // The chosen index goes to the chat as the answer, then the whole controller closes;
            // the chat choice box turned the controller on when it opened.
            ChatMenu.SelectChoice(_confirmationBox.MenuIndex);
            CloseMenu();
        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.Formation) {
            // Picking the member's own slot is refused with the error sound and nothing changes.
            if (_profileMenu.popupMenu.MenuIndex == ConfirmationBox.MenuIndex) {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
            } else {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_select_highlight, DemonRebellion.Instance.ConfigSettings.sfx_select_highlight, false, false, false);
                // Swaps the two slots and redraws the battle portraits. It then closes the box and
                // rebuilds the formation list, and reassigns the cursor index so the current menu
                // refreshes on the same line.
                PlayerController.Instance.SwapPartyMember(_profileMenu.popupMenu.MenuIndex, ConfirmationBox.MenuIndex);
                _battleMenu.CreateOrRenewPortraits();
                SwitchToConfirmationBox(false);
                _profileMenu.InitFormationPopupMenu(false);
                _currentMenu.MenuIndex = _currentMenu.MenuIndex;
            }
        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.UpgradeSkill) {
            // Index 0 raises the selected skill and index 1 lowers it. Both keep the box open, so
            // the player can press again. On success the skill list and skill point display are
            // rebuilt; on failure only the error sound plays.
            if (ConfirmationBox.MenuIndex == 0) {
                Character curChar = UpgradeSkillMenu.skillPopupMenu.character;
                Skill skill = UpgradeSkillMenu.skillPopupMenu.GetSelectedSkill();
                if (curChar.UpgradeSkill(skill)) {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_learn, DemonRebellion.Instance.ConfigSettings.menu_ui_learn, false, false, false);
                    UpgradeSkillMenu.skillPopupMenu.ReInit();
                    UpgradeSkillMenu.CreateNumberOfSkillPointsGUI();
                } else
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);

            } else if (ConfirmationBox.MenuIndex == 1) {
                Character curChar = UpgradeSkillMenu.skillPopupMenu.character;
                Skill skill = UpgradeSkillMenu.skillPopupMenu.GetSelectedSkill();
                if (curChar.DeUpgradeSkill(skill)) {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_learn, DemonRebellion.Instance.ConfigSettings.menu_ui_learn, false, false, false);
                    UpgradeSkillMenu.skillPopupMenu.ReInit();
                    UpgradeSkillMenu.CreateNumberOfSkillPointsGUI();
                } else
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);

            } else if (ConfirmationBox.MenuIndex == 2) {
                // Index 2 closes the box with the back sound.
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                SwitchToConfirmationBox(false);
            } else
                Debug.Log(txtMesh.IDString + " Not Implemented?");
        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.UpgradeStats) {
            // Even indexes pass true and odd indexes false, in pairs stepping by 1, 5 and 25. For
            // example, index 3 calls OnStatUpgradeSelect(false, 5).
            if (ConfirmationBox.MenuIndex == 0) {
                OnStatUpgradeSelect(true, 1);
            } else if (ConfirmationBox.MenuIndex == 1) {
                OnStatUpgradeSelect(false, 1);
            } else if (ConfirmationBox.MenuIndex == 2) {
                OnStatUpgradeSelect(true, 5);
            } else if (ConfirmationBox.MenuIndex == 3) {
                OnStatUpgradeSelect(false, 5);
            } else if (ConfirmationBox.MenuIndex == 4) {
                OnStatUpgradeSelect(true, 25);
            } else if (ConfirmationBox.MenuIndex == 5) {
                OnStatUpgradeSelect(false, 25);
            } else
                Debug.Log(txtMesh.IDString + " Not Implemented?");
        } else if (ConfirmationBox.confirmationFor == ConfirmationBox.ConfirmationFor.StatusMenu) {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);

            // Which sub-menu takes focus depends on the index, on whether a battle is running and
            // on whether the shown character is an enemy. In battle, an ally gets 0 skills and 1
            // ailments, and an enemy gets 0 spoils and 1 skills. Out of battle, 0 is equipment and
            // 1 is skills; 2 is always ailments.
            if (ConfirmationBox.MenuIndex == 0) {
                if (BattleManager.Instance.isBattling) {
                    if (!StatusMenu.character.isEnemy) {
                        _currentMenu = StatusMenu.popupMenu;
                        StatusMenu.ChangeMenuFocus(StatusMenu.MenuFocus.Skill);
                    } else {
                        _currentMenu = StatusMenu.spoilsMenu;
                        StatusMenu.ChangeMenuFocus(StatusMenu.MenuFocus.Spoils);
                    }
                } else {
                    _currentMenu = StatusMenu.equipmentMenu;
                    StatusMenu.ChangeMenuFocus(StatusMenu.MenuFocus.Equipment);
                }

            } else if (ConfirmationBox.MenuIndex == 1) {
                if (BattleManager.Instance.isBattling) {
                    if (!StatusMenu.character.isEnemy) {
                        _currentMenu = StatusMenu.ailmentsMenu;
                        StatusMenu.ChangeMenuFocus(StatusMenu.MenuFocus.StatusEffect);
                    } else {
                        _currentMenu = StatusMenu.popupMenu;
                        StatusMenu.ChangeMenuFocus(StatusMenu.MenuFocus.Skill);
                    }
                } else {
                    _currentMenu = StatusMenu.popupMenu;
                    StatusMenu.ChangeMenuFocus(StatusMenu.MenuFocus.Skill);
                }
            } else if (ConfirmationBox.MenuIndex == 2) {
                // Ailments Menu
                _currentMenu = StatusMenu.ailmentsMenu;
                StatusMenu.ChangeMenuFocus(StatusMenu.MenuFocus.StatusEffect);
            }

            _currentMenu.MenuIndex = 0;
        } else {
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);

            // Item actions run only when the box was opened over the item menu or the battle menu;
            // from anywhere else the pick only plays the confirm sound.
            bool isBattleState = _previousMenu != null && _previousMenu.GetType() == typeof(BattleMenu);
            if ((_previousMenu != null && _previousMenu.GetType() == typeof(ItemMenu)) || isBattleState) {
                if (txtMesh.IDString.Equals("UseItem")) {

                    // The item is read from _beforeConfirmationBoxMenu, the popup that was open
                    // when the box appeared. A null item is logged but still passed on to ally
                    // selection.
                    Item item = ((PopupMenu)_beforeConfirmationBoxMenu).GetSelectedItem();

                    if (item == null)
                        Debug.LogError("UseItem - Item is null!");

                    if (!isBattleState) {
                        SelectAllyFromItemMenu(item);
                    } else {
                        SelectAllyFromBattleMenu(item);
                    }
                } else if (txtMesh.IDString.Contains("SellItem")) {
                    // The SellItem test comes before the sellall test, so an IDString containing
                    // both is handled as a single sale. On success the shop owner's line and the
                    // sell sound play. The list and the gold are refreshed in every case.
                    if (PlayerController.Instance.SellItem(((PopupMenu)_beforeConfirmationBoxMenu).GetSelectedItem())) {

                        if (ShopMenu.shopOwner == CharacterNames.Lily) {
                            _chatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.LILY_SHOP_00006));
                        } else if (ShopMenu.shopOwner == CharacterNames.Store_Lady) {
                            _chatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.STORE_LADY_00005));
                        } else if (ShopMenu.shopOwner == CharacterNames.Rebellion_Guard_F) {
                            _chatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.REBELLION_SHOP_00005));
                        } else if (ShopMenu.shopOwner == CharacterNames.Pandemonium_Guard_M) {
                            _chatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.BMARKET_SHOP_00005));
                        } else
                            print(ShopMenu.shopOwner.ToString() + " not implemented?");

                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_sell, DemonRebellion.Instance.ConfigSettings.sfx_sell, false, false, false);
                    }

                    _itemMenu.RenewPopupMenu(true);
                    SwitchToConfirmationBox(false);
                    _itemMenu.RefreshGold();


                    // When the list's only line reads "empty", popup mode is left, since nothing
                    // remains to pick.
                    if (_itemMenu.popupMenu.GetActiveTextButtonCount() == 1 && _itemMenu.popupMenu.TextButtons[0].text.ToLower().Equals("empty"))
                        SwitchMenuToPopup(false);

                } else if (txtMesh.IDString.ToLower().Contains("sellall")) {
                    // Sells every copy with the selected item's dictionary key, then refreshes as
                    // for a single sale.
                    if (PlayerController.Instance.SellItems(((PopupMenu)_beforeConfirmationBoxMenu).GetSelectedItem().itemDictionaryKey)) {

                        if (ShopMenu.shopOwner == CharacterNames.Lily) {
                            _chatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.LILY_SHOP_00006));
                        } else if (ShopMenu.shopOwner == CharacterNames.Store_Lady) {
                            _chatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.STORE_LADY_00005));
                        } else if (ShopMenu.shopOwner == CharacterNames.Rebellion_Guard_F) {
                            _chatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.REBELLION_SHOP_00005));
                        } else if (ShopMenu.shopOwner == CharacterNames.Pandemonium_Guard_M) {
                            _chatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.BMARKET_SHOP_00005));
                        } else
                            print(ShopMenu.shopOwner.ToString() + " not implemented?");


                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_sell, DemonRebellion.Instance.ConfigSettings.sfx_sell, false, false, false);
                    }
                    _itemMenu.RenewPopupMenu(true);
                    SwitchToConfirmationBox(false);
                    _itemMenu.RefreshGold();

                    if (_itemMenu.popupMenu.GetActiveTextButtonCount() == 1 && _itemMenu.popupMenu.TextButtons[0].text.ToLower().Equals("empty"))
                        SwitchMenuToPopup(false);

                } else if (txtMesh.IDString.Contains("BuyItem")) {
                    // Buy success plays the buy sound and failure the error sound; the list, box
                    // and gold are updated either way.
                    if (PlayerController.Instance.BuyItem(((PopupMenu)_beforeConfirmationBoxMenu).GetSelectedItem())) {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_buy, DemonRebellion.Instance.ConfigSettings.sfx_buy, false, false, false);
                    } else {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                    }
                    _itemMenu.RenewPopupMenu(true);
                    SwitchToConfirmationBox(false);
                    _itemMenu.RefreshGold();

                    // This shop owner's shop closes after one purchase attempt, successful or not,
                    // and flags EndExtraShop.
                    if (ShopMenu.shopOwner == CharacterNames.Rebellion_Guard_M) {
                        CloseMenu(false);
                        DemonRebellion.Instance.EndExtraShop = true;
                    }

                } else if (txtMesh.IDString.Contains("Buyfor")) {
                    if (PlayerController.Instance.BuyAndEquipItem(((PopupMenu)_beforeConfirmationBoxMenu).GetSelectedItem(), PlayerController.Instance.allPartyMembers[_currentMenu.MenuIndex - 1])) {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_buy, DemonRebellion.Instance.ConfigSettings.sfx_buy, false, false, false);
                        EquipMenu.CloseMenu();
                    } else {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                    }
                    _itemMenu.RenewPopupMenu(true);
                    SwitchToConfirmationBox(false);
                    _itemMenu.RefreshGold();

                    if (ShopMenu.shopOwner == CharacterNames.Rebellion_Guard_M) {
                        CloseMenu(false);
                        DemonRebellion.Instance.EndExtraShop = true;
                    }
                } else if (txtMesh.IDString.Equals("DiscardItem")) {
                    // Removes the selected item, then rebuilds the list and closes the box.
                    PlayerController.Instance.RemoveItem(((PopupMenu)_beforeConfirmationBoxMenu).GetSelectedItem());
                    _itemMenu.RenewPopupMenu(true);
                    SwitchToConfirmationBox(false);

                    // If only the "Empty" line remains, popup mode is left.
                    if (_currentMenu.GetActiveTextButtonCount() == 1 && _currentMenu.GetMIRINORTextMesh(0).IDString.Equals("Empty"))
                        SwitchMenuToPopup(false);

                } else if (txtMesh.IDString.Equals("Cancel") || txtMesh.IDString.Equals("OK")) {
                    SwitchToConfirmationBox(false);
                }
            }
        }
    }

    /// <summary>
    /// Starts single-target selection only if CheckMP passes. If another menu is showing, it is
    /// hidden and the battle menu becomes current. The default target is the provoker when the
    /// acting character is provoked by a living enemy, otherwise the first enemy in the front row.
    /// </summary>
    private void SelectEnemy(Skill skillToUse_)
    {
        if (CheckMP(skillToUse_)) {

            if (!CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString())) {
                _currentMenu.HideMainMenu(true);
                _currentMenu = _battleMenu;
            }

            _battleMenu.SelectEnemy(skillToUse_);

            // Defaults..
            if (_battleMenu.currentCharactersTurn.isProvoked && _battleMenu.currentCharactersTurn.IsProvokerAlive) {
                SetEnemyRowNumber(_battleMenu.currentCharactersTurn.Provoker);
            } else {
                _enemyRow = EnemyRow.FRONT;
                SetEnemyRowNumber(0);
            }
        }
    }

    /// <summary>
    /// Same MP check and switch to the battle menu, then targets every enemy.
    /// </summary>
    private void SelectAllEnemy(Skill skillToUse_)
    {
        if (CheckMP(skillToUse_)) {

            if (!CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString())) {
                _currentMenu.HideMainMenu(true);
                _currentMenu = _battleMenu;
            }

            _battleMenu.SelectAllEnemy(skillToUse_);
        }
    }

    /// <summary>
    /// Same MP check and switch to the battle menu, then targets every ally.
    /// </summary>
    private void SelectAllAllies(Skill skillToUse_)
    {
        if (CheckMP(skillToUse_)) {

            if (!CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString())) {
                _currentMenu.HideMainMenu(true);
                _currentMenu = _battleMenu;
            }

            _battleMenu.SelectAllAllies(skillToUse_);
        }
    }
}
