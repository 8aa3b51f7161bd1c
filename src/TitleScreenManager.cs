using UnityEngine;

/// <summary>
/// Title scene manager on the "_titleScreenManager" object. It shows the title menu and reads its
/// keys while no MenuController menu is open. New Game and Load open their standalone popup in
/// popupMenu and Credits opens the credits; MenuController.Update handles those, and when it
/// closes them the title menu comes back.
/// </summary>
public class TitleScreenManager : MonoBehaviour
{
	private enum TitleMenuItems{
		NewGame,
		Load,
		Credits
	}

	private class TitleMenu : Menu
	{
		public void Init(){
			gameObject.SetActive(true);
			ClearTextLists();
			for (int i = 0; i < WSGUtility.GetEnumLength(typeof(TitleMenuItems)); i++) {
				textButtonNames.Add(((TitleMenuItems)i).ToString());
			}

			name = "Title Menu";
			ReCreateMenu("TITLE SCREEN");
		}

		//The title menu is never MenuController's current menu, so no ray reaches it
		protected override void InRayCast(Transform target){}

		protected override void InitHelpToolTip (int menuIndex)
		{
			string sourceStr = GetCurrentlySelectedTextMenu().IDString;
			if (TitleMenuItems.NewGame.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("Start a new game.");
			}	else if (TitleMenuItems.Load.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("Load a saved game.");
			}	else if (TitleMenuItems.Credits.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("View the credits.");
			}
		}
	}

	private TitleMenu _titleMenu;
	private bool _stopUpdate;
	private bool _isPopupOpen;

	/// <summary>
	/// The standalone difficulty or load popup; focus returns to it when the permadeath slots close.
	/// </summary>
	public PopupMenu popupMenu{
		get{
			return _titleMenu.popupMenu;
		}
	}

	private void Awake(){
		// Kept under MenuController like the game's other menus, so popups line up with it.
		_titleMenu = new GameObject("Title Menu").AddComponent<TitleMenu>();
		_titleMenu.MyTransform.parent = MenuController.Instance.MyTransform;
		_titleMenu.MyTransform.localPosition = Vector3.zero;
		_titleMenu.Init();
		_titleMenu.MenuIndex = 0;
		// The popup stays hidden until New Game or Load fills it.
		popupMenu.gameObject.SetActive(false);
	}

	/// <summary>
	/// Set before a new game leaves the title, so the keys of the fade are not read here.
	/// </summary>
	public void SetStopUpdate(bool stopUpdate){
		_stopUpdate = stopUpdate;
	}

	public void CloseMenu(){
		_titleMenu.CloseMenu();
	}

	private void Update(){
		if(_stopUpdate){
			return;
		}

		if(MenuController.Instance.IsActive){
			_isPopupOpen = true;
			return;
		}

		// The popup or the credits just closed: show the title menu again and leave the key that
		// closed them unread.
		if(_isPopupOpen){
			_isPopupOpen = false;
			_titleMenu.MenuIndex = _titleMenu.MenuIndex;
			return;
		}

		if(DemonRebellion.Instance.PressedUpKey()){
			_titleMenu.MenuIndex -= 1;
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav);
		}else if(DemonRebellion.Instance.PressedDownKey()){
			_titleMenu.MenuIndex += 1;
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_nav, DemonRebellion.Instance.ConfigSettings.menu_ui_nav);
		}else if(DemonRebellion.Instance.PressedConfirmKey()){
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm, false, false, false);
			switch((TitleMenuItems)_titleMenu.MenuIndex){
			case TitleMenuItems.NewGame:
				MenuController.Instance.InitDifficultyPopupMenu(popupMenu, _titleMenu.MenuRect.Width, true);
				break;
			case TitleMenuItems.Load:
				MenuController.Instance.InitLoadPopupMenu(popupMenu, _titleMenu.MenuRect.Width, true);
				break;
			case TitleMenuItems.Credits:
				// The credits take the title menu's place; MenuIndex shows it again.
				_titleMenu.gameObject.SetActive(false);
				MenuController.Instance.InitCreditsGUI();
				break;
			}
		}
	}

	private void OnDestroy(){
		if(_titleMenu != null){
			_titleMenu.CloseMenu();
			Destroy(_titleMenu.gameObject);
		}
	}
}
