/*
 * Drives a reusable popup list menu built on Menu. Each Init method clears the rows, refills them
 * through AddTextButtonName, records the popup type in currentPopupMenu, redraws, then sets and
 * caches the box position. The rows can come from skills, items, ailments, rewards or plain
 * strings. That stored type steers the later work: Update refreshes a play-time row or runs a
 * typed-text box with a blinking underscore, InitHelpToolTip picks the text for the highlighted
 * row, and SelectMenu opens follow-up views. GetSelectedItem and GetSelectedSkill map a row back
 * into the list the Init stored. Hover, press and typing results reach callers through four
 * events.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

/// <summary>
/// Row storage, paging, selection, MenuRect, TextButtons and the nested popupMenu are inherited
/// from Menu; each branch below keys off currentPopupMenu.
/// </summary>
public class PopupMenu : Menu
{
    #region constants
    /// <summary>
    /// Text of the placeholder row meaning "nothing selected". SelectMenu compares row text against
    /// it case-insensitively, and GetSelectedItem checks the literal "empty", so a new label
    /// changes both checks.
    /// </summary>
    private const string UNEQUIP_STRING = "Empty";
    /// <summary>
    /// Seconds between cursor toggles, measured against Time.time, so 0.5 gives two toggles per
    /// second.
    /// </summary>
    private const float UNDERSCORE_ANIM_TIME = 0.5f;
    #endregion

    #region variables

    #region Popup menu type
    /// <summary>
    /// Owner of the listed skills, read by the MP check in the skill Init and by
    /// ParseSkillDescription in tooltips; CloseMenu sets it back to null.
    /// </summary>
    private Character _character;
    /// <summary>
    /// Items behind the rows of the item Init. In EquipItem mode row 0 is the placeholder, so item
    /// k sits on row k + 1.
    /// </summary>
    private List<Item> _items;
    /// <summary>
    /// Skills behind the rows of the skill Init and of ReInit. A non-empty list gets no placeholder
    /// row, so row index equals list index.
    /// </summary>
    private List<Skill> _skills;
    /// <summary>
    /// Reward last shown by InitSpoilView or InitRewardView, read back by InitHelpToolTip for the
    /// EXP, gold and loot rows.
    /// </summary>
    private Reward _rewardView;

    //Ailment Info key stores ailment full name, value[0] stores turn duration, value[1] stores description of ailment, value[2] stores message to print for effect names,
    private Dictionary<string, string[]> _ailmentInfos;
    #endregion

    /// <summary>
    /// Local position set by the last Init; ReInit puts the box back here after redrawing it.
    /// </summary>
    private Vector3 _cachedPos;
    /// <summary>
    /// Row text captured by InitStringPopup; pressing escape in a type box restores it.
    /// </summary>
    private string _oldStr;
    /// <summary>
    /// Time.time at which the cursor underscore next flips.
    /// </summary>
    private float _underscoreAnimTime;

    #endregion

    #region properties
    public Character character { get { return _character; } }
    #endregion

    #region events
    /// <summary>
    /// Raised from InRayCast when the left mouse button is released over a row.
    /// </summary>
    public event OnPressEvent menuItemEvent;
    public delegate void OnPressEvent( WSGTextMesh txtBtn );
    /// <summary>
    /// Raised from InRayCast each time it finds a row under the ray, not only on first entry.
    /// </summary>
    public event OnHoverEvent menuHoverEvent;
    public delegate void OnHoverEvent(WSGTextMesh txtBtn);
    /// <summary>
    /// Raised once by EndTyping with the finished text, cursor underscore removed.
    /// </summary>
    public event OnFinishTypingEvent finishTypingEvent;
    public delegate void OnFinishTypingEvent(string str);
    /// <summary>
    /// Raised after each backspace or accepted character, carrying the current text.
    /// </summary>
    public event OnTypingEvent typingEvent;
    public delegate void OnTypingEvent(string str);

    /// <summary>
    /// Each raiser checks for null first, because invoking an event with no subscribers would throw
    /// a NullReferenceException.
    /// </summary>
    protected void OnPressMenuItem( WSGTextMesh txtBtn )
    {
        if( menuItemEvent != null )
        {
            menuItemEvent( txtBtn );
        }
    }

    protected void OnHoverMenuItem(WSGTextMesh txtBtn)
    {
        if( menuHoverEvent != null )
        {
            menuHoverEvent( txtBtn );
        }
    }

    protected void OnFinishTyping(string str)
    {
        if( finishTypingEvent != null )
        {
            finishTypingEvent( str );
        }
    }

    protected void OnTyping(string str)
    {
        if( typingEvent != null )
        {
            typingEvent( str );
        }
    }
    #endregion

    #region initialization functions

    /// <summary>
    /// Stores the character, then runs the skill overload below. The MP check there needs
    /// _character: when it is null, every row takes the unaffordable styling. Calling that overload
    /// directly keeps whatever character an earlier call left.
    /// </summary>
    public void Init( string menuName, int maxMenuItemsToShow, Character character_, List<Skill> skills_, PopupMenuItem whichMenu_, string rightMenuName = "", bool isMP = false, float xPadding = 0, float yPadding = 0 )
    {
        _character = character_;
        Init( menuName, maxMenuItemsToShow, skills_, whichMenu_, rightMenuName, isMP, xPadding, yPadding );
    }

    /// <summary>
    /// Builds one row per skill with a type icon and an optional right column, then redraws from
    /// page 0. With no rightMenuName the right column is blank. With one, isMP selects the MP cost,
    /// styled differently when CheckMP fails, and otherwise the current skill level is shown.
    /// </summary>
    public void Init( string menuName, int maxMenuItemsToShow, List<Skill> skills_, PopupMenuItem whichMenu_, string rightMenuName = "", bool isMP = false, float xPadding = 0, float yPadding = 0 )
    {
        // The object is activated first, so a hidden popup can be reused without the caller
        // enabling it.
        base.gameObject.SetActive( true );

        //Set up references
        _skills = skills_;

        //Clear text buttons and text lists
        ClearTextLists();

        //Set up variables to make this a bit cleaner to read
        bool rNameValid = string.IsNullOrEmpty( rightMenuName ) ? false : true;

        //Add all menu items to the text lists
        if( skills_.Count == 0 )
        {
            AddTextButtonName( UNEQUIP_STRING, string.Empty, "0" ); // it will never be empty as far as I know
        }

        else
        {
            for( int i = 0; i < _skills.Count; i++ )
            {
                if (rNameValid)
                {
                    if( isMP )
                    {
                        if( _character != null && PlayerController.Instance.CheckMP( _skills[ i ], _character ) )
                        {
                            // The icon name drops the last two characters of a skill type
                            // containing '_'. For example, Offensive_M gives GUI01_Offensive_Icon,
                            // while a type without '_' is used whole.
                            AddTextButtonName( _skills[ i ].skillDisplayName, "GUI01_" + ( _skills[ i ].skillType.ToString().Contains( "_" ) ? _skills[ i ].skillType.ToString().Substring( 0, _skills[ i ].skillType.ToString().Length - 2 ) : _skills[ i ].skillType.ToString() ) + "_Icon", _skills[ i ].mpCost.ToString() );
                        }

                        else
                        {
                            // Skills the character cannot pay for are still listed, with colour
                            // tags on both the name and the MP cost.
                            AddTextButtonName( "^C979797FF" + _skills[ i ].skillDisplayName, "GUI01_" + ( _skills[ i ].skillType.ToString().Contains( "_" ) ? _skills[ i ].skillType.ToString().Substring( 0, _skills[ i ].skillType.ToString().Length - 2 ) : _skills[ i ].skillType.ToString() ) + "_Icon", "^CFF0000FF" + _skills[ i ].mpCost.ToString() );
                        }
                    }

                    else
                    {
                        // Without isMP, the right column holds the skill's current level instead
                        // of its cost.
                        AddTextButtonName( _skills[ i ].skillDisplayName, "GUI01_" + ( _skills[ i ].skillType.ToString().Contains( "_" ) ? _skills[ i ].skillType.ToString().Substring( 0, _skills[ i ].skillType.ToString().Length - 2 ) : _skills[ i ].skillType.ToString() ) + "_Icon", _skills[ i ].currentSkillLevel.ToString() );
                    }
                }

                else
                {
                    AddTextButtonName( _skills[ i ].skillDisplayName, "GUI01_" + ( _skills[ i ].skillType.ToString().Contains( "_" ) ? _skills[ i ].skillType.ToString().Substring( 0, _skills[ i ].skillType.ToString().Length - 2 ) : _skills[ i ].skillType.ToString() ) + "_Icon", string.Empty );
                }
            }
        }

        //Set the menu info and re-draw the menu
        currentPopupMenu = whichMenu_;
        // The page is reset before ReCreateMenu and SetPage, so a reused popup opens on its first
        // page whatever page it was left on.
        name = menuName;
        _curPage = 0;
        _maxItemPerPage = maxMenuItemsToShow;
        ReCreateMenu( menuName, rightMenuName );
        SetPage( _curPage );

        // The padding becomes the local position after the redraw and is cached for ReInit.
        MenuRect.MyTransform.localPosition = new Vector3( xPadding, yPadding, 0 );
        _cachedPos = MenuRect.MyTransform.localPosition;

    } // End of Init

    /// <summary>
    /// Item version. Fills rows from items_ with an icon per item type, and picks the right column
    /// from a prefix on rightMenuName. showEmpty puts an Empty row first. An empty list without
    /// showEmpty still shows a lone Empty row and drops the right title. The box is 450 wide when a
    /// right title remains and 400 otherwise.
    /// </summary>
    public void Init( string menuName, int maxMenuItemsToShow, List<Item> items_, PopupMenuItem popUpMenuItem_, bool showEmpty, string rightMenuName = "", float xPadding = 0, float yPadding = 0 )
    {
        base.gameObject.SetActive( true );

        string rMenuName = rightMenuName;
        // Exit here only means "no price column"; Sell and Buy are picked below from the prefix.
        var infoType = ShopMenu.ShopMenuItems.Exit;
        Menu correspondingMenu;
        // The Empty row's icon comes from the equipment menu for EquipItem and from the item menu
        // for every other type.
        if( popUpMenuItem_ == PopupMenuItem.EquipItem )
        {
            correspondingMenu = MenuController.Instance.EquipMenu.equipmentMenu;
        }

        else
        {
            correspondingMenu = MenuController.Instance.ItemMenu;
        }

        _items = items_;

        //Clear text buttons and text lists
        ClearTextLists();

        bool rNameValid = string.IsNullOrEmpty( rightMenuName ) ? false : true;

        // The tag is found with Contains but removed by cutting its length from the front. For
        // example, "SP*-PRICE" becomes the title "PRICE" with sell prices, and a "BP*-" tag does
        // the same with buy values.
        if( rNameValid && rightMenuName.Contains( "SP*-" ) )
        {
            rMenuName = rightMenuName.Substring( "SP*-".Length );
            infoType = ShopMenu.ShopMenuItems.Sell;
        }

        else if( rNameValid && rightMenuName.Contains( "BP*-" ) )
        {
            rMenuName = rightMenuName.Substring( "BP*-".Length );
            infoType = ShopMenu.ShopMenuItems.Buy;
        }

        string imgName = correspondingMenu.GetIconImgName();
        // Falls back to the generic icon when the owning menu reports none.
        if (string.IsNullOrEmpty(imgName))
            imgName = "GUI01_All_Icon";

        if (showEmpty)
        {
            // With showEmpty the placeholder is added even when items follow, which is what shifts
            // EquipItem rows by one.
            AddTextButtonName(UNEQUIP_STRING, imgName, string.Empty);
        }

        else if( _items.Count == 0 )
        {
            // With nothing to list, a single Empty row stands alone and the right title is cleared
            // so no header sits over a blank column.
            AddTextButtonName(UNEQUIP_STRING, imgName, string.Empty);
            rMenuName = string.Empty;
        }

        for (int i = 0; i < _items.Count; i++)
        {
            // Exit rows get no right text, Sell rows show sellPrice, and Buy rows show value.
            if (infoType == ShopMenu.ShopMenuItems.Exit)
            {
                AddTextButtonName(_items[i].itemDisplayName, "GUI01_" + _items[i].itemType.ToString() + "_Icon", string.Empty);
            }

            else if( infoType == ShopMenu.ShopMenuItems.Sell )
            {
                AddTextButtonName( _items[ i ].itemDisplayName, "GUI01_" + _items[ i ].itemType.ToString() + "_Icon", _items[ i ].sellPrice.ToString() );
            }

            else if( infoType == ShopMenu.ShopMenuItems.Buy )
            {
                AddTextButtonName( _items[ i ].itemDisplayName, "GUI01_" + _items[ i ].itemType.ToString() + "_Icon", _items[ i ].value.ToString() );
            }
        }

        //Set the menu info and re-draw the menu
        currentPopupMenu = popUpMenuItem_;
        name = menuName;
        _curPage = 0;
        _maxItemPerPage = maxMenuItemsToShow;
        // The width switches between 400 without a right column and 450 with one.
        ReCreateMenu( menuName, new Vector2( string.IsNullOrEmpty( rMenuName ) ? 400 : 450, -1 ), rMenuName );
        SetPage( _curPage );

        MenuRect.MyTransform.localPosition = new Vector3( xPadding, yPadding, 0 );
        _cachedPos = MenuRect.MyTransform.localPosition;

    } // End of Init

    /// <summary>
    /// Show the ailment inflicted on a character
    /// </summary>
    /// <param name="character_">To which character_?</param>
    /// <param name="contentDimens_">Size of the content inside the menu, not including borders.</param>
    /// <param name="xPadding_">Padding on the x axis.</param>
    /// <param name="yPadding_">Padding on the y axis.</param>
    public void InitAilmentView( Character character_, Vector2 contentDimens_, float xPadding_ = 0, float yPadding_ = 0 )
    {
        // The character is kept for CloseMenu to clear; the tooltip later reads _ailmentInfos, not
        // the character.
        _character = character_;
        string lTitle = "STATUS EFFECT", rTitle = "TURNS";

        //Set the gameobject to active in case the menu is disabled
        gameObject.SetActive( true );

        //Clear the lists
        ClearTextLists();

        //Get the ailment info from character
        _ailmentInfos = _character.GetAilmentInfo();

        // count only decides whether the None row is needed.
        int count = 0;
        foreach( var ailmentInfo in _ailmentInfos )
        {
            // The right column is Value[0], shown under TURNS. Value[2] fills the slot other rows
            // use for an icon name, and Value[1] is left for the tooltip.
            AddTextButtonName( ailmentInfo.Key, ailmentInfo.Value[ 2 ], ailmentInfo.Value[ 0 ] );
            ++count;
        }

        //If count is 0, just say none
        if( count == 0 )
        {
            // With no ailments, one None row is shown and the TURNS header is dropped.
            AddTextButtonName( "None", string.Empty, string.Empty );
            rTitle = string.Empty;
        }   

        //Set the menu info and re-draw the menu
        currentPopupMenu = PopupMenuItem.AilmentView;
        name = lTitle;
        _curPage = 0;
        // Ten rows per page here, against seven for the spoils and reward views.
        _maxItemPerPage = 10;
        ReCreateMenu( lTitle, contentDimens_, rTitle );
        SetPage( _curPage );

        MenuRect.MyTransform.localPosition = new Vector3( xPadding_, yPadding_, 0 );
        _cachedPos = MenuRect.MyTransform.localPosition;

    } // End of InitAilmentView

    /// <summary>
    /// Show the spoils of a regular battle.
    /// </summary>
    /// <param name="reward_">The base reward</param>
    /// <param name="contentDimens_">Size of the content inside the menu, not including borders.</param>
    /// <param name="xPadding_">Padding on the x axis.</param>
    /// <param name="yPadding_">Padding on the y axis.</param>
    public void InitSpoilView( Reward reward_, Vector2 contentDimens_, float xPadding_ = 0, float yPadding_ = 0 )
    {
        // Stored so InitHelpToolTip can describe the EXP, gold and loot rows later.
        _rewardView = reward_;
        string lTitle = "SPOILS", rTitle = "CHANCE";

        //Set the gameobject to active in case the menu is disabled
        gameObject.SetActive( true );

        //Clear the lists
        ClearTextLists();

        // EXP and gold always take the first two rows at 100%. This is why the tooltip subtracts 2
        // from the row index to reach loots.
        AddTextButtonName( reward_.exp.ToString() + " EXP", "GUI01_EXP_Icon", "100%" );
        AddTextButtonName( reward_.gold.ToString() + " Gold", "GUI01_Coin_Icon", "100%" );
        
        for( int i = 0; i < reward_.loots.Count; ++i )
        {
            // dropRates is read at the same index as loots, so it must have at least as many
            // entries.
            AddTextButtonName( reward_.loots[ i ].itemDisplayName, "GUI01_" + reward_.loots[ i ].itemType.ToString() + "_Icon", reward_.dropRates[ i ] + "%" );
        }

        //Set the menu info and re-draw the menu
        currentPopupMenu = PopupMenuItem.SpoilView;
        name = lTitle;
        _curPage = 0;
        _maxItemPerPage = 7;
        ReCreateMenu( lTitle, contentDimens_, rTitle );
        SetPage( _curPage );

        MenuRect.MyTransform.localPosition = new Vector3( xPadding_, yPadding_, 0 );
        _cachedPos = MenuRect.MyTransform.localPosition;

    } // End of InitSpoilView

    /// <summary>
    /// Show the reward from a quest/bounty quest.
    /// </summary>
    /// <param name="reward_">The base reward</param>
    /// <param name="contentDimens_">Size of the content inside the menu, not including borders.</param>
    /// <param name="xPadding_">Padding on the x axis.</param>
    /// <param name="yPadding_">Padding on the y axis.</param>
    public void InitRewardView( Reward reward_, Vector2 contentDimens_, float xPadding_ = 0, float yPadding_ = 0 )
    {
        _rewardView = reward_;
        string lTitle = "REWARDS";

        //Set the gameobject to active in case the menu is disabled
        gameObject.SetActive( true );

        //Clear the lists
        ClearTextLists();

        // Same layout as the spoils view, so the shared tooltip offset of 2 still works; the right
        // column stays blank and no right title is passed.
        AddTextButtonName( reward_.exp.ToString() + " EXP", "GUI01_EXP_Icon", string.Empty );
        AddTextButtonName( reward_.gold.ToString() + " Gold", "GUI01_Coin_Icon", string.Empty );

        for( int i = 0; i < reward_.loots.Count; ++i )
        {
            AddTextButtonName( reward_.loots[ i ].itemDisplayName, "GUI01_" + reward_.loots[ i ].itemType.ToString() + "_Icon", string.Empty ); // blank string won't show the 1/1
        }

        //Set the menu info and re-draw the menu
        currentPopupMenu = PopupMenuItem.QuestRewardView;
        name = lTitle;
        _curPage = 0;
        _maxItemPerPage = 7;
        ReCreateMenu( lTitle, contentDimens_, string.Empty );
        SetPage( _curPage );

        MenuRect.MyTransform.localPosition = new Vector3( xPadding_, yPadding_, 0 );
        _cachedPos = MenuRect.MyTransform.localPosition;

    } // End of InitRewardView

    /// <summary>
    /// Show a basic popup screen given a list of menu items and a title.
    /// </summary>
    /// <param name="lTitle_">The title</param>
    /// <param name="rTitle">The r title.</param>
    /// <param name="lMenuItems">The l menu items.</param>
    /// <param name="rMenuItems">The r menu items.</param>
    /// <param name="popupCategory_"></param>
    /// <param name="contentDimens_">Size of the content inside the menu, not including borders.</param>
    /// <param name="xPadding_">Padding on the x axis.</param>
    /// <param name="yPadding_">Padding on the y axis.</param>
    public void InitPopupMenu( string lTitle_, string rTitle, string[] lMenuItems, string[] rMenuItems, PopupMenuItem popupCategory_, Vector2 contentDimens_, float xPadding_ = 0, float yPadding_ = 0 )
    {
        //Set the gameobject to active in case the menu is disabled
        gameObject.SetActive( true );

        //Clear the lists
        ClearTextLists();

        // rMenuItems is read at every index of lMenuItems, so it must be at least as long.
        for( int i = 0; i < lMenuItems.Length; ++i )
        {
            AddTextButtonName( lMenuItems[ i ], string.Empty, rMenuItems[ i ]);
        }

        // Unlike the list Inits, this one leaves _curPage and _maxItemPerPage as they were and
        // does not call SetPage.
        currentPopupMenu = popupCategory_;
        name = lTitle_;

        ReCreateMenu( lTitle_, contentDimens_, rTitle );

        MenuRect.MyTransform.localPosition = new Vector3( xPadding_, yPadding_, 0 );
        _cachedPos = MenuRect.MyTransform.localPosition;

    } // End of InitPopupMenu

    /// <summary>
    /// Initializes the pop up menu, without any of the right menu text.
    /// </summary>
    public void InitPopupMenu( string title_, string[] menuItems_, PopupMenuItem popupCategory_, Vector2 contentDimens_, float xPadding_ = 0, float yPadding_ = 0 )
    {
        //Set the gameobject to active in case the menu is disabled
        gameObject.SetActive( true );

        //Clear the lists
        ClearTextLists();

        // One row per string, with no icon and no right text.
        for( int i = 0; i < menuItems_.Length; ++i )
        {
            AddTextButtonName( menuItems_[ i ], string.Empty, string.Empty );
        }

        currentPopupMenu = popupCategory_;
        name = title_;

        // No right title is passed, so no header appears over the blank right column.
        ReCreateMenu( title_, contentDimens_, string.Empty );

        MenuRect.MyTransform.localPosition = new Vector3( xPadding_, yPadding_, 0 );
        _cachedPos = MenuRect.MyTransform.localPosition;

    } // End of InitPopupMenu

    /// <summary>
    /// Initializes the string popup, which is meant to show just a title and a bit of text.
    /// </summary>
    /// <param name="title_">Title for the popup menu.</param>
    /// <param name="msg_">Text to display.</param>
    /// <param name="popupCategory_">What type of popup this is.</param>
    /// <param name="contentDimens_">Desired dimensions for the box.</param>
    /// <param name="xPadding_">The x padding.</param>
    /// <param name="yPadding_">The y padding.</param>
    public void InitStringPopup( string title_, string msg_, PopupMenuItem popupCategory_, Vector2 contentDimens_, float xPadding_ = 0, float yPadding_ = 0, float maxWidth = -1 )
    {
        //Set the gameobject to active in case the menu is disabled
        gameObject.SetActive( true );

        //Clear the lists
        ClearTextLists();

        // Any maxWidth other than the default -1 takes the width-limited AddTextButtonName
        // overload; the default keeps a plain row.
        if( maxWidth != -1 )
        {
            AddTextButtonName( msg_, maxWidth );
        }

        else
        {
            AddTextButtonName( msg_, string.Empty, string.Empty );
        }

        currentPopupMenu = popupCategory_;
        name = title_;

        ReCreateMenu( title_, contentDimens_, string.Empty );

        MenuRect.MyTransform.localPosition = new Vector3( xPadding_, yPadding_, 0 );
        _cachedPos = MenuRect.MyTransform.localPosition;
        // Saves the starting text for the escape restore and schedules the first cursor flip half
        // a second out. When popupCategory_ is TypeBox, Update then takes over row 0.
        _oldStr = TextButtons[0].text;
        _underscoreAnimTime = Time.time + UNDERSCORE_ANIM_TIME;

    } // End of InitStringPopup

    /// <summary>
    /// Initializes the pop up menu.
    /// </summary>
    public void ReInit()
    {
        //Clear the lists
        ClearTextLists();

        //The only time a reinit happens is when a skill has been upgraded ( atm )
        if( currentPopupMenu == PopupMenuItem.UpgradeSkill )
        {
            //Add text buttons for each skill in the skills list
            for( int i = 0; i < _skills.Count; ++i )
            {
                // Same icon and level layout as the skill Init without MP, so the upgraded level
                // appears in the right column.
                AddTextButtonName( _skills[ i ].skillDisplayName, "GUI01_" + ( _skills[ i ].skillType.ToString().Contains( "_" ) ? _skills[ i ].skillType.ToString().Substring( 0, _skills[ i ].skillType.ToString().Length - 2 ) : _skills[ i ].skillType.ToString() ) + "_Icon", _skills[ i ].currentSkillLevel.ToString() );
            }
        }

        else
        {
            //Add text buttons for each category in the items dictionary
            AddTextButtonName( UNEQUIP_STRING, string.Empty, string.Empty );

            // Item rows are rebuilt after an Empty row and without icons, unlike in the item Init.
            for( int i = 0; i < _items.Count; ++i )
            {
                AddTextButtonName( _items[ i ].itemDisplayName, string.Empty, string.Empty );
            }
        }
        ReCreateMenu( "-1", "-1" );
        // The stored page is kept rather than reset, and the cached position is reapplied after
        // the redraw.
        SetPage( _curPage );
        MenuRect.MyTransform.localPosition = _cachedPos;

        //Re open the confirmation box?
        if( currentPopupMenu == PopupMenuItem.UpgradeSkill )
        {
            MenuIndex = MenuIndex;
        }

    } // End of Reinitialization of the popup menu
    #endregion

    #region Update function

    /// <summary>
    /// Runs the base Update first, then handles two popup types. PlayTime rewrites its single row
    /// every frame, and TypeBox turns keyboard input into edits of row 0.
    /// </summary>
    protected void Update()
    {
        //Call the base update
        base.Update();

        if( currentPopupMenu == PopupMenuItem.PlayTime )
        {
            //Just keep updating the text, don't care about the perf cost amirite so we don't have an event system
            TextButtons[ 0 ].text = PlayerController.Instance.GetPlayTime();
        }

        else if( currentPopupMenu == PopupMenuItem.TypeBox )
        {
            // Escape restores the text from before typing and ends. The return also skips the rest
            // of this frame's input and the cursor flip.
            if( DemonRebellion.Instance.PressedEscapeKey() )
            {
                TextButtons[0].text = _oldStr;
                EndTyping();
                return;
            }

            char c;
            // Input.inputString holds every character typed this frame, so several keys can be
            // handled in one Update.
            foreach( char ch in Input.inputString )
            {
                c = ch;
                // The cursor underscore is stripped before each edit, so it never counts toward
                // the length cap or gets deleted by backspace. Edited text is written back without
                // it until the next flip.
                string curText = RemoveUnderscore( TextButtons[0].text);
                // backspace
                if (c == "\b"[0])
                {
                    if (curText.Length > 0)
                    {
                        // Backspace on empty text changes nothing and raises no event.
                        TextButtons[0].text = curText.Substring(0, curText.Length - 1);
                        OnTyping( TextButtons[0].text );
                    }
                }

                else if( c == "\n"[ 0 ] || c == "\r"[ 0 ] )
                {
                    // Enter or return ends typing, but any later characters in this frame are
                    // still run through the loop.
                    EndTyping();
                }

                else
                {
                    // wasChanged keeps rejected keys from raising typingEvent.
                    bool wasChanged = false;
                    // Caps the text at 20 characters; at the cap new characters are ignored while
                    // backspace still works.
                    if (curText.Length < 20)
                    {
                        // only allow letters/digits or a space
                        // but no two consecutive spaces
                        if( char.IsLetterOrDigit( c ) )
                        {
                            // Only letters and digits are accepted, so typed text never contains
                            // '_' and RemoveUnderscore strips nothing but the cursor.
                            TextButtons[0].text = curText + c;
                            wasChanged = true;
                        }

                        else if( c == ' ' )
                        {
                            int len = curText.Length;
                            // A space is refused at the start and right after another space. For
                            // example, "ab" plus ' ' gives "ab ", but a second ' ' is dropped.
                            if (len > 0 && curText[ len - 1 ] != ' ')
                            {
                                TextButtons[0].text = curText + c;
                                wasChanged = true;
                            }
                        }

                        if (wasChanged)
                        {
                            OnTyping( TextButtons[0].text );
                        }
                    }
                }
            }

            // Called after the input loop, so the cursor keeps blinking on frames with no keys.
            AnimateTypingUnderscore();
        }
    }

    /// <summary>
    /// Every UNDERSCORE_ANIM_TIME seconds, removes a trailing underscore if there is one and
    /// appends one otherwise. Because each keypress rewrites the text without it, typing leaves the
    /// cursor hidden until the next flip.
    /// </summary>
    private void AnimateTypingUnderscore()
    {
        if( Time.time >= _underscoreAnimTime )
        {
            _underscoreAnimTime = Time.time + UNDERSCORE_ANIM_TIME;

            int len = TextButtons[0].text.Length;

            if (len>0 && TextButtons[0].text[len - 1] == '_' )
            {
                TextButtons[0].text = TextButtons[0].text.Substring(0, len - 1);
            }

            else
            {
                TextButtons[0].text += '_';
            }
        }
    }

    private string RemoveUnderscore( string strToRemoveFrom )
    {
        // Removes every underscore in the string, not only a trailing one.
        return strToRemoveFrom.Replace( "_", string.Empty );
    }

    /// <summary>
    /// Setting the type to None first stops Update from treating later frames as typing; listeners
    /// then get the text without the cursor.
    /// </summary>
    private void EndTyping()
    {
        currentPopupMenu = PopupMenuItem.None;
        OnFinishTyping( RemoveUnderscore( TextButtons[ 0 ].text ) );
    }
    #endregion

    #region Menu Navigation Functions

    /// <summary>
    /// Gets the currently selected item.
    /// </summary>
    /// <returns></returns>
    public Item GetSelectedItem()
    {
        // In EquipItem mode row 0 is the Empty placeholder, meaning unequip, and maps to null.
        if( GetCurrentlySelectedTextMenu().ID == 0 && currentPopupMenu == PopupMenuItem.EquipItem )
        {
            return null;
        }

        // In plain item lists the placeholder appears only for an empty list or with showEmpty.
        // Row 0 is therefore treated as empty only when its text reads "empty" in any case.
        if( GetCurrentlySelectedTextMenu().ID == 0 && currentPopupMenu == PopupMenuItem.Item && GetCurrentlySelectedTextMenu().text.ToLower().Equals( "empty" ) )
        {
            return null;
        }

        // EquipItem rows are one past their item, so row 3 returns _items[2]; other types use the
        // ID directly.
        return currentPopupMenu == PopupMenuItem.EquipItem ?
            _items[ GetCurrentlySelectedTextMenu().ID - 1] :
            _items[ GetCurrentlySelectedTextMenu().ID ];
    } // End of GetSelectedItem

    //IMPORTANT MAKE SURE YOU CHECK FOR IF THE RETURN IS NULL OR SPECIAL CASES WITH SKILL SCROLLS!
    public Skill GetSelectedSkill()
    {
        // Null when no skill list is stored (also after CloseMenu) or it is empty; otherwise the
        // row ID indexes _skills directly.
        if( _skills == null )
        {
            return null;
        }

        if( _skills.Count == 0 )
        {
            return null;
        }

        return _skills[ GetCurrentlySelectedTextMenu().ID ];
    } // End of GetSelectedSkill

    #endregion

    #region Helper Functions

    /// <summary>
    /// Gets whatever the menu's ray hit; objects without a WSGTextMesh are ignored. Hover fires on
    /// every call over a row, and press fires on the frame the left button comes up.
    /// </summary>
    protected override void InRayCast( Transform target )
    {
        WSGTextMesh txtBtn = target.GetComponent<WSGTextMesh>();

        if (txtBtn != null)
        {
            OnHoverMenuItem( txtBtn );

            if( Input.GetMouseButtonUp( 0 ) )
            {
                OnPressMenuItem( txtBtn );
            }
        }
    }

    /// <summary>
    /// Sets the help text for the highlighted row according to currentPopupMenu. menuIndex is the
    /// row within the page, and data lookups add curIndex, the page's first row. curIndex is
    /// (CurPage - 1) * MaxItemPerPage, clamped at 0. For example, with 7 per page, CurPage 2 and
    /// menuIndex 1 read entry 8.
    /// </summary>
    protected override void InitHelpToolTip(int menuIndex)
    {
        //What menu index are we on?
        int curIndex = ( CurPage - 1 ) * MaxItemPerPage;

        if( curIndex < 0 )
        {
            curIndex = 0;
        }

        //Show info based on which type of menu we're on
        if( currentPopupMenu == PopupMenuItem.Skill || currentPopupMenu == PopupMenuItem.UpgradeSkill || currentPopupMenu == PopupMenuItem.ViewSkill )
        {
            if( _skills.Count == 0 )
            {
                MenuController.Instance.InitHelpToolTip( "No skill found. Press " + WSGUtility.GetKMKeyString( DemonRebellion.Instance.ConfigSettings.KM_BackKey ) + " to go back." );
            }

            else
            {
                // Skill lists have no placeholder row, so page offset plus row indexes _skills
                // directly.
                Skill curSkill = _skills[ menuIndex + curIndex ];
                MenuController.Instance.InitHelpToolTip( _character.ParseSkillDescription( curSkill ) );

                // Passed as maxWidth below, so the side popup wraps its text at 650.
                float newcharpadding = 650;

                //Also show skill info in the skill info tooltip
                if( currentPopupMenu == PopupMenuItem.UpgradeSkill )
                {
                    //These things should already be at the end.
                    if( curSkill.currentSkillLevel == curSkill.maxSkilllevel )
                    {
                        string mpCost = "0";
                        string power = "0";
                        string skillType = curSkill.skillType.ToString();

                        // Power and MP read as 0 while the skill is still at level 0.
                        if( curSkill.currentSkillLevel != 0 )
                        {
                            mpCost = curSkill.mpCost.ToString();
                            power = curSkill.power.ToString();
                        }

                        //Display skill types
                        if( curSkill.skillType == SkillType.Offensive_M )
                        {
                            skillType = "Offensive Magic";
                        }

                        else if( curSkill.skillType == SkillType.Offensive_P )
                        {
                            skillType = "Offensive Attack";
                        }

                        //Initialize the tooltip box
                        popupMenu.InitStringPopup( "MAX LEVEL", "LV: " + curSkill.currentSkillLevel.ToString() + "\n" + "Power: " + power + "\nMP: " + mpCost + "\nLV Req: " + curSkill.skillLevelReq.ToString() + "\nSkill Type: " + skillType + "\n\n" + _character.ParseSkillDescription(curSkill), PopupMenuItem.None, -Vector2.one, MenuController.Instance.UpgradeSkillMenu.MenuRect.Width + MenuRect.Width + 20 , 0, newcharpadding );

                        //Update the confirmation box track 
                        if( MenuController.Instance.ConfirmationBox != null && MenuController.Instance.ConfirmationBox.IsActive )
                        {
                            MenuController.Instance.SetUpUpgradeSkillConfirmationBox( true );
                        }
                    }

                    else
                    {
                        // A copy is upgraded so the preview can show next-level numbers without
                        // changing curSkill itself.
                        Skill tempSkill = new Skill( curSkill );
                        tempSkill.UpgradeSkill( 99 );

                        string c_mpCost = "0";
                        string c_skillLvlReq = tempSkill.skillLevelReq.ToString();
                        string c_power = "0";
                        string c_skillType = curSkill.skillType.ToString();

                        // The level requirement gets colour tags when the party member picked in
                        // the upgrade menu is below it.
                        if( PlayerController.Instance.allPartyMembers[ MenuController.Instance.UpgradeSkillMenu.MenuIndex ].level < tempSkill.skillLevelReq )
                        {
                            c_skillLvlReq = "^CFF3A3EFF" + c_skillLvlReq + "^CFFFFFFFF"; //Make color color string
                        }

                        if( curSkill.currentSkillLevel != 0 )
                        {
                            c_mpCost = curSkill.mpCost.ToString();
                            c_power = curSkill.power.ToString();
                        }

                        //Display skill types
                        if( curSkill.skillType == SkillType.Offensive_M )
                        {
                            c_skillType = "Offensive Magic";
                        }

                        else if( curSkill.skillType == SkillType.Offensive_P )
                        {
                            c_skillType = "Offensive Attack";
                        }

                        //Initialize the tooltip box
                        popupMenu.InitStringPopup( "NEXT LEVEL", "LV: " + curSkill.currentSkillLevel.ToString() + " -> " + tempSkill.currentSkillLevel.ToString() + "\nPower: " + c_power + " -> " + tempSkill.power.ToString() + "\nMP: " + c_mpCost + " -> " + tempSkill.mpCost.ToString() + "\nLV Req: " + c_skillLvlReq + "\nSkill Type: " + c_skillType + "\n\n" + _character.ParseSkillDescription(tempSkill), PopupMenuItem.None, -Vector2.one, MenuController.Instance.UpgradeSkillMenu.MenuRect.Width + MenuRect.Width + 20, 0, newcharpadding );

                        //Update the confirmation box track 
                        if( MenuController.Instance.ConfirmationBox != null && MenuController.Instance.ConfirmationBox.IsActive )
                        {
                            MenuController.Instance.SetUpUpgradeSkillConfirmationBox( true );
                        }
                    }
                }

            }
        }

        else if( currentPopupMenu == PopupMenuItem.Escape )
        {
            // Rows map to EscapeOptions values; any other row gets a placeholder tooltip.
            switch( menuIndex )
            {
                case ( int )EscapeOptions.Options.NO:
                MenuController.Instance.InitHelpToolTip( "Don't escape and resume battle." );
                break;

                case ( int )EscapeOptions.Options.YES:
                MenuController.Instance.InitHelpToolTip( "Escape from battle and return to town." );
                break;

                default:
                MenuController.Instance.InitHelpToolTip( "No tooltip." );
                break;
            }
        }

        else if( currentPopupMenu == PopupMenuItem.QuestRewardView || currentPopupMenu == PopupMenuItem.SpoilView )
        {
            // Rows 0 and 1 are EXP and gold, so subtracting 2 gives -2, -1 and then loot indices.
            // For example, with curIndex 0, row 4 describes loots[2].
            switch( ( menuIndex - 2 ) + curIndex )
            {
                case -2: //Exp

                MenuController.Instance.InitHelpToolTip( _rewardView.exp.ToString() + " Experience Points" );
                break;

                case -1: //Gold
                MenuController.Instance.InitHelpToolTip( _rewardView.gold.ToString() + " Gold" );
                break;

                default:
                MenuController.Instance.InitHelpToolTip( _rewardView.loots[ ( menuIndex - 2 ) + curIndex ].GetItemDescription() );
                break;
            }
        }

        else if( currentPopupMenu == PopupMenuItem.AilmentView )
        {
            //Just show the ailment description?
            int Index = menuIndex + curIndex;

            // An empty ailment list means the single None row, which gets a None tooltip.
            if( _ailmentInfos.Count == 0 )
            {
                MenuController.Instance.InitHelpToolTip( "None" );
            }

            else
            {
                // The key is taken by position in the dictionary's enumeration, the same order
                // InitAilmentView added rows. Row and description therefore match as long as the
                // dictionary is unchanged.
                MenuController.Instance.InitHelpToolTip( _ailmentInfos[ _ailmentInfos.Keys.ToList()[ Index ] ][ 1 ] );
            }
        }

        else if( currentPopupMenu == PopupMenuItem.Item || currentPopupMenu == PopupMenuItem.EquipItem || currentPopupMenu == PopupMenuItem.RewardViewOnly || currentPopupMenu == PopupMenuItem.ItemToKeep || currentPopupMenu == PopupMenuItem.DemonCircleSacrifice )
        {
            // Row 0 of an equipment list is the Empty placeholder.
            if (currentPopupMenu == PopupMenuItem.EquipItem && ((menuIndex + curIndex) == 0))
            {
                MenuController.Instance.InitHelpToolTip("Empty slot.");
            }

            else if( _items != null && _items.Count == 0 )
            {
                // Any of these types with an empty item list shows the same message.
                MenuController.Instance.InitHelpToolTip( "No consumable items." );
            }

            else if( currentPopupMenu == PopupMenuItem.EquipItem ) //Skip Empty slot
            {
                // Equipment rows are one past their item because of the placeholder. The remaining
                // types prefix the description with the count of owned items sharing that
                // dictionary key; for example, three owned gives "[x3] - ".
                MenuController.Instance.InitHelpToolTip( _items[ ( menuIndex + curIndex ) - 1 ].GetItemDescription() );
            }
            else
                MenuController.Instance.InitHelpToolTip( "[x" + PlayerController.Instance.GetItems( _items[ menuIndex + curIndex ].itemDictionaryKey ).Count.ToString() + "] - " + _items[ menuIndex + curIndex ].GetItemDescription() );
        }

        else if( currentPopupMenu == PopupMenuItem.UnlockedChest )
        {
            // Row 0 acts and row 1 backs away; any other row leaves the previous tooltip. The
            // fountain, inn and demon circle cases follow the same pattern.
            if( menuIndex == 0 )
            {
                MenuController.Instance.InitHelpToolTip( "Open the treasure chest." );
            }

            else if( menuIndex == 1 )
            {
                MenuController.Instance.InitHelpToolTip( "Back away from the treasure chest." );
            }
        }

        else if( currentPopupMenu == PopupMenuItem.InspectFountain )
        {
            if( menuIndex == 0 )
            {
                MenuController.Instance.InitHelpToolTip( "Drink fountain water." );
            }

            else if( menuIndex == 1 )
            {
                MenuController.Instance.InitHelpToolTip( "Back away from the fountain." );
            }
        }

        else if( currentPopupMenu == PopupMenuItem.DrankFountain )
        {
            // Repeats the highlighted row's own text.
            MenuController.Instance.InitHelpToolTip( GetCurrentlySelectedTextMenu().text );
        }

        else if( currentPopupMenu == PopupMenuItem.InnRest )
        {
            //Show tooltip based on current message
            if( menuIndex == 0 )
            {
                MenuController.Instance.InitHelpToolTip( "Don't rest." );
            }

            else if( menuIndex == 1 )
            {
                MenuController.Instance.InitHelpToolTip( "Rest." );
            }
        }

        //Show info on what key the option is controlling
        else if( currentPopupMenu == PopupMenuItem.ControlOptions )
        {
            // The options menu supplies the descriptions for each control, sound and gameplay row
            // and for their value lists.
            MenuController.Instance.InitHelpToolTip( MenuController.Instance.OptionsMenu.GetKMSettingDescription( menuIndex ) );
        }

        //SoundMenu
        else if( currentPopupMenu == PopupMenuItem.SoundOptions )
        {
            MenuController.Instance.InitHelpToolTip( MenuController.Instance.OptionsMenu.GetSoundSettingDescription( menuIndex ) );
        }

        //Game play menu
        else if( currentPopupMenu == PopupMenuItem.GameplayOptions )
        {
            MenuController.Instance.InitHelpToolTip( MenuController.Instance.OptionsMenu.GetGameplaySettingDescription( menuIndex ) );
        }

        else if( currentPopupMenu == PopupMenuItem.GameplayOptionsValue )
        {
            MenuController.Instance.InitHelpToolTip( MenuController.Instance.OptionsMenu.GetGameplaySettingValueDescription( menuIndex ) );
        }

        else if( currentPopupMenu == PopupMenuItem.SoundOptionsValue )
        {
            MenuController.Instance.InitHelpToolTip( MenuController.Instance.OptionsMenu.GetSoundSettingValueDescription( menuIndex ) );
        }

        else if( currentPopupMenu == PopupMenuItem.ControlOptionsValue )
        {
            MenuController.Instance.InitHelpToolTip( MenuController.Instance.OptionsMenu.GetControlSettingValueDescription( menuIndex ) );
        }

        //Save Menu
        else if( currentPopupMenu == PopupMenuItem.Save )
        {
            string message = string.Empty;
            // Row n is shown as slot n + 1; rows 3 and up get an empty tooltip.
            string slotToSaveToStr = ( menuIndex + 1 ).ToString();

            if (menuIndex < 3)
            {
                message = "Select Save Slot " + slotToSaveToStr + ".";
            }

            MenuController.Instance.InitHelpToolTip( message );
        }

        //Load Menu
        else if( currentPopupMenu == PopupMenuItem.Load )
        {
            string message = string.Empty;
            string slotToLoadFromStr = ( menuIndex + 1 ).ToString();

            // Rows 0–2 are normal slots, 3 and 4 permadeath, and 5 autosave; anything else gets a
            // fallback message.
            if( menuIndex < 3 )
            {
                message = "Load Save Slot " + slotToLoadFromStr + ".";
            }

            else if( menuIndex >= 3 && menuIndex <= 4 )
            {
                message = "Load Permadeath Save Slot.";
            }

            else if( menuIndex == 5 )
            {
                message = "Load Auto Save Slot.";
            }

            else
            {
                message = "Invalid Save Slot?";
            }

            MenuController.Instance.InitHelpToolTip( message );
        }

        else if( currentPopupMenu == PopupMenuItem.Formation )
        {
            // The row index also indexes allPartyMembers to pick the portrait.
            MenuController.Instance.InitHelpToolTip( "Select a character to swap positions with another character." );

            //Show game character portrait for currently selected character (allpartymembers should only contain current party members and not more!
            MenuController.Instance.ShowCharSprite( string.Empty, PlayerController.Instance.allPartyMembers[ MenuIndex ].portraitID, "UI", 0);
        }

        else if( currentPopupMenu == PopupMenuItem.Quests )
        {
            MenuController.Instance.InitHelpToolTip( "Story: " + GetCurrentlySelectedTextMenu().text );
        }

        else if( currentPopupMenu == PopupMenuItem.CharEntries )
        {
            MenuController.Instance.InitHelpToolTip( GetCurrentlySelectedTextMenu().text + "'s character entry." );
        }

        else if( currentPopupMenu == PopupMenuItem.CombatEntries )
        {
            MenuController.Instance.InitHelpToolTip( "View information about '" + GetCurrentlySelectedTextMenu().text + ".'" );
        }

        else if( currentPopupMenu == PopupMenuItem.GameTermEntries )
        {
            MenuController.Instance.InitHelpToolTip( "View information about '" + GetCurrentlySelectedTextMenu().text + ".'" );
        }

        else if( currentPopupMenu == PopupMenuItem.Waypoint )
        {
            // Reads the text of the row at menuIndex on the current page.
            MenuController.Instance.InitHelpToolTip( "Teleport to " + GetMIRINORTextMesh( menuIndex ).text + "." );
        }

        else if( currentPopupMenu == PopupMenuItem.Chat )
        {
            MenuController.Instance.InitHelpToolTip( "Chat with " + GetMIRINORTextMesh( menuIndex ).text + "." );

            // Row 0 is a fixed character. Row n shows allPartyMembers[n - 1], one behind because
            // of that first row.
            switch( MenuIndex )
            {
                case 0: // It's Stacie
                    MenuController.Instance.ShowCharSprite(string.Empty, CharacterNames.Stacie, "UI", 0);
                    break;
                default: // It's the MenuIndex player
                    MenuController.Instance.ShowCharSprite(string.Empty, PlayerController.Instance.allPartyMembers[menuIndex - 1].portraitID, "UI", 0);
                    break;
            }
        }

        else if( currentPopupMenu == PopupMenuItem.DemonCircle )
        {
            if( menuIndex == 0 )
            {
                MenuController.Instance.InitHelpToolTip( "Sacrifice, summon, and battle the summoned Demon." );
            }

            else if( menuIndex == 1 )
            {
                MenuController.Instance.InitHelpToolTip( "Step away from the Demon Circle." );
            }
        }

        else if( currentPopupMenu == PopupMenuItem.Credits )
        {
            // Joins the left and right column text of the highlighted row.
            MenuController.Instance.InitHelpToolTip( GetCurrentlySelectedTextMenu().text + " - " + currentlySelectedRightText.text );
        }

        else if( currentPopupMenu == PopupMenuItem.Difficulty )
        {
            // On the title scene the player is choosing a difficulty; elsewhere the current
            // setting is shown.
            MenuController.Instance.InitHelpToolTip( SceneManager.GetActiveScene().name.Equals( "title" ) ? "Select a difficulty." : "Your current difficulty: " + PlayerController.Instance.playerData.difficulty.ToString() );
            // MenuIndex is cast to Difficulty, so row order must follow the enum. The side popup
            // sits at this menu's world x minus 15, plus its width plus 10, and wraps at 700.
            popupMenu.InitStringPopup( GetCurrentlySelectedTextMenu().text.ToUpper(), DemonRebellionStatic.GetDifficultyTooltip( ( Difficulty )MenuIndex ), PopupMenuItem.None, -Vector2.one, ( MenuRect.MyTransform.position.x - 15 ) + MenuRect.Width + 10, 0, 700 );      
        }

        else if( currentPopupMenu == PopupMenuItem.PermadeathSlots )
        {
            MenuController.Instance.InitHelpToolTip( "Select a Permadeath Save Slot for the game to use." );
        }

        else
        {
            // Fallback for popup types with no case above.
            MenuController.Instance.InitHelpToolTip( "Missing Tooltip? Not supported?" );
        }

    } // End of InitHelpToolTip
    #endregion

    #region Overrides

    /// <summary>
    /// Runs the base selection first, then does a follow-up for each type: equipment comparison,
    /// quest and character entry views, journal side popups, and achievement details.
    /// </summary>
    public override void SelectMenu( int menuIndex )
    {
        //call the base, which calls select menu?
        base.SelectMenu( menuIndex );

        //what is the popup type?
        if( currentPopupMenu == PopupMenuItem.EquipItem )
        {
            //Call Compare item stats use the menuindex to determine if we want to use empty equip or item from _items.
            //If the item selected is an empty, then call compare itemview with null argument?
            if( MenuIndex == 0 && GetCurrentlySelectedTextMenu().text.ToLower().Equals(UNEQUIP_STRING.ToLower()) )
            {
                MenuController.Instance.EquipMenu.CompareItemStats( null );
            }

            else
            {
                MenuController.Instance.EquipMenu.CompareItemStats( GetSelectedItem() );
            }
        }

        else if( currentPopupMenu == PopupMenuItem.Quests )
        {
            // MenuIndex indexes playerData.quests directly, so row order must match that list.
            MenuController.Instance.QuestPopupMenu.Init( PlayerController.Instance.playerData.quests[ MenuIndex ] );
        }

        else if( currentPopupMenu == PopupMenuItem.CharEntries )
        {
            MenuController.Instance.QuestPopupMenu.Init( PlayerController.Instance.playerData.charEntries[ MenuIndex ], GetCurrentlySelectedTextMenu().text.ToUpper() );
            MenuController.Instance.ShowCharSprite(string.Empty, PlayerController.Instance.playerData.charEntries[MenuIndex], "UI", 0);
        }

        else if( currentPopupMenu == PopupMenuItem.CombatEntries )
        {
            // Opens a 650-wide popup; the next line moves it right of the journal's own popup by
            // that popup's border width plus 10.
            popupMenu.InitStringPopup( GetCurrentlySelectedTextMenu().text.ToUpper(), DataManager.Instance.GetCombatEntriesData( MenuIndex ).desc, PopupMenuItem.Popup, new Vector2( 650, -1 ), 0, 0, 650 );
            popupMenu.MenuRect.MyTransform.position = new Vector3( MenuController.Instance.JournalMenu.popupMenu.MenuRect.MyTransform.position.x + ( MenuController.Instance.JournalMenu.popupMenu.MenuRect.BorderDimensions.x + 10), MenuController.Instance.JournalMenu.popupMenu.MenuRect.MyTransform.position.y );
        }

        else if( currentPopupMenu == PopupMenuItem.GameTermEntries )
        {
            popupMenu.InitStringPopup( GetCurrentlySelectedTextMenu().text.ToUpper(), DataManager.Instance.GetGameTermEntriesData( MenuIndex ).desc, PopupMenuItem.Popup, new Vector2( 650, -1 ), 0, 0, 650 );
            popupMenu.MenuRect.MyTransform.position = new Vector3( MenuController.Instance.JournalMenu.popupMenu.MenuRect.MyTransform.position.x + ( MenuController.Instance.JournalMenu.popupMenu.MenuRect.BorderDimensions.x + 10 ), MenuController.Instance.JournalMenu.popupMenu.MenuRect.MyTransform.position.y );
        }

        else if( currentPopupMenu == PopupMenuItem.Achievements )
        {
            string tooltipMessage = string.Empty;
            Achievement curAchievement = null;

            // Row 0 is the Steam entry and reports whether SteamManager is initialized; row n
            // describes achievement n - 1.
            if( menuIndex == 0 )
            {
                tooltipMessage = "Confirm to view Achievements on Steam. Steam Overlay must be enabled.";

                if( SteamManager.Initialized )
                {
                    tooltipMessage += "\n\nStatus: Connected to Steam.";
                }

                else
                {
                    tooltipMessage += "\n\nStatus: Not Connected to Steam.";
                }
            }

            else
            {
                // The enum cast happens before the subtraction, so row 3 gives the achievement
                // whose value is 2.
                curAchievement = PlayerController.Instance.playerData.Achievements.GetAchievement((Achievement.AchievementName)menuIndex - 1);
                tooltipMessage = curAchievement.achievementDescription + "\n\nStatus: " + ( curAchievement.isUnlocked ? "Unlocked" : "Locked" );
            }

            popupMenu.InitStringPopup( GetCurrentlySelectedTextMenu().text.ToUpper(), tooltipMessage, PopupMenuItem.Popup, new Vector2( 650, -1 ), 0, 0, 650 );
            popupMenu.MenuRect.MyTransform.position = new Vector3( MenuController.Instance.JournalMenu.popupMenu.MenuRect.MyTransform.position.x + ( MenuController.Instance.JournalMenu.popupMenu.MenuRect.BorderDimensions.x + 10 ), MenuController.Instance.JournalMenu.popupMenu.MenuRect.MyTransform.position.y );

            string helpToolTip = "View Achievements on Steam";

            // The help line names the achievement and its lock state; row 0 keeps the Steam text.
            if( menuIndex > 0 && curAchievement != null )
            {
                string achievementStatus = curAchievement.isUnlocked ? "Unlocked" : "Locked";
                helpToolTip = "Achievement " + achievementStatus + ": " + WSGUtility.RemoveInlineInitial( GetCurrentlySelectedTextMenu().text );
            }

            MenuController.Instance.InitHelpToolTip( helpToolTip );
        }
    }

    /// <summary>
    /// Clears the character and skill references, so GetSelectedSkill returns null afterwards,
    /// while _items is kept. For equipment the status menu is renewed before the base close runs.
    /// </summary>
    public override void CloseMenu()
    {
        _character = null;
        _skills = null;

        //If equipment is selected, renew the status menu
        if( currentPopupMenu == PopupMenuItem.EquipItem )
        {
            MenuController.Instance.EquipMenu.RenewStatusMenu();
        }

        base.CloseMenu();
    }

    #endregion

    #region Static Creation Functions
    /// <summary>
    /// Creates a popup menu.
    /// </summary>
    /// <returns></returns>
    public static PopupMenu CreatePopupMenu()
    {
        // Makes a new GameObject named PopupMenu carrying this component; it shows nothing until
        // one of the Init methods fills it.
        PopupMenu retMenu = new GameObject("PopupMenu").AddComponent< PopupMenu >();

        return retMenu;
    }
    #endregion

}
