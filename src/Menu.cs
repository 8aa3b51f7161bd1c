/*
 * Builds and runs a bordered list menu: callers queue item strings with AddTextButtonName, then
 * ReCreateMenu turns them into text meshes with optional left icons and right-aligned texts and
 * sizes MenuRect around them and the heading. When MaxItemPerPage is set, only one page of meshes
 * exists, and SetPage and ChangePage rebind those same meshes to another slice of the string lists
 * through ReInitTextButtons. Setting MenuIndex wraps the index, moves the highlight and calls
 * SelectMenu, which recolors the chosen meshes and calls the tooltip hook. On each frame, Update
 * shows page arrows only while MenuController's current menu is this one, and on frames when the
 * mouse moved it raycasts the UI layer to move the selection and pass hits to the subclass's
 * InRayCast. CloseMenu recycles every created object and deactivates the GameObject.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Subclasses must implement InRayCast and may override InitHelpToolTip, GetMenuPosition, the
/// selection setters, CloseMenu, ClosePopupMenu and HideMainMenu.
/// </summary>
public abstract class Menu : MonoBehaviour
{
	/// <summary>
	/// UpdateRayCast only raycasts in MenuSelect, AllySelect and EnemySelect, and only MenuSelect
	/// lets a mouse hover change the selection.
	/// </summary>
	public enum ActiveMenuItem
	{
		MenuSelectPopup,
		MenuSelect,
		EnemySelect,
		AllEnemySelect,
		AllAllySelect,
		SelfSelect,
		AllySelect,
		ItemSelect,
		Config,
		DoNothing
	}
	
	/// <summary>
	/// This class sets only None when closing and passes GoldValue and PlayTime to the gold and
	/// play time popups it positions.
	/// </summary>
	public enum PopupMenuItem
	{
		None,
		Skill,
		Item,
		EquipItem,
		StatPoints,
		SkillPoints,
		UpgradeSkill,
		ViewSkill,
		GoldValue,
		ExpValue,
		Save,
		Load,
		PermadeathSlots,
		TypeBox,
		UnlockedChest,
		InspectFountain,
		RewardViewOnly,
		ItemToKeep,
		InnRest,
		PlayTime,
		GameTime,
		DrankFountain,
		ControlOptions,
		SoundOptions,
		GameplayOptions,
		Choice,
		Formation,
		FormationSwap,
		Quests,
		QuestRewardView,
		Escape,
		GameplayOptionsValue,
		SpoilView,
		AilmentView,
		Log,
		Waypoint,
		Chat,
		BagFull,
		DemonCircle,
		DemonCircleSacrifice,
		CharEntries,
		CombatEntries,
		GameTermEntries,
		Popup,
		Achievements,
		SoundOptionsValue,
		ControlOptionsValue,
		Credits,
		Difficulty
	}
	/// <summary>
	/// Added to the highlight width in HighlightDimensions, so the highlight is content width minus
	/// 40 plus 30.
	/// </summary>
	public const float HIGHLIGHT_X_PADDING = 30f;
	public const float HIGHLIGHT_Y_PADDING = 5f;

	//>===== Sort Order =====>>=======================================>
	public const int MENU_SORT_ORDER = 0;
	public const int MENU_HIGHLIGHT_SORT_ORDER = 1;//Higher menu means higher on the stack, which means on top of the menu
	public const int MENU_ITEM_SORT_ORDER = 2;
	//>===== Sort Order =====>>=======================================|
	

	//>===== Padding =====>>==========================================>
	public const float TEXT_LEFT_PADDING = 20f;
	/// <summary>
	/// The left and right paddings together (40) are added to the measured text width in
	/// ReCreateMenu and subtracted in HighlightDimensions, RePositionRightTexts and
	/// ReInitTextButtons.
	/// </summary>
	public const float TEXT_RIGHT_PADDING = 20f;
	/// <summary>
	/// Used only as the base x of a left icon, which sits at TEXT_PADDING + 5.
	/// </summary>
	public const float TEXT_PADDING = 0f;

	/// <summary>
	/// Serves as the top offset of the first button, the gap between stacked popups below the menu,
	/// and the extra shift when the menu is hidden.
	/// </summary>
	public const float TEXT_AREA_Y_PADDING = 10f;

	public const float ICON_X_PADDING = 5f;
	public const float ICON_Y_PADDING = 3f;
	/// <summary>
	/// It is also the amount all texts shift right when any first-page item has an icon, and the
	/// extra amount colliders are trimmed by.
	/// </summary>
	public const float ICON_WIDTH = 32f;//Sprites are square, this is the max width AND height 

	public const float BORDER_LEFT = 5f;
	public const float BORDER_BOT = 5f;
	public const float BORDER_RIGHT = 5f;
	/// <summary>
	/// Passed to MenuRect.Init in the order left, bottom, right, top.
	/// </summary>
	public const float BORDER_TOP = 50f;

	
	public const float SPACE_BETWEEN_TEXT = 50f;
	//>===== Padding =====>>==========================================|
	public PopupMenuItem currentPopupMenu = PopupMenuItem.None;

	[SerializeField]
	protected MenuMode _menuMode;
	
	/// <summary>
	/// Checked by UpdateRayCast and GetRaycastedTextMesh to decide whether the mouse is read at
	/// all.
	/// </summary>
	public ActiveMenuItem currentActiveMenu = ActiveMenuItem.MenuSelect;
	
	private Transform _myTransform;
	/// <summary>
	/// Holds every item across all pages; a mesh's ID is its index in this list, not its slot on
	/// the page.
	/// </summary>
	public List<string> textButtonNames = new List<string>();
	/// <summary>
	/// Only non-empty right texts are appended, so indexes here line up with textButtonNames only
	/// when every item was given one.
	/// </summary>
	private List<string> rightTextStrs = new List<string>();
	/// <summary>
	/// The three-argument AddTextButtonName appends one entry per item, an empty string meaning no
	/// icon; the maxWidth overload appends none.
	/// </summary>
	private List<string> iconMenuNames = new List<string>();

	[SerializeField]
	protected MIRINORRectWithStroke _menuRect;
	[SerializeField]
	private WSGTextMesh _headingTM;
	[SerializeField]
	private WSGTextMesh _rightHeadingTM;
	[SerializeField]
	private Transform _menuItemParentTransform;
	[SerializeField]
	private Transform _menuContainerTransform;
	
	[SerializeField]
	private List<WSGTextMesh> _textButtons = new List<WSGTextMesh>();
	[SerializeField]
	private List<WSGTextMesh> _rightTexts = new List<WSGTextMesh>();
	[SerializeField]
	private List<WSGSprite> _menuIcons = new List<WSGSprite>();
	[SerializeField]
	protected WSGTextMesh _currentlySelectedTextMenu;
	[SerializeField]
	protected WSGTextMesh _currentlySelectedRightText;
	[SerializeField]
	protected WSGSprite _currentlySelectedIcon;
	[SerializeField]
	protected GameObject _currentlySelectedGO;
	
	[SerializeField]
	protected PopupMenu _popupMenu;
	[SerializeField]
	protected Menu _parentMenu;

	/// <summary>
	/// Pages are numbered from 1; index conversions treat a value of 0 or less as the first page
	/// with no offset.
	/// </summary>
	[SerializeField]
	protected int _curPage = -1;
	/// <summary>
	/// A negative value turns paging off, so every item gets its own mesh and NumberOfPages returns
	/// -1.
	/// </summary>
	[SerializeField]
	protected int _maxItemPerPage = -1;
	
	/// <summary>
	/// Heading text without the page suffix; ChangePage appends " current/total" to it.
	/// </summary>
	[SerializeField]
	protected string _defaultHeadingString;
	
	[SerializeField]
	private WSGSlicedSprite _highlightSlicedSprite;

	/// <summary>
	/// Either 0 or ICON_WIDTH, decided in CreateTextButtons; it offsets text x, highlight x and
	/// measured widths.
	/// </summary>
	private float _maxIconWidth = 0f;
	/// <summary>
	/// Cache for GetMaxWidthRightSide; any value of 0 or less means not yet measured, and
	/// ReCreateMenu resets it to -1.
	/// </summary>
	private float _maxWidthRightSide = 1f;

	protected WSGSprite _pageArrowRight;
	protected WSGSprite _pageArrowRightBorder;
	protected WSGSprite _pageArrowLeft;
	protected WSGSprite _pageArrowLeftBorder;

	/// <summary>
	/// Slot index within the current page's meshes, not within textButtonNames.
	/// </summary>
	[SerializeField]
	private int _menuIndex = -1;
	/// <summary>
	/// Only stored and returned here; nothing in this class reads it.
	/// </summary>
	[SerializeField]
	private int _backIndex = -1;

	/// <summary>
	/// A bitmask with only the UI layer bit set, built in Awake, so raycasts hit only UI colliders.
	/// </summary>
	protected int _layerMask;
	/// <summary>
	/// Records that text button colliders were turned off because another menu is current, so the
	/// toggling loops run once per switch rather than every frame.
	/// </summary>
	private bool _collidersDisabled = false;
	/// <summary>
	/// Lets UpdateRayCast skip all work on frames where the mouse has not moved.
	/// </summary>
	private Vector3 _previousMousePos;

	/// <summary>
	/// Receives the hit transform for any UI-layer hit while this menu is current and in
	/// MenuSelect, AllySelect or EnemySelect, after any hover selection change.
	/// </summary>
	protected abstract void InRayCast( Transform target );

	public MenuMode MenuMode { get { return _menuMode; } }
	public List<WSGTextMesh> TextButtons { get { return _textButtons; } }
	public List<WSGTextMesh> RightTexts { get { return _rightTexts; } }
	public List<WSGSprite> MenuIcons { get { return _menuIcons; } }
	/// <summary>
	/// Counts active meshes, so on a partial last page it is the number shown minus one, and -1
	/// when nothing is shown.
	/// </summary>
	public virtual int LastIndex { get { return GetActiveTextButtonCount() - 1; } }
	/// <summary>
	/// Caches the transform on first access.
	/// </summary>
	public Transform MyTransform
	{
		get
		{
			if(_myTransform == null)
			{
				_myTransform = transform;
			}
			return _myTransform;
		}
	}

	/// <summary>
	/// Created on first access when none was assigned in the inspector.
	/// </summary>
	public MIRINORRectWithStroke MenuRect
	{
		get
		{
			if(_menuRect == null)
			{
				_menuRect = MIRINORRectWithStroke.CreateMIRINORRectWithStroke();
			}
			return _menuRect;
		}
	}

	public WSGTextMesh HeadingTM
	{
		get
		{
			if(_headingTM == null)
			{
				_headingTM = WSGSpriteManager.CreateTextMesh();
			}
			return _headingTM;		
		}
	}

	public WSGTextMesh RightHeadingTM
	{
		get
		{
			if( _rightHeadingTM == null )
			{
				_rightHeadingTM = WSGSpriteManager.CreateTextMesh();
			}
			return _rightHeadingTM;
		}
	}

	/// <summary>
	/// Created without a parent; ReCreateMenu moves it under the content area and CloseMenu moves
	/// it back under this menu.
	/// </summary>
	public Transform MenuItemParentTransform
	{
		get
		{
			if(_menuItemParentTransform == null)
			{
				_menuItemParentTransform = new GameObject("Menu Items").transform;
			}
			return _menuItemParentTransform;
		}
	}

	/// <summary>
	/// Created on demand as a child of this menu at local (15, -120, 0); MenuRect is parented to it
	/// in ReCreateMenu.
	/// </summary>
	public Transform MenuContainerTransform
	{
		get
		{
			if(_menuContainerTransform == null)
			{
				_menuContainerTransform = new GameObject("Menu Container").transform;
				_menuContainerTransform.parent = MyTransform;
				_menuContainerTransform.localPosition = new Vector3(15,-120,0);
			}
			return _menuContainerTransform;
		}
	}

	/// <summary>
	/// The setter first restores the old mesh's normal font and color, then gives the new one the
	/// bold italic font and selected color; the value must not be null.
	/// </summary>
	protected virtual WSGTextMesh currentlySelectedTextMenu
	{
		get{ return _currentlySelectedTextMenu; }
		set
		{
			ResetCurrentlySelectedTextColor();
			_currentlySelectedTextMenu = value;
			_currentlySelectedTextMenu.SetFontAndColor( "MyraidPro_BoldItalicdata", DemonRebellionStatic.MENU_ITEM_SELECTED_COLOR );
		}
	}

	/// <summary>
	/// Same pattern as the text setter: restore the old right text, then style the new one, which
	/// must not be null.
	/// </summary>
	protected virtual WSGTextMesh currentlySelectedRightText
	{
		get{ return _currentlySelectedRightText; }
		set
		{
			ResetCurrentlySelectedRightTextColor();
			_currentlySelectedRightText = value;
			_currentlySelectedRightText.SetFontAndColor( "MyraidPro_BoldItalicdata", DemonRebellionStatic.MENU_ITEM_SELECTED_COLOR );
		}
	}

	/// <summary>
	/// Icons change only color: the old one goes back to the normal color and the new one, which
	/// must not be null, takes the selected color.
	/// </summary>
	protected virtual WSGSprite currentlySelectedIcon
	{
		get{ return _currentlySelectedIcon; }
		set
		{
			ResetCurrentlySelectedIconColor();
			_currentlySelectedIcon = value;
			_currentlySelectedIcon.color = DemonRebellionStatic.MENU_ITEM_SELECTED_COLOR;
		}
	}

	public GameObject currentlySelectedGO{ get{ return _currentlySelectedGO; } }
	
	/// <summary>
	/// Created on first access as a child of this menu at its local origin.
	/// </summary>
	public PopupMenu popupMenu
	{
		get
		{
			if( _popupMenu == null )
			{
				_popupMenu = CreatePopupMenu();
			}
			
			return _popupMenu;
		}
	}
	
	public Menu parentMenu{ get{ return _parentMenu; } set{ _parentMenu = value; } }
	
	public int CurPage { get { return _curPage; } }
	/// <summary>
	/// Rounds up so a partial last page counts: 11 items at 5 per page gives 11 / 5 = 2.2, so 3
	/// pages; no items gives 0.
	/// </summary>
	public int NumberOfPages
	{
		get
		{
			if(MaxItemPerPage < 0)
			{
				return -1;
			}

			return Mathf.CeilToInt((float)textButtonNames.Count / (float)MaxItemPerPage);
		}
	}

	public int MaxItemPerPage { get{ return _maxItemPerPage;} }

	public WSGSlicedSprite HighlightSlicedSprite
	{
		get
		{
			if( _highlightSlicedSprite == null )
			{
				_highlightSlicedSprite = WSGSpriteManager.CreateSlicedSprite();
				_highlightSlicedSprite.MyTransform.parent = MyTransform;
				_highlightSlicedSprite.Init( "GUI01_whitesquare", true, Vector3.zero, "PopupUI", 1, DemonRebellionStatic.THEME_MAIN_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER );
				//Set the border sizes as well
				_highlightSlicedSprite.SetBorder( 1, 1, 1, 1 );
			}
			
			return _highlightSlicedSprite;
		}
	}
	
	/// <summary>
	/// The setter wraps by one step only: with 4 buttons shown, -1 becomes 3 and 4 becomes 0, and
	/// any other negative value also becomes the last index.
	/// </summary>
	public int MenuIndex
	{
		get{ return _menuIndex; }
		set
		{
			_menuIndex = value;
			
			if(!this.gameObject.activeSelf)
			{
				// Activates the GameObject so a menu closed by CloseMenu can be selected again.
				this.gameObject.SetActive( true );
			}

			//If index is less than 0, menu index = last index
			if(_menuIndex < 0)
			{
				_menuIndex = LastIndex;
			}
			//If entered index is past how many text buttons there are, shift the index back to 0
			else if( _menuIndex > LastIndex )
			{
				_menuIndex = 0;
			}
			
			// Runs after the wrap, so the highlight and SelectMenu always get an index inside the
			// active buttons when any exist.
			SelectCurrentMenuItem();
		}
	}
	
	/// <summary>
	/// Returns the selected mesh's ID, which is its index in textButtonNames, unlike MenuIndex,
	/// which is page-relative.
	/// </summary>
	public int ActualIndex
	{
		get
		{
			return GetCurrentlySelectedTextMenu().ID;
		}
	}
	
	public int BackIndex
	{
		get{ return _backIndex; }
		set{ _backIndex = value; }
	}

	/// <summary>
	/// Width is the content width minus both text paddings plus HIGHLIGHT_X_PADDING: a 300 wide
	/// content area gives 300 - 40 + 30 = 290; the height is fixed.
	/// </summary>
	public Vector2 HighlightDimensions
	{
		get
		{
			return new Vector2( MenuRect.contentAreaSlicedSprite.dimensions.x - (Menu.TEXT_LEFT_PADDING + Menu.TEXT_RIGHT_PADDING) + HIGHLIGHT_X_PADDING, 38.33f );
		}
	}

	protected void Awake()
	{
		// Shifts 1 by the UI layer number to get a mask that matches only that layer.
		_layerMask = 1 << DemonRebellionStatic.GAMEOBJECT_UI_LAYER;
		_collidersDisabled = false;
	}
	
	/// <summary>
	/// Returns at once when there is one page or fewer, which includes -1 when paging is off;
	/// Update calls it every frame, so each arrow pair is built only while its field is null.
	/// </summary>
	public void InitPageArrows( bool updatePosAlso = false  )
	{
		if( NumberOfPages <= 1 )
		{
			return;
		}
		
		if( _pageArrowRight == null )
		{
			// The right arrow sits 25 units in from the right edge and 25 up from the bottom of
			// the border rect, in MenuRect's local space.
			Vector3 pageArrowRightPosition = new Vector3( MenuRect.BorderDimensions.x - 25, -(MenuRect.BorderDimensions.y - 25), 0);
			//Create page arrow right
			_pageArrowRight = WSGSpriteManager.CreateSprite();
			_pageArrowRight.MyTransform.parent = MenuRect.MyTransform;
			_pageArrowRight.Init("GUI01_PageArrow", true, pageArrowRightPosition, "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
			_pageArrowRight.SetAlpha( 0.88235294117647058823529411764706f );
			_pageArrowRight.name = "pagearrow_right";
			
			//Create pager arrow right border
			_pageArrowRightBorder = WSGSpriteManager.CreateSprite();
			_pageArrowRightBorder.MyTransform.parent = MenuRect.MyTransform;
			_pageArrowRightBorder.Init("GUI01_PageArrow_Highlight", true, pageArrowRightPosition, "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
			_pageArrowRightBorder.color = DemonRebellionStatic.THEME_MAIN_COLOR;
			_pageArrowRightBorder.name = "pagearrow_right_outline";
		}
		
		if( _pageArrowLeft == null )
		{
			// The left arrow uses the same y, 70 units in from the right edge, so it sits 45 units
			// left of the right arrow.
			Vector3 pageArrowLeftPosition = new Vector3( MenuRect.BorderDimensions.x - 70, -(MenuRect.BorderDimensions.y - 25), 0);
			
			//Create page arrow left
			_pageArrowLeft = WSGSpriteManager.CreateSprite();
			_pageArrowLeft.MyTransform.parent = MenuRect.MyTransform;
			_pageArrowLeft.Init("GUI01_PageArrow", true, pageArrowLeftPosition, "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
			_pageArrowLeft.SetAlpha( 0.88235294117647058823529411764706f );
			// The same arrow sprite turned 180 degrees points left.
			_pageArrowLeft.Rotation = new Vector3(0, 0, 180);
			_pageArrowLeft.name = "pagearrow_left";
			
			//Create page arrow left border
			_pageArrowLeftBorder = WSGSpriteManager.CreateSprite();
			_pageArrowLeftBorder.MyTransform.parent = MenuRect.MyTransform;
			_pageArrowLeftBorder.Init("GUI01_PageArrow_Highlight", true, pageArrowLeftPosition, "PopupUI", 99, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
			_pageArrowLeftBorder.Rotation = new Vector3(0, 0, 180);
			_pageArrowLeftBorder.color = DemonRebellionStatic.THEME_MAIN_COLOR;
			_pageArrowLeftBorder.name = "pagearrow_left_outline";
		}
		
		// ChangePage passes true because resizing the menu height moves the bottom edge, and the
		// arrows created earlier would otherwise stay at the old height.
		if( updatePosAlso )
		{
			//Update Position
			Vector3 pageArrowRightPosition = new Vector3( MenuRect.BorderDimensions.x - 25, -(MenuRect.BorderDimensions.y - 25), 0);
			Vector3 pageArrowLeftPosition = new Vector3( MenuRect.BorderDimensions.x - 70, -(MenuRect.BorderDimensions.y - 25), 0);
			
			_pageArrowRight.MyTransform.localPosition = pageArrowRightPosition;
			_pageArrowRightBorder.MyTransform.localPosition = pageArrowRightPosition;
			
			_pageArrowLeft.MyTransform.localPosition = pageArrowLeftPosition;
			_pageArrowLeftBorder.MyTransform.localPosition = pageArrowLeftPosition;
		}
	}
	
	/// <summary>
	/// Each sprite is recycled and its field nulled so the next InitPageArrows builds fresh ones;
	/// calling it again is harmless.
	/// </summary>
	public void DisablePageArrow()
	{
		if( _pageArrowRight != null )
		{
			_pageArrowRight.Recycle();
			_pageArrowRight = null;
		}
		if( _pageArrowRightBorder != null )
		{
			_pageArrowRightBorder.Recycle();
			_pageArrowRightBorder = null;
		}
		
		if( _pageArrowLeft != null )
		{
			_pageArrowLeft.Recycle();
			_pageArrowLeft = null;
		}
		if( _pageArrowLeftBorder != null )
		{
			_pageArrowLeftBorder.Recycle();
			_pageArrowLeftBorder = null;
		}
	}
	
	/// <summary>
	/// Arrows exist only while this menu is MenuController's current menu; otherwise they are
	/// removed each frame, which does nothing once the fields are null.
	/// </summary>
	protected void Update()
	{
		// The condition is true exactly when the current menu is not this one, including when
		// there is none.
		if( MenuController.Instance.CurrentMenu == null || (MenuController.Instance.CurrentMenu != null && MenuController.Instance.CurrentMenu != this))
		{
			DisablePageArrow();
		}
		else
		{
			InitPageArrows();
		}

		UpdateRayCast();
	}

	private void UpdateRayCast()
	{
		// Everything below, including collider toggling, runs only on frames where the mouse
		// position changed.
		if( _previousMousePos != Input.mousePosition )
		{
			_previousMousePos = Input.mousePosition;
		}
		else return;
		
		// Because && binds tighter than ||, this returns when the state is not MenuSelect,
		// AllySelect or EnemySelect, or when the screen fade is running.
		if(currentActiveMenu != ActiveMenuItem.MenuSelect &&
		   currentActiveMenu != ActiveMenuItem.AllySelect &&
		   currentActiveMenu != ActiveMenuItem.EnemySelect ||
		   MenuController.Instance.WSGFade.IsTweening ) return;

		// When another menu is current, colliders are turned off once so its raycasts cannot hit
		// this menu's buttons.
		if( MenuController.Instance.CurrentMenu == null || (MenuController.Instance.CurrentMenu != null && MenuController.Instance.CurrentMenu != this) )
		{
			if( _collidersDisabled ) return;

			//Perform a max amount of work to get things updated on the first frame the menu is no longer active
			//For each character option
			for( int i=0; i < TextButtons.Count; i++ )
			{
				if( TextButtons[i].HasCollider ) TextButtons[i].DisableCollider();
			}

			_collidersDisabled = true;
		}
		else
		{
			// On the first mouse move after becoming current again, colliders turned off earlier
			// are turned back on.
			if( _collidersDisabled )
			{
				for( int i=0; i < TextButtons.Count; i++ )
				{
					if( TextButtons[i].HasCollider ) TextButtons[i].EnableCollider();
				}

				_collidersDisabled = false;
			}

			Ray ray = DemonRebellion.Instance.GUICamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if( Physics.Raycast( ray, out hit, Mathf.Infinity, _layerMask ) )
			{
				Transform trans = hit.transform;
				// Only MenuSelect lets a hovered text mesh move the selection; the other two
				// raycast states just reach InRayCast.
				if( trans != null && currentActiveMenu == ActiveMenuItem.MenuSelect )
				{
					WSGTextMesh textObj = trans.GetComponent<WSGTextMesh>();
					
					if( textObj != null )
					{
						// Converts the mesh ID to a page slot: on page 2 at 5 per page, ID 7
						// becomes 7 - 5 = 2; with page 0 or less the ID is used as is.
						int curIndex = textObj.ID - ( CurPage > 0 ? ( (CurPage - 1) * MaxItemPerPage ) : 0 );
						
						// The sound and reselect happen only when the slot changes, so moving the
						// mouse within one item does nothing.
						if( MenuIndex != curIndex )
						{
							WSAudioManager.Instance.PlaySFX( WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav );
							MenuIndex = curIndex;
						}
					}
				}

				InRayCast(trans);
			}
		}
	}

	/// <summary>
	/// Returns null unless in MenuSelect with no fade running; a hit on an object without a text
	/// mesh also returns null. It does not check whether this menu is current.
	/// </summary>
	public WSGTextMesh GetRaycastedTextMesh()
	{
		if( currentActiveMenu != ActiveMenuItem.MenuSelect || MenuController.Instance.WSGFade.IsTweening ) return null;

		Ray ray = DemonRebellion.Instance.GUICamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if( Physics.Raycast( ray, out hit, Mathf.Infinity, _layerMask ) )
		{
			Transform trans = hit.transform;
			if( trans != null )
			{
				WSGTextMesh textObj = trans.GetComponent<WSGTextMesh>();
				return textObj;
			}
		}
		else
		{
		}
		
		return null;
	}
	
	/// <summary>
	/// Has no state or fade check; GetComponentInParent also finds a sprite on an ancestor of the
	/// collider that was hit.
	/// </summary>
	public WSGSprite GetRaycastedSprite()
	{
		Ray ray = DemonRebellion.Instance.GUICamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if( Physics.Raycast( ray, out hit, Mathf.Infinity, _layerMask ) )
		{
			Transform trans = hit.transform;
			if( trans != null )
			{
				WSGSprite sprite = trans.GetComponentInParent<WSGSprite>();
				return sprite;
			}
		}
		else
		{
		}
		
		return null;
	}

	/// <summary>
	/// Returns a world position, which SelectCurrentMenuItem uses to place the highlight.
	/// </summary>
	public virtual Vector3 GetMenuPosition( int menuIndex )
	{
		return TextButtons[menuIndex].MyTransform.position;
	}
	
	/// <summary>
	/// Does nothing when no buttons exist; otherwise RightTexts and MenuIcons, when not empty, must
	/// have an entry at menuIndex as well.
	/// </summary>
	public virtual void SelectMenu( int menuIndex )
	{
		if(_textButtons == null || _textButtons.Count <= 0)
		{
			return;
		}
		
		currentlySelectedTextMenu = TextButtons[menuIndex];
		
		if( RightTexts.Count > 0 )
		{
			currentlySelectedRightText = RightTexts[menuIndex];
		}
		
		if( MenuIcons.Count > 0 )
		{
			currentlySelectedIcon = MenuIcons[menuIndex];
		}
		
		_currentlySelectedGO = currentlySelectedTextMenu.gameObject;
		
		// Hook for subclasses to show help for the new selection; the base version is empty.
		InitHelpToolTip( menuIndex );
	}

	public WSGTextMesh GetMIRINORTextMesh( int menuIndex )
	{
		return TextButtons[menuIndex];
	}
	
	public WSGTextMesh GetCurrentlySelectedTextMenu()
	{
		return currentlySelectedTextMenu;
	}
	
	/// <summary>
	/// Null-safe; puts the mesh back to the plain bold font and normal color.
	/// </summary>
	public void ResetCurrentlySelectedTextColor()
	{
		if(_currentlySelectedTextMenu != null)
		{
			_currentlySelectedTextMenu.SetFontAndColor( "MyraidPro_Bolddata", DemonRebellionStatic.MENU_ITEM_COLOR );
		}
	}

	public void ResetCurrentlySelectedRightTextColor()
	{
		if(_currentlySelectedRightText != null)
		{
			_currentlySelectedRightText.SetFontAndColor( "MyraidPro_Bolddata", DemonRebellionStatic.MENU_ITEM_COLOR );
		}
	}

	public void ResetCurrentlySelectedIconColor()
	{
		if( _currentlySelectedIcon != null )
		{
			_currentlySelectedIcon.color = DemonRebellionStatic.MENU_ITEM_COLOR;
		}
	}
	
	/// <summary>
	/// Only records strings; nothing is drawn until ReCreateMenu builds the meshes.
	/// </summary>
	public void AddTextButtonName(string textToAdd, string imgName = "", string rightText = "")
	{
		textButtonNames.Add(textToAdd);
		
		if(!string.IsNullOrEmpty(rightText))
		{
			rightTextStrs.Add(rightText);
		}

		iconMenuNames.Add(imgName);
	}
	
	/// <summary>
	/// Measures wrapping with a throwaway mesh at the menu item font size, stores the wrapped
	/// paragraph and recycles the mesh; no icon or right text entry is added.
	/// </summary>
	public void AddTextButtonName(string textToAdd, float maxWidth)
	{
		WSGTextMesh textMesh = WSGSpriteManager.CreateTextMesh();
		textMesh.Init(textToAdd, DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_ITEM_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.MENU_ITEM_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperLeft );
					
		string formattedString = WSGUtility.GetFormatedParagraph( textMesh, maxWidth );
		textMesh.Recycle();
		
		textButtonNames.Add(formattedString);
	}

	/// <summary>
	/// A size of (-1, -1) means the content area is sized to its contents.
	/// </summary>
	public void ReCreateMenu(string menuName, string rightMenuName = "")
	{
		ReCreateMenu( menuName, new Vector2(-1, -1), rightMenuName );
	}

	/// <summary>
	/// A menuName of "-1" keeps the previous heading text; the content width becomes the largest of
	/// text width plus 40, heading width and the requested width, and the height is the larger of
	/// the measured and requested heights.
	/// </summary>
	public void ReCreateMenu(string menuName, Vector2 contentDimen, string rightMenuName = "" )
	{
		DisablePageArrow();

		// Resets both caches so right-text and icon widths are measured again for the new item
		// lists.
		_maxWidthRightSide = -1f;
		_maxIconWidth = 0f;
		
		if( !menuName.Equals( "-1" ) )
		{
			_defaultHeadingString = menuName;
			HeadingTM.Init(menuName, DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_HEADING_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.MENU_HEADING_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperLeft);
		}
		
		//Remember we want the menu to be as wide as the Heading Text
		float totalTextWidth = TEXT_LEFT_PADDING + TEXT_RIGHT_PADDING;
		// HeadingTM is created empty on demand if no heading was ever set, giving its width for
		// this comparison.
		float totalHeadingWidth = HeadingTM.width;
		
		//Right Heading.. if exists
		if( !string.IsNullOrEmpty(rightMenuName) && !rightMenuName.Equals( "-1" ) )
		{
			RightHeadingTM.Init(rightMenuName, DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_HEADING_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.MENU_HEADING_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperRight);
			// Adds the right heading plus a 50 unit gap to the width the heading row needs.
			totalHeadingWidth += RightHeadingTM.width + 50;
		}

		// Buttons are built and measured before the rect, because the rect's size depends on them.
		Vector2 textButtonDimnesions = CreateTextButtons(MenuItemParentTransform);
		
		//Begin adjustment for the whole Menu Dimension
		textButtonDimnesions.x += totalTextWidth;
		
		//Now if the heading is longer than this menu, extend it
		if(textButtonDimnesions.x < totalHeadingWidth)
		{
			// For example, text 200 wide plus 40 padding gives 240; a 260 wide heading widens it
			// to 260.
			textButtonDimnesions.x = totalHeadingWidth;
		}
		
		Vector2 contentDimensions = contentDimen;
		
		// A requested width of -1 or one smaller than the content is replaced: requesting (400,
		// -1) for content (260, 150) gives (400, 150).
		if( contentDimensions.x == -1 || contentDimensions.x < textButtonDimnesions.x )
		{
			contentDimensions.x = textButtonDimnesions.x;
		}
		
		if( contentDimensions.y == -1 || contentDimensions.y < textButtonDimnesions.y )
		{
			contentDimensions.y = textButtonDimnesions.y;
		}

		//Set the width of the colliders
		ExtendTextButtonColliders( contentDimensions.x );

		//Create the menu
		MenuRect.MyTransform.parent = MenuContainerTransform;
		MenuRect.MyTransform.localPosition = Vector3.zero;
		MenuRect.name = "Menu";
		// The rect is built from the final content size with the four border constants, anchored
		// at its upper left.
		MenuRect.Init( "GUI01_whitesquare", "PopupUI", Menu.MENU_SORT_ORDER, DemonRebellionStatic.THEME_INNER_COLOR, DemonRebellionStatic.THEME_MAIN_COLOR, contentDimensions, Vector4.one, new Vector4( Menu.BORDER_LEFT, Menu.BORDER_BOT, Menu.BORDER_RIGHT, Menu.BORDER_TOP ), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.UpperLeft );

		//Attach the TextButtons to the TextArea, offset by the left padding
		MenuItemParentTransform.parent = MenuRect.contentAreaSlicedSprite.MyTransform;
		// Offsets the item parent by the left padding so text starts 20 units inside the content
		// area.
		MenuItemParentTransform.localPosition = new Vector3( Menu.TEXT_LEFT_PADDING, 0, 0 );
		
		//Position the Heading First - it becomes anchored to the Border, so a gui change won't screw the position up
		HeadingTM.MyTransform.parent = MenuRect.borderAreaSlicedSprite.MyTransform;
		// The heading is placed at the border's left inset on the border sprite rather than the
		// content area.
		HeadingTM.MyTransform.localPosition = new Vector3( MenuRect.BorderLeft, 0, 0);
		
		//Next position the Right Text if applicable, anchored relative to the Border NOT the content area
		if( !string.IsNullOrEmpty(rightMenuName) && !rightMenuName.Equals( "-1" ) )
		{
			RightHeadingTM.MyTransform.parent = MenuRect.borderAreaSlicedSprite.MyTransform;
			// The right heading sits at the border's right edge minus its right inset and is
			// anchored upper right, so its text ends there.
			RightHeadingTM.MyTransform.localPosition = new Vector3( MenuRect.BorderDimensions.x - MenuRect.BorderRight, 0, 0 );
			// Right texts are realigned only here, after the rect has its final width.
			RePositionRightTexts();
		}
		else if( !rightMenuName.Equals( "-1" ) && _rightHeadingTM != null )
		{
			// With an empty right heading name the old right heading is recycled; "-1" keeps
			// whatever was there.
			_rightHeadingTM.Recycle();
			_rightHeadingTM = null;
		}
	}

	/// <summary>
	/// Every collider gets the full content width, with the right side trimmed by the right
	/// padding, and by ICON_WIDTH as well when any icon was created.
	/// </summary>
	private void ExtendTextButtonColliders( float width )
	{
		for(int i = 0; i < TextButtons.Count; i++)
		{
			TextButtons[i].SetColliderWidth( width, -TEXT_RIGHT_PADDING - (MenuIcons.Count == 0 ? 0 : ICON_WIDTH) );
		}
	}

	/// <summary>
	/// Sets x to content width minus 40; since the item parent is already offset by 20, an
	/// upper-right anchored text ends 20 units before the content area's right edge.
	/// </summary>
	private void RePositionRightTexts()
	{
		for(int i = 0; i < RightTexts.Count; i++)
		{
			RightTexts[i].MyTransform.localPosition = new Vector3( MenuRect.contentAreaSlicedSprite.dimensions.x - (TEXT_LEFT_PADDING + TEXT_RIGHT_PADDING), RightTexts[i].MyTransform.localPosition.y, RightTexts[i].MyTransform.localPosition.z );
		}
	}
	
	/// <summary>
	/// Builds meshes for the first page only and returns the size the content needs; the height
	/// starts at 20 and grows by each mesh's height.
	/// </summary>
	private Vector2 CreateTextButtons(Transform parent)
	{
		//Initialize the Content Area
		float maxTextWidth = 0;
		float totalHeight = 20f;
		
		//Clear the previous Text Buttons
		CleanTextButtons();
		CleanRightTexts();
		CleanMenuIcons();
		
		// With 12 names at 5 per page this is 5; with paging off it is 12; with 3 names at 5 per
		// page it is 3.
		int actualLengthToCreate = MaxItemPerPage < 0 ? textButtonNames.Count : MaxItemPerPage;
		
		if( actualLengthToCreate > textButtonNames.Count )
		{
			actualLengthToCreate = textButtonNames.Count;
		}

		// If any first-page item has an icon, every text is shifted right by ICON_WIDTH;
		// iconMenuNames must then hold at least as many entries as are created.
		for( int checker = 0; checker < actualLengthToCreate; checker++ )
		{
			if( iconMenuNames.Count == 0 ) break;

			if( !string.IsNullOrEmpty(iconMenuNames[checker]) )
			{
				_maxIconWidth = ICON_WIDTH;
				break;
			}
		}

		for( int i = 0; i < actualLengthToCreate; i++ )
		{
			WSGTextMesh textMesh = WSGSpriteManager.CreateTextMesh();
			textMesh.MyTransform.parent = parent;
			textMesh.Init( WSGUtility.SpaceBtwnCapAndNums( textButtonNames[i] ), DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_ITEM_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.MENU_ITEM_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperLeft );
			textMesh.IsButton = true;
			// On the first page the list index and the slot index are the same, so the ID is
			// simply i.
			textMesh.SetID( textButtonNames[i], i );
						
			float individualHeight = textMesh.height;
			// Items stack downward from 10 below the top: with 30 high items, slot 2 sits at y =
			// -10 - 60 = -70.
			textMesh.MyTransform.localPosition = new Vector3( _maxIconWidth, -TEXT_AREA_Y_PADDING + (i * -individualHeight), 0 );

			if( maxTextWidth < textMesh.width + _maxIconWidth )
			{
				maxTextWidth = textMesh.width + _maxIconWidth;
			}

			totalHeight += individualHeight;

			TextButtons.Add( textMesh );
		}

		for( int i = 0; i < actualLengthToCreate; i++ )
		{
			if( iconMenuNames.Count == 0 ) break;

			if( !string.IsNullOrEmpty(iconMenuNames[i]) )
			{
				//WSGSprite for the left icon
				WSGSprite iconMenuSprite = WSGSpriteManager.CreateSprite();
				iconMenuSprite.MyTransform.parent = parent;
				iconMenuSprite.Init( iconMenuNames[i], true, Vector3.zero, "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.GAMEOBJECT_UI_LAYER );
				// The icon sits 5 units in from the left, its top half an icon height plus 3 below
				// the text's y.
				iconMenuSprite.MyTransform.localPosition = new Vector3( Menu.TEXT_PADDING+5, TextButtons[i].MyTransform.localPosition.y - iconMenuSprite.UntrimmedSize.y / 2 - 3, 0 );
				MenuIcons.Add( iconMenuSprite );
			}
		}
		
		//This accounts for differing sized paging
		if( actualLengthToCreate < textButtonNames.Count )
		{
			WSGTextMesh sizeTestTextMesh = WSGSpriteManager.CreateTextMesh();
			
			for( int i = actualLengthToCreate; i < textButtonNames.Count; i++ )
			{
				sizeTestTextMesh.Init( WSGUtility.SpaceBtwnCapAndNums( textButtonNames[i] ), DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_ITEM_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.MENU_ITEM_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperLeft );
				
				if( maxTextWidth < sizeTestTextMesh.width + _maxIconWidth )
				{
					maxTextWidth = sizeTestTextMesh.width + _maxIconWidth;
				}
			}
			
			sizeTestTextMesh.Recycle();
		}
		
		// Right texts exist only when at least one was given; the returned width then adds the
		// widest right text and a 50 unit gap.
		if( rightTextStrs.Count > 0 )
		{
			//Create Right Texts
			for( int i = 0; i < actualLengthToCreate; i++ )
			{
				WSGTextMesh rightTextMesh = WSGSpriteManager.CreateTextMesh();
				rightTextMesh.MyTransform.parent = parent;
				rightTextMesh.Init( WSGUtility.SpaceBtwnCapAndNums( rightTextStrs[i] ), DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_ITEM_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.MENU_ITEM_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperRight );				
				RightTexts.Add( rightTextMesh );
			}
			
			//Position the Right Texts
			for( int i = 0; i < RightTexts.Count; i++ )
			{
				// This first placement is replaced by RePositionRightTexts when ReCreateMenu has a
				// right heading.
				RightTexts[i].MyTransform.localPosition = new Vector3( maxTextWidth + GetMaxWidthRightSide() + 50, TextButtons[i].MyTransform.localPosition.y, 0 );
			}

			return new Vector2(maxTextWidth + GetMaxWidthRightSide() + 50, totalHeight);
		}
		
		return new Vector2(maxTextWidth, totalHeight);
	}
	
	/// <summary>
	/// Measures every right text across all pages with one reused mesh and caches the widest; with
	/// no right texts it returns -1.
	/// </summary>
	private float GetMaxWidthRightSide()
	{
		if( _maxWidthRightSide > 0 ) return _maxWidthRightSide;
		
		_maxWidthRightSide = -1;
		WSGTextMesh rightTextMesh = WSGSpriteManager.CreateTextMesh();
		for( int i = 0; i < rightTextStrs.Count; i++ )
		{
			rightTextMesh.Init( WSGUtility.SpaceBtwnCapAndNums( rightTextStrs[i] ), DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_ITEM_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.MENU_ITEM_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperRight );
			
			if( _maxWidthRightSide < rightTextMesh.width )
			{
				_maxWidthRightSide = rightTextMesh.width;
			}
		}
		rightTextMesh.Recycle();
		return _maxWidthRightSide;
	}

	/// <summary>
	/// Converts the page slot to a list index the same way as the hover code, then returns that
	/// item's icon name.
	/// </summary>
	public string GetIconImgName()
	{
		if( iconMenuNames == null || iconMenuNames.Count == 0 )
		{
			return string.Empty;
		}
		else
		{
			return iconMenuNames[MenuIndex + ( CurPage > 0 ? ( (CurPage - 1) * MaxItemPerPage ) : 0 )];
		}
	}
	
	/// <summary>
	/// Counts only meshes whose own active flag is set, since ReInitTextButtons deactivates unused
	/// slots on a short last page.
	/// </summary>
	public int GetActiveTextButtonCount()
	{
		int count = 0;
		
		for( int i = 0; i < TextButtons.Count; i++ )
		{
			if(TextButtons[i].gameObject.activeSelf)
			{
				count++;
			}
		}
		
		return count;
	}
	
	/// <summary>
	/// Rebinds the first-page meshes to the current page's slice, with list index = slot + (page -
	/// 1) * per page; it needs a page of 1 or more.
	/// </summary>
	private void ReInitTextButtons()
	{
		//Initialize the Content Area
		float maxTextWidth = 0;
		float totalHeight = 20f;
		int actualToCreateCounter = 0;
		
		for( int i = 0; i < MaxItemPerPage; i++ )
		{
			// For example, 12 names at 5 per page on page 3: slots 0 and 1 take indexes 10 and 11,
			// slot 2 would be 12 and stops the loop.
			int adj_i = i + (_curPage-1)*MaxItemPerPage;
			
			if( adj_i > textButtonNames.Count - 1 )
			{
				break;
			}
			
			TextButtons[i].gameObject.SetActive(true);
			TextButtons[i].Init( WSGUtility.SpaceBtwnCapAndNums( textButtonNames[adj_i] ), DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_ITEM_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.MENU_ITEM_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperLeft );
			TextButtons[i].IsButton = true;
			TextButtons[i].SetID( textButtonNames[adj_i], adj_i );
			
			actualToCreateCounter++;
			
			if( maxTextWidth < TextButtons[i].width )
			{
				maxTextWidth = TextButtons[i].width;
			}
			
			float individualHeight = TextButtons[i].height;		
			totalHeight += individualHeight;
		}
		
		// Slots past the last filled one are hidden, so LastIndex and hover only see items that
		// exist on this page.
		if( actualToCreateCounter < TextButtons.Count )
		{
			for( int i = actualToCreateCounter; i < TextButtons.Count; i++ )
			{
				TextButtons[i].gameObject.SetActive(false);
			}
		}
		
		actualToCreateCounter = 0;
		for( int i = 0; i < MaxItemPerPage; i++ )
		{
			if( iconMenuNames.Count == 0 ) break;

			// Icon meshes are reused by slot and placed beside the text in the same slot, using
			// the same offsets as CreateTextButtons.
			if( !string.IsNullOrEmpty(iconMenuNames[i]) )
			{
				int adj_i = i + (_curPage-1)*MaxItemPerPage;
				
				if( adj_i > iconMenuNames.Count - 1 )
				{
					break;
				}
				
				MenuIcons[i].gameObject.SetActive(true);
				MenuIcons[i].Init( iconMenuNames[adj_i], true, Vector3.zero, "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.GAMEOBJECT_UI_LAYER );
				MenuIcons[i].MyTransform.localPosition = new Vector3( Menu.TEXT_PADDING+5, TextButtons[i].MyTransform.localPosition.y - MenuIcons[i].UntrimmedSize.y / 2 - 3, 0 );
				
				actualToCreateCounter++;
			}
		}
		
		if( actualToCreateCounter < MenuIcons.Count )
		{
			for( int i = actualToCreateCounter; i < MenuIcons.Count; i++ )
			{
				MenuIcons[i].gameObject.SetActive(false);
			}
		}
		
		// Right texts are rebound by slot and list index in the same way, and slots past the end
		// of rightTextStrs are hidden.
		if( rightTextStrs.Count > 0 )
		{
			//Update Right Texts
			actualToCreateCounter = 0;
			for( int i = 0; i < MaxItemPerPage; i++ )
			{
				int adj_i = i + (_curPage-1)*MaxItemPerPage;
				
				if( adj_i > rightTextStrs.Count - 1 )
				{
					break;
				}

				RightTexts[i].gameObject.SetActive(true);
				RightTexts[i].Init( WSGUtility.SpaceBtwnCapAndNums( rightTextStrs[adj_i] ), DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_ITEM_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.MENU_ITEM_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperRight );
				actualToCreateCounter++;
			}
			
			if( actualToCreateCounter < RightTexts.Count )
			{
				for( int i = actualToCreateCounter; i < RightTexts.Count; i++ )
				{
					RightTexts[i].gameObject.SetActive(false);
				}
			}
		}
		
		//If the maxTextWidth is still less than the HeadingTM's Width, re-initialize it to that width
		float totalHeaderSize = HeadingTM.width - Menu.TEXT_LEFT_PADDING - Menu.TEXT_RIGHT_PADDING;
		
		if( maxTextWidth < totalHeaderSize )
		{
			maxTextWidth = totalHeaderSize;
		}
		
		maxTextWidth += Menu.TEXT_LEFT_PADDING + Menu.TEXT_RIGHT_PADDING;
		
		//Resize collider of all the TextButtons
		ExtendTextButtonColliders( MenuRect.ContentDimensions.x );
		
		//Resize the Main Menu Rect with the new height
		MenuRect.SetHeightDimensions( totalHeight );
	}
	
	/// <summary>
	/// Does nothing when paging is off or everything fit in the meshes created; otherwise the page
	/// wraps, so with 3 pages, 3 goes to 1 and 1 goes back to 3.
	/// </summary>
	public void SetPage(bool increasePage)
	{
		if(MaxItemPerPage > TextButtons.Count || MaxItemPerPage < 0)
		{
			return;
		}
		
		if(increasePage)
		{
			_curPage++;	
		}
		else
		{
			_curPage--;
		}

		int numPages = NumberOfPages;

		if(_curPage > numPages)
		{
			_curPage = 1;
		}
		else if(_curPage <= 0)
		{
			_curPage = numPages;
		}
		
		ChangePage(_curPage);
	}
	
	/// <summary>
	/// Uses the same guard as the other overload, then leaves range handling to ChangePage.
	/// </summary>
	public void SetPage(int newPageNumber)
	{
		if(MaxItemPerPage > TextButtons.Count || MaxItemPerPage < 0)
		{
			return;
		}

		ChangePage( newPageNumber );
	}

	/// <summary>
	/// A pageNum above the page count gives the last page; otherwise a stored page of 0 or less
	/// becomes 1, and any other case takes pageNum.
	/// </summary>
	private void ChangePage( int pageNum )
	{
		int numPages = NumberOfPages;

		if(pageNum > numPages)
		{
			_curPage = numPages;
		}
		else if(_curPage <= 0)
		{
			_curPage = 1;
		}
		else
		{
			_curPage = pageNum;
		}

		string pageStr = string.Empty;

		// With one page the heading has no suffix; otherwise it reads, for example, "ITEMS 2/3".
		if(numPages == 1)
		{
			pageStr = "";
		}
		else
		{
			pageStr = " " + _curPage + "/" + numPages;
		}

		HeadingTM.Init(_defaultHeadingString + pageStr, DemonRebellionStatic.GetFontSize(DemonRebellionStatic.MENU_HEADING_FONT_SIZE), "MyraidPro_Bolddata", "PopupUI", Menu.MENU_ITEM_SORT_ORDER, DemonRebellionStatic.MENU_HEADING_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.UpperLeft);

		// The heading is rebuilt first, then the buttons resize the rect, and the arrows are
		// repositioned last for the new height.
		ReInitTextButtons();
		InitPageArrows(true);
	}

	public void RefreshGold()
	{
		// Shows the gold popup just under this menu, 10 units below its bottom edge and as wide as
		// its content area.
		MenuController.Instance.GoldPopupGUI.InitStringPopup( "GOLD", PlayerController.Instance.playerData.gold + "", PopupMenuItem.GoldValue, new Vector2(MenuRect.contentAreaSlicedSprite.dimensions.x, -1), 0, -(MenuRect.Height + Menu.TEXT_AREA_Y_PADDING), -1 );
	}
	
	public void RefreshPlayTime()
	{
		// Starts 10 units under this menu and, when the gold popup is showing anything, moves down
		// past it too.
		float adj_y = -(MenuRect.Height + Menu.TEXT_AREA_Y_PADDING);
		
		if(MenuController.Instance.GoldPopupGUI.GetActiveTextButtonCount() > 0)
		{
			adj_y += -(MenuController.Instance.GoldPopupGUI.MenuRect.Height + Menu.TEXT_AREA_Y_PADDING);
		}

		MenuController.Instance.PlayTimePopupGUI.InitStringPopup( "PLAY TIME", PlayerController.Instance.GetPlayTime(), PopupMenuItem.PlayTime, new Vector2(MenuRect.contentAreaSlicedSprite.dimensions.x, -1), 0, adj_y, -1 );
	}
	
	public void RefreshGameTime()
	{
		float adj_y = -(MenuRect.Height + Menu.TEXT_AREA_Y_PADDING);
		
		if(MenuController.Instance.GoldPopupGUI.GetActiveTextButtonCount() > 0)
		{
			adj_y += -(MenuController.Instance.GoldPopupGUI.MenuRect.Height + Menu.TEXT_AREA_Y_PADDING);
		}

		if(MenuController.Instance.PlayTimePopupGUI.GetActiveTextButtonCount() > 0)
		{
			adj_y += -(MenuController.Instance.PlayTimePopupGUI.MenuRect.Height + Menu.TEXT_AREA_Y_PADDING);
		}
	}

	/// <summary>
	/// Drops the selection reference without restyling it, since the mesh is being recycled anyway.
	/// </summary>
	public void CleanTextButtons()
	{
		_currentlySelectedTextMenu = null;
		for( int i = 0; i < TextButtons.Count; i++ )
		{
			TextButtons[i].Recycle();
		}
		
		TextButtons.Clear();
	}
	
	/// <summary>
	/// Drops the right text selection reference for the same reason before recycling.
	/// </summary>
	public void CleanRightTexts()
	{
		_currentlySelectedRightText = null;
		for( int i = 0; i < RightTexts.Count; i++ )
		{
			RightTexts[i].Recycle();
		}
		
		RightTexts.Clear();
	}
	
	public void CleanMenuIcons()
	{
		for( int i = 0; i < MenuIcons.Count; i++ )
		{
			MenuIcons[i].Recycle();
		}
		
		MenuIcons.Clear();
	}
	
	/// <summary>
	/// Clears only the source strings; meshes stay until the next ReCreateMenu or CloseMenu, and
	/// the collider flag is reset.
	/// </summary>
	public void ClearTextLists()
	{
		textButtonNames.Clear();
		rightTextStrs.Clear();
		iconMenuNames.Clear();

		_collidersDisabled = false;
	}

	/// <summary>
	/// Returns to page 1 and closes any popup before tearing down; the item parent is moved back
	/// under this menu, out of the rect, before the rect is recycled.
	/// </summary>
	public virtual void CloseMenu()
	{
		SetPage(1);
		ClosePopupMenu();
		
		_parentMenu = null;
		_collidersDisabled = false;
		//This allows the Current Menu to go at the same time as PopupMenus close...
		// or else permanent one would have to wait until popup menus are already closed before it could close
		HideMainMenu(false);
		
		currentPopupMenu = PopupMenuItem.None;
		MenuItemParentTransform.parent = MyTransform;
		
		//Close Text Buttons
		CleanTextButtons();
		
		//Close Right Texts
		CleanRightTexts();
		
		//Close Left Text Icons
		CleanMenuIcons();
		
		//Close HeadingTM
		if(_headingTM != null)
		{
			_headingTM.Recycle();
			_headingTM = null;
		}
		
		//Close Right Heading
		if(_rightHeadingTM != null)
		{
			_rightHeadingTM.Recycle();
			_rightHeadingTM = null;
		}

		DisablePageArrow();

		_currentlySelectedTextMenu = null;
		_currentlySelectedRightText = null;
		RecycleHighlightSlicedSprite();
		
		if( _menuRect != null )
		{
			_menuRect.Recycle( false );	
		}

		// The MenuIndex setter reactivates the GameObject when the menu is used again.
		this.gameObject.SetActive( false );
	}

	/// <summary>
	/// Closes only a popup that was created; reading popupMenu here would create one.
	/// </summary>
	public virtual void ClosePopupMenu()
	{
		if(_popupMenu != null)
		{
			_popupMenu.CloseMenu();
		}
	}
	
	/// <summary>
	/// Leaves the meshes in place but returns to page 1, clears all selection colors and removes
	/// the highlight.
	/// </summary>
	public void DeActivateMenu()
	{
		SetPage(1);
		ResetCurrentlySelectedTextColor();
		ResetCurrentlySelectedRightTextColor();
		ResetCurrentlySelectedIconColor();

		RecycleHighlightSlicedSprite();
	}
	
	/// <summary>
	/// Creates a popup and parents it to this menu at its local origin.
	/// </summary>
	protected PopupMenu CreatePopupMenu()
	{
		PopupMenu returnVal = PopupMenu.CreatePopupMenu();
		returnVal.MyTransform.parent = MyTransform;
		returnVal.MyTransform.localPosition = Vector3.zero;

		return returnVal;
	}

	/// <summary>
	/// Hiding disables the rect and moves this menu left by its width plus 10; showing enables it
	/// and sets local x to 0. Both do nothing without a rect.
	/// </summary>
	public virtual void HideMainMenu( bool hideMenu_ = true )
	{
		if(hideMenu_ && _menuRect != null)
		{
			_menuRect.gameObject.SetActive( false );
			MyTransform.localPosition = new Vector3( -_menuRect.Width - Menu.TEXT_AREA_Y_PADDING, MyTransform.localPosition.y, MyTransform.localPosition.z );
		}
		else if(!hideMenu_ && _menuRect != null)
		{
			_menuRect.gameObject.SetActive( true );
			MyTransform.localPosition = new Vector3( 0, MyTransform.localPosition.y, MyTransform.localPosition.z );
		}
	}

	//Since Menu has highlight sprite, this will be universal for all menus
	//Added in a window for which class to call this method so we can filter out those we don't want
	protected void SelectCurrentMenuItem()
	{
		//Highlight should always go to the left AND as wide as the content area so RE POSITION it
		if(this.GetType() != typeof(MapMenu) && this.GetType() != typeof(BattleMenu))
		{
			// The type check is exact, so only MapMenu and BattleMenu themselves skip the
			// highlight; it is placed 15 units left of the item and further left by the icon width
			// when icons exist.
			HighlightSlicedSprite.MyTransform.position = GetMenuPosition( _menuIndex ) - new Vector3(15, 0, 0);
			
			if( _maxIconWidth != 0 ) HighlightSlicedSprite.MyTransform.position -= new Vector3(_maxIconWidth, 0, 0);

			// Resized on every selection, so it tracks any change in content width.
			HighlightSlicedSprite.SetDimensions( HighlightDimensions.x, HighlightDimensions.y, tk2dBaseSprite.Anchor.UpperLeft );
		}
		else
		{
			RecycleHighlightSlicedSprite();
		}

		//Call SelectMenu after this or it won't work properly
		SelectMenu(_menuIndex);
	}

	/// <summary>
	/// Recycles the highlight and nulls the field so HighlightSlicedSprite builds a new one when it
	/// is next needed.
	/// </summary>
	public void RecycleHighlightSlicedSprite()
	{
		if(_highlightSlicedSprite != null)
		{
			_highlightSlicedSprite.Recycle();
			_highlightSlicedSprite = null;
		}
	}

	/// <summary>
	/// Empty by default; SelectMenu calls it with the page slot after each selection.
	/// </summary>
	protected virtual void InitHelpToolTip( int menuIndex ){}
}
