/*
 * Keeps one persistent controller that builds each menu screen on first use as a child object,
 * tracks which menu takes input, and remembers where to return after a popup or confirmation box.
 * Instance finds or creates the controller. Awake keeps only the first copy, parks it at (0, 1080,
 * 0) and keeps it across scene loads. Init records the mode and the active flag, then dispatches
 * on a class-name string and sets the starting MenuIndex. SwitchMenuToPopup and
 * SwitchToConfirmationBox each save the current menu in their own slot and restore it later, so a
 * confirmation box can sit on top of a popup.
 */
using UnityEngine;

public partial class MenuController : MonoBehaviour
{
	public const float FADE_TIMER = 0.5f;

	private static MenuController instance;
	/// <summary>
	/// Finds the scene object named "MenuController" before creating one, so code that runs before
	/// Awake still gets the existing copy. A new object gets the same (0, 1080, 0) position that
	/// Awake applies.
	/// </summary>
	public static MenuController Instance
	{
		get
		{
			if(instance == null)
			{
				GameObject go = GameObject.Find("MenuController");

				if(go == null)
				{
					// AddComponent runs Awake on the new component at once, so instance is already
					// this component when the assignment happens; the assignment leaves it
					// unchanged.
					instance = new GameObject("MenuController").AddComponent<MenuController>();
					instance.transform.position = new Vector3(0f, 1080f, 0f);
				}
				else
					instance = go.GetComponent<MenuController>();
			}
			return instance;
		}
	}
	
	[SerializeField]
	private Transform _myTransform;
	/// <summary>
	/// Caches the transform after the first read so later calls reuse the stored reference.
	/// </summary>
	public Transform MyTransform
	{
		get
		{
			if(_myTransform == null)
				_myTransform = transform;
			return _myTransform;
		}
	}

	
	[SerializeField]
	private WSGSprite _charSprite;
	/// <summary>
	/// Built by the sprite manager on first access and parented to the controller. Unlike the menus
	/// below, its local position is not reset, so it keeps whatever position the sprite manager
	/// gives it.
	/// </summary>
	public WSGSprite CharSprite
	{
		get
		{
			if(_charSprite == null)
			{
				_charSprite = WSGSpriteManager.CreateSprite();
				_charSprite.MyTransform.parent = MyTransform;
			}
			return _charSprite;
		}
	}


	[SerializeField]
	private WSGSprite _bgImage;
	/// <summary>
	/// Private and built on first access in the same way as CharSprite, so only this class can
	/// create it.
	/// </summary>
	private WSGSprite BGImage
	{
		get
		{
			if(_bgImage == null)
			{
				_bgImage = WSGSpriteManager.CreateSprite();
				_bgImage.MyTransform.parent = MyTransform;
			}
			return _bgImage;
		}
	}


	[SerializeField]
	private TowerMenu _towerMenu;
	/// <summary>
	/// Each menu property below follows this pattern: the serialized field wins if set, otherwise a
	/// new GameObject with the component is created, parented to the controller and zeroed locally.
	/// All menus therefore share the controller's origin and survive scene loads with it.
	/// </summary>
	public TowerMenu TowerMenu
	{
		get
		{
			if(_towerMenu == null)
			{
				_towerMenu = new GameObject("Tower Menu").AddComponent<TowerMenu>();
				_towerMenu.MyTransform.parent = MyTransform;
				_towerMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _towerMenu;
		}
	}


	[SerializeField]
	private ProfileMenu _profileMenu;
	public ProfileMenu ProfileMenu
	{
		get
		{
			if(_profileMenu == null)
			{
				_profileMenu = new GameObject("Profile Menu").AddComponent<ProfileMenu>();
				_profileMenu.MyTransform.parent = MyTransform;
				_profileMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _profileMenu;
		}
	}


	[SerializeField]
	private MapMenu _mapMenu;
	public MapMenu MapMenu
	{
		get
		{
			if(_mapMenu == null)
			{
				_mapMenu = new GameObject("Map Menu").AddComponent<MapMenu>();
				_mapMenu.MyTransform.parent = MyTransform;
				_mapMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _mapMenu;
		}
	}


	[SerializeField]
	private BattleMenu _battleMenu;
	public BattleMenu BattleMenu
	{
		get
		{
			if(_battleMenu == null)
			{
				_battleMenu = new GameObject("Battle Menu").AddComponent<BattleMenu>();
				_battleMenu.MyTransform.parent = MyTransform;
				_battleMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _battleMenu;
		}
	}


	[SerializeField]
	private EquipMenu _equipMenu;
	public EquipMenu EquipMenu
	{
		get
		{
			if(_equipMenu == null)
			{
				_equipMenu = new GameObject("Equip Menu").AddComponent<EquipMenu>();
				_equipMenu.MyTransform.parent = MyTransform;
				_equipMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _equipMenu;
		}
	}


	[SerializeField]
	private StatusMenu _statusMenu;
	public StatusMenu StatusMenu
	{
		get
		{
			if(_statusMenu == null)
			{
				_statusMenu = new GameObject("Status Menu").AddComponent<StatusMenu>();
				_statusMenu.MyTransform.parent = MyTransform;
				_statusMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _statusMenu;
		}
	}


	[SerializeField]
	private ItemMenu _itemMenu;
	public ItemMenu ItemMenu
	{
		get
		{
			if(_itemMenu == null)
			{
				_itemMenu = new GameObject("Item Menu").AddComponent<ItemMenu>();
				_itemMenu.MyTransform.parent = MyTransform;
				_itemMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _itemMenu;
		}
	}


	[SerializeField]
	private SkillMenu _skillMenu;
	public SkillMenu SkillMenu
	{
		get
		{
			if(_skillMenu == null)
			{
				_skillMenu = new GameObject("Skill Menu").AddComponent<SkillMenu>();
				_skillMenu.MyTransform.parent = MyTransform;
				_skillMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _skillMenu;
		}
	}


	[SerializeField]
	private EXPRewardScreen _expRewardScreen;
	public EXPRewardScreen ExpRewardScreen
	{
		get
		{
			if(_expRewardScreen == null)
			{
				_expRewardScreen = new GameObject("EXPRewardScreen").AddComponent<EXPRewardScreen>();
				_expRewardScreen.MyTransform.parent = MyTransform;
				_expRewardScreen.MyTransform.localPosition = Vector3.zero;
			}
			return _expRewardScreen;
		}
	}


	[SerializeField]
	private UpgradeSkillMenu _upgradeSkillMenu;
	/// <summary>
	/// Same lazy pattern. Reading the property is enough to create the menu, so code that only
	/// wants to check whether it exists should look at the field instead.
	/// </summary>
	public UpgradeSkillMenu UpgradeSkillMenu
	{
		get
		{
			if(_upgradeSkillMenu == null)
			{
				_upgradeSkillMenu = new GameObject("Upgrade Skill Menu").AddComponent<UpgradeSkillMenu>();
				_upgradeSkillMenu.MyTransform.parent = MyTransform;
				_upgradeSkillMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _upgradeSkillMenu;
		}
	}


	[SerializeField]
	private UpgradeStatMenu _upgradeStatMenu;
	public UpgradeStatMenu UpgradeStatMenu
	{
		get
		{
			if(_upgradeStatMenu == null)
			{
				_upgradeStatMenu = new GameObject("Upgrade Stat Menu").AddComponent<UpgradeStatMenu>();
				_upgradeStatMenu.MyTransform.parent = MyTransform;
				_upgradeStatMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _upgradeStatMenu;
		}
	}


	[SerializeField]
	private WorldMapMenu _worldMapMenu;
	public WorldMapMenu WorldMapMenu
	{
		get
		{
			if(_worldMapMenu == null)
			{
				_worldMapMenu = new GameObject("World Map Menu").AddComponent<WorldMapMenu>();
				_worldMapMenu.MyTransform.parent = MyTransform;
				_worldMapMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _worldMapMenu;
		}
	}


	[SerializeField]
	private TownMenu _townMenu;
	public TownMenu TownMenu
	{
		get
		{
			if(_townMenu == null)
			{
				_townMenu = new GameObject("Town Menu").AddComponent<TownMenu>();
				_townMenu.MyTransform.parent = MyTransform;
				_townMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _townMenu;
		}
	}


	[SerializeField]
	private PandemoniumMenu _pandemoniumMenu;
	public PandemoniumMenu PandemoniumMenu
	{
		get
		{
			if(_pandemoniumMenu == null)
			{
				_pandemoniumMenu = new GameObject("Pandemonium Menu").AddComponent<PandemoniumMenu>();
				_pandemoniumMenu.MyTransform.parent = MyTransform;
				_pandemoniumMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _pandemoniumMenu;
		}
	}


	[SerializeField]
	private ShopMenu _shopMenu;
	public ShopMenu ShopMenu
	{
		get
		{
			if(_shopMenu == null)
			{
				_shopMenu = new GameObject("Shop Menu").AddComponent<ShopMenu>();
				_shopMenu.MyTransform.parent = MyTransform;
				_shopMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _shopMenu;
		}
	}


	[SerializeField]
	private InnMenu _innMenu;
	public InnMenu InnMenu
	{
		get
		{
			if(_innMenu == null)
			{
				_innMenu = new GameObject("Inn Menu").AddComponent<InnMenu>();
				_innMenu.MyTransform.parent = MyTransform;
				_innMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _innMenu;
		}
	}


	[SerializeField]
	private ChatMenu _chatMenu;
	public ChatMenu ChatMenu
	{
		get
		{
			if(_chatMenu == null)
			{
				_chatMenu = new GameObject("Chat Menu").AddComponent<ChatMenu>();
				_chatMenu.MyTransform.parent = MyTransform;
				_chatMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _chatMenu;
		}
	}


	[SerializeField]
	private HeadquartersMenu _headquartersMenu;
	public HeadquartersMenu HeadquartersMenu
	{
		get
		{
			if(_headquartersMenu == null)
			{
				_headquartersMenu = new GameObject("Headquarters Menu").AddComponent<HeadquartersMenu>();
				_headquartersMenu.MyTransform.parent = MyTransform;
				_headquartersMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _headquartersMenu;
		}
	}


	[SerializeField]
	private TowerSelectMenu _towerSelectMenu;
	public TowerSelectMenu TowerSelectMenu
	{
		get
		{
			if(_towerSelectMenu == null)
			{
				_towerSelectMenu = new GameObject("Tower Select Menu").AddComponent<TowerSelectMenu>();
				_towerSelectMenu.MyTransform.parent = MyTransform;
				_towerSelectMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _towerSelectMenu;
		}
	}


	[SerializeField]
	private OptionsMenu _optionsMenu;
	public OptionsMenu OptionsMenu
	{
		get
		{
			if(_optionsMenu == null)
			{
				_optionsMenu = new GameObject("Options Menu").AddComponent<OptionsMenu>();
				_optionsMenu.MyTransform.parent = MyTransform;
				_optionsMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _optionsMenu;
		}
	}

	[SerializeField]
	private JournalMenu _journalMenu;
	public JournalMenu JournalMenu
	{
		get
		{
			if(_journalMenu == null)
			{
				_journalMenu = new GameObject("Jounal Menu").AddComponent<JournalMenu>();
				_journalMenu.MyTransform.parent = MyTransform;
				_journalMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _journalMenu;
		}
	}

	[SerializeField]
	private QuestPopupMenu _questPopupMenu;
	public QuestPopupMenu QuestPopupMenu
	{
		get
		{
			if(_questPopupMenu == null)
			{
				_questPopupMenu = new GameObject("Quest Popup Menu").AddComponent<QuestPopupMenu>();
				_questPopupMenu.MyTransform.parent = MyTransform;
				_questPopupMenu.MyTransform.localPosition = Vector3.zero;
			}
			return _questPopupMenu;
		}
	}

	[SerializeField]
	private ConfirmationBox _confirmationBox;
	public ConfirmationBox ConfirmationBox
	{
		get
		{
			if(_confirmationBox == null)
			{
				_confirmationBox = new GameObject("Confirmation Box").AddComponent<ConfirmationBox>();
				_confirmationBox.MyTransform.parent = MyTransform;
				_confirmationBox.MyTransform.localPosition = Vector3.zero;
			}
			return _confirmationBox;
		}
	}

	/// <summary>
	/// The gold, play time and credits properties use the same PopupMenu component, but each
	/// property creates and keeps its own object.
	/// </summary>
	[SerializeField]
	private PopupMenu _goldPopupGUI;
	public PopupMenu GoldPopupGUI
	{
		get
		{
			if(_goldPopupGUI == null)
			{
				_goldPopupGUI = new GameObject("Gold GUI").AddComponent<PopupMenu>();
				_goldPopupGUI.MyTransform.parent = MyTransform;
				_goldPopupGUI.MyTransform.localPosition = Vector3.zero;
			}
			return _goldPopupGUI;
		}
	}

	[SerializeField]
	private PopupMenu _playTimePopupGUI;
	public PopupMenu PlayTimePopupGUI
	{
		get
		{
			if(_playTimePopupGUI == null)
			{
				_playTimePopupGUI = new GameObject("Play Time GUI").AddComponent<PopupMenu>();
				_playTimePopupGUI.MyTransform.parent = MyTransform;
				_playTimePopupGUI.MyTransform.localPosition = Vector3.zero;
			}
			return _playTimePopupGUI;
		}
	}


	/// <summary>
	/// Unlike its neighbours, this field is not serialized. The credits popup is therefore always
	/// created at runtime on first access and is never set in the inspector.
	/// </summary>
	private PopupMenu _creditsPopupGUI;
	public PopupMenu CreditsPopupGUI
	{
		get
		{
			if(_creditsPopupGUI == null)
			{
				_creditsPopupGUI = new GameObject("Credits Popup").AddComponent<PopupMenu>();
				_creditsPopupGUI.MyTransform.parent = MyTransform;
				_creditsPopupGUI.MyTransform.localPosition = Vector3.zero;
			}
			return _creditsPopupGUI;
		}
	}

	/// <summary>
	/// The menu that currently receives input. Init and the two switch methods replace it, and the
	/// switch methods expect it to be non-null when called.
	/// </summary>
	[SerializeField]
	private Menu _currentMenu;
	public Menu CurrentMenu{ get { return _currentMenu; } }
	
	/// <summary>
	/// Holds one saved menu. Opening a second popup before closing the first overwrites it, so only
	/// one popup level can be returned from.
	/// </summary>
	[SerializeField]
	private Menu _previousMenu;
	public Menu PreviousMenu{ get { return _previousMenu; } }
	
	/// <summary>
	/// Kept separate from _previousMenu so that a confirmation box opened over a popup does not
	/// lose the popup's return target.
	/// </summary>
	[SerializeField]
	private Menu _beforeConfirmationBoxMenu;

	[SerializeField]
	private int _beforeSwitchMenuIndex = 0;
	public int BeforeSwitchMenuIndex{ get { return _beforeSwitchMenuIndex; } }

	[SerializeField]
	private WSGFade _mirinorFade;
	/// <summary>
	/// The property shares its name with its type, so global:: is needed to reach the static
	/// CreateWSGFade factory instead of recursing into this property. The fade is set up once with
	/// a black colour on the UI layer, anchored upper-left, and then zeroed under the controller.
	/// </summary>
	public WSGFade WSGFade
	{
		get
		{
			if(_mirinorFade == null)
			{
				 _mirinorFade = global::WSGFade.CreateWSGFade();
				_mirinorFade.MyTransform.parent = MyTransform;

				_mirinorFade.Init("GUI01_whitesquare", "PopupUI", 900, Color.black, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.UpperLeft);
				_mirinorFade.MyTransform.localPosition = Vector3.zero;
			}
			return _mirinorFade;
		}
	}

	private WSGSprite _cgSpr;
	private WSGCooldown _cgCD;
	private WSGSprite _hallwayRightArrow = null;
	private WSGSprite _hallwayLeftArrow = null;
	private WSGSprite _hallwayUpArrow = null;
	private WSGSprite _hallwayRightArrowHighlight = null;
	private WSGSprite _hallwayLeftArrowHighlight = null;
	private WSGSprite _hallwayUpArrowHighlight = null;
	private WSGSprite _curHallwayArrow = null;
	/// <summary>
	/// Returns the runtime type name of the current menu, or an empty string when no menu is set,
	/// so callers can compare names without checking for null.
	/// </summary>
	public string CurrentMenuTypeString
	{
		get { return (_currentMenu == null) ? string.Empty : _currentMenu.GetType().ToString(); }
	}
	public string PreviousMenuTypeString
	{
		get { return (_previousMenu == null) ? string.Empty : _previousMenu.GetType().ToString(); }
	}
	[SerializeField]
	private bool _disableUpdate;
	public bool DisableUpdate
	{
		get { return _disableUpdate; }
		set { _disableUpdate = value; }
	}
	[SerializeField]
	protected HelpToolTip _helpTooltip;
	/// <summary>
	/// Built through HelpToolTip's own factory on first access, then parented and zeroed like the
	/// menus.
	/// </summary>
	public HelpToolTip helpTooltip
	{
		get
		{
			if(_helpTooltip == null)
			{
				_helpTooltip = HelpToolTip.CreateHelpToolTip();
				_helpTooltip.MyTransform.parent = MyTransform;
				_helpTooltip.MyTransform.localPosition = Vector3.zero;
			}
			return _helpTooltip;
		}
	}
	[SerializeField]
	private EnemyRow _enemyRow;
	public EnemyRow enemyRow { get { return _enemyRow; } }
	
	[SerializeField]
	private int _enemyRowNumber;
	public int enemyRowNumber { get { return _enemyRowNumber; } }
	
	[SerializeField]
	private bool _isActive = false;
	public bool IsActive{ get { return _isActive; } }
	
	[SerializeField]
	private WSGSlicedSprite _dimSlicedSprite;
	/// <summary>
	/// The dim overlay comes from the utility factory and is parented but not zeroed, so it keeps
	/// the position that factory gives it.
	/// </summary>
	public WSGSlicedSprite DimSlicedSprite
	{
		get
		{
			if(_dimSlicedSprite == null)
			{
				_dimSlicedSprite = DemonRebellionUtility.CreateDimSprite();
				_dimSlicedSprite.MyTransform.parent = MyTransform;
			}
			return _dimSlicedSprite;
		}
	}
	
	[SerializeField]
	private bool _revealCharacterPortraitOnly;
	public bool RevealCharacterPortraitOnly{ get { return _revealCharacterPortraitOnly; } }
	
	[SerializeField]
	private bool _isConfig = false;
	public bool IsConfig{ get { return _isConfig; } }

	/// <summary>
	/// A bitmask with only the UI layer's bit set. For example, a layer number of 8 would give 1
	/// &lt;&lt; 8 = 256.
	/// </summary>
	private int _layerMask;
	MenuMode _menuMode;
	private TowerMenu.TowerMenuItems _currentTowerMenuItem;
	public TowerMenu.TowerMenuItems currentTowerMenuItem{ get { return _currentTowerMenuItem; } }

	/// <summary>
	/// Set by every Init call, including one with an unknown class name.
	/// </summary>
	private bool _stopUpdateOnce = false;

	private bool _disableCharSprite;

	private SaveFile _saveFile;
	
	/// <summary>
	/// A second controller, such as one placed in a newly loaded scene, destroys its whole
	/// GameObject and leaves the first instance in charge. Because the menus are children of the
	/// survivor, DontDestroyOnLoad carries them across scenes as well.
	/// </summary>
	public void Awake()
	{
		if (instance != null && instance != this)
			Destroy(gameObject);
		else
		{
			instance = this;
			MyTransform.localPosition = new Vector3(0f, 1080f, 0f);
			_layerMask = 1 << DemonRebellionStatic.GAMEOBJECT_UI_LAYER;
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// className must match a case exactly. An unknown name only prints a message, but _menuMode,
	/// _isActive and _stopUpdateOnce have already been changed and _currentMenu stays as it was.
	/// Each case that then writes MenuIndex depends on its init call to leave _currentMenu
	/// non-null.
	/// </summary>
	public void Init(string className, MenuMode menuMode = MenuMode.READ_WRITE, string extraInstruction = "")
	{
		_menuMode = menuMode;
		_isActive = true;
		_stopUpdateOnce = true;
		switch(className)
		{
		case "TowerMenu":
			InitTowerMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "ProfileMenu":
			// The field is checked directly instead of the CharSprite property, because reading
			// the property would create an empty sprite and skip the random portrait.
			if(_charSprite == null)
				ShowRandomCharSprite("UI", 0);
			InitProfileMenu();
			// A positive BackIndex brings the profile menu back to a stored row. Zero or a
			// negative value starts it at the first row.
			if(ProfileMenu.BackIndex > 0)
				_currentMenu.MenuIndex = ProfileMenu.BackIndex;
			else
				_currentMenu.MenuIndex = 0;
			break;
		// The map menu always gets a fresh random portrait. It is the only case that leaves
		// MenuIndex as its init call set it.
		case "MapMenu":
			ShowRandomCharSprite("UI", 0);
			InitMapMenu();
			break;
		case "BattleMenu":
			InitBattleMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "StatusMenu":
			InitStatusMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "EquipMenu":
			InitEquipMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "ItemMenu":
			// Only the item, shop, inn and headquarters inits receive extraInstruction. The other
			// cases ignore it.
			InitItemMenu(extraInstruction);
			_currentMenu.MenuIndex = 0;
			break;
		case "SkillMenu":
			InitSkillMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "UpgradeSkillMenu":
			InitUpgradeSkillMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "UpgradeStatMenu":
			InitUpgradeStatMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "WorldMapMenu":
			InitWorldMapMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "TownMenu":
			InitTownMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "PandemoniumMenu":
			InitPandemoniumMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "ShopMenu":
			InitShopMenu(extraInstruction);
			_currentMenu.MenuIndex = 0;
			break;
		case "InnMenu":
			InitInnMenu(extraInstruction);
			_currentMenu.MenuIndex = 0;
			break;
		case "HeadquartersMenu":
			InitHeadquartersMenu(extraInstruction);
			_currentMenu.MenuIndex = 0;
			break;
		case "EXPRewardScreen":
			InitEXPRewardScreen();
			_currentMenu.MenuIndex = 0;
			break;
		case "TowerSelectMenu":
			InitTowerSelectMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "OptionsMenu":
			InitOptionsMenu();
			_currentMenu.MenuIndex = 0;
			break;
		case "JournalMenu":
			InitJournalMenu();
			_currentMenu.MenuIndex = 0;
			break;
		default:
			print("Not implemented? " + className);
			break;
		}
	}

	/// <summary>
	/// With true, the current menu's popupMenu becomes current at index 0 and the current menu is
	/// saved for the return. With false, the popup is deactivated and the saved menu is restored,
	/// but only if one exists.
	/// </summary>
	public void SwitchMenuToPopup(bool switchToPopupMenu = true)
	{
		if(switchToPopupMenu)
		{
			_previousMenu = _currentMenu;
			// CurrentMenu.popupMenu must be set on the current menu; the following MenuIndex write
			// needs a non-null popup.
			_currentMenu = CurrentMenu.popupMenu;
			_currentMenu.MenuIndex = 0;
		}
		else
		{
			if(_previousMenu != null)
			{
				_currentMenu.DeActivateMenu();
				_currentMenu = _previousMenu;
				// Writes the restored menu's own index back, so it keeps the row it had before the
				// popup opened while the assignment still runs.
				_currentMenu.MenuIndex = _currentMenu.MenuIndex;
				// Clearing the slot makes a second call with false log an error instead of
				// restoring the same menu twice.
				_previousMenu = null;
			}
			else
			{
				Debug.LogError("SwitchMenuToPopup() - No previous menu.");
			}
		}
	}
	
	/// <summary>
	/// Works like the popup switch but uses its own slot and the shared ConfirmationBox. Closing
	/// uses CloseMenu on the box, not DeActivateMenu.
	/// </summary>
	public void SwitchToConfirmationBox(bool switchToConfirmationBox)
	{
		if(switchToConfirmationBox)
		{
			_beforeConfirmationBoxMenu = _currentMenu;
			_currentMenu = ConfirmationBox;
			// The box always opens on its first option.
			_currentMenu.MenuIndex = 0;
		}
		else 
		{
			if(_beforeConfirmationBoxMenu != null)
			{
				_currentMenu.CloseMenu();

				// The menu restored here is the one that was current when the box opened, which
				// may be a popup whose return target is still in _previousMenu.
				_currentMenu = _beforeConfirmationBoxMenu;
				_currentMenu.MenuIndex = _currentMenu.MenuIndex;
				
				// Clearing the slot makes a repeated close do nothing.
				_beforeConfirmationBoxMenu = null;
			}
			else
			{
			}
		}
	}
}
