/*
 * Keeps a single persistent object that holds run-wide state: the active TowerController, level
 * theme and battle flags. It also loads the configuration settings on first use and checks every
 * menu input. Instance finds or creates the object, and Awake destroys duplicates and keeps the
 * survivor across scene loads. Confirm, escape and directional presses each pass through a
 * cooldown: a Pressed method returns true only while its cooldown is ready, then sets it to max,
 * and Update advances a cooldown only on frames without that input. Room and floor navigation
 * passes the work on to TowerController, resets the player's position and plays door or error
 * sounds.
 */
using System;
using UnityEngine;

public class DemonRebellion : MonoBehaviour
{
	/// <summary>
	/// Set by the Instance lookup or by Awake, and cleared in OnApplicationQuit.
	/// </summary>
	private static DemonRebellion instance;

	/// <summary>
	/// These constants repeat the matching DemonRebellionStatic values under the names this class
	/// exposes.
	/// </summary>
	public const string UI_LAYER_STRING = DemonRebellionStatic.UI_SORT_LAYER;
	public const string POPUP_UI_LAYER_STRING = DemonRebellionStatic.POPUP_UI_SORT_LAYER;
	public const int CHAT_OPTION_LAYER = DemonRebellionStatic.GAMEOBJECT_UI_LAYER;
	public const string SPECIAL_FONT_ASSET = DemonRebellionStatic.MENU_ITEM_FONT;
	public const string SPECIAL_FONT_ASSET_MB = DemonRebellionStatic.DAMAGE_FONT;

	private WSDCWSettings configSettings;

	public TowerController TowerController;

	public Location CurrentLocation;

	public LevelTheme TowerLevelTheme;

	public bool IsCastle;

	public bool OptionHasChanged;

	public bool IsPaused;

	public bool RanAway;

	public bool CanEscapeFromBattle;

	public bool MakeNewMap;

	public bool IsFirstLoadToTower;

	public bool EventFight;

	public GameEventType EventFightType;

	public bool EndExtraShop;

	/// <summary>
	/// There is a separate cooldown for each input group, so confirm, escape and the four
	/// directions are gated independently.
	/// </summary>
	private WSGCooldown _escapeKeyCD = new WSGCooldown(0f, 0.01f);

	private WSGCooldown _confirmKeyCD = new WSGCooldown(0f, 0.01f);

	private WSGCooldown _dpadKeyCD = new WSGCooldown(0f, 0.01f);

	private Camera _guiCamera;

	public static DemonRebellion Instance
	{
		get
		{
			// Lookup order is the cached field, then a scene object named "DemonRebellion", then a
			// new object. If an object with that name exists but lacks this component,
			// GetComponent returns null and so does Instance.
			if (DemonRebellion.instance == null)
			{
				GameObject gameObject = GameObject.Find("DemonRebellion");
				if (gameObject == null)
				{
					DemonRebellion.instance = new GameObject("DemonRebellion").AddComponent<DemonRebellion>();
					DemonRebellion.instance.transform.position = Vector3.zero;
				}
				else
				{
					DemonRebellion.instance = gameObject.GetComponent<DemonRebellion>();
				}
			}
			return DemonRebellion.instance;
		}
	}

	public WSDCWSettings ConfigSettings
	{
		get
		{
			// Settings are read through LoadGameOptions on first access and cached for the rest of
			// the session.
			if (this.configSettings == null)
			{
				this.configSettings = WSDCWSettings.LoadGameOptions();
			}
			return this.configSettings;
		}
	}

	public int PlayerDestinationNumber
	{
		get
		{
			return this.TowerController.destinationNumber;
		}
	}

	public int PlayerMapDestinationIndex
	{
		get
		{
			// The index is one less than the destination number, so destination 1 maps to index 0.
			return this.PlayerDestinationNumber - 1;
		}
	}

	public RoomNode PlayerCurrentRoom
	{
		get
		{
			return this.TowerController.currentRoomNode;
		}
	}

	public TowerDestination PlayerTowerDestination
	{
		get
		{
			// Only this getter checks for a missing TowerController; the other tower getters
			// require one to be set.
			if (this.TowerController == null)
			{
				return TowerDestination.NOT_IN_TOWER;
			}
			return this.TowerController.towerDestination;
		}
	}

	public float MaxHallwayLengthXPos
	{
		get
		{
			return 7680f;
		}
	}

	public int FloorNumber
	{
		get
		{
			return this.TowerController.CurrentFloorNumber;
		}
	}

	public bool IsEscapeKeyReady
	{
		get
		{
			return this._escapeKeyCD.IsReady();
		}
	}

	public bool IsConfirmKeyReady
	{
		get
		{
			return this._confirmKeyCD.IsReady();
		}
	}

	public bool IsDPadKeyReady
	{
		get
		{
			return this._dpadKeyCD.IsReady();
		}
	}

	public Camera GUICamera
	{
		get
		{
			// The camera is found by the "GUICamera" tag once; on that first lookup the configured
			// auto-scale mode is copied onto its tk2dCamera, if it has one.
			if (this._guiCamera == null)
			{
				this._guiCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
				if (this._guiCamera != null)
				{
					tk2dCamera component = this._guiCamera.GetComponent<tk2dCamera>();
					if (component != null)
					{
						component.CurrentResolutionOverride.autoScaleMode = this.ConfigSettings.scaleMode;
					}
				}
			}
			return this._guiCamera;
		}
	}

	public void Awake()
	{
		// This runs before the duplicate check, so even an instance about to be destroyed resets
		// the player's position when no PlayerController object exists.
		GameObject gameObject = GameObject.Find("PlayerController");
		if (gameObject == null)
		{
			PlayerController.Instance.ResetPosition();
		}
		if (DemonRebellion.instance != null && DemonRebellion.instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		DemonRebellion.instance = this;
		this.OptionHasChanged = false;
		this.RanAway = false;
		this.EndExtraShop = true;
		WSGTextMesh.defaultColor = DemonRebellionStatic.MENU_ITEM_COLOR;
		// Only the surviving instance is kept across scene loads.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Start()
	{
		// The resolution is changed only when the override is enabled and the screen size differs
		// from it; the current fullscreen state is kept.
		if (!this.ConfigSettings.Enable_Custom_Resolution_Override)
		{
			return;
		}
		if (Screen.width != this.ConfigSettings.Custom_Resolution_Override_Width || Screen.height != this.ConfigSettings.Custom_Resolution_Override_Height)
		{
			Screen.SetResolution(this.ConfigSettings.Custom_Resolution_Override_Width, this.ConfigSettings.Custom_Resolution_Override_Height, Screen.fullScreen);
		}
	}

	public void Update()
	{
		this.UpdateDPadCD();
		// The escape cooldown advances only on frames where none of the four escape inputs went
		// down: Escape, the configured back key, the controller escape button and the right mouse
		// button.
		if (!Input.GetKeyDown(KeyCode.Escape) && !Input.GetKeyDown(this.ConfigSettings.KM_BackKey) && !Input.GetButtonDown(this.ConfigSettings.ControllerEscapeKey()) && !Input.GetMouseButtonDown(1) && !this._escapeKeyCD.IsReady())
		{
			this._escapeKeyCD.UpdateCD();
		}
		if (!Input.GetKeyDown(KeyCode.Return) && !Input.GetKeyDown(this.ConfigSettings.KM_ConfirmKey) && !Input.GetButtonDown(this.ConfigSettings.ControllerConfirmKey()) && !Input.GetMouseButtonDown(0) && !this._confirmKeyCD.IsReady())
		{
			this._confirmKeyCD.UpdateCD();
		}
	}

	private void UpdateDPadCD()
	{
		// All four axes must be exactly zero for the directional cooldown to advance. While a
		// stick or d-pad stays tilted the cooldown stays not ready, so each tilt counts as a
		// single press.
		if (Input.GetAxis(this.ConfigSettings.GetDPadX()) == 0f && Input.GetAxis(this.ConfigSettings.GetDPadY()) == 0f && Input.GetAxis(this.ConfigSettings.GetVerticalAxis()) == 0f && Input.GetAxis(this.ConfigSettings.GetHorizontalAxis()) == 0f && !this._dpadKeyCD.IsReady())
		{
			this._dpadKeyCD.UpdateCD();
		}
	}

	public bool PressedConfirmKey()
	{
		// The confirm input must go down this frame while the cooldown is ready. If two callers
		// check in the same frame, only the first gets true, because it sets the cooldown to max.
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(this.ConfigSettings.KM_ConfirmKey) || Input.GetButtonDown(this.ConfigSettings.ControllerConfirmKey()) || Input.GetMouseButtonDown(0))
		{
			if (this.IsConfirmKeyReady)
			{
				this._confirmKeyCD.SetCDToMax();
				return true;
			}
		}
		return false;
	}

	public bool PressedEscapeKey()
	{
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(this.ConfigSettings.KM_BackKey) || Input.GetButtonDown(this.ConfigSettings.ControllerEscapeKey()) || Input.GetMouseButtonDown(1))
		{
			if (this.IsEscapeKeyReady)
			{
				this._escapeKeyCD.SetCDToMax();
				return true;
			}
		}
		return false;
	}

	public bool PressedRightKey(bool singlePressOnly = true)
	{
		// With singlePressOnly, a key going down or a positive axis counts only if the shared
		// directional cooldown is ready, and that use blocks all four directions until the axes
		// return to zero. Without it, a held key or any positive axis returns true every frame and
		// leaves the cooldown alone.
		if ((singlePressOnly ? Input.GetKeyDown(this.ConfigSettings.KM_RightKey) : Input.GetKey(this.ConfigSettings.KM_RightKey)) || Input.GetAxis(this.ConfigSettings.GetDPadX()) > 0f || Input.GetAxis(this.ConfigSettings.GetHorizontalAxis()) > 0f)
		{
			if (singlePressOnly && this._dpadKeyCD.IsReady())
			{
				this._dpadKeyCD.SetCDToMax();
				return true;
			}
			if (!singlePressOnly)
			{
				return true;
			}
		}
		return false;
	}

	public bool PressedUpKey(bool singlePressOnly = true)
	{
		// Same as PressedRightKey, but up is a positive value on the vertical d-pad or vertical
		// axis.
		if ((singlePressOnly ? Input.GetKeyDown(this.ConfigSettings.KM_UpKey) : Input.GetKey(this.ConfigSettings.KM_UpKey)) || Input.GetAxis(this.ConfigSettings.GetDPadY()) > 0f || Input.GetAxis(this.ConfigSettings.GetVerticalAxis()) > 0f)
		{
			if (singlePressOnly && this._dpadKeyCD.IsReady())
			{
				this._dpadKeyCD.SetCDToMax();
				return true;
			}
			if (!singlePressOnly)
			{
				return true;
			}
		}
		return false;
	}

	public bool PressedDownKey(bool singlePressOnly = true)
	{
		// Same as PressedRightKey, but down is a negative value on the vertical axes.
		if ((singlePressOnly ? Input.GetKeyDown(this.ConfigSettings.KM_DownKey) : Input.GetKey(this.ConfigSettings.KM_DownKey)) || Input.GetAxis(this.ConfigSettings.GetDPadY()) < 0f || Input.GetAxis(this.ConfigSettings.GetVerticalAxis()) < 0f)
		{
			if (singlePressOnly && this._dpadKeyCD.IsReady())
			{
				this._dpadKeyCD.SetCDToMax();
				return true;
			}
			if (!singlePressOnly)
			{
				return true;
			}
		}
		return false;
	}

	public bool PressedLeftKey(bool singlePressOnly = true)
	{
		// Same as PressedRightKey, but left is a negative value on the horizontal axes.
		if ((singlePressOnly ? Input.GetKeyDown(this.ConfigSettings.KM_LeftKey) : Input.GetKey(this.ConfigSettings.KM_LeftKey)) || Input.GetAxis(this.ConfigSettings.GetDPadX()) < 0f || Input.GetAxis(this.ConfigSettings.GetHorizontalAxis()) < 0f)
		{
			if (singlePressOnly && this._dpadKeyCD.IsReady())
			{
				this._dpadKeyCD.SetCDToMax();
				return true;
			}
			if (!singlePressOnly)
			{
				return true;
			}
		}
		return false;
	}

	private void OnApplicationQuit()
	{
		// Options are written back only when something flagged a change during the session.
		if (this.OptionHasChanged)
		{
			this.configSettings.SaveGameOptions();
		}
		DemonRebellion.instance = null;
	}

	public bool MoveToNextRoom(int nextRoomNumber)
	{
		// A rejected room changes nothing and only plays the error sound.
		if (this.TowerController.ValidateNextRoom(nextRoomNumber))
		{
			this.TowerController.MoveInToHallway(nextRoomNumber);
			PlayerController.Instance.ResetPosition();
			return true;
		}
		WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
		return false;
	}

	public bool FastTravelToRoom(int nextRoomNumber)
	{
		if (this.TowerController.ValidateFastTravelRoom(nextRoomNumber))
		{
			this.TowerController.EnterRoom(nextRoomNumber);
			PlayerController.Instance.ResetPosition();
			return true;
		}
		// The tooltip names the same-room case; any other rejection is reported as an unvisited
		// room.
		if (this.PlayerCurrentRoom != null && this.PlayerCurrentRoom.roomNumber == nextRoomNumber)
		{
			MenuController.Instance.InitHelpToolTip("You can't fast travel to the same room.");
		}
		else
		{
			MenuController.Instance.InitHelpToolTip("You can't fast travel to an unvisited room.");
		}
		WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, false);
		return false;
	}

	public void EnterPreviousRoom()
	{
		this.TowerController.EnterPreviousRoom();
		PlayerController.Instance.ResetPosition();
		// Going back also reopens the tower menu in READ_WRITE mode with an empty argument.
		MenuController.Instance.Init(typeof(TowerMenu).ToString(), MenuMode.READ_WRITE, string.Empty);
		this.PlayDoorSound();
	}

	public bool HaveMindysArcOnSteam()
	{
		// Asks Steamworks whether the current user is subscribed to the app with this id.
		Steamworks.AppId_t appId = new Steamworks.AppId_t(331390U);
		return Steamworks.SteamApps.BIsSubscribedApp(appId);
	}

	public void EnterNextRoom()
	{
		// The event returned for the room just entered is handed straight to InitGameEvent.
		GameEvent gameEvent = this.TowerController.EnterNextRoom();
		PlayerController.Instance.ResetPosition();
		this.InitGameEvent(gameEvent);
		this.PlayDoorSound();
	}

	public GameEvent GetNextRoomGameEvent()
	{
		return this.TowerController.GetNextRoomGameEvent();
	}

	public void MoveToNextFloor(int floorNumber = -1)
	{
		// The default of -1 means the next floor, so from floor 3 the player moves to floor 4.
		if (floorNumber == -1)
		{
			this.TowerController.MoveToFloor(this.TowerController.CurrentFloorNumber + 1);
			return;
		}
		this.TowerController.MoveToFloor(floorNumber);
	}

	public void ExitTower()
	{
		// With the controller cleared, PlayerTowerDestination reports NOT_IN_TOWER.
		this.TowerController = null;
	}

	public void InitGameEvent(GameEvent gameEvent)
	{
		// An event that is already complete only triggers a recheck of events.
		if (gameEvent.isEventComplete)
		{
			EventManager.Instance.CheckEvents();
			return;
		}
		if (gameEvent.gameEventType == GameEventType.BATTLE || gameEvent.gameEventType == GameEventType.BOSS)
		{
			// A battle or boss event with no characters is treated like a non-combat room: the
			// room is completed at once.
			if (gameEvent.characters == null || gameEvent.characters.Count == 0)
			{
				this.TowerController.CompleteRoom();
				EventManager.Instance.CheckEvents();
				return;
			}
			// Enemies are queued together with their positions before spawning; room completion is
			// not triggered here.
			EnemyManager.Instance.AddCharacters(gameEvent.characters, gameEvent.characterPositions);
			EnemyManager.Instance.SpawnEnemies();
		}
		else
		{
			this.TowerController.CompleteRoom();
			EventManager.Instance.CheckEvents();
		}
	}

	public void LoadLevel(string sceneName)
	{
		// The player's position is reset before the scene changes.
		PlayerController.Instance.ResetPosition();
		UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
	}

	public string GetChestImageName(bool isChestOpened, LevelTheme whatTheme)
	{
		if (whatTheme == LevelTheme.ELF)
		{
			if (!isChestOpened)
			{
				return "E1_Chest_Closed";
			}
			return "E1_Chest_Open";
		}
		else if (whatTheme == LevelTheme.FIRE)
		{
			if (!isChestOpened)
			{
				return "F2_Closed_Chest";
			}
			return "F2_Opened_Chest";
		}
		else
		{
			// Any theme other than ELF and FIRE uses the CL1 chest images.
			if (!isChestOpened)
			{
				return "CL1_Closed_Chest";
			}
			return "CL1_Opened_Chest";
		}
	}

	public void PlayDoorSound(LevelTheme theme)
	{
		// Every theme branch plays the same wooden door clip with the same arguments.
		if (theme == LevelTheme.ELF)
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_door_wood_open, DemonRebellion.Instance.ConfigSettings.sfx_door_wood_open, false, false, true);
			return;
		}
		if (theme == LevelTheme.FIRE)
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_door_wood_open, DemonRebellion.Instance.ConfigSettings.sfx_door_wood_open, false, false, true);
			return;
		}
		WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_door_wood_open, DemonRebellion.Instance.ConfigSettings.sfx_door_wood_open, false, false, true);
	}

	public void PlayDoorSound()
	{
		this.PlayDoorSound(this.TowerLevelTheme);
	}
}
