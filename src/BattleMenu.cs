/*
 * Builds and drives the battle screen's menu: the party portrait row, the turn-order list, the row
 * of command buttons and the portrait of the character whose turn it is. DrawTurnOrderList fills
 * the turn list, and entry 0 of that list decides whose turn it is for every method that reads
 * currentCharactersTurn. The Select and DeSelect methods switch currentActiveMenu between
 * target-selection modes, store the chosen skill or item, and call UpdateCharacterTurnList so the
 * chosen targets' turn-list entries move out. Hover handling in InRayCast changes the selected
 * portrait index. That setter then moves the portrait border, the turn-list highlight and the
 * tooltip together. CloseMenu and ResetMenu undo this state, and CloseMenu also destroys the
 * turn-list entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class BattleMenu : Menu
{
    #region Events
    public delegate void OnPressEvent(WSGTextMesh txtBtn);
    public delegate void OnHoverEvent(WSGTextMesh txtBtn);

    /// <summary>
    /// Both events hand on the text button that was pressed or hovered; they are raised only
    /// through OnPressMenuItem and OnHoverMenuItem, which skip the call when nothing is subscribed.
    /// </summary>
    public event OnPressEvent menuItemEvent;
    public event OnHoverEvent menuHoverEvent;
    #endregion

    #region Enums
    /// <summary>
    /// Values run from 0 to 6 with no gaps, and PopulateBattleMenuItems casts each loop index back
    /// to this enum, so the order here is the left-to-right order of the command buttons.
    /// </summary>
    public enum BattleMenuItems
    {
        Attack = 0,
        Skill = 1,
        Item = 2,
        Inspect = 3,
        Defend = 4,
        Help = 5,
        Escape = 6,
    }
    #endregion

    #region Variables
    
    /// <summary>
    /// Gap in local units placed before each command button and again after its text width when the
    /// next button's x is worked out.
    /// </summary>
    private const float COMMAND_MENU_X_PADDING = 85f;
    private List<BattlePortrait> _battlePortraits = new List<BattlePortrait>();
    private List<BattleListPortrait> _turnListPortraits = new List<BattleListPortrait>();
    /// <summary>
    /// Subset of the turn-list entries currently moved to their active position to show the chosen
    /// targets; it is emptied by ResetAndClearSelectedTurnListPortraits before each new selection.
    /// </summary>
    private List<BattleListPortrait> _selectedTurnListPortraits = new List<BattleListPortrait>();
    private Transform _turnListTransform;
    private Transform _commandMenuTransform;
    private Transform _portraitContainerTransform;
    private WSGSprite _activePortrait;
    private BattlePortrait _currentBattlePortrait;
    private WSGSlicedSprite _commandMenuSlicedSprite;
    /// <summary>
    /// Stays -1 until the index setter first runs; after that it always holds a wrapped index
    /// inside the portrait list.
    /// </summary>
    private int _currentlySelectedBattlePortraitIndex = -1;
    private Item _itemToUse;
    private Skill _skillToUse;

    #endregion

    #region BattleMenu Methods
    protected void OnPressMenuItem(WSGTextMesh txtBtn)
    {
        if(menuItemEvent != null)
            menuItemEvent(txtBtn);
    }
    protected void OnHoverMenuItem(WSGTextMesh txtBtn)
    {
        if (menuHoverEvent != null)
            menuHoverEvent(txtBtn);
    }
    /// <summary>
    /// Setting a new button first puts the old one back to the normal font and theme colour, then
    /// gives the new one the bold italic font and the active colour, so only one command is styled
    /// as selected at a time.
    /// </summary>
    protected override WSGTextMesh currentlySelectedTextMenu
    {
        get { return _currentlySelectedTextMenu; }
        set
        {
            if (_currentlySelectedTextMenu != null)
                _currentlySelectedTextMenu.SetFontAndColor("MyraidPro_Bolddata", DemonRebellionStatic.THEME_MAIN_COLOR);
            _currentlySelectedTextMenu = value;
            _currentlySelectedTextMenu.SetFontAndColor("MyraidPro_BoldItalicdata", DemonRebellionStatic.COMMAND_MENU_ACTIVE_COLOR);
        }
    }

    public List<BattlePortrait> battlePortraits { get { return _battlePortraits; } }
    public List<BattleListPortrait> turnListPortraits { get { return _turnListPortraits; } }
    public List<BattleListPortrait> selectedTurnListPortraits { get { return _selectedTurnListPortraits; } }
    /// <summary>
    /// Entry 0 of the turn list is treated as the acting character, so DrawTurnOrderList must have
    /// run, and CloseMenu must not have emptied the list since, before anything reads this.
    /// </summary>
    public Character currentCharactersTurn { get { return this.turnListPortraits[0].character; } }
    /// <summary>
    /// Each container transform is created on first access, parented under this menu and given a
    /// fixed local position; later reads return the same object.
    /// </summary>
    private Transform turnListTransform {
        get {
            if (_turnListTransform == null)
            {
                _turnListTransform = new GameObject("Turn List").transform;
                _turnListTransform.parent = MyTransform;
                _turnListTransform.localPosition = new Vector3(1792f, -735f, 0f);
            }
            return _turnListTransform;
        }
    }
    private Transform commandMenuTransform
    {
        get
        {
            if (_commandMenuTransform == null)
            {
                _commandMenuTransform = new GameObject("Command Menu").transform;
                _commandMenuTransform.parent = MyTransform;
                _commandMenuTransform.localPosition = new Vector3(0f, -931f, 0f);
            }
            return _commandMenuTransform;
        }
    }
    private Transform portraitContainerTransform
    {
        get
        {
            if (_portraitContainerTransform == null)
            {
                _portraitContainerTransform = new GameObject("Battle Portrait Container").transform;
                _portraitContainerTransform.parent = MyTransform;
                _portraitContainerTransform.localPosition = new Vector3(0f, -1022f, 0f);
            }
            return _portraitContainerTransform;
        }
    }
    /// <summary>
    /// When nothing is cached it looks up the portrait matching the first turn-list character; the
    /// result can still be null, for example while an enemy is acting.
    /// </summary>
    public BattlePortrait CurrentBattlePortrait
    {
        get
        {
            if (_currentBattlePortrait == null)
                UpdateCharacterBattlePortrait();
            return _currentBattlePortrait;
        }
    }
    /// <summary>
    /// Built on first use under the command menu container; CloseMenu recycles it and sets the
    /// field to null, so the next read builds a fresh one.
    /// </summary>
    public WSGSlicedSprite commandMenuSlicedSprite
    {
        get
        {
            if (_commandMenuSlicedSprite == null)
            {
                _commandMenuSlicedSprite = WSGSpriteManager.CreateSlicedSprite();
                _commandMenuSlicedSprite.MyTransform.parent = commandMenuTransform;
            }
            return _commandMenuSlicedSprite;
        }
    }
    /// <summary>
    /// Out-of-range values wrap around: with 3 portraits, setting 3 gives 0 and setting -1 gives 2,
    /// so callers can step by plus or minus one without bounds checks.
    /// </summary>
    public int CurrentlySelectedBattlePortraitIndex
    {
        get { return _currentlySelectedBattlePortraitIndex; }
        set
        {
            _currentlySelectedBattlePortraitIndex = value;
            if (_currentlySelectedBattlePortraitIndex > battlePortraits.Count - 1)
            {
                _currentlySelectedBattlePortraitIndex = 0;
            }
            else if (_currentlySelectedBattlePortraitIndex < 0)
            {
                _currentlySelectedBattlePortraitIndex = battlePortraits.Count - 1;
            }

            // The border, the turn-list highlight of the selected character and the ally-select
            // tooltip are all updated from the wrapped index, in this order.
            UpdateCharacterBattlePortrait(_currentlySelectedBattlePortraitIndex);
            List<Character> characterList = new List<Character>();
            characterList.Add(this.battlePortraits[_currentlySelectedBattlePortraitIndex].character);
            UpdateCharacterTurnList(characterList);
            UpdateToolTip();

            // Outside an active battle the selected character's sprite is also shown through the
            // menu controller.
            if(!BattleManager.Instance.isBattling)
                MenuController.Instance.ShowCharSprite(string.Empty, this.CurrentBattlePortrait.character.portraitID, Layers.UI, 0);
        }
    }
    public Character CurrentlySelectedAllyCharacter { get { return _currentBattlePortrait.character; } }
    public Item ItemToUse { get { return _itemToUse; } }
    public Skill SkillToUse { get { return _skillToUse; } }

    /// <summary>
    /// The READ_ONLY mode builds only the portraits; every other mode also builds the command
    /// buttons.
    /// </summary>
    public void Init(MenuMode menuMode)
    {
        _menuMode = menuMode;
        this.name = "Battle Menu";

        //THE MENU MODE CAN BE EITHER FOR A COMMAND MENU AN ALLY SKILL SELECTION MENU
        //  OR A PAST BATTLE RESULT MENU. HERE'S WHAT CAN BE USED FOR EACH MODE
        if (_menuMode == MenuMode.READ_ONLY)
        {
            this.CreateOrRenewPortraits();
        }
        else // Everything Else
        {
            // Button names must be filled before CreateCommandMenu, because that method builds one
            // text button per entry in textButtonNames.
            this.PopulateBattleMenuItems();
            this.CreateOrRenewPortraits();
            this.CreateCommandMenu();
        }
    }

    /// <summary>
    /// Does something only in ally-select mode, and an item to use takes priority over a skill when
    /// building the text.
    /// </summary>
    private void UpdateToolTip() {
        if (this.currentActiveMenu == ActiveMenuItem.AllySelect) {
            if (_itemToUse != null) {
                MenuController.Instance.InitHelpToolTip("Use " + _itemToUse.itemDisplayName + " on " + this.battlePortraits[this.CurrentlySelectedBattlePortraitIndex].character.charDisplayName + ".");
            } else if (_skillToUse != null) {
                MenuController.Instance.InitHelpToolTip("Use " + _skillToUse.skillDisplayName + " on " + this.battlePortraits[this.CurrentlySelectedBattlePortraitIndex].character.charDisplayName + ".");
            }
        }
    }

    /// <summary>
    /// Rebuilds textButtonNames from the enum in declaration order; Escape and Help are the only
    /// entries that can be left out.
    /// </summary>
    public void PopulateBattleMenuItems()
    {
        ClearTextLists();
        
        for(int i = 0; i < WSGUtility.GetEnumLength(typeof(BattleMenuItems)); i++)
        {
            string s = ((BattleMenuItems)i).ToString();
            // Escape is offered only when the battle allows escaping and the player's difficulty
            // is not Permadeath.
            if(s.ToUpper().Equals(BattleMenuItems.Escape.ToString().ToUpper()))
            {
                if (DemonRebellion.Instance.CanEscapeFromBattle && PlayerController.Instance.playerData.difficulty != Difficulty.Permadeath)
                {
                    textButtonNames.Add(((BattleMenuItems)i).ToString());
                }
            }
            else if (s.ToUpper().Equals(BattleMenuItems.Help.ToString().ToUpper()))
            {
                // A help setting of Never hides the button; any setting other than Never and
                // Prologue always shows it.
                if(DemonRebellion.Instance.ConfigSettings.CombatHelpButton != WSDCWSettings.HelpButtonConfig.Never)
                {
                    // "Prologue" keeps Help visible until the prologue quest is completed, or while
                    // that quest is absent.
                    if (DemonRebellion.Instance.ConfigSettings.CombatHelpButton == WSDCWSettings.HelpButtonConfig.Prologue)
                    {
                        Quest prologueQuest = PlayerController.Instance.GetQuest(Quest.QuestID.PROLOGUE);
                        if (prologueQuest == null || !prologueQuest.IsCompleted)
                        {
                            textButtonNames.Add(((BattleMenuItems)i).ToString());
                        }
                    }
                    else
                    {
                        textButtonNames.Add(((BattleMenuItems)i).ToString());
                    }
                }
            }
            else {
                textButtonNames.Add(((BattleMenuItems)i).ToString());
            }
        }
    }

    /// <summary>
    /// The popup title changes to show that the acting character is provoked, but only while the
    /// provoker is still alive.
    /// </summary>
    public void PopulateCurrentPlayerSkillMenuItems()
    {
        this.currentPopupMenu = PopupMenuItem.Skill;
        string title = "SKILLS";
        if (currentCharactersTurn.isProvoked && currentCharactersTurn.IsProvokerAlive) {
            title = "PROVOKED SKILLS";
        }
        
        popupMenu.Init(title,
                        10,
                        currentCharactersTurn,
                        currentCharactersTurn.GetActiveSkills(false),
                        PopupMenuItem.Skill,
                        "MP",
                        true);
    }
    public void PopulateItemMenuItems()
    {
        this.currentPopupMenu = PopupMenuItem.Item;

        popupMenu.Init("CONSUMABLES",
                        15,
                        PlayerController.Instance.GetItems(ItemTypes.Consumable),
                        PopupMenuItem.Item, false);
    }
    /// <summary>
    /// Button order matters here: "No." is the first entry and the return-to-town answer is the
    /// second.
    /// </summary>
    public void InitEscapeMenu()
    {
        string[] buttonNames = new string[2] { "No.", "Yes. Return to town." };
        popupMenu.InitPopupMenu("ARE YOU SURE YOU WANT TO ESCAPE?", buttonNames, PopupMenuItem.Escape, -Vector2.one);
    }
    /// <summary>
    /// Portraits are placed from right to left, 373 units apart: index 0 at x 1704, index 1 at
    /// 1331, index 2 at 958.
    /// </summary>
    public void MoveBattlePortraitsToDefaultPositions(bool hideEXPBar = true)
    {
        for (int i = 0; i < battlePortraits.Count; i++) {
            this.battlePortraits[i].MyTransform.localPosition = new Vector3(1704f - (373 * i), 0f, 0f);
            this.battlePortraits[i].HideEXPBar(hideEXPBar);
        }
    }
    /// <summary>
    /// Uses the same x spacing as the default layout but raises each portrait by 50 units, and
    /// shows the EXP bar by default.
    /// </summary>
    public void MoveBattlePortraitsForEXPScreen(bool hideEXPBar = false)
    {
        for (int i = 0; i < battlePortraits.Count; i++)
        {
            this.battlePortraits[i].MyTransform.localPosition = new Vector3(1704f - (373 * i), 50f, 0f);
            this.battlePortraits[i].HideEXPBar(hideEXPBar);
        }
    }
    /// <summary>
    /// Brings the portrait list into line with the active party: existing portraits are reused and
    /// reactivated, missing ones are created, and any left over past the party size are destroyed.
    /// </summary>
    public void CreateOrRenewPortraits()
    {
        List<Character> activeCharacters = PlayerController.Instance.activePartyMembers;
        for(int i = 0; i < activeCharacters.Count; i++)
        {
            Character character = activeCharacters[i];
            BattlePortrait battlePortrait;
            // A new portrait is made only when the list is shorter than the party index, so
            // repeated calls do not duplicate portraits.
            if (battlePortraits.Count <= i)
            {
                battlePortrait = BattlePortrait.CreateBattlePortrait();
                battlePortraits.Add(battlePortrait);
            }
            else {
                battlePortrait = battlePortraits[i];
                battlePortrait.gameObject.SetActive(true);
            }
            battlePortrait.Init(character);
            battlePortrait.MyTransform.parent = this.portraitContainerTransform;
            battlePortrait.MyTransform.localPosition = new Vector3(1704f - (373 * i), 0f, 0f);
            // The ID is set to the list index; InRayCast later assigns this ID to
            // CurrentlySelectedBattlePortraitIndex, so the two must stay equal.
            battlePortrait.SetID(character.charDisplayName, i);

            battlePortrait.IsButton = true;
        }

        // Surplus portraits are gathered first and removed afterwards, so the removals do not
        // shift the indices the gathering loop is reading.
        List<BattlePortrait> portraitsToRemove = new List<BattlePortrait>();
        for(int i = activeCharacters.Count; i < battlePortraits.Count; i++) {
            portraitsToRemove.Add(battlePortraits[i]);
        }

        for (int i = 0; i < portraitsToRemove.Count; i++) {
            battlePortraits.Remove(portraitsToRemove[i]);
            MonoBehaviour.Destroy(portraitsToRemove[i].gameObject);
        }
        portraitsToRemove.Clear();
    }

    public override void CloseMenu()
	{
        base.CloseMenu();

        // The sprite is recycled and the field set to null so the lazy getter builds a new one the
        // next time the command menu is created.
        if (_commandMenuSlicedSprite != null)
        {
            _commandMenuSlicedSprite.Recycle();
            _commandMenuSlicedSprite = null;
        }

        if (_activePortrait != null) {
            _activePortrait.gameObject.SetActive(false);
        }

        if (_currentBattlePortrait != null) {
            _currentBattlePortrait.HideBorder();
        }

        // The entry objects are destroyed and the list is emptied.
        for (int i = 0; i < turnListPortraits.Count; i++) {
            if (turnListPortraits[i] != null)
                MonoBehaviour.Destroy(turnListPortraits[i].gameObject);
        }
        // After both lists are cleared, currentCharactersTurn cannot be read until
        // DrawTurnOrderList fills the turn list again.
        _selectedTurnListPortraits.Clear();
        turnListPortraits.Clear();
    }
    /// <summary>
    /// Hiding deactivates every portrait; showing reactivates none and only deactivates portraits
    /// past the current party size.
    /// </summary>
    public void SetBattlePortraitsVisible(bool isVisible) {
        if (!isVisible) {
            for (int i = 0; i < battlePortraits.Count; i++)
            {
                battlePortraits[i].gameObject.SetActive(isVisible);
            }
        } else {
            for (int i = PlayerController.Instance.activePartyMembers.Count; i < battlePortraits.Count; i++) {
                battlePortraits[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Draws a full-width background bar and then lays the command buttons out left to right from
    /// textButtonNames.
    /// </summary>
    protected void CreateCommandMenu() {
        commandMenuSlicedSprite.Init("GUI01_whitesquare", true, new Vector3(960f, 0f, 0f), Layers.UI, 0, DemonRebellionStatic.PORTRAIT_BG_COLOR, 0);
        commandMenuSlicedSprite.SetDimensions(1920f, 60f, tk2dBaseSprite.Anchor.MiddleCenter);
        commandMenuSlicedSprite.SetBorder(1f, 1f, 1f, 1f, false);
        
        CleanTextButtons();

        float buttonLocalXPosition = 0f;
        for(int i = 0; i < textButtonNames.Count; i++)
        {
            WSGTextMesh menuTextButton = WSGSpriteManager.CreateTextMesh();
            menuTextButton.MyTransform.parent = commandMenuTransform;

            string s = textButtonNames[i];
            s = WSGUtility.SpaceBtwnCapAndNums(s);
            menuTextButton.Init(s.ToUpper(),
                DemonRebellionStatic.GetFontSize(DemonRebellionStatic.COMMAND_MENU_FONT_SIZE),
                "MyraidPro_Bolddata",
                Layers.UI,
                2,
                DemonRebellionStatic.THEME_MAIN_COLOR, 5,
                TextAnchor.MiddleLeft);

            menuTextButton.IsButton = true;

            // The ID keeps the raw enum name while the shown label is spaced and upper-cased;
            // InitHelpToolTip compares against this ID.
            menuTextButton.SetID(textButtonNames[i], i);
            float btnLength = menuTextButton.width;
            // Each button starts 85 units after the running x: a first button 120 wide sits at 85,
            // and the running x becomes 205, so the second sits at 290.
            menuTextButton.MyTransform.localPosition = new Vector3(buttonLocalXPosition + COMMAND_MENU_X_PADDING, 1f, 0f);
                
            buttonLocalXPosition += btnLength + COMMAND_MENU_X_PADDING;

            TextButtons.Add(menuTextButton);
        }
    }
    /// <summary>
    /// Every portrait in the list gets the same amount, whether or not its character is alive.
    /// </summary>
    public void GiveEXPToPortraits(float amountOfEXPEarned)
    {
        for (int i = 0; i < battlePortraits.Count; i++)
        {
            battlePortraits[i].UpdateEXPBar(amountOfEXPEarned);
        }
    }
    /// <summary>
    /// Turn-list entries are pooled: entries are reused and reactivated, new ones are created only
    /// when the list is too short, and extras are deactivated rather than destroyed.
    /// </summary>
    public void DrawTurnOrderList(List<Character> turnOrderList_)
	{
        for (int i = 0; i < turnOrderList_.Count; i++) {
            BattleListPortrait battleListPortrait;
            if (turnListPortraits.Count <= i) {
                battleListPortrait = BattleListPortrait.CreateBattleListPortrait();
                turnListPortraits.Add(battleListPortrait);
            } else {
                battleListPortrait = turnListPortraits[i];
                battleListPortrait.gameObject.SetActive(true);
            }
            battleListPortrait.MyTransform.parent = turnListTransform;
            battleListPortrait.Init(turnOrderList_[i]);
            // Entries stack upward by their own background height: with a height of 100, entry 2
            // sits at y 200.
            battleListPortrait.SetLocalPosition(new Vector3(0f, ((battleListPortrait.bg.borderAreaSlicedSprite.dimensions.y) * i), 0f));
            battleListPortrait.SetActiveColor(); // Set Active Color
            battleListPortrait.SetID(battleListPortrait.name, i);
            battleListPortrait.IsButton = true;
        }

        for (int i = turnOrderList_.Count; i < turnListPortraits.Count; i++) {
            turnListPortraits[i].gameObject.SetActive(false);
        }

        // The acting character is now entry 0, so the portrait border and the active-turn portrait
        // are refreshed from it.
        UpdateCharacterBattlePortrait();
        CreateActivePortrait();
    }
    /// <summary>
    /// Nothing is shown on an enemy's turn; otherwise one sprite is created once and reused, then
    /// set to the acting character's turn sprite.
    /// </summary>
    protected void CreateActivePortrait() {
        if (currentCharactersTurn.isEnemy) {
            return;
        }

        if (_activePortrait == null) {
            _activePortrait = WSGSpriteManager.CreateSprite();
            _activePortrait.MyTransform.parent = MyTransform;
        } else {
            _activePortrait.gameObject.SetActive(true);
        }
        _activePortrait.Init(currentCharactersTurn.ActiveTurnSpriteName, true, Vector3.zero, Layers.UI, -1);
        _activePortrait.MyTransform.localPosition = new Vector3(0f, -1080f, 0f);
    }

    /// <summary>
    /// Handles hover during target selection: a sound plays and the selection changes only when the
    /// hovered target differs from the current one.
    /// </summary>
    protected override void InRayCast(Transform target)
    {
        if (currentActiveMenu == ActiveMenuItem.AllySelect)
        {
            BattlePortrait battlePortrait = target.GetComponent<BattlePortrait>();
            if (battlePortrait != null && CurrentlySelectedBattlePortraitIndex != battlePortrait.ID) {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_select_highlight, DemonRebellion.Instance.ConfigSettings.sfx_select_highlight, false, false);
                CurrentlySelectedBattlePortraitIndex = battlePortrait.ID;
            }

            // Otherwise find the turnListPortrait that hovered.
            if (battlePortrait == null)
            {
                // Find Target List Entry Portrait
                BattleListPortrait battleListPortrait = target.GetComponent<BattleListPortrait>();
                // Hovering an ally's turn-list entry is mapped to the battle portrait with the
                // same character, so both rows act as one ally picker.
                if(battleListPortrait != null && _selectedTurnListPortraits[0].ID != battleListPortrait.ID && !battleListPortrait.character.isEnemy)
                {
                    for(int i = 0; i < battlePortraits.Count; i++) {
                        if(battlePortraits[i] != null && battlePortraits[i].character == battleListPortrait.character) {
                            WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_select_highlight, DemonRebellion.Instance.ConfigSettings.sfx_select_highlight, false, false);
                            CurrentlySelectedBattlePortraitIndex = battlePortraits[i].ID;
                            break;
                        }
                    }
                    
                }
            }
        }
        else if (currentActiveMenu == ActiveMenuItem.EnemySelect)
        {
            BattleListPortrait battleListPortrait = target.GetComponent<BattleListPortrait>();
            // Enemies can be changed by hover only when the acting character is not provoked; the
            // hovered enemy is passed to the menu controller as the new target row.
            if (battleListPortrait != null && _selectedTurnListPortraits[0].ID != battleListPortrait.ID && battleListPortrait.character.isEnemy
                && !currentCharactersTurn.isProvoked)
            {
                WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_select_highlight, DemonRebellion.Instance.ConfigSettings.sfx_select_highlight, false, false);
                MenuController.Instance.SetEnemyRowNumber(battleListPortrait.character);
            }
        }
    }

    /// <summary>
    /// Returns null outside ally-select mode and while the fade is tweening; otherwise it casts a
    /// ray from the GUI camera through the mouse position.
    /// </summary>
    public BattlePortrait GetRaycastedBattlePortrait()
    {
        if (currentActiveMenu != ActiveMenuItem.AllySelect || MenuController.Instance.WSGFade.IsTweening)
            return null;

        Ray cameraRay = DemonRebellion.Instance.GUICamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        // Only colliders on the inherited _layerMask are hit, and the result is null when the
        // first hit has no BattlePortrait component.
        if (Physics.Raycast(cameraRay, out hitInfo, float.PositiveInfinity, _layerMask)) {
            Transform target = hitInfo.transform;
            if (target != null) {
                BattlePortrait battlePortrait = target.GetComponent<BattlePortrait>();
                return battlePortrait;
            }
        }

        return null;
    }

    /// <summary>
    /// The text depends only on the selected button's ID string; menuIndex is not read.
    /// </summary>
    protected override void InitHelpToolTip(int menuIndex)
    {
        if (GetCurrentlySelectedTextMenu().IDString.Equals(BattleMenuItems.Attack.ToString()))
        {
            MenuController.Instance.InitHelpToolTip("Attack the enemy with your weapon.");
        }
        else if (GetCurrentlySelectedTextMenu().IDString.Equals(BattleMenuItems.Skill.ToString()))
        {
            MenuController.Instance.InitHelpToolTip("Use a skill on an ally or an enemy.");
        }
        else if (GetCurrentlySelectedTextMenu().IDString.Equals(BattleMenuItems.Escape.ToString()))
        {
            MenuController.Instance.InitHelpToolTip("Attempt to escape from battle.");
        }
        else if (GetCurrentlySelectedTextMenu().IDString.Equals(BattleMenuItems.Item.ToString()))
        {
            MenuController.Instance.InitHelpToolTip("Use a consumable item on an ally or an enemy.");
        }
        else if (GetCurrentlySelectedTextMenu().IDString.Equals(BattleMenuItems.Defend.ToString()))
        {
            MenuController.Instance.InitHelpToolTip("Reduce incoming damage by " + 30f.ToString() + "% until next turn.");
        }
        else if (GetCurrentlySelectedTextMenu().IDString.Equals(BattleMenuItems.Inspect.ToString()))
        {
            MenuController.Instance.InitHelpToolTip("View all battle participant's status information.");
        }
        else if (GetCurrentlySelectedTextMenu().IDString.Equals(BattleMenuItems.Help.ToString()))
        {
            MenuController.Instance.InitHelpToolTip("View combat and control basics.");
        }
    }
    #endregion

    #region BattleMenu Methods
    /// <summary>
    /// Only the acting character's turn-list entry is highlighted, and the portrait returned comes
    /// through the lazy CurrentBattlePortrait getter.
    /// </summary>
    public BattlePortrait Defend()
    {
        List<Character> characterList = new List<Character>();
        characterList.Add(currentCharactersTurn);
        UpdateCharacterTurnList(characterList);
        return this.CurrentBattlePortrait;
    }
    
    /// <summary>
    /// The starting target is the provoker while the acting character is provoked by a living
    /// provoker, and otherwise the first engaged enemy.
    /// </summary>
    public void SelectEnemy(Skill skillToUse_)
    {
        _skillToUse = skillToUse_;

        List<Character> characterList;
        if (currentCharactersTurn.isProvoked && currentCharactersTurn.IsProvokerAlive) {
            characterList = new List<Character>();
            characterList.Add(currentCharactersTurn.Provoker);
            UpdateCharacterTurnList(characterList);
        } else {
            characterList = new List<Character>();
            characterList.Add(EnemyManager.Instance.engagedEnemies[0].character);
            UpdateCharacterTurnList(characterList);
        }

        currentActiveMenu = ActiveMenuItem.EnemySelect;
    }
    /// <summary>
    /// A null skill stands for a plain attack, which only changes the tooltip text.
    /// </summary>
    public void SelectAllEnemy(Skill skillToUse_)
    {
        _skillToUse = skillToUse_;
        if (_skillToUse == null) {
            MenuController.Instance.InitHelpToolTip("Attack all enemies.");

        } else {
            MenuController.Instance.InitHelpToolTip("Use " + skillToUse_.skillDisplayName + " on all enemies.");
        }
        UpdateCharacterTurnList(EnemyManager.Instance.SelectAllEnemy());
        currentActiveMenu = ActiveMenuItem.AllEnemySelect;
    }

    /// <summary>
    /// Highlights every living ally in the turn list and puts borders on their portraits before
    /// switching to all-ally mode.
    /// </summary>
    public void SelectAllAllies(Skill skillToUse_) {
        _skillToUse = skillToUse_;
        if (_skillToUse == null)
        {
            MenuController.Instance.InitHelpToolTip("Not supposed to be null?");
        }
        else
        {
            MenuController.Instance.InitHelpToolTip("Use " + skillToUse_.skillDisplayName + " on all allies.");
        }
        UpdateCharacterTurnList(this.GetAliveCharacters());
        SelectAllAllies();
        this.currentActiveMenu = ActiveMenuItem.AllAllySelect;
    }

	/// <summary>
	/// The mode is set before the index, because the index setter calls UpdateToolTip, which writes
	/// a tooltip only in ally-select mode.
	/// </summary>
	public void SelectAlly(Item itemToUse_)
    {
        _itemToUse = itemToUse_;

        this.currentActiveMenu = ActiveMenuItem.AllySelect;
        this.CurrentlySelectedBattlePortraitIndex = 0;
	}
    public void SelectAlly(Skill skillToUse_)
    {
        _skillToUse = skillToUse_;

        this.currentActiveMenu = ActiveMenuItem.AllySelect;
        this.CurrentlySelectedBattlePortraitIndex = 0;
    }

    /// <summary>
    /// The acting character is the only target here, so it is highlighted in the turn list and
    /// named in the tooltip.
    /// </summary>
    public void SelectSelf(Skill skillToUse_)
    {
        _skillToUse = skillToUse_;

        currentActiveMenu = ActiveMenuItem.SelfSelect;

        List<Character> characterList = new List<Character>();
        characterList.Add(currentCharactersTurn);
        UpdateCharacterTurnList(characterList);
        MenuController.Instance.InitHelpToolTip("Use " + skillToUse_.skillDisplayName + " on " + currentCharactersTurn.charDisplayName + ".");
    }
    
    /// <summary>
    /// Returns to command selection, removes any ally highlights and puts the border back on the
    /// acting character's portrait.
    /// </summary>
    public void DeSelectAlly()
    {
        // This must be read before _skillToUse is cleared just below, since it decides whether
        // all-ally borders need removing.
        bool isAllAllySelectionActive = _skillToUse == null ? false : _skillToUse.usage == Usage.ALL_ALLIES;
    
        _itemToUse = null;
        _skillToUse = null;
        
        if(currentActiveMenu == ActiveMenuItem.AllAllySelect || isAllAllySelectionActive)
            DeSelectAllAllies();

        currentActiveMenu = ActiveMenuItem.MenuSelect;
        this.ResetAndClearSelectedTurnListPortraits();
        this.UpdateCharacterBattlePortrait();
    }

    /// <summary>
    /// Unlike DeSelectAlly, this leaves the portrait borders as they are and only returns the
    /// turn-list entries and the mode.
    /// </summary>
    public void DeSelectEnemies() {
        _skillToUse = null;
        _itemToUse = null;
        this.ResetAndClearSelectedTurnListPortraits();
        

        currentActiveMenu = ActiveMenuItem.MenuSelect;  
    }

    /// <summary>
    /// Only alpha changes and RGB is kept, for example dimming other commands to 0.5 while the
    /// selected one keeps its alpha when the flag is false.
    /// </summary>
    public void ApplyAlphaOnCommandMenus(float alphaValue, bool alsoApplyCurrentlySelected)
    {
        for(int i = 0; i < TextButtons.Count; i++) {
            WSGTextMesh txt = TextButtons[i];
            if (alsoApplyCurrentlySelected || currentlySelectedTextMenu != TextButtons[i]) {
                txt.color = new Color(txt.color.r,
                                             txt.color.g,
                                             txt.color.b,
                                             alphaValue);
            }
        }
    }

    /// <summary>
    /// Clears targets, modes, highlights and popup, restores full alpha to all commands, and moves
    /// the menu index back to the first command.
    /// </summary>
    public void ResetMenu(bool hideMainMenu = false)
    {
        _skillToUse = null;
        _itemToUse = null;

        currentActiveMenu = ActiveMenuItem.MenuSelect;
        currentPopupMenu = PopupMenuItem.None;
        
        DeSelectAllAllies();
        this.ResetAndClearSelectedTurnListPortraits();
        this.UpdateCharacterBattlePortrait();
        ApplyAlphaOnCommandMenus(1f, true);
        HideMainMenu(hideMainMenu);
        popupMenu.CloseMenu();
        MenuIndex = 0;
    }

    /// <summary>
    /// The active-turn portrait is shown or hidden together with the command menu.
    /// </summary>
    public override void HideMainMenu(bool hideMenu_ = true)
    {
        commandMenuTransform.gameObject.SetActive(!hideMenu_);
        if(_activePortrait != null)
            _activePortrait.gameObject.SetActive(!hideMenu_);
    }

	/// <summary>
	/// Earlier highlights are moved back first, then the turn-list entries whose character appears
	/// in the given list are moved out, in turn-list order.
	/// </summary>
	public void UpdateCharacterTurnList(List<Character> characters_)
	{
        ResetAndClearSelectedTurnListPortraits();

        // The inner break adds each entry at most once, even when a character appears in the given
        // list more than once.
        for (int i = 0; i < turnListPortraits.Count; i++)
        {
            for (int j = 0; j < characters_.Count; j++) {
                if (turnListPortraits[i].character == characters_[j]) {
                    _selectedTurnListPortraits.Add(turnListPortraits[i]);
                    break;
                }
            }
        }

        MoveSelectedTurnListPortraits();
	}

    /// <summary>
    /// Follows the first turn-list character; on an empty list or an enemy's turn the border is
    /// hidden and the current portrait is cleared.
    /// </summary>
    public void UpdateCharacterBattlePortrait() {
        if (turnListPortraits.Count == 0 || turnListPortraits[0] == null || turnListPortraits[0].character.isEnemy) {
            if (_currentBattlePortrait != null) {
                _currentBattlePortrait.HideBorder();
                _currentBattlePortrait = null;
            }
            
            return;
        }
            
        // When no portrait matches, the previous current portrait and its border stay as they
        // were.
        for (int i = 0; i < battlePortraits.Count; i++)
        {
            if (battlePortraits[i].character == turnListPortraits[0].character)
            {
                if(_currentBattlePortrait != null) {
                    _currentBattlePortrait.HideBorder();
                }
                
                _currentBattlePortrait = battlePortraits[i];
                _currentBattlePortrait.ShowBorder();
                break;
            }
        }
    }

    /// <summary>
    /// Only active portraits with HP above 0 get a border; fallen allies stay unmarked.
    /// </summary>
    public void SelectAllAllies() {
        List<BattlePortrait> allBattlePortraits = GetAliveBattlePortraits(true);
        for(int i = 0; i < allBattlePortraits.Count; i++) {
            allBattlePortraits[i].ShowBorder();
        }
    }

    /// <summary>
    /// Borders are hidden on every active portrait whatever its HP, so this also clears borders set
    /// by other selections.
    /// </summary>
    public void DeSelectAllAllies()
    {
        List<BattlePortrait> allBattlePortraits = this.battlePortraits;
        for(int i = 0; i < allBattlePortraits.Count; i++)
        {
            if (allBattlePortraits[i] != null && allBattlePortraits[i].gameObject.activeSelf)
                allBattlePortraits[i].HideBorder();
        }
    }

    /// <summary>
    /// Indices above the last portrait log an error and leave the selection unchanged.
    /// </summary>
    public void UpdateCharacterBattlePortrait(int index) {
        if(index > battlePortraits.Count - 1) {
            Debug.LogError("UpdateCharacterBattlePortrait(index) out of bounds. Index Number: " + index);
            return;
        }

        if (_currentBattlePortrait != null) {
            _currentBattlePortrait.HideBorder();
        }
        _currentBattlePortrait = battlePortraits[index];
        _currentBattlePortrait.ShowBorder();
    }

    public void MoveSelectedTurnListPortraits()
    {
        for (int i = 0; i < _selectedTurnListPortraits.Count; i++)
        {
            _selectedTurnListPortraits[i].MoveToActivePosition();
        }
    }

    /// <summary>
    /// Every highlighted entry is moved back to its inactive position before the list is emptied,
    /// so no entry is left stuck out.
    /// </summary>
    public void ResetAndClearSelectedTurnListPortraits()
    {
        for (int i = 0; i < _selectedTurnListPortraits.Count; i++)
        {
            _selectedTurnListPortraits[i].MoveToInActivePosition();
        }
        _selectedTurnListPortraits.Clear();
    }

    /// <summary>
    /// With checkIfActive, deactivated portraits are skipped; a portrait counts as alive only when
    /// its character has HP above 0.
    /// </summary>
    public List<BattlePortrait> GetAliveBattlePortraits(bool checkIfActive = true)
    {
        List<BattlePortrait> aliveBattlePortraits = new List<BattlePortrait>();
        for (int i = 0; i < battlePortraits.Count; i++) {
            if (checkIfActive && !this.battlePortraits[i].gameObject.activeSelf)
                continue;

            if (battlePortraits[i] != null && battlePortraits[i].character != null && battlePortraits[i].character.currentHP > 0f) {
                aliveBattlePortraits.Add(battlePortraits[i]);
            }
        }
        return aliveBattlePortraits;
    }

    /// <summary>
    /// Searches only living, active portraits, so a fallen character gives null.
    /// </summary>
    public BattlePortrait GetBattlePortrait(Character c)
    {
        List<BattlePortrait> aliveBattlePortraits = GetAliveBattlePortraits();
        for (int i = 0; i < aliveBattlePortraits.Count; i++)
        {
            if (aliveBattlePortraits[i].character == c)
                return aliveBattlePortraits[i];
        }

        return null;
    }
    /// <summary>
    /// Characters come back in portrait order, which runs right to left on screen.
    /// </summary>
    public List<Character> GetAliveCharacters()
    {
        List<BattlePortrait> aliveBattlePortraits = GetAliveBattlePortraits();
        List<Character> aliveCharacters = new List<Character>();

        for(int i = 0; i < aliveBattlePortraits.Count; i++)
        {
            aliveCharacters.Add(aliveBattlePortraits[i].character);
        }
        return aliveCharacters;
    }
    /// <summary>
    /// The portraits are synced with the current party before the list is returned, so callers
    /// always get a list that matches the party.
    /// </summary>
    public List<BattlePortrait> GetBattlePortraits()
    {
        this.CreateOrRenewPortraits();
        return this.battlePortraits;
    }
    #endregion
}
