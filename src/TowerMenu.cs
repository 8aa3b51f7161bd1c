/*
 * Builds the in-tower command menu from the TowerMenuItems enum, keeping only the items that fit
 * the player's current place, and forwards hover and left-click release on its text meshes to
 * subscribers through two events. Init reads game state from DemonRebellion and the current
 * RoomNode to filter items, then rebuilds the menu with a floor title. The Init...Popup methods
 * fill the shared popupMenu for a chosen command, and InitSoulPopupMenu fills a second, lazily
 * created popup placed beyond it. Init also raises the saved highest castle floor, which
 * InitCastleWaypointPopup later reads to list destinations.
 */
using UnityEngine;

/// <summary>
/// Tower menu.
/// </summary>
[System.Serializable]
public class TowerMenu : Menu
{
	public delegate void OnHoverEvent(WSGTextMesh txtBtn);
	public event OnHoverEvent menuHoverEvent;
	
	/// <summary>
	/// Press listeners receive only the button's IDString, while hover listeners receive the whole
	/// text mesh.
	/// </summary>
	public delegate void OnPressEvent(string btnStringID);
	public event OnPressEvent menuItemEvent;
	
	/// <summary>
	/// The string names for each item in the tower menu.
	/// </summary>
	public enum TowerMenuItems{
		InspectChest,
		InspectDemonCircle,
		InspectFountain,
		NextRoom,
		NextFloor,
		FastTravel,
		ExitFloor,
		Waypoint,
		ExitCastle,
		Profile,
		CloseMenu
	}
	
	/// <summary>
	/// Backing field for popupSoulMenu; it stays null until first read, which lets CloseMenu avoid
	/// building a popup just to close it.
	/// </summary>
	PopupMenu _popupSoulMenu;
	
	/// <summary>
	/// Raises the press menu item event to the listeners.
	/// </summary>
	/// <param name="btnStringID">Button string ID.</param>
	protected void OnPressMenuItem(string btnStringID){
		// The null check skips raising when nobody has subscribed, since invoking an event with no
		// handlers would throw.
		if(menuItemEvent != null)
		{
			menuItemEvent(btnStringID);
		}
	}

	/// <summary>
	/// Raises the hover menu item event to the listeners.
	/// </summary>
	/// <param name="txtBtn">Txt button.</param>
	protected void OnHoverMenuItem(WSGTextMesh txtBtn){
		if(menuHoverEvent != null)
		{
			menuHoverEvent(txtBtn);
		}
	}
	
	public PopupMenu popupSoulMenu{
		get{
			if(_popupSoulMenu == null)
			{
				_popupSoulMenu = CreatePopupMenu();
			}
			return _popupSoulMenu;
		}
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init(){
		ClearTextLists();
		
		//init tower menu, hide certain items that can't be selected
		for (int i = 0; i < WSGUtility.GetEnumLength (typeof(TowerMenuItems)); i++) 
		{
			// Indices are cast to TowerMenuItems, whose values run 0 to 10 by default, so items
			// are visited in declaration order; each branch below either skips with continue or
			// falls through to the Add.
			string txt = ((TowerMenuItems)i).ToString();
			// r may be null; the inspect and NextFloor tests only read its event when a room is
			// present, while ExitFloor, ExitCastle and Waypoint are hidden without a room.
			RoomNode r = DemonRebellion.Instance.PlayerCurrentRoom;

			//whether or not to hide the item
			if(txt.Equals(TowerMenuItems.InspectChest.ToString())){
				// In the hallway every command is hidden except Profile and CloseMenu, plus
				// ExitCastle and Waypoint on castle floors when their room rules below let them
				// through.
				if(DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.HALLWAY || 
				   (r != null && r.GetGameEvent().gameEventType != GameEventType.TREASURE))
					continue;
			}
			else if(txt.Equals(TowerMenuItems.FastTravel.ToString())){
				if(DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.HALLWAY)
					continue;
			}
			else if(txt.Equals(TowerMenuItems.InspectDemonCircle.ToString())){
				if(DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.HALLWAY || 
				   (r != null && r.GetGameEvent().gameEventType != GameEventType.DEMON_CIRCLE))
					continue;
			}
			else if(txt.Equals(TowerMenuItems.InspectFountain.ToString())){
				if(DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.HALLWAY || 
				   (r != null && r.GetGameEvent().gameEventType != GameEventType.FOUNTAIN))
					continue;
			}
			else if(txt.Equals(TowerMenuItems.ExitFloor.ToString())){
				// ExitFloor never appears on castle floors, where ExitCastle is the exit offered
				// at the entrance.
				if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.CASTLE)
					continue;
				if(DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.HALLWAY || 
				   (r == null || r.GetGameEvent().gameEventType != GameEventType.ENTRANCE))
					continue;
			}
			else if(txt.Equals(TowerMenuItems.NextFloor.ToString())){
				// NextFloor needs an ASCEND or BOSS room, or no room at all.
				if(DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.HALLWAY || 
				   (r != null && r.GetGameEvent().gameEventType != GameEventType.ASCEND && r.GetGameEvent().gameEventType != GameEventType.BOSS))
					continue;
			}
			else if(txt.Equals(TowerMenuItems.NextRoom.ToString())){
				if(DemonRebellion.Instance.PlayerTowerDestination == TowerDestination.HALLWAY){
					continue;
				}
				// On castle floor 5 NextRoom is hidden even outside the hallway.
				if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.CASTLE && DemonRebellion.Instance.FloorNumber == 5)
					continue;
			}
			else if(txt.Equals(TowerMenuItems.CloseMenu.ToString())){
				// CloseMenu is the one item shown only in the hallway.
				if(DemonRebellion.Instance.PlayerTowerDestination != TowerDestination.HALLWAY)
					continue;
			}
			else if(txt.Equals(TowerMenuItems.ExitCastle.ToString())){
				if(DemonRebellion.Instance.TowerLevelTheme != LevelTheme.CASTLE){
					continue;
				}
				else if(r != null && r.GetGameEvent().gameEventType != GameEventType.ENTRANCE){
					// Outside the entrance, a BOSS room on castle floor 4 still offers the exit
					// once HighestCastleTowerFloor is at least 5; highest 5 keeps it, highest 4
					// hides it.
					if(r.GetGameEvent().gameEventType == GameEventType.BOSS 
					   && DemonRebellion.Instance.FloorNumber == 4
					   && PlayerController.Instance.playerData.HighestCastleTowerFloor >= 5){
						//it's okay to exit the castle if you got the bonus already - and its the bonus floor
					}
					else{
						continue;
					}
				}
				else if(r == null){
					continue;
				}
			}
			else if(txt.Equals(TowerMenuItems.Waypoint.ToString())){
				// Waypoint uses ExitCastle's room rules, and only when it is shown does Init raise
				// HighestCastleTowerFloor to the current floor, e.g. from 2 to 3 at floor 3's
				// entrance; InitCastleWaypointPopup reads that value.
				if(DemonRebellion.Instance.TowerLevelTheme != LevelTheme.CASTLE){
					continue;
				}
				else if(r != null && r.GetGameEvent().gameEventType != GameEventType.ENTRANCE){
					if(r.GetGameEvent().gameEventType == GameEventType.BOSS 
					   && DemonRebellion.Instance.FloorNumber == 4
					   && PlayerController.Instance.playerData.HighestCastleTowerFloor >= 5){
						//it's okay to exit the castle if you got the bonus already
					}
					else{
						continue;
					}
				}
				else if(r == null){
					continue;
				}
				
				//update the highest floor you can teleport to
				if(PlayerController.Instance.playerData.HighestCastleTowerFloor < DemonRebellion.Instance.FloorNumber)
					PlayerController.Instance.playerData.HighestCastleTowerFloor = DemonRebellion.Instance.FloorNumber;
			}
			
			// Only items that reach here without a continue become menu entries, in enum order.
			textButtonNames.Add(txt);
		}
		
		//create the menu
		name = "Tower Menu";
		// The title embeds the floor, e.g. floor 3 gives "MENU - F3".
		string strTitle = "MENU - F" + DemonRebellion.Instance.FloorNumber;

		ReCreateMenu(strTitle);
		RefreshGold ();
	}
	
	/// <summary>
	/// Inits the castle waypoint popup.
	/// </summary>
	public void InitCastleWaypointPopup(){
		// One entry per floor up to the saved highest, listed from the top down: highest 3 gives
		// "Floor 3", "Floor 2", "Floor 1"; a highest of 0 gives an empty list.
		string[] teleportables = new string[PlayerController.Instance.playerData.HighestCastleTowerFloor];
		for (int i = 0; i < teleportables.Length; i++) {
			teleportables[i] = "Floor " + (PlayerController.Instance.playerData.HighestCastleTowerFloor - i).ToString();
		}
		
		popupMenu.InitPopupMenu ("WAYPOINT", teleportables, PopupMenuItem.Waypoint, -Vector2.one, MenuRect.Width + 10.0f, 0);
	}
	
	/// <summary>
	/// Inits the chest popup menu.
	/// </summary>
	public void InitChestPopupMenu(){
		string[] dropListOptions = {"Open", "Back"};
		popupMenu.InitPopupMenu("UNLOCKED TREASURE CHEST", dropListOptions, PopupMenuItem.UnlockedChest, -Vector3.one, MenuRect.Width + 10.0f, 0);
	}
	
	public void InitDemonCircleMenu(){
		string[] dropListOptions = {"Summon Demon", "Cancel"};
		popupMenu.InitPopupMenu("DEMON CIRCLE", dropListOptions, PopupMenuItem.DemonCircle, -Vector3.one, MenuRect.Width + 10.0f, 0);
	}
	
	public void InitSoulPopupMenu(){
		// Fills the second popup with the player's Soul items; its offset argument sums this
		// menu's width, the first popup's width and two 10-unit gaps, e.g. widths 200 and 150 give
		// 370.
		popupSoulMenu.Init ("SACRIFICE A SOUL", 15, PlayerController.Instance.GetItems(ItemTypes.Soul), PopupMenuItem.DemonCircleSacrifice, false, string.Empty,
		                    MenuRect.Width + 10.0f + (popupMenu.MenuRect.Width + 10.0f), 0);
	}
	
	
	/// <summary>
	/// Inits the fountain popup menu.
	/// </summary>
	public void InitFountainPopupMenu(){
		string[] dropListOptions = {"Drink", "Back"};
		popupMenu.InitPopupMenu("MYSTERIOUS FOUNTAIN", dropListOptions, PopupMenuItem.InspectFountain, -Vector3.one, MenuRect.Width + 10.0f, 0);
	}

	protected override void InRayCast(Transform target)
	{
		// Hover is raised on every call that hits a text mesh, press only on the frame the left
		// mouse button is released over it; targets without a WSGTextMesh are ignored.
		WSGTextMesh sourceWSG = target.GetComponent<WSGTextMesh>();
		if(sourceWSG != null){
			OnHoverMenuItem(sourceWSG);
			if(Input.GetMouseButtonUp(0))
				OnPressMenuItem(sourceWSG.IDString);
		}
	}

	#region implement stuff
		public override void CloseMenu(){
			base.CloseMenu();
			if(_popupSoulMenu != null)
				popupSoulMenu.CloseMenu();
		}
	
		protected override void InitHelpToolTip (int menuIndex)
		{
			// Tooltips match the hovered mesh's IDString against the enum names; any other ID
			// falls through to a "No Tooltip for:" message that names it.
			string sourceStr = GetMIRINORTextMesh (menuIndex).IDString;
			if (TowerMenuItems.InspectChest.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("Inspect the treasure chest.");
			}	else if (TowerMenuItems.InspectDemonCircle.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("Inspect the demon circle.");
			}	else if (TowerMenuItems.InspectFountain.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("Inspect the fountain.");
			}	else if (TowerMenuItems.NextRoom.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("View the map or travel to a nearby room.");
			}	else if (TowerMenuItems.NextFloor.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("Go to the next floor.");
			}	else if (TowerMenuItems.FastTravel.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("View the map or fast travel to a visited room.");
			}	else if (TowerMenuItems.Profile.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("View character profile menu.");
			}	else if (TowerMenuItems.ExitFloor.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("Exit the floor.");
			}	else if (TowerMenuItems.ExitCastle.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("Exit the castle.");
			}	else if (TowerMenuItems.Waypoint.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("Use the waypoint to teleport to another floor.");
			}	else if (TowerMenuItems.CloseMenu.ToString ().Equals (sourceStr)) {
				MenuController.Instance.InitHelpToolTip ("Closes the menu and resumes the game.");
			}	else {
				MenuController.Instance.InitHelpToolTip ("No Tooltip for: " + sourceStr);
			}
		}
	#endregion
}
