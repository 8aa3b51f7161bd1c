/*
 * Handles the menu controller's navigation, portrait and background display, and the opening and
 * closing of its submenus. Each frame, UpdateHallwayArrows turns mouse and key input into hallway
 * movement. UpdateMenuNavigation routes arrow keys by the kind of _currentMenu: grid moves for the
 * map, index moves for lists, and row-and-slot targeting for enemies or allies in battle. The Init
 * methods set _currentMenu, run that menu's Init and then activate it, so navigation always reads
 * the newest menu. CloseMenu tears down the previous menu, the current menu, the portrait, chat
 * and side popups together.
 */
using DG.Tweening;
using Steamworks;
using System.Collections.Generic;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public partial class MenuController : MonoBehaviour
{

    /// <summary>
    /// Runs only while the player is in the hallway and neither this controller nor the chat menu
    /// is active; otherwise it hides the arrows and forgets the hovered one. Each frame it works
    /// out which arrow the mouse is over, starts or continues movement while the button is down,
    /// and lets arrow keys set the highlight.
    /// </summary>
    private void UpdateHallwayArrows()
    {
        if (DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.HALLWAY && !IsActive && !ChatMenu.IsActive)
        {
            // Called on every qualifying frame, before the arrow highlights below are used.
            InitHallwayArrows();
            // The ray is cast from the GUI camera, so it hits the arrow sprites drawn by that
            // camera and is limited by _layerMask.
            Ray ray = DemonRebellion.Instance.GUICamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, _layerMask))
            {
                Transform objectHit = hit.transform;
                if (objectHit != null)
                {
                    // The collider may sit on a child object, so the arrow sprite is looked up on
                    // the hit object and its parents.
                    WSGSprite hitWSGSprite = objectHit.GetComponentInParent<WSGSprite>();

                    if (hitWSGSprite != null)
                    {
                        // Which arrow is hovered is told apart only by the sprite object's name:
                        // hallway_right, hallway_left or hallway_up.
                        _curHallwayArrow = hitWSGSprite;
                        if (_curHallwayArrow.name.Equals("hallway_right"))
                        {
                            _hallwayRightArrowHighlight.gameObject.SetActive(true);
                            _hallwayLeftArrowHighlight.gameObject.SetActive(false);
                            _hallwayUpArrowHighlight.gameObject.SetActive(false);
                        }
                        else if (_curHallwayArrow.name.Equals("hallway_left"))
                        {
                            _hallwayLeftArrowHighlight.gameObject.SetActive(true);
                            _hallwayRightArrowHighlight.gameObject.SetActive(false);
                            _hallwayUpArrowHighlight.gameObject.SetActive(false);
                        }
                        else if (_curHallwayArrow.name.Equals("hallway_up"))
                        {
                            _hallwayLeftArrowHighlight.gameObject.SetActive(false);
                            _hallwayRightArrowHighlight.gameObject.SetActive(false);
                            _hallwayUpArrowHighlight.gameObject.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                // A miss clears the hovered arrow, so a click that follows does nothing.
                _curHallwayArrow = null;
                _hallwayRightArrowHighlight.gameObject.SetActive(false);
                _hallwayLeftArrowHighlight.gameObject.SetActive(false);
                _hallwayUpArrowHighlight.gameObject.SetActive(false);
            }
            // On the frame the button goes down, a left or right arrow sets StepSeq to 1 before
            // the held-button branch below starts calling MoveRight or MoveLeft. The up arrow
            // leaves StepSeq unchanged.
            if (Input.GetMouseButtonDown(0))
            {
                if (_curHallwayArrow != null)
                {
                    if (_curHallwayArrow.name.Equals("hallway_right"))
                    {
                        PlayerController.Instance.StepSeq = 1;
                    }
                    else if (_curHallwayArrow.name.Equals("hallway_left"))
                    {
                        PlayerController.Instance.StepSeq = 1;
                    }
                }
            }
            // Holding the button calls the move method on every frame the cursor stays over an
            // arrow.
            if (Input.GetMouseButton(0))
            {
                if (_curHallwayArrow != null)
                {
                    if (_curHallwayArrow.name.Equals("hallway_right"))
                    {
                        PlayerController.Instance.MoveRight();
                    }
                    else if (_curHallwayArrow.name.Equals("hallway_left"))
                    {
                        PlayerController.Instance.MoveLeft();
                    }
                    else if (_curHallwayArrow.name.Equals("hallway_up"))
                    {
                        PlayerController.Instance.MoveUp();
                    }
                }
            }
            // Key checks run after the mouse checks, so a pressed key decides the highlight for
            // this frame. The keys only change the highlight here and do not move the player.
            if (DemonRebellion.Instance.PressedRightKey(false))
            {
                _hallwayRightArrowHighlight.gameObject.SetActive(true);
                _hallwayLeftArrowHighlight.gameObject.SetActive(false);
                _hallwayUpArrowHighlight.gameObject.SetActive(false);
            }
            else if (DemonRebellion.Instance.PressedLeftKey(false))
            {
                _hallwayLeftArrowHighlight.gameObject.SetActive(true);
                _hallwayRightArrowHighlight.gameObject.SetActive(false);
                _hallwayUpArrowHighlight.gameObject.SetActive(false);
            }
            else if (DemonRebellion.Instance.PressedUpKey(false))
            {
                _hallwayLeftArrowHighlight.gameObject.SetActive(false);
                _hallwayRightArrowHighlight.gameObject.SetActive(false);
                _hallwayUpArrowHighlight.gameObject.SetActive(true);
            }
        }
        else
        {
            HideHallwayArrows();
            _curHallwayArrow = null;
        }
    }



    /// <summary>
    /// Row i of roles is shown beside row i of names, so the two arrays must stay the same length
    /// (eight here). The credits popup becomes the active current menu, starting at its first row.
    /// </summary>
    public void InitCreditsGUI()
    {
        string[] roles = new string[8] { 
            "Developer", 
            "Character Artist", 
            "Background Artist", 
            "Ending CG Artist", 
            "Visual Effects", 
            "Sound Designer", 
            "Music Composer", 
            "Mindy & Minzy Illustration" };
        string[] names = new string[8] { 
            "Sam Rivers", 
            "Ari", 
            "Bex", 
            "Kestrel", 
            "Morgan Vale", 
            "Jordan Pike", 
            "Casey Lark", 
            "Robin Hale / Example Art Works" };

        CreditsPopupGUI.InitPopupMenu("ROLE", "NAME", roles, names, PopupMenu.PopupMenuItem.Credits, -Vector2.one, 0, 0);
        _isActive = true;
        _currentMenu = CreditsPopupGUI;
        _currentMenu.MenuIndex = 0;
    }

    /// <summary>
    /// Clears the portrait lock, so ShowCharSprite draws portraits again after a battle.
    /// </summary>
    public void EndBattle()
    {
        _disableCharSprite = false;
    }

    /// <summary>
    /// While the flag is true, ShowCharSprite returns at once and the portrait stays as it is.
    /// </summary>
    public void SetDisableCharSprite(bool v)
    {
        _disableCharSprite = v;
    }

    /// <summary>
    /// Passing CharacterNames.None hides the portrait. Any other ID is turned into portrait data
    /// and drawn through DrawCharSprite.
    /// </summary>
    public void ShowCharSprite(string emotion, CharacterNames portraitID, string sortLayer = "UI", int sortOrder = 0)
    {

        if (_disableCharSprite)
        {
            return;
        }

        if (portraitID == CharacterNames.None)
        {
            if (_charSprite != null)
            {
                // The sprite fades out, is renamed and is parked far off screen instead of being
                // recycled. The new name means the name match in DrawCharSprite no longer finds
                // the old portrait, so the next portrait is drawn again.
                CharSprite.FadeSpriteOut(.25f, 1);
                CharSprite.name = "None";
                CharSprite.MyTransform.position = new Vector3(9999, 9999, 9999);
            }
            return;
        }
        DrawCharSprite(emotion, DataManager.Instance.GetParsedPortraitData(portraitID), sortLayer, sortOrder);
    }


    /// <summary>
    /// Draws a party member picked at random, with no emotion. Random.Range with int arguments
    /// leaves out the upper bound, so the index runs from 0 to Count - 1. Unlike ShowCharSprite,
    /// this does not check _disableCharSprite.
    /// </summary>
    public void ShowRandomCharSprite(string sortLayer = "UI", int sortOrder = 0)
    {
        int rand = Random.Range(0, PlayerController.Instance.allPartyMembers.Count);
        Character character = PlayerController.Instance.allPartyMembers[rand];
        DrawCharSprite("", character.ParsedPortraitData, sortLayer, sortOrder);
    }


    /// <summary>
    /// Draws a portrait at the X position given in the data and Y -540. The emotion is written into
    /// the sprite name just before the first underscore. A fade-in runs only when the shown sprite
    /// does not already belong to this character.
    /// </summary>
    private void DrawCharSprite(string emotion, ParsedPortraitData ppd_, string sortLayer = "UI", int sortOrder = 0)
    {
        string newMainPortraitSpriteName = ppd_.mainPortraitSpriteName;
        // Skips the redraw when the same main portrait is already shown and either no emotion is
        // asked for or the current name already contains the emotion.
        if (_charSprite != null && CharSprite.name.Equals(newMainPortraitSpriteName))
        {
            if (!string.IsNullOrEmpty(emotion) && CharSprite.name.Contains(emotion))
            {
                return;
            }
            else if (string.IsNullOrEmpty(emotion))
            {
                return;
            }
        }
        Vector3 pos = new Vector3(ppd_.mainPortraitXPosition, -540f, 0);
        string j = newMainPortraitSpriteName;
        if (!string.IsNullOrEmpty(emotion))
        {
            int underScoreInd = newMainPortraitSpriteName.IndexOf('_');
            // For example, a main name "ab_cd" with emotion "Sad" gives "abSad_cd". The emotion
            // goes before the underscore and the rest of the name is kept.
            j = newMainPortraitSpriteName.Substring(0, underScoreInd) + emotion + newMainPortraitSpriteName.Substring(underScoreInd);
        }

        bool isDifferentSprite = true;
        // Compares only the part after the first underscore, so "ab_cd" and "abSad_cd" count as
        // the same character. Switching emotion then changes the sprite without a fade-in.
        if (CharSprite.name.Contains(ppd_.mainPortraitSpriteName.Substring(ppd_.mainPortraitSpriteName.IndexOf('_') + 1)))
        {
            isDifferentSprite = false;
        }
        CharSprite.Init(j, true, pos, sortLayer, sortOrder, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
        if (isDifferentSprite)
        {
            CharSprite.FadeSpriteIn(.75f, .1f);
        }
    }



    /// <summary>
    /// Maps a background code to a sprite name and shows it at (0, -1080, 0). The code "None" fades
    /// the background out and drops the reference. An unknown code is printed and the current
    /// background stays.
    /// </summary>
    public void ChangeBGImage(string bgImgCode)
    {
        Vector3 pos = new Vector3(0, -1080, 0);
        if (bgImgCode.Equals("None"))
        {
            BGImage.FadeSpriteOutAndRecycle(.25f, 1);
            _bgImage = null;
        }
        else if (bgImgCode.Equals(TownMenu.TownMenuItems.Inn.ToString()))
        {
            BGImage.Init("BG02_Rebellion_Inn", true, pos);
        }
        else if (bgImgCode.Equals(TownMenu.TownMenuItems.Store.ToString()))
        {
            BGImage.Init("BG03_Rebellion_Store", true, pos);
        }
        else if (bgImgCode.Equals(TownMenu.TownMenuItems.Headquarters.ToString()))
        {
            BGImage.Init("BG04_Rebellion_Guild", true, pos);
        }
        else if (bgImgCode.Equals("Plaza"))
        {
            BGImage.Init("BG01_Rebellion_Plaza", true, pos);
        }
        else if (bgImgCode.Equals("Pandemonium_Entrance"))
        {
            BGImage.Init("BG06_Pandemonium_Entrance", true, pos);
        }
        else if (bgImgCode.Equals("Black_Market"))
        {
            BGImage.Init("BG07_Black_Market", true, pos);
        }
        else if (bgImgCode.Equals("Tower_Select"))
        {
            // Only the tower select background is shifted, by TowerSelectMenu.BGPOS on top of the
            // shared position.
            BGImage.Init("BG15_Tower_Floor_Selection", true, pos + TowerSelectMenu.BGPOS);
        }
        else if(bgImgCode.Equals("Throne"))
        {
            BGImage.Init("BG08_Throne", true, pos);
        }
        else if (bgImgCode.Equals("Rebellion_Entrance"))
        {
            BGImage.Init("BG13_Rebellion_Entrance", true, pos);
        }
        else if (bgImgCode.Equals("Rebellion_To_Tower"))
        {
            BGImage.Init("BG14_Rebellion_To_Tower", true, pos);
        }
        else if (bgImgCode.Equals("Tower_Entrance"))
        {
            BGImage.Init("BG12_Tower_Entrance", true, pos);
        }
        else if (bgImgCode.Equals("Pandemonium"))
        {
            BGImage.Init("BG09_Pandemonium_Plaza", true, pos);
        }
        else if (bgImgCode.Equals("Castle_Entrance"))
        {
            BGImage.Init("BG10_Castle_Entrance", true, pos);
        }
        else if (bgImgCode.Equals("End"))
        {
            BGImage.Init("BG17_End", true, pos);
        }
        else
        {
            print(bgImgCode + " Not found");
        }
    }

    /// <summary>
    /// Recycles at once, with no fade, and clears the reference so a later ChangeBGImage("None") or
    /// a second call finds nothing to remove.
    /// </summary>
    public void RecycleBGImage()
    {
        if (_bgImage != null)
        {
            _bgImage.Recycle();
            _bgImage = null;
        }
    }

    /// <summary>
    /// The flag must be set before InitBattleMenu runs, because that method reads it to open the
    /// battle menu read-only and without making it the current menu. Hiding only turns off the
    /// battle portraits and keeps the battle menu object.
    /// </summary>
    public void RevealCharacterPortraits(bool reveal)
    {
        _revealCharacterPortraitOnly = reveal;
        if (reveal)
        {
            InitBattleMenu();
        }
        else
        {
            if (_battleMenu != null)
            {
                _battleMenu.SetBattlePortraitsVisible(reveal);
            }
        }
    }


    /// <summary>
    /// Routes input by comparing type names as strings. The map menu gets grid movement. Config
    /// menus navigate only in the three options-value popups listed. Other menus follow their
    /// active item: menu list, enemy target or ally target. Any other state ignores arrow keys.
    /// </summary>
    private void UpdateMenuNavigation()
    {
        string currentMenuTypeString = _currentMenu.GetType().ToString();

        if (currentMenuTypeString.Equals(typeof(MapMenu).ToString()))
        {
            UpdateMapMenuNagivation();
        }
        else if (_isConfig)
        {
            //add new menu config here to enable navigation
            if (_currentMenu.currentPopupMenu == PopupMenu.PopupMenuItem.GameplayOptionsValue ||
                _currentMenu.currentPopupMenu == PopupMenu.PopupMenuItem.SoundOptionsValue ||
                _currentMenu.currentPopupMenu == PopupMenu.PopupMenuItem.ControlOptionsValue)
            {
                UpdateRegularMenuNavigation();
            }

        }
        else if (_currentMenu.currentActiveMenu == Menu.ActiveMenuItem.MenuSelect)
        {
            UpdateRegularMenuNavigation();
        }
        else if (_currentMenu.currentActiveMenu == Menu.ActiveMenuItem.EnemySelect)
        {
            UpdateEnemyNavigation();
        }
        else if (_currentMenu.currentActiveMenu == Menu.ActiveMenuItem.AllySelect)
        {
            UpdateAllyNavigation();
        }
    }

    /// <summary>
    /// Up and down step MenuIndex by one. Left and right step it too, but only on a battle menu
    /// with no previous menu, which lays its items out sideways. Everywhere else left and right
    /// turn pages through SelectPage.
    /// </summary>
    private void UpdateRegularMenuNavigation()
    {
        if (DemonRebellion.Instance.PressedUpKey())
        {
            _currentMenu.MenuIndex -= 1;
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav);
        }
        else if (DemonRebellion.Instance.PressedDownKey())
        {
            _currentMenu.MenuIndex += 1;
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav);
        }
        else if (DemonRebellion.Instance.PressedRightKey())
        {
            if (CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString()) && _previousMenu == null)
            {
                _currentMenu.MenuIndex += 1;
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav);
            }
            else
            {
                SelectPage(true);
            }
        }
        else if (DemonRebellion.Instance.PressedLeftKey())
        {
            if (CurrentMenuTypeString.Equals(typeof(BattleMenu).ToString()) && _previousMenu == null)
            {
                _currentMenu.MenuIndex -= 1;
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav);
            }
            else
            {
                SelectPage(false);
            }
        }
    }

    /// <summary>
    /// Enemy target selection. A provoked character whose provoker is still alive cannot move the
    /// target at all: every arrow plays the error sound and the method returns. Otherwise up and
    /// down switch rows and left and right step through the current row.
    /// </summary>
    public void UpdateEnemyNavigation()
    {
        if (BattleMenu.currentCharactersTurn.isProvoked && BattleMenu.currentCharactersTurn.IsProvokerAlive)
        {
            if (DemonRebellion.Instance.PressedUpKey())
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
            }
            else if (DemonRebellion.Instance.PressedDownKey())
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
            }
            else if (DemonRebellion.Instance.PressedLeftKey())
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);

            }
            else if (DemonRebellion.Instance.PressedRightKey())
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
            }

            return;
        }
        
        if (DemonRebellion.Instance.PressedUpKey())
        {
            // Up moves to the back row only when the target is not already there and back-row
            // enemies exist. The new target is always the row's first enemy.
            if(_enemyRow != EnemyRow.BACK && EnemyManager.Instance.AreThereBackRowEnemies())
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_select_highlight, DemonRebellion.Instance.ConfigSettings.sfx_select_highlight);
                _enemyRow = EnemyRow.BACK;
                SetEnemyRowNumber(0);
            }
            else
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
            }
        }
        else if (DemonRebellion.Instance.PressedDownKey())
        {
            // Down always allows moving to the front row from the back row, and the target starts
            // again at index 0.
            if(_enemyRow != EnemyRow.FRONT)
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_select_highlight, DemonRebellion.Instance.ConfigSettings.sfx_select_highlight);
                _enemyRow = EnemyRow.FRONT;
                SetEnemyRowNumber(0);
            }
            else
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
            }
        }
        else if (DemonRebellion.Instance.PressedLeftKey())
        {
            // SetEnemyRowNumber wraps the index and reports whether the row has more than one
            // enemy, so a row with a single enemy plays the error sound.
            if (SetEnemyRowNumber(_enemyRowNumber - 1))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_select_highlight, DemonRebellion.Instance.ConfigSettings.sfx_select_highlight);
            }
            else
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
            }

        }
        else if (DemonRebellion.Instance.PressedRightKey())
        {
            if (SetEnemyRowNumber(_enemyRowNumber + 1))
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_select_highlight, DemonRebellion.Instance.ConfigSettings.sfx_select_highlight);
            }
            else
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
            }

        }
    }

    /// <summary>
    /// Left raises the selected portrait index and right lowers it. Any bounds checking is left to
    /// the CurrentlySelectedBattlePortraitIndex setter.
    /// </summary>
    private void UpdateAllyNavigation()
    {
        if (DemonRebellion.Instance.PressedLeftKey())
        {
            BattleMenu.CurrentlySelectedBattlePortraitIndex++;
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_select_highlight, DemonRebellion.Instance.ConfigSettings.sfx_select_highlight);
        }
        else if (DemonRebellion.Instance.PressedRightKey())
        {
            BattleMenu.CurrentlySelectedBattlePortraitIndex--;
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_select_highlight, DemonRebellion.Instance.ConfigSettings.sfx_select_highlight);

        }
    }

    //point at specific back or front row enemy
    private bool SetEnemyRowNumber(int number_)
    {
        // The index wraps inside the chosen row. With 3 enemies curRow is 2, so -1 becomes 2 and 3
        // becomes 0.
        _enemyRowNumber = number_;

        List<Enemy> enemies = null;
        var curRow = 0;
        if (_enemyRow == EnemyRow.BACK)
        {
            enemies = EnemyManager.Instance.backRowEnemies;
            
        }
        else if (_enemyRow == EnemyRow.FRONT)
        {
            enemies = EnemyManager.Instance.frontRowEnemies;
           
        }
        curRow = enemies.Count - 1;
        if (_enemyRowNumber < 0)
        {
            _enemyRowNumber = curRow;
        }
        else if (_enemyRowNumber > curRow)
        {
            _enemyRowNumber = 0;
        }

        // The chosen enemy becomes the only entry in the turn list. The tooltip names it, as a
        // plain attack (with a provoked note when that applies) or as the target of the selected
        // skill.
        Character character = EnemyManager.Instance.SelectEnemy(_enemyRow, _enemyRowNumber);
        _battleMenu.UpdateCharacterTurnList(new List<Character>() { character });
        if (_battleMenu.popupMenu.GetSelectedSkill() == null)
        {
            if (_battleMenu.currentCharactersTurn.isProvoked)
            {
                Instance.InitHelpToolTip("Provoked. You can only attack " + character.charDisplayName + ".");
            }
            else
            {
                Instance.InitHelpToolTip("Attack " + character.charDisplayName + ".");
            }
        }
        else
        {
            Instance.InitHelpToolTip("Use " + _battleMenu.popupMenu.GetSelectedSkill().skillDisplayName + " on " + character.charDisplayName + ".");
        }
        return enemies.Count > 1; //this tells no error blip to play if condition fails. essentially if there are atleast 2 enemies alive in selected row
    }

    /// <summary>
    /// Targets one given enemy directly and leaves _enemyRow and _enemyRowNumber unchanged, so
    /// later left and right steps still start from the old row slot. It always returns true.
    /// </summary>
    public bool SetEnemyRowNumber(Character specificEnemy)
    {
        Character character = EnemyManager.Instance.SelectEnemy(specificEnemy);
        _battleMenu.UpdateCharacterTurnList(new List<Character>() { character });
        if (_battleMenu.popupMenu.GetSelectedSkill() == null)
        {
            if (_battleMenu.currentCharactersTurn.isProvoked)
            {
                Instance.InitHelpToolTip("Provoked. You can only attack " + character.charDisplayName + ".");
            }
            else
            {
                Instance.InitHelpToolTip("Attack " + character.charDisplayName + ".");
            }
        }
        else
        {
            Instance.InitHelpToolTip("Use " + _battleMenu.popupMenu.GetSelectedSkill().skillDisplayName + " on " + character.charDisplayName + ".");
        }
        return true;
    }


    /// <summary>
    /// The map is a 4 by 4 grid of indices 0 to 15, where up adds 4 and down takes 4, with wrapping
    /// both ways. For example, up from 13 gives 1 (13 % 4), and down from 2 gives 16 + (2 - 4) =
    /// 14.
    /// </summary>
    private void UpdateMapMenuNagivation()
    {
        if (DemonRebellion.Instance.PressedUpKey())
        {
            if (_currentMenu.MenuIndex + 4 >= 16)
            {
                _currentMenu.MenuIndex = _currentMenu.MenuIndex % 4;
            }
            else
            {
                _currentMenu.MenuIndex = _currentMenu.MenuIndex + 4;
            }

            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav);
        }
        else if (DemonRebellion.Instance.PressedDownKey())
        {
            if (_currentMenu.MenuIndex - 4 < 0)
            {
                _currentMenu.MenuIndex = 16 + (_currentMenu.MenuIndex - 4);
            }
            else
            {
                _currentMenu.MenuIndex = _currentMenu.MenuIndex - 4;
            }
            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav);
        }
        else if (DemonRebellion.Instance.PressedRightKey())
        {
            // Right wraps at the last column. From 3, (3 + 1) % 4 is 0, so the index goes back 3
            // to 0, the start of the same row.
            if ((_currentMenu.MenuIndex + 1) % 4 == 0)
            {
                _currentMenu.MenuIndex = _currentMenu.MenuIndex - 3;
            }
            else
            {
                _currentMenu.MenuIndex = _currentMenu.MenuIndex + 1;
            }

            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav);

        }
        else if (DemonRebellion.Instance.PressedLeftKey())
        {
            // The left edge is caught two ways. For the first-column cells 4, 8 and 12 the % test
            // gives 3. Index 0 gives -1, and C# % keeps the sign, so the explicit < 0 test catches
            // it. Each wraps to the last cell of its row, for example 4 becomes 7.
            if ((_currentMenu.MenuIndex - 1) % 4 == 3 || _currentMenu.MenuIndex - 1 < 0)
            {
                _currentMenu.MenuIndex = _currentMenu.MenuIndex + 3;
            }
            else
            {
                _currentMenu.MenuIndex = _currentMenu.MenuIndex - 1;
            }

            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav);
        }
    }

    /// <summary>
    /// Clears the child objects and rebuilds the status menu in EDITOR_TEST mode.
    /// </summary>
    public void ReCreateMenu()
    {
        ClearChild();
        _menuMode = MenuMode.EDITOR_TEST;
        InitStatusMenu();
    }

    #region CLOSING
    /// <summary>
    /// Closes the previous menu before the current one, and clears both so navigation finds no
    /// menu. Pass false to keep the portrait on screen across menus. The gold, play time and
    /// tooltip popups are closed whatever state they are in.
    /// </summary>
    public void CloseMenu(bool recycleCharSprite = true)
    {
        _isActive = false;

        if (_previousMenu != null)
        {
            _previousMenu.CloseMenu();
            _previousMenu = null;
        }

        if (_currentMenu != null)
        {
            _currentMenu.CloseMenu();
            _currentMenu = null;
        }
        if (recycleCharSprite && _charSprite != null)
        {
            _charSprite.Recycle();
            _charSprite = null;
        }
        if (_chatMenu != null && _chatMenu.IsActive)
        {
            ChatMenu.CloseMenu();
        }

        CloseGoldGUI();
        ClosePlayTimeGUI();
        CloseToolTip();
    }

    /// <summary>
    /// Recycles the tooltip only when one exists.
    /// </summary>
    public void CloseToolTip()
    {
        if (_helpTooltip != null)
        {
            _helpTooltip.Recycle();
        }
    }

    /// <summary>
    /// Turns the dimming overlay on and puts it at the same (0, -1080, 0) offset used for
    /// backgrounds.
    /// </summary>
    public void EnableDimmedSlicedSprite()
    {
        DimSlicedSprite.gameObject.SetActive(true);
        DimSlicedSprite.MyTransform.localPosition = new Vector3(0, -1080, 0);
    }

    /// <summary>
    /// Checks the backing field first, so nothing happens when no overlay exists yet.
    /// </summary>
    public void DisableDimmedSlicedSprite()
    {
        if (_dimSlicedSprite != null)
        {
            DimSlicedSprite.gameObject.SetActive(false);
        }
    }

    public void CloseGoldGUI()
    {
        if (_goldPopupGUI != null)
        {
            _goldPopupGUI.CloseMenu();
        }
    }

    public void ClosePlayTimeGUI()
    {
        if (_playTimePopupGUI != null)
        {
            _playTimePopupGUI.CloseMenu();
        }
    }
    #endregion CLOSING

    #region INITIALIZATION

    /// <summary>
    /// Each Init method below follows one order: assign _currentMenu, run that menu's Init, then
    /// activate its object. UpdateMenuNavigation and CloseMenu then act on the new menu.
    /// </summary>
    protected void InitTowerMenu()
    {
        _currentMenu = TowerMenu;
        _towerMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }
    protected void InitProfileMenu()
    {
        _currentMenu = ProfileMenu;
        _profileMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitMapMenu()
    {
        _currentMenu = MapMenu;
        _mapMenu.Init(_menuMode, DemonRebellion.Instance.PlayerMapDestinationIndex);
        _currentMenu.gameObject.SetActive(true);
    }

    /// <summary>
    /// In reveal-only mode the battle menu is opened read-only, without dimming and without
    /// becoming _currentMenu, so it shows portraits but takes no input. Both paths activate the
    /// battle menu object.
    /// </summary>
    protected void InitBattleMenu()
    {
        if (_revealCharacterPortraitOnly)
        {
            BattleMenu.Init(MenuMode.READ_ONLY);
        }
        else
        {
            _currentMenu = BattleMenu;
            EnableDimmedSlicedSprite();
            _battleMenu.Init(_menuMode);
        }
        BattleMenu.gameObject.SetActive(true);
    }

    protected void InitStatusMenu()
    {
        _currentMenu = StatusMenu;
        _statusMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitEquipMenu()
    {
        _currentMenu = EquipMenu;
        _equipMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitItemMenu(string extraInstruction)
    {
        _currentMenu = ItemMenu;
        _itemMenu.Init(extraInstruction);
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitSkillMenu()
    {
        _currentMenu = SkillMenu;
        _skillMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitUpgradeSkillMenu()
    {
        _currentMenu = UpgradeSkillMenu;
        _upgradeSkillMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitUpgradeStatMenu()
    {
        _currentMenu = UpgradeStatMenu;
        _upgradeStatMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitWorldMapMenu()
    {
        _currentMenu = WorldMapMenu;
        _worldMapMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitTownMenu()
    {
        // The plaza background is set before the town menu opens.
        ChangeBGImage("Plaza");
        _currentMenu = TownMenu;
        _townMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitPandemoniumMenu()
    {
        _currentMenu = PandemoniumMenu;
        _pandemoniumMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitShopMenu(string extraInstruction)
    {
        _currentMenu = ShopMenu;
        _shopMenu.Init(extraInstruction);
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitInnMenu(string extraInstruction)
    {
        // At the Pandemonium entrance the inn opens over the current background and keeps the
        // current location. Anywhere else it switches to the inn background and sets the location
        // to Inn.
        if(DemonRebellion.Instance.CurrentLocation != Location.Pandemonium_Entrance)
        {
            ChangeBGImage(TownMenu.TownMenuItems.Inn.ToString());
            DemonRebellion.Instance.CurrentLocation = Location.Inn;
        }
        _currentMenu = InnMenu;
        _innMenu.Init(extraInstruction);
        _currentMenu.gameObject.SetActive(true);
    }

    protected void InitHeadquartersMenu(string extraInstruction)
    {
        _currentMenu = HeadquartersMenu;
        _headquartersMenu.Init(extraInstruction, false);
        _currentMenu.gameObject.SetActive(true);
    }

    public void InitEXPRewardScreen()
    {
        _currentMenu = ExpRewardScreen;
        // The reward screen is built from BattleManager's total loot, so it should open once the
        // battle's rewards are tallied.
        _expRewardScreen.Init(BattleManager.Instance.TotalLootRewards);
        _currentMenu.gameObject.SetActive(true);
    }

    public void InitTowerSelectMenu()
    {
        _currentMenu = TowerSelectMenu;
        _towerSelectMenu.Init(false);
        _currentMenu.gameObject.SetActive(true);
    }

    public void InitOptionsMenu()
    {
        _currentMenu = OptionsMenu;
        _optionsMenu.Init(false);
        _currentMenu.gameObject.SetActive(true);
    }

    public void InitJournalMenu()
    {
        _currentMenu = JournalMenu;
        _journalMenu.Init();
        _currentMenu.gameObject.SetActive(true);
    }

    /// <summary>
    /// Goes through the helpTooltip member rather than the _helpTooltip field that CloseToolTip
    /// checks.
    /// </summary>
    public void InitHelpToolTip(string tooltipStr)
    {
        helpTooltip.Init(tooltipStr);
    }

    /// <summary>
    /// Splits the two-column slot table into labels (column 0) and play times (column 1). The popup
    /// is placed 10 units to the right of its parent menu's width.
    /// </summary>
    public void InitSavePopupMenu(PopupMenu popupMenu, float parentMenuRectWidth)
    {
        string[,] saveSlots = PlayerController.Instance.GetSaveSlots(true);
        string[] arr1 = new string[saveSlots.GetLength(0)];
        string[] arr2 = new string[arr1.Length];
        for (int i = 0; i < arr1.Length; i++)
        {
            arr1[i] = saveSlots[i, 0];
            arr2[i] = saveSlots[i, 1];
        }

        popupMenu.InitPopupMenu("SAVE SLOTS", "PLAY TIME", arr1, arr2, Menu.PopupMenuItem.Save, -Vector2.one, parentMenuRectWidth + 10, 0);
    }

    /// <summary>
    /// Fills its columns the same way as the save popup. When standalone, the popup has no gap from
    /// a parent and becomes the active current menu at index 0. Otherwise it sits 10 units beside
    /// the parent and the current menu stays as it is.
    /// </summary>
    public void InitLoadPopupMenu(PopupMenu popupMenu, float parentMenuRectWidth, bool isStandalone = false)
    {
        string[,] saveSlots = PlayerController.Instance.GetSaveSlots(false);
        string[] arr1 = new string[saveSlots.GetLength(0)];
        string[] arr2 = new string[arr1.Length];
        float offset = 10;
        if (isStandalone)
        {
            offset = 0;
        }
        for (int i = 0; i < arr1.Length; i++)
        {
            arr1[i] = saveSlots[i, 0];
            arr2[i] = saveSlots[i, 1];
        }

        popupMenu.InitPopupMenu("LOAD SLOTS", "PLAY TIME", arr1, arr2, Menu.PopupMenuItem.Load, -Vector2.one, parentMenuRectWidth + offset, 0);

        if (isStandalone)
        {
            _isActive = true;
            _currentMenu = popupMenu;
            _currentMenu.MenuIndex = 0;
        }
    }

    /// <summary>
    /// Same layout and standalone handling as the load popup, but the slots come from the
    /// permadeath save list and are tagged PermadeathSlots.
    /// </summary>
    public void InitPermadeathSelectPopupMenu(PopupMenu popupMenu, float parentMenuRectWidth, bool isStandalone = false)
    {
        string[,] saveSlots = PlayerController.Instance.GetPermadeathSaveSlots();
        string[] arr1 = new string[saveSlots.GetLength(0)];
        string[] arr2 = new string[arr1.Length];
        float offset = 10;
        if (isStandalone)
        {
            offset = 0;
        }
        for (int i = 0; i < arr1.Length; i++)
        {
            arr1[i] = saveSlots[i, 0];
            arr2[i] = saveSlots[i, 1];
        }

        popupMenu.InitPopupMenu("PERMADEATH SAVE SLOTS", "PLAY TIME", arr1, arr2, Menu.PopupMenuItem.PermadeathSlots, -Vector2.one, parentMenuRectWidth + offset, 0);

        if (isStandalone)
        {
            _isActive = true;
            _currentMenu = popupMenu;
            _currentMenu.MenuIndex = 0;
        }
    }

    #endregion INITIALIZATION
}
