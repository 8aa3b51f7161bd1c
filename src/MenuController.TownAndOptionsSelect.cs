/*
 * Turns the chosen item of the town, Pandemonium, shop, inn, headquarters, tower, options and
 * journal menus into a location change, level load, submenu or popup. Most moves run in two
 * stages. The select handler subscribes a callback to the static WSGFade.fadeOutCompleteEvent and
 * starts a 0.5-second fade out. The callback first unsubscribes itself, then sets
 * DemonRebellion.Instance.CurrentLocation and either loads a level or closes the menu, runs
 * EventManager checks and fades back in. The options handlers share _isConfig and _currentMenu
 * with CloseConfig, which stays subscribed to OptionsMenu.configSuccessEvent while a setting is
 * being edited.
 */
using UnityEngine;
using DG.Tweening;

public partial class MenuController : MonoBehaviour {
	/// <summary>
	/// Picks the town location from the first condition that matches. With no living party member,
	/// the Inn wins over every quest rule, so the order of these checks decides where a wiped party
	/// lands.
	/// </summary>
	private void OnExitToTownSelect() {
		// The fade event is static and multicast, so a subscription left in place would fire this
		// handler again on any later fade out.
		WSGFade.fadeOutCompleteEvent -= OnExitToTownSelect;

		if(PlayerController.Instance.alivePartyMembers.Count == 0) {
			DemonRebellion.Instance.CurrentLocation = Location.Inn;
		}
		else if(PlayerController.Instance.currentQuest != null && PlayerController.Instance.currentQuest.questID == Quest.QuestID.DEFEND_THE_GATE) {
			DemonRebellion.Instance.CurrentLocation = Location.Inn;
		}
		else if(PlayerController.Instance.currentQuest != null && PlayerController.Instance.currentQuest.questID == Quest.QuestID.SAVE_NIXI && PlayerController.Instance.playerData.HasSeenEvent(ConvoKeys.SAVE_NIXI_00101)) {
			DemonRebellion.Instance.CurrentLocation = Location.Inn;
		}
		else if(PlayerController.Instance.currentQuest != null && PlayerController.Instance.currentQuest.questID == Quest.QuestID.A_STRANGE_INCARNATE && PlayerController.Instance.playerData.HasSeenEvent(ConvoKeys.NEW_INCARNATE_02000)) {
			DemonRebellion.Instance.CurrentLocation = Location.Plaza;
		}
		else if(PlayerController.Instance.currentQuest != null && PlayerController.Instance.currentQuest.questID == Quest.QuestID.FIND_THE_MEDICINE && PlayerController.Instance.playerData.HasSeenEvent(ConvoKeys.MEDICINE_00001)) {
			DemonRebellion.Instance.CurrentLocation = Location.Headquarters;
		}
		else if(!PlayerController.Instance.playerData.HasSeenEvent(ConvoKeys.END_00218)) {
			Quest battleQuest = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);
			if(battleQuest != null && battleQuest.IsCompleted) {
				DemonRebellion.Instance.CurrentLocation = Location.Inn;
				ChangeBGImage("Inn");
			}
			else {
				DemonRebellion.Instance.CurrentLocation = Location.Plaza;
			}
		}
		else {
			DemonRebellion.Instance.CurrentLocation = Location.Plaza;
		}

		// This runs for every branch above, before the town level is loaded.
		PlayerController.Instance.RemoveDemonGodStuff();
		DemonRebellion.Instance.LoadLevel("town");
	}

	private void OnExitToTowerSelect() {
		WSGFade.fadeOutCompleteEvent -= OnExitToTowerSelect;
		DemonRebellion.Instance.CurrentLocation = Location.Tower;
		// The tower is the only exit here that clears IsCastle before loading its level.
		DemonRebellion.Instance.IsCastle = false;
		DemonRebellion.Instance.LoadLevel("elf_floor");
	}

	private void OnExitToPandemoniumEntranceSelect() {
		WSGFade.fadeOutCompleteEvent -= OnExitToPandemoniumEntranceSelect;
		DemonRebellion.Instance.CurrentLocation = Location.Pandemonium_Entrance;
		DemonRebellion.Instance.LoadLevel("town");
	}

	private void OnExitToBlackMarketSelect() {
		WSGFade.fadeOutCompleteEvent -= OnExitToBlackMarketSelect;
		DemonRebellion.Instance.CurrentLocation = Location.Black_Market;
		DemonRebellion.Instance.LoadLevel("town");
	}

	private void OnExitToBattlegroundSelect() {
		WSGFade.fadeOutCompleteEvent -= OnExitToBattlegroundSelect;
		DemonRebellion.Instance.CurrentLocation = Location.Battleground;
		DemonRebellion.Instance.LoadLevel("battle_map");
	}

	/// <summary>
	/// An empty menuCommand falls back to the highlighted item's IDString. Callers can therefore
	/// run a command by its ID or from the current selection.
	/// </summary>
	public void OnTownMenuSelect(string menuCommand = "") {
		if(string.IsNullOrEmpty(menuCommand)) {
			menuCommand = _townMenu.GetCurrentlySelectedTextMenu().IDString;
		}
		switch(menuCommand) {
		// Chat and Profile act at once. Every other command waits for the fade out, and its
		// callback does the work.
		case "Chat":
			TownMenu.InitChatPopup();
			SwitchMenuToPopup();
			break;
		case "DefendGate":
			WSGFade.fadeOutCompleteEvent += OnDefendGateSelect;
			WSGFade.FadeOut(0.5f);
			break;
		case "Profile":
			CloseMenu();
			Init(typeof(ProfileMenu).ToString(), MenuMode.READ_WRITE);
			break;
		case "Store":
			WSGFade.fadeOutCompleteEvent += OnShopSelect;
			WSGFade.FadeOut(0.5f);
			break;
		case "Inn":
			WSGFade.fadeOutCompleteEvent += OnInnSelect;
			WSGFade.FadeOut(0.5f);
			break;
		case "Headquarters":
			WSGFade.fadeOutCompleteEvent += OnHeadquartersSelect;
			WSGFade.FadeOut(0.5f);
			break;
		case "WorldMap":
			WSGFade.fadeOutCompleteEvent += OnExitToWorldMapSelect;
			WSGFade.FadeOut(0.5f);
			break;
		default:
			print("Could not find: " + _townMenu.GetCurrentlySelectedTextMenu().IDString);
			break;
		}
	}

	/// <summary>
	/// Moves within the current scene close the menu, set the location and run CheckEvents while
	/// the screen is still dark, then fade back in. OnInnSelect, OnShopSelect and
	/// OnHeadquartersSelect repeat this with a different location.
	/// </summary>
	private void OnDefendGateSelect() {
		WSGFade.fadeOutCompleteEvent -= OnDefendGateSelect;
		CloseMenu();
		DemonRebellion.Instance.CurrentLocation = Location.Rebellion_Entrance;
		EventManager.Instance.CheckEvents();
		WSGFade.FadeIn(0.5f);
	}

	private void OnInnSelect() {
		WSGFade.fadeOutCompleteEvent -= OnInnSelect;
		CloseMenu();
		DemonRebellion.Instance.CurrentLocation = Location.Inn;
		EventManager.Instance.CheckEvents();
		WSGFade.FadeIn(0.5f);
	}

	private void OnShopSelect() {
		WSGFade.fadeOutCompleteEvent -= OnShopSelect;
		CloseMenu();
		DemonRebellion.Instance.CurrentLocation = Location.Shop;
		EventManager.Instance.CheckEvents();
		WSGFade.FadeIn(0.5f);
	}

	private void OnHeadquartersSelect() {
		WSGFade.fadeOutCompleteEvent -= OnHeadquartersSelect;
		CloseMenu();
		DemonRebellion.Instance.CurrentLocation = Location.Headquarters;
		EventManager.Instance.CheckEvents();
		WSGFade.FadeIn(0.5f);
	}

	/// <summary>
	/// Sets the location before LoadLevel and recycles the background image afterwards.
	/// </summary>
	private void OnExitToWorldMapSelect() {
		WSGFade.fadeOutCompleteEvent -= OnExitToWorldMapSelect;
		DemonRebellion.Instance.CurrentLocation = Location.World_Map;
		DemonRebellion.Instance.LoadLevel("world_map");
		RecycleBGImage();
	}

	/// <summary>
	/// Uses the same fallback to the highlighted ID as OnTownMenuSelect. Only WorldMap waits for a
	/// fade; the other commands swap menus at once.
	/// </summary>
	public void OnPandemoniumMenuSelect(string menuCommand = "") {
		if(string.IsNullOrEmpty(menuCommand)) {
			menuCommand = _pandemoniumMenu.GetCurrentlySelectedTextMenu().IDString;
		}
		switch(menuCommand) {
		case "Chat":
			PandemoniumMenu.InitChatPopup();
			SwitchMenuToPopup();
			break;
		case "Profile":
			CloseMenu();
			Init(typeof(ProfileMenu).ToString(), MenuMode.READ_WRITE);
			break;
		case "EnterCastle":
			CloseMenu();
			// The castle check runs as a coroutine started on this MonoBehaviour, so its lifetime
			// is tied to this component.
			StartCoroutine(EventManager.Instance.CheckEnterCastleEvents());
			break;
		case "Rest":
			CloseMenu();
			Init(typeof(InnMenu).ToString(), MenuMode.READ_WRITE);
			break;
		case "Shop":
			CloseMenu();
			// The owner name is passed as a string. OnShopMenuSelect later branches on
			// ShopMenu.shopOwner to pick each owner's lines.
			Init(typeof(ShopMenu).ToString(), MenuMode.READ_WRITE, CharacterNames.Store_Lady.ToString());
			break;
		case "WorldMap":
			WSGFade.fadeOutCompleteEvent += OnExitToWorldMapSelect;
			WSGFade.FadeOut(0.5f);
			break;
		default:
			print("Could not find: " + _pandemoniumMenu.GetCurrentlySelectedTextMenu().IDString);
			break;
		}
	}

	/// <summary>
	/// Each command picks a conversation by ShopMenu.shopOwner. An owner with no matching branch
	/// only gets a printed message, and the sell or buy menu still opens after it.
	/// </summary>
	public void OnShopMenuSelect(string menuCommand = "") {
		if(string.IsNullOrEmpty(menuCommand)) {
			menuCommand = _shopMenu.GetCurrentlySelectedTextMenu().IDString;
		}

		switch(menuCommand) {
		case "Sell":
			CloseMenu(false);
			// Each owner has its own opening line for selling.
			if(ShopMenu.shopOwner == CharacterNames.Lily) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.LILY_SHOP_00003));
			}
			else if(ShopMenu.shopOwner == CharacterNames.Store_Lady) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.STORE_LADY_00003));
			}
			else if(ShopMenu.shopOwner == CharacterNames.Rebellion_Guard_F) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.REBELLION_SHOP_00003));
			}
			else if(ShopMenu.shopOwner == CharacterNames.Pandemonium_Guard_M) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.BMARKET_SHOP_00003));
			}
			else {
				print(ShopMenu.shopOwner.ToString() + " not implemented?");
			}
			// The sell menu opens after the chat has been started, whichever branch ran.
			ShopMenu.InitSellMenu();
			break;
		case "Buy":
			CloseMenu(false);
			if(ShopMenu.shopOwner == CharacterNames.Lily) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.LILY_SHOP_00004));
			}
			else if(ShopMenu.shopOwner == CharacterNames.Store_Lady) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.STORE_LADY_00002));
			}
			else if(ShopMenu.shopOwner == CharacterNames.Rebellion_Guard_F) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.REBELLION_SHOP_00004));
			}
			else if(ShopMenu.shopOwner == CharacterNames.Pandemonium_Guard_M) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.BMARKET_SHOP_00004));
			}
			else if(ShopMenu.shopOwner == CharacterNames.Rebellion_Guard_M) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.RANDOM_NPC_11));
			}
			else {
				print(ShopMenu.shopOwner.ToString() + " not implemented?");
			}
			ShopMenu.InitBuyMenu();
			break;
		// Only three owners start a conversation here. For any other owner the menu just closes.
		case "Chat":
			CloseMenu(false);
			if(ShopMenu.shopOwner == CharacterNames.Lily) {
				EventManager.Instance.CheckConvos(CharacterNames.Lily, "shop");
			}
			else if(ShopMenu.shopOwner == CharacterNames.Store_Lady) {
				EventManager.Instance.CheckConvos(CharacterNames.Store_Lady, string.Empty);
			}
			else if(ShopMenu.shopOwner == CharacterNames.Rebellion_Guard_F) {
				EventManager.Instance.CheckConvos(CharacterNames.Rebellion_Guard_F, "shop");
			}
			break;
		// The farewell chat starts, then the fade out queues OnExitBackToTownSelect.
		case "Exit":
			if(ShopMenu.shopOwner == CharacterNames.Lily) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.LILY_SHOP_00005));
			}
			else if(ShopMenu.shopOwner == CharacterNames.Store_Lady) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.STORE_LADY_00006));
			}
			else if(ShopMenu.shopOwner == CharacterNames.Rebellion_Guard_F) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.REBELLION_SHOP_00006));
			}
			else if(ShopMenu.shopOwner == CharacterNames.Pandemonium_Guard_M) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.BMARKET_SHOP_00006));
			}
			else {
				print(ShopMenu.shopOwner.ToString() + " not implemented?");
			}
			WSGFade.fadeOutCompleteEvent += OnExitBackToTownSelect;
			WSGFade.FadeOut(0.5f);
			break;
		// EndExtraShop is set whoever the owner is. For Rebellion_Guard_M the shop only closes;
		// every other owner returns to the Pandemonium menu.
		case "Back":
			DemonRebellion.Instance.EndExtraShop = true;
			if(ShopMenu.shopOwner == CharacterNames.Rebellion_Guard_M) {
				CloseMenu(false);
			}
			else {
				CloseMenu();
				Init(typeof(PandemoniumMenu).ToString(), MenuMode.READ_WRITE);
			}
			break;
		case "WorldMap":
			WSGFade.fadeOutCompleteEvent += OnExitToWorldMapSelect;
			WSGFade.FadeOut(0.5f);
			break;
		default:
			print("Could not find: " + _shopMenu.GetCurrentlySelectedTextMenu().IDString);
			break;
		}
	}

	/// <summary>
	/// extraCommand is not read in this method.
	/// </summary>
	public void OnInnMenuSelect(string menuCommand = "", string extraCommand = "") {
		if(string.IsNullOrEmpty(menuCommand)) {
			menuCommand = _innMenu.GetCurrentlySelectedTextMenu().IDString;
		}
		switch(menuCommand) {
		case "Chat":
			CloseMenu(false);
			EventManager.Instance.CheckConvos(CharacterNames.Nikki, string.Empty);
			break;
		case "Rest":
			InnMenu.SelectRest();
			SwitchMenuToPopup();
			break;
		case "Exit":
			// GetQuest can return null, and the condition below checks both quests for that.
			Quest defendGate = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
			Quest battle = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);
			// && binds tighter than ||, so the inner test reads (gate done and no battle quest) or
			// (battle quest present and unfinished). The farewell plays only when neither holds.
			// Examples: gate done with no battle quest gives silence; a completed battle quest or
			// no quests at all gives the farewell.
			if(!(defendGate != null && defendGate.IsCompleted && battle == null || battle != null && !battle.IsCompleted)) {
				ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.NIKKI_INN_00003));
			}
			WSGFade.fadeOutCompleteEvent += OnExitBackToTownSelect;
			WSGFade.FadeOut(0.5f);
			break;
		case "Back":
			CloseMenu();
			Init(typeof(PandemoniumMenu).ToString(), MenuMode.READ_WRITE);
			break;
		default:
			print("Could not find: " + _innMenu.GetCurrentlySelectedTextMenu().IDString);
			break;
		}
	}

	/// <summary>
	/// The unsubscribe and FadeIn happen only when InnDuration is not Instant. In Instant mode this
	/// only reopens the InnMenu with the "after_rest" argument.
	/// </summary>
	private void OnInnRestSelect() {
		if(DemonRebellion.Instance.ConfigSettings.InnDuration != InnDuration.Instant) {
			WSGFade.fadeOutCompleteEvent -= OnInnRestSelect;
		}
		CloseMenu();
		Init(typeof(InnMenu).ToString(), MenuMode.READ_WRITE, "after_rest");
		if(DemonRebellion.Instance.ConfigSettings.InnDuration != InnDuration.Instant) {
			WSGFade.FadeIn(0.5f);
		}
	}

	/// <summary>
	/// Uses the same fallback to the highlighted ID as the other menus. Only Exit waits for a fade.
	/// </summary>
	public void OnHeadquartersMenuSelect(string menuCommand = "") {
		if(string.IsNullOrEmpty(menuCommand)) {
			menuCommand = _headquartersMenu.GetCurrentlySelectedTextMenu().IDString;
		}
		switch(menuCommand) {
		case "Chat":
			CloseMenu(false);
			EventManager.Instance.CheckConvos(CharacterNames.Rebellion_Guard_F, string.Empty);
			break;
		case "Souls":
			// Souls closes only the active menu object before opening the soul shop with
			// Rebellion_Guard_F as owner.
			_currentMenu.CloseMenu();
			Init(typeof(ShopMenu).ToString(), MenuMode.READ_WRITE, CharacterNames.Rebellion_Guard_F.ToString());
			break;
		case "Back":
			// Back rebuilds the headquarters menu and puts the cursor on the first entry.
			HeadquartersMenu.Init(string.Empty, false);
			_currentMenu.MenuIndex = 0;
			break;
		case "Exit":
			WSGFade.fadeOutCompleteEvent += OnExitBackToTownSelect;
			WSGFade.FadeOut(0.5f);
			break;
		default:
			print("Could not find: " + _headquartersMenu.GetCurrentlySelectedTextMenu().IDString);
			break;
		}
	}

	/// <summary>
	/// While the reward screen is busy, input only plays the error sound and nothing else changes.
	/// </summary>
	public void OnEXPRewardScreenSelect() {
		if(!ExpRewardScreen.IsScreenBusy) {
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
			// An event fight is recorded as completed once, and clearing the flag keeps the next
			// reward screen from recording it again.
			if(DemonRebellion.Instance.EventFight) {
				PlayerController.Instance.playerData.AddCompletedGameEvent(DemonRebellion.Instance.EventFightType);
				DemonRebellion.Instance.EventFight = false;
			}
			ExpRewardScreen.CloseMenu();
			CloseMenu();
			BattleMenu.MoveBattlePortraitsToDefaultPositions(true);
			DisableDimmedSlicedSprite();
			// Outside the tower, a current DEFEND_THE_GATE quest sends the player back to town and
			// returns early, so CheckEvents is skipped for that case.
			if(DemonRebellion.Instance.CurrentLocation != Location.Tower) {
				Quest questDefend = PlayerController.Instance.currentQuest;
				if(questDefend != null && questDefend.questID == Quest.QuestID.DEFEND_THE_GATE) {
					FadetoTown();
					return;
				}
				EventManager.Instance.CheckEvents();
			}
			else {
				// In the tower, the room is marked complete before its game event starts, and the
				// perma-death save comes after both.
				DemonRebellion.Instance.TowerController.CompleteRoom();

				DemonRebellion.Instance.InitGameEvent(DemonRebellion.Instance.PlayerCurrentRoom.GetGameEvent());

				PlayerController.Instance.SavePermaDeath();
			}
		}
		else {
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
		}
	}

	/// <summary>
	/// Reads only the highlighted item. The door commands start EventManager coroutines without a
	/// confirm sound, while the other commands play one first.
	/// </summary>
	public void OnTowerFloorSelect() {
		string menuCommand = _towerSelectMenu.GetCurrentlySelectedTextMenu().IDString;
		switch(menuCommand) {
		case "EnterLeftDoor":
			StartCoroutine(EventManager.Instance.CheckLeftDoorEvent());
			break;
		case "EnterRightDoor":
			StartCoroutine(EventManager.Instance.CheckRightDoorEvent());
			break;
		case "Waypoint":
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
			TowerSelectMenu.InitWaypointPopup();
			SwitchMenuToPopup();
			break;
		case "ExitTower":
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
			WSGFade.fadeOutCompleteEvent += OnExitToWorldMapSelect;
			WSGFade.FadeOut(0.5f);
			break;
		case "Profile":
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
			CloseMenu();
			Init(typeof(ProfileMenu).ToString(), MenuMode.READ_WRITE);
			break;
		default:
			print("Could not find: " + _towerSelectMenu.GetCurrentlySelectedTextMenu().IDString);
			break;
		}
	}

	/// <summary>
	/// Left and right doors differ only in theme: FIRE for the left and ELF for the right. The
	/// theme sets the door sound and, after the fade, the theme of the next floor.
	/// </summary>
	public void EnterLeftDoor() {
		DemonRebellion.Instance.PlayDoorSound(LevelTheme.FIRE);
		WSGFade.fadeOutCompleteEvent += OnEnterLeftDoor;
		WSGFade.FadeOut(0.5f);
	}
	public void EnterRightDoor() {
		DemonRebellion.Instance.PlayDoorSound(LevelTheme.ELF);
		WSGFade.fadeOutCompleteEvent += OnEnterRightDoor;
		WSGFade.FadeOut(0.5f);
	}

	/// <summary>
	/// Records NextFloor as the tower menu item and hides the portraits before fading. OnNewFloor
	/// runs after the fade completes.
	/// </summary>
	public void EnterNextFloor() {
		_currentTowerMenuItem = TowerMenu.TowerMenuItems.NextFloor;
		RevealCharacterPortraits(false);
		WSGFade.fadeOutCompleteEvent += OnNewFloor;
		WSGFade.FadeOut(0.5f);
	}

	/// <summary>
	/// The map data is reset before the fade starts, unlike in EnterNextFloor.
	/// </summary>
	public void EnterSameFloor() {
		PlayerController.Instance.playerData.mapData.ResetMapData();
		_currentTowerMenuItem = TowerMenu.TowerMenuItems.ExitFloor;
		RevealCharacterPortraits(false);
		WSGFade.fadeOutCompleteEvent += OnSameFloor;
		WSGFade.FadeOut(0.5f);
	}

	private void OnEnterLeftDoor() {
		WSGFade.fadeOutCompleteEvent -= OnEnterLeftDoor;
		NextFloor(LevelTheme.FIRE);
		WSGFade.FadeIn(0.5f);
	}

	private void OnEnterRightDoor() {
		WSGFade.fadeOutCompleteEvent -= OnEnterRightDoor;
		NextFloor(LevelTheme.ELF);
		WSGFade.FadeIn(0.5f);
	}

	/// <summary>
	/// Closes the menu and recycles the background before the tower controller builds the next
	/// floor.
	/// </summary>
	public void NextFloor(LevelTheme theme) {
		CloseMenu();
		RecycleBGImage();
		DemonRebellion.Instance.TowerController.EnterNextFloor(theme);
	}

	/// <summary>
	/// Each category fills the options popup and then moves input focus to it.
	/// </summary>
	public void OnOptionsMenuSelect() {
		string menuCommand = _optionsMenu.GetCurrentlySelectedTextMenu().IDString;
		switch(menuCommand) {
		case "Gameplay":
			OptionsMenu.InitGameplaySettings();
			SwitchMenuToPopup();
			break;
		case "Sounds":
			OptionsMenu.InitSoundsSettings();
			SwitchMenuToPopup();
			break;
		case "Controls":
			OptionsMenu.InitControlSettings();
			SwitchMenuToPopup();
			break;
		default:
			print("Could not find: " + _optionsMenu.GetCurrentlySelectedTextMenu().IDString);
			break;
		}
	}

	/// <summary>
	/// In each settings list the last row opens the reset-to-default confirmation, and the other
	/// rows edit a value. _isConfig keeps CloseConfig from being subscribed twice, which would make
	/// it run twice on one configSuccessEvent.
	/// </summary>
	public void OnOptionsMenuSelect(Menu.PopupMenuItem popupMenuItem) {
		bool isLastIndex = false;
		string hotkeyChange = string.Empty;
		switch(popupMenuItem) {
		case Menu.PopupMenuItem.GameplayOptions:
			isLastIndex = CurrentMenu.MenuIndex == CurrentMenu.LastIndex;
			if(!_isConfig && !isLastIndex) {
				_isConfig = true;
				OptionsMenu.configSuccessEvent += CloseConfig;
			}

			if(isLastIndex) {
				// The confirmation box sits to the right of the current menu, at its position plus
				// its width plus 10.
				SetConfirmationBox("RESET TO DEFAULT?", ConfirmationBox.ConfirmationFor.ResetGameplaySettings, _currentMenu.MenuRect.MyTransform.position+new Vector3(_currentMenu.MenuRect.Width+10, 0, 0), new string[] { "No", "Yes" });
			}
			else {
				// The value popup's horizontal offset is the two menu widths plus 10 each. For
				// example, widths 200 and 150 give 370.
				CurrentMenu.popupMenu.InitPopupMenu("SET NEW VALUE", OptionsMenu.GetGameplaySettingValues(), Menu.PopupMenuItem.GameplayOptionsValue, -Vector2.one, PreviousMenu.MenuRect.Width + 10 + CurrentMenu.MenuRect.Width + 10);
				// Input focus moves to the value popup, with its first value selected.
				_currentMenu = CurrentMenu.popupMenu;
				_currentMenu.MenuIndex = 0;
			}
			break;
		case Menu.PopupMenuItem.ControlOptions:
			isLastIndex = CurrentMenu.MenuIndex == CurrentMenu.LastIndex;
			// Rows from index 5 up are hotkeys. Row 5 shows the key-press prompt, which names the
			// current back key, while rows 0 to 4 get a value list.
			bool isHotkey = CurrentMenu.MenuIndex >= 5;
			if(!_isConfig && !isLastIndex && isHotkey) {
				hotkeyChange = "Press a key to change the hotkey or press [" + DemonRebellion.Instance.ConfigSettings.KM_BackKey.ToString() + "] to go back.";
				InitHelpToolTip(hotkeyChange);
				_isConfig = true;
				OptionsMenu.configSuccessEvent += CloseConfig;
			}
			else if(!_isConfig && !isLastIndex) {
				// For non-hotkey rows hotkeyChange is still empty, so the tooltip gets empty text.
				InitHelpToolTip(hotkeyChange);
				_isConfig = true;
				OptionsMenu.configSuccessEvent += CloseConfig;
			}

			if(isLastIndex) {
				SetConfirmationBox("RESET TO DEFAULT?", ConfirmationBox.ConfirmationFor.ResetKMSettings, _currentMenu.MenuRect.MyTransform.position+new Vector3(_currentMenu.MenuRect.Width+10, 0, 0), new string[] { "No", "Yes" });
			}
			else if(isHotkey) {
				// Unlike the value rows, the hotkey prompt leaves _currentMenu on the settings
				// list.
				CurrentMenu.popupMenu.InitStringPopup("CHANGE HOTKEYS", hotkeyChange, Menu.PopupMenuItem.None, -Vector2.one, PreviousMenu.MenuRect.Width + 10 + CurrentMenu.MenuRect.Width + 10);
			}
			else {
				CurrentMenu.popupMenu.InitPopupMenu("SET NEW VALUE", OptionsMenu.GetControlSettingValues(), Menu.PopupMenuItem.ControlOptionsValue, -Vector2.one, PreviousMenu.MenuRect.Width + 10 + CurrentMenu.MenuRect.Width + 10);
				_currentMenu = CurrentMenu.popupMenu;
				_currentMenu.MenuIndex = 0;
			}
			break;
		case Menu.PopupMenuItem.SoundOptions:
			isLastIndex = CurrentMenu.MenuIndex == CurrentMenu.LastIndex;
			// Rows 0 and 1 show the key instructions: left/right change the value by 1%, up/down
			// by 5%, and confirm or back keeps it.
			bool isInstructions = CurrentMenu.MenuIndex < 2;
			if(!_isConfig && isInstructions) {
				hotkeyChange = "Press [ " + DemonRebellion.Instance.ConfigSettings.KM_LeftKey.ToString()+" ] to decrease by 1%";
				hotkeyChange += "\nPress [ " + DemonRebellion.Instance.ConfigSettings.KM_RightKey.ToString()+" ] to increase by 1%";
				hotkeyChange += "\nPress [ " + DemonRebellion.Instance.ConfigSettings.KM_UpKey.ToString()+" ] to increase by 5%";
				hotkeyChange += "\nPress [ " + DemonRebellion.Instance.ConfigSettings.KM_DownKey.ToString()+" ] to decrease by 5%";
				hotkeyChange += "\nPress [ " + DemonRebellion.Instance.ConfigSettings.KM_ConfirmKey.ToString()+" ] or [" + DemonRebellion.Instance.ConfigSettings.KM_BackKey.ToString() + " ] to confirm settings.";
				_isConfig = true;
				OptionsMenu.configSuccessEvent += CloseConfig;
			}
			else if(!_isConfig && !isLastIndex) {
				_isConfig = true;
				OptionsMenu.configSuccessEvent += CloseConfig;
			}

			if(isLastIndex) {
				SetConfirmationBox("RESET TO DEFAULT?", ConfirmationBox.ConfirmationFor.ResetSoundsSettings, _currentMenu.MenuRect.MyTransform.position+new Vector3(_currentMenu.MenuRect.Width+10, 0, 0), new string[] { "No", "Yes" });
			}
			else if(isInstructions) {
				CurrentMenu.popupMenu.InitStringPopup("INSTRUCTIONS", hotkeyChange, Menu.PopupMenuItem.None, -Vector2.one, PreviousMenu.MenuRect.Width + 10 + CurrentMenu.MenuRect.Width + 10);
			}
			else {
				CurrentMenu.popupMenu.InitPopupMenu("SET NEW VALUE", OptionsMenu.GetSoundSettingValues(), Menu.PopupMenuItem.SoundOptionsValue, -Vector2.one, PreviousMenu.MenuRect.Width + 10 + CurrentMenu.MenuRect.Width + 10);
				_currentMenu = CurrentMenu.popupMenu;
				_currentMenu.MenuIndex = 0;
			}
			break;
		default:
			print("Could not find: " + _optionsMenu.GetCurrentlySelectedTextMenu().IDString);
			break;
		}
	}

	/// <summary>
	/// Unsubscribes itself first and clears _isConfig so the next edit can subscribe again. If
	/// focus is on a value popup, focus returns to the options popup before the value popup is
	/// closed.
	/// </summary>
	void CloseConfig() {
		OptionsMenu.configSuccessEvent -= CloseConfig;
		_isConfig = false;
		if(_currentMenu.currentPopupMenu == Menu.PopupMenuItem.GameplayOptionsValue || _currentMenu.currentPopupMenu == Menu.PopupMenuItem.SoundOptionsValue || _currentMenu.currentPopupMenu == Menu.PopupMenuItem.ControlOptionsValue) {
			_currentMenu = OptionsMenu.popupMenu;
		}
		CurrentMenu.ClosePopupMenu();

		// The flag is set together with reassigning MenuIndex after the popup closes.
		_stopUpdateOnce = true;
		CurrentMenu.MenuIndex = CurrentMenu.MenuIndex;
	}

	/// <summary>
	/// Each journal category fills the popup and moves input focus to it; unknown IDs are only
	/// printed.
	/// </summary>
	private void OnJournalMenuSelect() {
		string menuCommand = _journalMenu.GetCurrentlySelectedTextMenu().IDString;
		switch(menuCommand) {
		case "Story":
			JournalMenu.InitQuests();
			SwitchMenuToPopup();
			break;
		case "Characters":
			JournalMenu.InitCharacters();
			SwitchMenuToPopup();
			break;
		case "Combat":
			JournalMenu.InitCombatEntries();
			SwitchMenuToPopup();
			break;
		case "GameTerms":
			JournalMenu.InitGameTermEntries();
			SwitchMenuToPopup();
			break;
		case "Achievements":
			JournalMenu.InitAchievements();
			SwitchMenuToPopup();
			break;
		default:
			print("Could not find: " + _journalMenu.GetCurrentlySelectedTextMenu().IDString);
			break;
		}
	}
}
