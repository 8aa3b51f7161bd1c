/*
 * Runs the menu system's per-frame input handling. Update first lets a displayed CG image be
 * dismissed. It then stops early on menu state, fades and one-frame skips. Finally it routes a
 * confirm press, then an escape press, to a handler chosen by the current menu's type name, its
 * popup kind and the previous menu's type. Dispatch is a set of long if/else chains, so the first
 * matching branch wins and order matters: popup kinds tested early hide the generic previous-menu
 * branches below them. Handlers mostly play a confirm, back or error sound, then call a partner
 * MenuController method, swap _currentMenu to another menu, or open a confirmation box. Shared
 * state lives in fields such as _currentMenu, _previousMenu, _confirmationBox, _saveFile and
 * _stopUpdateOnce, plus static values like ProfileMenu.BackIndex.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class MenuController : MonoBehaviour {

    /// <summary>
    /// Unity calls this once per frame. The order of work is: hallway arrows, CG dismissal, guards,
    /// config key or sound capture, the one-frame skip, confirm dispatch (only in READ_WRITE mode),
    /// then escape dispatch, which does not depend on the menu mode.
    /// </summary>
    public void Update()
    {
        // Runs before every guard below, so the hallway arrows update even on frames where the
        // menu is inactive or a fade is running.
        UpdateHallwayArrows();


        // A CG sprite paired with a countdown blocks menu dismissal until the countdown reports
        // ready. While it is not ready, the countdown advances and the frame falls through to
        // normal menu handling.
        if (_cgSpr != null && _cgCD != null)
        {
            if (_cgCD.IsReady())
            {
                // Once ready, any key dismisses the CG. The sprite is recycled and both references
                // are cleared, so this block does nothing on later frames until a new CG is set.
                if (Input.anyKeyDown)
                {
                    _cgSpr.Recycle();
                    _cgSpr = null;
                    _cgCD = null;
                    RevealCharacterPortraits(true);

                    // Outside the tower, dismissing the CG reopens the profile menu. In the tower,
                    // only the profile menu's saved back index is reset to 0, which pairs with the
                    // index stored when a profile item is confirmed.
                    if (!DemonRebellion.Instance.CurrentLocation.Equals(Location.Tower))
                    {
                        Init(typeof(ProfileMenu).ToString(), MenuMode.READ_WRITE,string.Empty);
                    }
                    else
                    {
                        ProfileMenu.BackIndex = 0;
                    }

                    // Returning here makes the key press that dismissed the CG end the frame, so
                    // the same press never also acts as a confirm or escape.
                    return;
                }
            }
            else
            {
                _cgCD.UpdateCD();
            }
        }

        // Input goes on only if a confirmation box is active, or if the menu is active, has a
        // current menu and is not disabled. For example, with no active box and _currentMenu null,
        // the frame ends here, so the code below can rely on _currentMenu in that case.
        if ((_confirmationBox == null || !_confirmationBox.IsActive) &&
        (!_isActive || _currentMenu == null || _disableUpdate)) { return; }

        // No input is read while the screen fade is tweening, so a press during a fade is neither
        // queued nor applied later.
        if (WSGFade.IsTweening) { return; }

        // In config mode, key rebinding and sound adjustment are updated every frame, including
        // the frame that the one-frame skip below swallows.
        if (IsConfig)
        {
            if (_currentMenu.currentPopupMenu == Menu.PopupMenuItem.ControlOptions)
            {
                OptionsMenu.UpdateChangingKeys();
            }
            else if(_currentMenu.currentPopupMenu == Menu.PopupMenuItem.SoundOptions)
            {
                OptionsMenu.UpdateChangingSounds();
            }
        }

        // The flag swallows exactly one frame of confirm and escape handling and clears itself, so
        // only the next frame resumes dispatch.
        if (_stopUpdateOnce)
        {
            _stopUpdateOnce = false;
            return;
        }

        // Confirm handling and menu navigation run only in READ_WRITE mode. The escape block
        // further down sits outside this check.
        if (_menuMode.Equals(MenuMode.READ_WRITE))
        {
            UpdateMenuNavigation();

            if (DemonRebellion.Instance.PressedConfirmKey())
            {
                // A left mouse click counts as a confirm only if it lands on the highlighted
                // entry. Keyboard or pad confirms skip these hit tests and go straight to the
                // dispatch chain.
                if (Input.GetMouseButtonDown(0))
                {
                    // Clicking a page arrow turns the page and moves the cursor to the first
                    // entry. The hit tests that follow still run, so the same click usually ends
                    // the frame when it did not land on the highlighted item.
                    WSGSprite pageArrow = _currentMenu.GetRaycastedSprite();
                    if (pageArrow != null)
                    {
                        if (pageArrow.name.Equals("pagearrow_right"))
                        {
                            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_switch_page, DemonRebellion.Instance.ConfigSettings.menu_ui_switch_page, false, false, false);
                            _currentMenu.SetPage(true);
                            _currentMenu.MenuIndex = 0;
                        }
                        else if (pageArrow.name.Equals("pagearrow_left"))
                        {
                            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_switch_page, DemonRebellion.Instance.ConfigSettings.menu_ui_switch_page, false, false, false);
                            _currentMenu.SetPage(false);
                            _currentMenu.MenuIndex = 0;
                        }
                    }

                    // Each menu type has its own hit test: the map compares the raycast rect with
                    // its current node, and the battle menu tests only while in MenuSelect. The
                    // EXP reward screen accepts a click anywhere, and every other menu compares
                    // the raycast text mesh with the selected one.
                    if (CurrentMenuTypeString.Equals(typeof(MapMenu).ToString()))
                    {
                        if (((MapMenu)_currentMenu).currentNode != ((MapMenu)_currentMenu).GetRaycastedWSGRect())
                        {
                            return;
                        }
                    }
                    else if (CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString()))
                    {
                        if (_currentMenu.currentActiveMenu.Equals(Menu.ActiveMenuItem.MenuSelect))
                        {
                            if (_currentMenu.GetCurrentlySelectedTextMenu() != _currentMenu.GetRaycastedTextMesh())
                            {
                                return;
                            }
                        }
                    }
                    else if(CurrentMenuTypeString.Equals(typeof(EXPRewardScreen).ToString()))
                    {

                    }
                    else
                    {
                        if (_currentMenu.GetCurrentlySelectedTextMenu() != _currentMenu.GetRaycastedTextMesh())
                        {
                            return;
                        }
                    }
                }            

                // Start of the confirm dispatch. An open confirmation box takes priority, then
                // specific popup kinds, then the generic previous-menu popup branch, then the
                // current menu's own type.
                if (CurrentMenuTypeString.Equals(typeof(ConfirmationBox).ToString()))
                {
                    OnConfirmationBoxSelect(_currentMenu.GetCurrentlySelectedTextMenu());
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.PermadeathSlots))
                {
                    // Permadeath slot entries are numbered from 0, but their SaveFile values start
                    // 3 higher. For example, entry ID 1 checks and stores (SaveFile)4.
                    var saveSlotIndexFixer = 3;
                    var doesSaveExist = PlayerController.Instance.SaveFileExists((SaveFile)(_currentMenu.GetCurrentlySelectedTextMenu().ID + saveSlotIndexFixer));
                    _saveFile = (SaveFile)(_currentMenu.GetCurrentlySelectedTextMenu().ID + saveSlotIndexFixer);

                    // An occupied slot asks for confirmation before it is overwritten; the box
                    // sits to the right of the menu, one menu-width plus 10 units away.
                    // Underscores in the slot's enum name are shown as spaces in the prompt.
                    if (doesSaveExist)
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        SetConfirmationBox("OVERRIDE " + _saveFile.ToString().Replace("_", " ") + "?", ConfirmationBox.ConfirmationFor.Permadeath, _currentMenu.MenuRect.MyTransform.position + new Vector3(_currentMenu.MenuRect.Width + 10, 0, 0),
                        new string[] { "No", "Yes" });
                    }
                    else
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);

                        // An empty slot starts a permadeath game in that slot at once, using the
                        // same offset slot number stored in _saveFile.
                        PlayerController.Instance.NewPlayerData(Difficulty.Permadeath, (int)_saveFile);

                        // The title screen manager is looked up by object name. If it exists, its
                        // update is stopped before its menus close, so it cannot react to this
                        // frame's input. If it is missing, only this controller's menu closes
                        // before the fade to town.
                        var titleManagerGo = GameObject.Find("_titleScreenManager");
                        if (titleManagerGo != null)
                        {
                            var titleManager = titleManagerGo.GetComponent<TitleScreenManager>();
                            if (titleManager != null)
                            {
                                titleManager.SetStopUpdate(true);
                                _currentMenu.CloseMenu();
                                titleManager.CloseMenu();
                            }
                        }
                        CloseMenu(true); // this was from the title screen
                        FadetoTown();
                    }
                }
                else if (CurrentMenuTypeString.Equals(typeof(PopupMenu).ToString()) && _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Load))
                {
                    // Load slots map their entry ID straight to SaveFile, with no offset. Only an
                    // occupied slot opens the confirmation box, while an empty slot gives just an
                    // error sound and leaves _saveFile set to that slot.
                    var doesSaveExist = PlayerController.Instance.SaveFileExists((SaveFile)(_currentMenu.GetCurrentlySelectedTextMenu().ID));
                    _saveFile = (SaveFile)_currentMenu.GetCurrentlySelectedTextMenu().ID;

                    if (doesSaveExist)
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        SetConfirmationBox("LOAD THIS SAVE SLOT?", ConfirmationBox.ConfirmationFor.Load, _currentMenu.MenuRect.MyTransform.position + new Vector3(_currentMenu.MenuRect.Width + 10, 0, 0),
                        new string[] { "No", "Yes" });
                    }
                    else
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                    }
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Achievements))
                {
                    // Only the first achievements entry does anything: it opens the Steam overlay
                    // when Steam is initialized and plays the confirm sound even when Steam is not
                    // running. Any other entry plays the error sound.
                    if (_currentMenu.MenuIndex == 0)
                    {
                        if (SteamManager.Initialized)
                        {
                            Steamworks.SteamFriends.ActivateGameOverlayToUser("achievements", Steamworks.SteamUser.GetSteamID());
                        }

                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    }
                    else
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                    }
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.ViewSkill))
                {
                    // Read-only popups such as this one answer confirm with the error sound, and
                    // escape is the only way out of them.
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Chat))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    // The chosen index is read before the menu closes, so the choice is kept
                    // whatever closing does to the menu. The character-sprite flag is set only
                    // while CloseMenu runs.
                    var index = _currentMenu.MenuIndex;
                    SetDisableCharSprite(true);
                    CloseMenu(false);
                    SetDisableCharSprite(false);

                    // Entry 0 is always Stacie, and later entries follow the party list shifted by
                    // one. For example, index 3 starts conversations for allPartyMembers[2].
                    if (index == 0)
                    {
                        EventManager.Instance.CheckConvos(CharacterNames.Stacie, string.Empty);
                    }
                    else
                    {
                        EventManager.Instance.CheckConvos(PlayerController.Instance.allPartyMembers[index - 1].portraitID, string.Empty);
                    }
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Escape))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);

                    // Index 0 of the escape prompt backs out to the previous menu. Any other index
                    // runs the battle escape.
                    if (_currentMenu.MenuIndex == 0)
                    {
                        _currentMenu.CloseMenu();
                        SwitchMenuToPopup(false);
                    }
                    else
                    {
                        BattleManager.Instance.EscapeBattle();
                    }
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.DemonCircle))
                {
                    // Choosing the first demon-circle entry builds the soul popup and makes it the
                    // current menu, with the cursor at the top. Escape from that popup later
                    // returns to the tower popup menu.
                    if (_currentMenu.MenuIndex == 0)
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        TowerMenu.InitSoulPopupMenu();
                        _currentMenu = TowerMenu.popupSoulMenu;
                        _currentMenu.MenuIndex = 0;
                    }
                    else
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                        _currentMenu.CloseMenu();
                        SwitchMenuToPopup(false);
                    }
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.DemonCircleSacrifice))
                {
                    // The soul is picked by ActualIndex rather than MenuIndex, and the list is
                    // fetched again for the lookup. An empty or null soul list only plays the
                    // error sound.
                    var soulIndex = _currentMenu.ActualIndex;
                    var soulList = PlayerController.Instance.GetItems(ItemTypes.Soul);
                    if (soulList != null && soulList.Count > 0)
                    {
                        var soulItem = PlayerController.Instance.GetItems(ItemTypes.Soul)[soulIndex];
                        // The menu closes, the game event is built from the soul item and the item
                        // is removed from the inventory, all before the event starts.
                        CloseMenu(true);

                        GameEvent evt = new GameEvent(soulItem);
                        PlayerController.Instance.RemoveItem(soulItem);

                        DemonRebellion.Instance.InitGameEvent(evt);
                    }
                    else
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                    }
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Difficulty))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);

                    // On the title scene this popup starts a new game. Elsewhere it changes the
                    // difficulty of the running game.
                    if (SceneManager.GetActiveScene().name.Equals("title"))
                    {
                        // Entry 4 opens the permadeath slot picker instead of starting a game. The
                        // new popup's y is set to 1080 with x and z kept, the difficulty popup
                        // closes, and the picker becomes current with its cursor at 0.
                        if (_currentMenu.MenuIndex == 4)
                        {
                            var popupMenu = PopupMenu.CreatePopupMenu();
                            InitPermadeathSelectPopupMenu(popupMenu, _currentMenu.MenuRect.Width);

                            popupMenu.MyTransform.position = new Vector3(popupMenu.MyTransform.position.x, 1080, popupMenu.MyTransform.position.z);
                            _currentMenu.ClosePopupMenu();
                            _currentMenu = popupMenu;
                            _currentMenu.MenuIndex = 0;
                        }
                        else
                        {
                            // Other entries are cast straight to Difficulty. For example, index 2
                            // starts new player data with (Difficulty)2, and no slot argument is
                            // passed here.
                            PlayerController.Instance.NewPlayerData((Difficulty)(_currentMenu.MenuIndex));

                            var titleManagerGo = GameObject.Find("_titleScreenManager");
                            if (titleManagerGo != null)
                            {
                                var titleManager = titleManagerGo.GetComponent<TitleScreenManager>();
                                if (titleManager != null)
                                {
                                    titleManager.SetStopUpdate(true);
                                    titleManager.CloseMenu();
                                }
                            }

                            CloseMenu(true); // this was from the title screen
                            FadetoTown();
                        }
                    }
                    else
                    {
                        // In a running game, a permadeath save keeps its difficulty: confirm still
                        // plays the sound but leaves the popup open. Otherwise the new difficulty
                        // is stored and the popup closes.
                        if (!PlayerController.Instance.playerData.difficulty.Equals(Difficulty.Permadeath))
                        {
                            PlayerController.Instance.playerData.difficulty = (Difficulty)(_currentMenu.MenuIndex);
                            _currentMenu.CloseMenu();
                            SwitchMenuToPopup(false);
                        }
                    }
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Quests))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Credits))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.CharEntries))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.CombatEntries))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.GameTermEntries))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Waypoint))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);

                    // The waypoint action runs when the fade-out completes. The handler is
                    // subscribed before the 0.5 second fade starts, so it cannot miss the
                    // completion event.
                    WSGFade.fadeOutCompleteEvent += OnWaypointSelect;
                    WSGFade.FadeOut(0.5f);
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.UpgradeSkill))
                {
                    SetUpUpgradeSkillConfirmationBox(false);
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.SpoilView))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.AilmentView))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                }
                else if (_previousMenu != null && CurrentMenuTypeString.Equals(typeof(PopupMenu).ToString()))
                {
                    // This branch needs both a previous menu and a plain PopupMenu. Popup kinds
                    // handled above never reach it, even when they meet both conditions.
                    if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Save))
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        SetConfirmationBox("OVERRIDE THIS SAVE SLOT?", ConfirmationBox.ConfirmationFor.Save, _currentMenu.MenuRect.MyTransform.position + new Vector3(_currentMenu.MenuRect.Width + 10, 0, 0),
                        new string[] { "No", "Yes" });
                    }
                    else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Formation))
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        _profileMenu.InitFormationPopupMenu(true);
                    }
                    else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.InnRest))
                    {
                        // Entry 0 of the inn rest prompt declines and returns to the previous
                        // menu. Any other entry rests.
                        if (_currentMenu.MenuIndex == 0)
                        {
                            _currentMenu.CloseMenu();
                            SwitchMenuToPopup(false);
                        }
                        else
                        {
                            // The night track plays for every duration except Instant.
                            if(!DemonRebellion.Instance.ConfigSettings.InnDuration.Equals(InnDuration.Instant))
                            {
                                WSAudioManager.Instance.PlayBGM(WSAudioManager.BgmAudioName.night_night, DemonRebellion.Instance.ConfigSettings.bgm_night_night, false);
                            }

                            // Read after the night track starts, so this is that track's length,
                            // and it becomes the fade time on Full.
                            var bgmLength = WSAudioManager.Instance.GetBGMLength();

                            // On Full, the track that follows is stitched in with a delay of 0,
                            // while the fade below still uses the full night-track length.
                            if (DemonRebellion.Instance.ConfigSettings.InnDuration.Equals(InnDuration.Full))
                            {
                                // The music queued after the rest depends on where and when the
                                // player rests. At the Pandemonium entrance it is always evil
                                // plans. Elsewhere, DEFEND_THE_GATE missing gives peace in mind,
                                // the quest in progress gives evil plans, and the quest done with
                                // CIVIL_WAR_00001 unseen gives victory. Once the event has been
                                // seen, the music goes back to peace in mind.
                                if (DemonRebellion.Instance.CurrentLocation.Equals(Location.Pandemonium_Entrance))
                                {
                                    WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.evil_plans_a, DemonRebellion.Instance.ConfigSettings.bgm_evil_plans, WSAudioManager.BgmAudioName.evil_plans_b, DemonRebellion.Instance.ConfigSettings.bgm_evil_plans, 0.0f, 0.0f, 0.0f);
                                }
                                else
                                {
                                    
                                    var defendTheGate = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
                                    if (defendTheGate != null)
                                    {
                                        if (!defendTheGate.IsCompleted)
                                        {
                                            WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.evil_plans_a, DemonRebellion.Instance.ConfigSettings.bgm_evil_plans, WSAudioManager.BgmAudioName.evil_plans_b, DemonRebellion.Instance.ConfigSettings.bgm_evil_plans, 0.0f, 0.0f, 0.0f);
                                        }
                                        else if (defendTheGate.IsCompleted && !PlayerController.Instance.playerData.HasSeenEvent(ConvoKeys.CIVIL_WAR_00001))
                                        {
                                            WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.victory_a, DemonRebellion.Instance.ConfigSettings.bgm_victory, WSAudioManager.BgmAudioName.victory_b, DemonRebellion.Instance.ConfigSettings.bgm_victory, 0.0f, 0.0f, 0.0f);
                                        }
                                        else
                                        {
                                            WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.peace_in_mind_a, DemonRebellion.Instance.ConfigSettings.bgm_peace_in_mind, WSAudioManager.BgmAudioName.peace_in_mind_b, DemonRebellion.Instance.ConfigSettings.bgm_peace_in_mind, 0.0f, 0.0f, 0.0f);
                                        }
                                    }
                                    else
                                    {
                                        WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.peace_in_mind_a, DemonRebellion.Instance.ConfigSettings.bgm_peace_in_mind, WSAudioManager.BgmAudioName.peace_in_mind_b, DemonRebellion.Instance.ConfigSettings.bgm_peace_in_mind, 0.0f, 0.0f, 0.0f);
                                    }
                                }
                            }
                            else if(DemonRebellion.Instance.ConfigSettings.InnDuration.Equals(InnDuration.Half))
                            {
                                // Half rest fades over half the night track minus 0.1 seconds, and
                                // the same value is the stitch delay. For example, a 60 second
                                // track gives a 29.9 second fade.
                                bgmLength /= 2;
                                bgmLength -= 0.1f;

                                if (DemonRebellion.Instance.CurrentLocation.Equals(Location.Pandemonium_Entrance))
                                {
                                    WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.evil_plans_a, DemonRebellion.Instance.ConfigSettings.bgm_evil_plans, WSAudioManager.BgmAudioName.evil_plans_b, DemonRebellion.Instance.ConfigSettings.bgm_evil_plans, 0.0f, 0.0f, bgmLength);
                                }
                                else
                                {
                                    var defendTheGate = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
                                    if (defendTheGate != null)
                                    {
                                        if (!defendTheGate.IsCompleted)
                                        {
                                            WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.evil_plans_a, DemonRebellion.Instance.ConfigSettings.bgm_evil_plans, WSAudioManager.BgmAudioName.evil_plans_b, DemonRebellion.Instance.ConfigSettings.bgm_evil_plans, 0.0f, 0.0f, bgmLength);
                                        }
                                        else if (defendTheGate.IsCompleted && !PlayerController.Instance.playerData.HasSeenEvent(ConvoKeys.CIVIL_WAR_00001))
                                        {
                                            WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.victory_a, DemonRebellion.Instance.ConfigSettings.bgm_victory, WSAudioManager.BgmAudioName.victory_b, DemonRebellion.Instance.ConfigSettings.bgm_victory, 0.0f, 0.0f, bgmLength);
                                        }
                                        else
                                        {
                                            WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.peace_in_mind_a, DemonRebellion.Instance.ConfigSettings.bgm_peace_in_mind, WSAudioManager.BgmAudioName.peace_in_mind_b, DemonRebellion.Instance.ConfigSettings.bgm_peace_in_mind, 0.0f, 0.0f, bgmLength);
                                        }
                                    }
                                    else
                                    {
                                        WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.peace_in_mind_a, DemonRebellion.Instance.ConfigSettings.bgm_peace_in_mind, WSAudioManager.BgmAudioName.peace_in_mind_b, DemonRebellion.Instance.ConfigSettings.bgm_peace_in_mind, 0.0f, 0.0f, bgmLength);
                                    }
                                }
                            }
                            else if(DemonRebellion.Instance.ConfigSettings.InnDuration.Equals(InnDuration.Instant))
                            {
                                // Instant rest uses no fade time, since the rest callback is then
                                // called directly below.
                                bgmLength = 0;
                            }

                            // The rest and the full HP and MP recovery are applied before any
                            // fade, so the player is already healed during the night sequence.
                            InnMenu.Rest();
                            PlayerController.Instance.RecoverHPandMP(1, true);

                            if (DemonRebellion.Instance.ConfigSettings.InnDuration.Equals(InnDuration.Instant))
                            {
                                OnInnRestSelect();
                            }
                            else
                            {
                                // On timed rests the callback waits for the fade to finish. The
                                // previous menu and the tooltip close only on this path; an
                                // instant rest leaves them to the callback.
                                WSGFade.fadeOutCompleteEvent += OnInnRestSelect;
                                WSGFade.FadeOut(bgmLength);
                                
                                if (_previousMenu != null)
                                {
                                    _previousMenu.CloseMenu();
                                }

                                CloseToolTip();
                            }
                        }
                    }
                    else if( _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.ItemToKeep))
                    {
                        // Confirming on this popup only writes a debug log.
                        Debug.Log("NOTHING");
                    }
                    else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.RewardViewOnly) || _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.DrankFountain))
                    {
                        // The popup kind is copied first, so the chest and fountain event check
                        // gets the kind that was open when confirm was pressed, whatever the
                        // refresh does to _currentMenu.
                        var currentPopupMenu = _currentMenu.currentPopupMenu;

                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        ClosePopupAndRefreshToTowerMenu();
                        EventManager.Instance.CheckChestAndFountainEvents(currentPopupMenu);
                    }
                    else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.UnlockedChest))
                    {
                        OnUnlockedChestSelect(_currentMenu.GetCurrentlySelectedTextMenu());
                    }
                    else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.QuestRewardView))
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                    }
                    else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.InspectFountain))
                    {
                        OnInspectFountainSelect(_currentMenu.GetCurrentlySelectedTextMenu());
                    }
                    else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.GameplayOptionsValue))
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        // The three option-value popups share one pattern: keep the chosen value
                        // index, make the options popup current again, then pass the index to the
                        // options menu's matching handler.
                        var textIndex = _currentMenu.MenuIndex;
                        _currentMenu = OptionsMenu.popupMenu;
                        _currentMenu.MenuIndex = _currentMenu.MenuIndex;
                        OptionsMenu.OnGameplaySettingsSelect(textIndex);
                    }
                    else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.SoundOptionsValue))
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        var textIndex = _currentMenu.MenuIndex;
                        _currentMenu = OptionsMenu.popupMenu;
                        _currentMenu.MenuIndex = _currentMenu.MenuIndex;
                        OptionsMenu.OnSoundSettingsSelect(textIndex);


                    }
                    else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.ControlOptionsValue))
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        var textIndex = _currentMenu.MenuIndex;
                        _currentMenu = OptionsMenu.popupMenu;
                        _currentMenu.MenuIndex = _currentMenu.MenuIndex;
                        OptionsMenu.OnControlSettingsSelect(textIndex);
                    }
                    else if (PreviousMenuTypeString.Equals(typeof(EquipmentPopupMenu).ToString()))
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        OnPopupMenuItemSelect(_currentMenu.GetCurrentlySelectedTextMenu());
                    }
                    else if (PreviousMenuTypeString.Equals(typeof(ItemMenu).ToString()))
                    {
                        OnItemMenuSelect();
                    }
                    else if (PreviousMenuTypeString.Equals(typeof(BattleMenu).ToString()))
                    {
                        // In battle, a popup opened from the Skill command lists skills. A popup
                        // opened from any other command goes to the item confirmation box.
                        if (BattleMenu.GetCurrentlySelectedTextMenu().IDString.Equals(BattleMenu.BattleMenuItems.Skill.ToString()))
                        {
                            var skillToCheck = ((PopupMenu)(_currentMenu)).GetSelectedSkill();

                            // A selection with no skill behind it plays the error sound and ends
                            // the frame.
                            if (skillToCheck == null)
                            {
                                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                                return;
                            }

                            // Skills whose dictionary key contains "Multi" skip target selection.
                            // If MP is enough, the battle menu becomes current again, the skill is
                            // used and the attack coroutine starts with no chosen targets. Without
                            // enough MP, only the error sound plays.
                            if (skillToCheck.skillDictionaryKey.ToString().Contains("Multi"))
                            {
                                if (CheckMP(skillToCheck))
                                {
                                    if (!CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString()))
                                    {
                                        _currentMenu.HideMainMenu(true);
                                        _currentMenu = BattleMenu;
                                    }

                                    BattleMenu.currentCharactersTurn.UseSkill(skillToCheck);

                                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                                    // Started with this component's StartCoroutine, so the attack
                                    // sequence runs on MenuController and stops if this
                                    // component's GameObject is disabled or destroyed.
                                    StartCoroutine(BattleManager.Instance.AttackEnemyTargets(BattleMenu.currentCharactersTurn, skillToCheck, false, false, null));
                                }
                                else
                                {
                                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                                }
                                return;
                            }

                            // Other skills open the target selection that matches their usage. A
                            // usage not listed here only logs a message and leaves the popup open.
                            switch (skillToCheck.usage)
                            {
                                case Usage.ALLY:
                                    SelectAllyFromBattleMenu(((PopupMenu)(_currentMenu)).GetSelectedSkill());
                                    break;
                                case Usage.ENEMY:
                                    SelectEnemy(((PopupMenu)(_currentMenu)).GetSelectedSkill());
                                    break;
                                case Usage.ALL_ENEMIES:
                                    SelectAllEnemy(((PopupMenu)(_currentMenu)).GetSelectedSkill());
                                    break;
                                case Usage.ALL_ALLIES:
                                    SelectAllAllies(((PopupMenu)(_currentMenu)).GetSelectedSkill());
                                    break;
                                case Usage.SELF:
                                    SelectSelf(((PopupMenu)(_currentMenu)).GetSelectedSkill());
                                    break;
                                default:
                                    Debug.Log(skillToCheck.usage.ToString() + " not supported yet? Check Skill csv's Usage Category");
                                    break;
                            }
                        }
                        else
                        {
                            SetUpItemConfirmationBox();
                        }

                    }
                    else if (PreviousMenuTypeString.Equals(typeof(OptionsMenu).ToString()))
                    {
                        // Option popups reached from the options menu respond only outside config
                        // mode. In config mode, rebinding is driven by the per-frame updates near
                        // the top.
                        if (!_isConfig)
                        {
                            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                            OnOptionsMenuSelect(CurrentMenu.currentPopupMenu);
                        }
                    }
                    else
                    {
                        // A popup whose previous menu matches none of the checked types is treated
                        // as a skill-menu target choice.
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        SelectAllyFromSkillMenu();
                    }
                }
                else if (CurrentMenuTypeString.Equals(typeof(TowerMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnTowerMenuItemSelect(string.Empty);
                }
                else if (CurrentMenuTypeString.Equals(typeof(ProfileMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    // The profile menu's cursor position is stored before the item acts, so
                    // returning to the profile menu can restore it.
                    ProfileMenu.BackIndex = ProfileMenu.MenuIndex;
                    OnProfileMenuItemSelect(string.Empty);
                }
                else if (CurrentMenuTypeString.Equals(typeof(MapMenu).ToString()))
                {
                    OnMapMenuItemSelect();
                }
                else if (CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString()))
                {
                    // In battle, confirm is routed by the battle menu's active mode. The ally and
                    // all-ally modes both call the ally handler with false, self-select calls it
                    // with true, and DoNothing ignores the press.
                    if (BattleMenu.currentActiveMenu.Equals(Menu.ActiveMenuItem.EnemySelect))
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        OnEnemySelect(false);
                    }
                    else if (BattleMenu.currentActiveMenu.Equals(Menu.ActiveMenuItem.AllEnemySelect))
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        OnEnemySelect(true);
                    }
                    else if (BattleMenu.currentActiveMenu.Equals(Menu.ActiveMenuItem.AllAllySelect))
                    {
                        StartCoroutine(OnAllySelect(false));
                    }
                    else if (BattleMenu.currentActiveMenu.Equals(Menu.ActiveMenuItem.AllySelect))
                    {
                        StartCoroutine(OnAllySelect(false));
                    }
                    else if (BattleMenu.currentActiveMenu.Equals(Menu.ActiveMenuItem.SelfSelect))
                    {
                        StartCoroutine(OnAllySelect(true));
                    }
                    else if (BattleMenu.currentActiveMenu.Equals(Menu.ActiveMenuItem.DoNothing))
                    {
                        //do nothing
                    }
                    else
                    {
                        // Any other battle mode treats confirm as picking a command, passing the
                        // text mesh at the cursor.
                        OnBattleMenuItemSelect(_currentMenu.GetMIRINORTextMesh(_currentMenu.MenuIndex));
                    }
                }
                else if (CurrentMenuTypeString.Equals(typeof(ItemMenu).ToString()))
                {
                    OnItemMenuSelect();
                }
                else if (CurrentMenuTypeString.Equals(typeof(StatusMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnStatusMenuSelect();
                }
                else if (CurrentMenuTypeString.Equals(typeof(UpgradeStatPopupMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    // The stat upgrade box is placed one menu-width plus 10 units to the right, at
                    // the menu's y and with z fixed at 0. It lists increase and decrease choices
                    // of 1, 5 and 25 for the selected stat.
                    SetConfirmationBox("UPGRADE STAT", ConfirmationBox.ConfirmationFor.UpgradeStats, new Vector3(_currentMenu.MenuRect.MyTransform.position.x + _currentMenu.MenuRect.Width + 10, _currentMenu.MenuRect.MyTransform.position.y, 0),
                    new string[] { "Increase " + _currentMenu.GetCurrentlySelectedTextMenu().text, "Decrease " + _currentMenu.GetCurrentlySelectedTextMenu().text,
                    "Increase " + _currentMenu.GetCurrentlySelectedTextMenu().text + " by 5", "Decrease " + _currentMenu.GetCurrentlySelectedTextMenu().text + " by 5",
                    "Increase " + _currentMenu.GetCurrentlySelectedTextMenu().text + " by 25", "Decrease " + _currentMenu.GetCurrentlySelectedTextMenu().text + " by 25"  });
                }
                else if (CurrentMenuTypeString.Equals(typeof(SkillMenu).ToString()))
                {
                    OnSkillMenuSelect();
                }
                else if (CurrentMenuTypeString.Equals(typeof(EquipMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnEquipMenuSelect();
                }
                else if(CurrentMenuTypeString.Equals(typeof(UpgradeSkillMenu).ToString()))
                {
                    OnUpgradeSkillMenuSelect();
                }
                else if (CurrentMenuTypeString.Equals(typeof(EquipmentPopupMenu).ToString()))
                {
                    // The equipment popup switches only when no confirmation box is showing;
                    // otherwise confirm plays the error sound.
                    if (_confirmationBox == null || !_confirmationBox.IsActive)
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                        SwitchMenuToPopup(true);
                    }
                    else
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
                    }
                }
                else if (CurrentMenuTypeString.Equals(typeof(UpgradeStatMenu).ToString()))
                {
                    OnUpgradeStatMenuSelect();
                }
                else if (CurrentMenuTypeString.Equals(typeof(TownMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnTownMenuSelect(string.Empty);
                }
                else if (CurrentMenuTypeString.Equals(typeof(PandemoniumMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnPandemoniumMenuSelect(string.Empty);
                }
                else if (CurrentMenuTypeString.Equals(typeof(WorldMapMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnWorldMapMenuSelect();
                }
                else if (CurrentMenuTypeString.Equals(typeof(ShopMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnShopMenuSelect(string.Empty);
                }
                else if (CurrentMenuTypeString.Equals(typeof(InnMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnInnMenuSelect(string.Empty, string.Empty);
                }
                else if(CurrentMenuTypeString.Equals(typeof(HeadquartersMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnHeadquartersMenuSelect(string.Empty);
                }
                else if(CurrentMenuTypeString.Equals(typeof(EXPRewardScreen).ToString()))
                {
                    OnEXPRewardScreenSelect();
                }
                else if (CurrentMenuTypeString.Equals(typeof(TowerSelectMenu).ToString()))
                {
                    OnTowerFloorSelect();
                }
                else if (CurrentMenuTypeString.Equals(typeof(OptionsMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnOptionsMenuSelect();
                }
                else if (CurrentMenuTypeString.Equals(typeof(JournalMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    OnJournalMenuSelect();
                }
                else
                {
                    // A current menu type with no branch here just prints its name, and the
                    // confirm does nothing else.
                    print(CurrentMenuTypeString + " not implemented");
                }
            }
        }
        // Escape is handled on every frame that passes the guards, whatever the menu mode, and
        // after confirm. A frame where both keys register can therefore run both actions.
        if (DemonRebellion.Instance.PressedEscapeKey())
        {
            if (BattleManager.Instance.isBattling)
            {
                // During battle, escape is resolved by the current menu's type and popup kind
                // before any non-battle rule applies. DoNothing ignores the key.
                if (_currentMenu.currentActiveMenu.Equals(Menu.ActiveMenuItem.DoNothing))
                {
                    //do nothing
                }
                else if (_currentMenu.GetType().Equals(typeof(StatusMenu)))
                {
                    // Leaving the status screen in battle makes the battle menu current again and
                    // clears the selected turn-list portraits.
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                    _currentMenu.CloseMenu();
                    _currentMenu = BattleMenu;
                    _currentMenu.MenuIndex = _currentMenu.MenuIndex;
                    _battleMenu.ResetAndClearSelectedTurnListPortraits();

                }
                else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.SpoilView) || _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.ViewSkill) || _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.AilmentView))
                {
                    // Viewing popups opened from a confirmation box are deactivated rather than
                    // closed, and the confirmation box becomes current again.
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                    _currentMenu.DeActivateMenu();
                    _currentMenu = ConfirmationBox;
                    _currentMenu.MenuIndex = _currentMenu.MenuIndex;
                }
                else if (_currentMenu.GetType().Equals(typeof(PopupMenu)))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                    _currentMenu.CloseMenu();
                    SwitchMenuToPopup(false);

                  
                }
                else if (_currentMenu.GetType().Equals(typeof(JournalMenu)))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                    _currentMenu.CloseMenu();
                    _currentMenu = BattleMenu;
                    _currentMenu.MenuIndex = _currentMenu.MenuIndex;
                }
                else if (_currentMenu.GetType().Equals(typeof(ConfirmationBox)))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                    SwitchToConfirmationBox(false);

                    
                }
                else if (_previousMenu != null && CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString()))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);

                    // With a previous menu, escape from the battle menu undoes the current target
                    // choice: enemy selection if an enemy mode is active, otherwise ally
                    // selection. With no previous menu, the final fallback always deselects an
                    // enemy.
                    if (_battleMenu.currentActiveMenu.Equals(Menu.ActiveMenuItem.EnemySelect) || _battleMenu.currentActiveMenu.Equals(Menu.ActiveMenuItem.AllEnemySelect))
                    {
                        DeSelectEnemy();
                    }
                    else
                    {
                        DeSelectAlly();
                    }
                }
                else
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                    DeSelectEnemy();
                }
            }
            else if (CurrentMenuTypeString.Equals(typeof(ConfirmationBox).ToString()))
            {
                // Escape does nothing on a chat choice box, so a chat choice can only be answered
                // through confirm.
                if (ConfirmationBox.confirmationFor.Equals(ConfirmationBox.ConfirmationFor.ChatChoice)) { }
                else if (ConfirmationBox.confirmationFor.Equals(ConfirmationBox.ConfirmationFor.Load) || ConfirmationBox.confirmationFor.Equals(ConfirmationBox.ConfirmationFor.Save))
                {
                    // A Load or Save box showing a single button treats escape as pressing that
                    // button. Boxes with more than one button just close.
                    if (ConfirmationBox.GetActiveTextButtonCount() == 1)
                    {
                        OnConfirmationBoxSelect(ConfirmationBox.GetCurrentlySelectedTextMenu());
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
                    }
                    else
                    {
                        WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                        SwitchToConfirmationBox(false);
                    }
                }
                else if (ConfirmationBox.confirmationFor.Equals(ConfirmationBox.ConfirmationFor.Item))
                {
                    // Backing out of an item box also closes the equip menu, but only when the box
                    // holds an item.
                    if (ConfirmationBox.confirmationBoxItem != null)
                    {
                        EquipMenu.CloseMenu();
                    }
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                    SwitchToConfirmationBox(false);
                }
                else
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                    SwitchToConfirmationBox(false);
                }
            }
            else if (PreviousMenuTypeString.Equals(typeof(EquipmentPopupMenu).ToString()))
            {
                // Leaving a popup opened from the equipment popup returns to it and rebuilds the
                // equip menu's status display.
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                SwitchMenuToPopup(false);
                EquipMenu.CreateStatusMenu();
            }
            else if (_previousMenu != null && CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                DeSelectAlly();
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.QuestRewardView))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                // The quest reward view's highlight sprite is recycled, and the journal's popup
                // becomes current without being reopened.
                _currentMenu.RecycleHighlightSlicedSprite();
                _currentMenu = JournalMenu.popupMenu;
                _currentMenu.MenuIndex = _currentMenu.MenuIndex;
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.PermadeathSlots))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                // The permadeath picker is closed and its GameObject destroyed. The title
                // manager's popup then becomes current. If none is found, Unity's null check
                // treats the destroyed menu as null, so everything closes instead.
                _currentMenu.CloseMenu();
                Destroy(_currentMenu.gameObject);

                var titleManagerGo = GameObject.Find("_titleScreenManager");
                if (titleManagerGo != null)
                {
                    var titleManager = titleManagerGo.GetComponent<TitleScreenManager>();
                    if (titleManager != null)
                    {
                        _currentMenu = titleManager.popupMenu;
                    }
                }

                if (_currentMenu == null)
                {
                    CloseMenu(true);
                }
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.DemonCircle))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                _currentMenu.CloseMenu();
                SwitchMenuToPopup(false);
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.DemonCircleSacrifice))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                _currentMenu.CloseMenu();

                // Backing out of the soul sacrifice list returns to the tower popup, which is
                // still open.
                _currentMenu = TowerMenu.popupMenu;
                _currentMenu.MenuIndex = _currentMenu.MenuIndex;
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Formation))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                SwitchMenuToPopup(false);
                ProfileMenu.ClosePopupMenu();
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Chat))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                SwitchMenuToPopup(false);
                // Chat popups belong to the location's main menu, so the popup closed is the
                // Pandemonium menu's at the Pandemonium entrance and the town menu's everywhere
                // else.
                if (DemonRebellion.Instance.CurrentLocation.Equals(Location.Pandemonium_Entrance))
                {
                    PandemoniumMenu.ClosePopupMenu();
                }
                else
                {
                    TownMenu.ClosePopupMenu();
                }
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Quests))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                SwitchMenuToPopup(false);
                JournalMenu.ClosePopupMenu();
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.CharEntries))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                SwitchMenuToPopup(false);
                JournalMenu.ClosePopupMenu();
                // Leaving character entries also shows a random UI character sprite.
                ShowRandomCharSprite("UI", 0);
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.CombatEntries))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                SwitchMenuToPopup(false);
                JournalMenu.ClosePopupMenu();
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.GameTermEntries))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                SwitchMenuToPopup(false);
                JournalMenu.ClosePopupMenu();
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Achievements))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                SwitchMenuToPopup(false);
                JournalMenu.ClosePopupMenu();
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.ViewSkill) || _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.AilmentView))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                _currentMenu.DeActivateMenu();
                _currentMenu = ConfirmationBox;
                _currentMenu.MenuIndex = _currentMenu.MenuIndex;
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.InnRest))
            {
                _currentMenu.CloseMenu();
                SwitchMenuToPopup(false);
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);

                
                // After declining a rest, a conversation may play. It is skipped when
                // DEFEND_THE_GATE is done but BATTLE_OF_PANDEMONIUM is not yet received, or when
                // that second quest is in progress; in every other case NIKKI_INN_00007 plays.
                var defendTheGate = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
                var shadyGuysQuest = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);

                if ((defendTheGate != null && defendTheGate.IsCompleted && shadyGuysQuest == null) || (shadyGuysQuest != null && !shadyGuysQuest.IsCompleted)) { }
                else
                {
                    ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.NIKKI_INN_00007));
                }
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.UpgradeSkill))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                _currentMenu.DeActivateMenu();
                // Backing out of the skill upgrade popup deactivates it and makes the skill
                // upgrade menu current again.
                _currentMenu = _upgradeSkillMenu;
                _currentMenu.MenuIndex = _currentMenu.MenuIndex;
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Waypoint))
            {
                _currentMenu.CloseMenu();
                SwitchMenuToPopup(false);
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
            }
            else if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Credits))
            {
                // Escape from credits closes the popup and then the whole menu, so nothing below
                // it is resumed.
                _currentMenu.CloseMenu();
                CloseMenu(true);
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
            }
            else if (_previousMenu != null && (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.RewardViewOnly) || _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.DrankFountain)))
            {
                // Escape on reward and fountain popups does the same as confirm: the tower menu is
                // refreshed and the chest and fountain events are checked with the popup kind
                // copied beforehand.
                var currentPopupMenu = _currentMenu.currentPopupMenu;

                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                ClosePopupAndRefreshToTowerMenu();
                EventManager.Instance.CheckChestAndFountainEvents(currentPopupMenu);

            }
            else if (_previousMenu != null)
            {
                // For a popup with a previous menu, the listed kinds are closed explicitly unless
                // in config mode. Config mode then leaves through CloseConfig, and every other
                // case returns to the previous menu.
                if (_currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Save) ||
                    _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Load) ||
                    _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Difficulty) ||
                    _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.UnlockedChest) ||
                    _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.InspectFountain) ||
                    _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.ControlOptions)||
                    _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.SoundOptions)||
                    _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.GameplayOptions)||
                    _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.GameplayOptionsValue) ||
                    _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.SoundOptionsValue) ||
                    _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.ControlOptionsValue))
                {
                    if (!_isConfig)
                    {
                        _currentMenu.CloseMenu();
                    }
                }

                if (_isConfig)
                {
                    CloseConfig();
                }
                else
                {
                    SwitchMenuToPopup(false);
                }

                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
            }
            else if (_previousMenu == null && _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Load))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                CloseMenu(true);
            }
            else if (_previousMenu == null && _currentMenu.currentPopupMenu.Equals(Menu.PopupMenuItem.Difficulty))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                CloseMenu(true);
            }
            else if (CurrentMenuTypeString.Equals(typeof(UpgradeStatPopupMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                CloseUpgradeStatPopupMenu();
            }
            else if (_currentMenu.GetType().Equals(typeof(StatusMenu)) || _currentMenu.GetType().Equals(typeof(EquipMenu)) || _currentMenu.GetType().Equals(typeof(EquipmentPopupMenu)))
            {
                // In the status or equip screens, escape first leaves equipment focus if either
                // screen has it. Only when neither has it does escape close the screen and reopen
                // the profile menu.
                if (_statusMenu != null && _statusMenu.menuFocus.Equals(StatusMenu.MenuFocus.Equipment))
                {
                    DeActivateStatusMenuSelect();
                }
                else if (_equipMenu != null && _equipMenu.menuFocus.Equals(StatusMenu.MenuFocus.Equipment))
                {
                    DeActivateEquipMenuSelect();
                }
                else
                {
                    CloseMenu(false);
                    Init(typeof(ProfileMenu).ToString(), MenuMode.READ_WRITE,string.Empty);
                }

                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
            }
            else if (CurrentMenuTypeString.Equals(typeof(ItemMenu).ToString()))
            {
                // An item menu opened from a shop goes back to the shop when in Buy or Sell mode,
                // initialized with the owner name plus "b". Any other mode goes back to the
                // profile menu.
                if (!ItemMenu.CurrentItemMenuMode.Equals(ItemMenu.ItemMenuMode.Sell) && !ItemMenu.CurrentItemMenuMode.Equals(ItemMenu.ItemMenuMode.Buy))
                {
                    CloseMenu(true);
                    Init(typeof(ProfileMenu).ToString(), MenuMode.READ_WRITE,string.Empty); // close and going to profilemenu
                }
                else
                {
                    CloseMenu(false);
                    Init(typeof(ShopMenu).ToString(), MenuMode.READ_WRITE,ShopMenu.shopOwner + "b");
                }

                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
            }
            else if (CurrentMenuTypeString.Equals(typeof(ShopMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                // In these list menus, escape moves the cursor to the last active entry instead of
                // closing. For example, five active buttons put the cursor on index 4, where
                // confirm can then choose it.
                _currentMenu.MenuIndex = _currentMenu.GetActiveTextButtonCount() - 1;
            }
            else if (CurrentMenuTypeString.Equals(typeof(InnMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                _currentMenu.MenuIndex = _currentMenu.GetActiveTextButtonCount() - 1;
            }
            else if (CurrentMenuTypeString.Equals(typeof(HeadquartersMenu).ToString()))
            {
                // Headquarters escape jumps to the last entry on the main list, with no sound. On
                // the recruit list, it acts as choosing Back.
                if (!_headquartersMenu.IsRecruitMenu)
                {
                    _currentMenu.MenuIndex = _currentMenu.GetActiveTextButtonCount() - 1;
                }
                else
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                    OnHeadquartersMenuSelect(HeadquartersMenu.RecruitMenuItems.Back.ToString());
                }
            }
            else if (CurrentMenuTypeString.Equals(typeof(TownMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                _currentMenu.MenuIndex = _currentMenu.GetActiveTextButtonCount() - 1;
            }
            else if (CurrentMenuTypeString.Equals(typeof(ProfileMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                // Escape on the profile menu acts as choosing its close item.
                OnProfileMenuItemSelect(ProfileMenu.ProfileMenuItems.CloseMenu.ToString());
            }
            else if (CurrentMenuTypeString.Equals(typeof(TowerMenu).ToString()))
            {
                // The tower menu can only be closed by escape when the tower destination is the
                // hallway.
                if (DemonRebellion.Instance.PlayerTowerDestination.Equals(TowerDestination.HALLWAY))
                {
                    WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                    CloseMenu(true);
                }
            }
            else if (CurrentMenuTypeString.Equals(typeof(WorldMapMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                _currentMenu.MenuIndex = _currentMenu.GetActiveTextButtonCount() - 1;
            }
            else if (CurrentMenuTypeString.Equals(typeof(PandemoniumMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                _currentMenu.MenuIndex = _currentMenu.GetActiveTextButtonCount() - 1;
            }
            else if (CurrentMenuTypeString.Equals(typeof(TowerSelectMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                _currentMenu.MenuIndex = _currentMenu.GetActiveTextButtonCount() - 1;
            }
            else if (CurrentMenuTypeString.Equals(typeof(OptionsMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                CloseMenu(false);
                
                // Closing options returns to the profile menu outside the tower. In the tower it
                // only closes.
                if (!DemonRebellion.Instance.CurrentLocation.Equals(Location.Tower))
                {
                    Init(typeof(ProfileMenu).ToString(), MenuMode.READ_WRITE,string.Empty);
                }
               
            }
            else if (CurrentMenuTypeString.Equals(typeof(JournalMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                CloseMenu(false);
                // Journal, skill, stat-upgrade and skill-upgrade menus all close and reopen the
                // profile menu on escape.
                Init(typeof(ProfileMenu).ToString(), MenuMode.READ_WRITE,string.Empty);
            }
            else if (CurrentMenuTypeString.Equals(typeof(EXPRewardScreen).ToString()))
            {
                
            }
            else if (CurrentMenuTypeString.Equals(typeof(SkillMenu).ToString()) 
                || CurrentMenuTypeString.Equals(typeof(UpgradeStatMenu).ToString())
                || CurrentMenuTypeString.Equals(typeof(UpgradeSkillMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                CloseMenu(false);
                Init(typeof(ProfileMenu).ToString(), MenuMode.READ_WRITE,string.Empty);
            }
            else if ((DemonRebellion.Instance.CurrentLocation.Equals(Location.Tower) && !IsActive) || CurrentMenuTypeString.Equals(typeof(MapMenu).ToString()))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, false);
                CloseMenu(true);

                Init(typeof(TowerMenu).ToString(), MenuMode.READ_WRITE,string.Empty);
            }
            else
            {
                // An escape no branch handles only prints a message.
                print("not implemented?");
            }
        }
    }

}
