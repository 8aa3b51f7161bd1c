using UnityEngine;

[System.Serializable]
/// <summary>
/// Tower select menu.
/// </summary>
public class TowerSelectMenu : Menu
{
	/// <summary>
	/// Unlike TowerMenu, this menu passes the whole text mesh to press listeners rather than its ID
	/// string.
	/// </summary>
	public delegate void OnHoverEvent(WSGTextMesh txtBtn);
	public event OnHoverEvent menuHoverEvent;
	
	public delegate void OnPressEvent(WSGTextMesh txtBtn);
	public event OnPressEvent menuItemEvent;

	public static Vector3 BGPOS = new Vector3(0.0f,5000.0f,0.0f);
		
	/// <summary>
	/// The string names for each item in the Tower selection menu.
	/// </summary>
	public enum TowerSelectMenuItems{
		EnterLeftDoor,
		EnterRightDoor,
		Waypoint,
		ExitTower,
		Profile
	}
	
	/// <summary>
	/// Raises the press menu item event to the listeners.
	/// </summary>
	/// <param name="txtBtn">Txt button.</param>
	protected void OnPressMenuItem(WSGTextMesh txtBtn){
		if(menuItemEvent != null)
		{
			menuItemEvent(txtBtn);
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
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	/// <param name="isRecruitMenu">If set to <c>true</c> is recruit menu.</param>
	public void Init(bool isRecruitMenu = false){
		// The object is activated before the buttons are rebuilt.
		gameObject.SetActive(true);
		ClearTextLists();
		for (int i = 0; i < WSGUtility.GetEnumLength(typeof(TowerSelectMenuItems)); i++) {
			// No enum name here contains an underscore, so the Replace leaves the ID strings as
			// they are.
			textButtonNames.Add (((TowerSelectMenuItems)i).ToString().Replace("_", " "));
		}
		
		//create the menu
		name = "Tower Select Menu";
		string strTitle = "TOWER OF INCARNATION - F" + DemonRebellion.Instance.FloorNumber;
		ReCreateMenu (strTitle);
		
		//update our floor number if it's higher than the last saved
		if(PlayerController.Instance.playerData.HighestTowerFloor < DemonRebellion.Instance.FloorNumber)
			PlayerController.Instance.playerData.HighestTowerFloor = DemonRebellion.Instance.FloorNumber;
	}
	
	/// <summary>
	/// Inits the wayoint popup.
	/// </summary>
	public void InitWaypointPopup(){
		// Entries run from the highest floor down to Floor 1, for example 3 gives Floor 3, Floor
		// 2, Floor 1.
		string[] teleportables = new string[PlayerController.Instance.playerData.HighestTowerFloor];
		for (int i = 0; i < teleportables.Length; i++) {
			teleportables[i] = "Floor " + (PlayerController.Instance.playerData.HighestTowerFloor - i).ToString();
		}
		
		popupMenu.InitPopupMenu ("WAYPOINT", teleportables, PopupMenuItem.Waypoint, -Vector2.one, MenuRect.Width + 10.0f, 0);
	}

	protected override void InRayCast(Transform target)
	{
		WSGTextMesh sourceWSG = target.GetComponent<WSGTextMesh>();
		if(sourceWSG != null){
			OnHoverMenuItem(sourceWSG);
			if(Input.GetMouseButtonUp(0))
				OnPressMenuItem(sourceWSG);
		}
	}

	protected override void InitHelpToolTip (int menuIndex)
	{
		string sourceStr = GetMIRINORTextMesh (menuIndex).IDString;
		if (TowerSelectMenuItems.EnterLeftDoor.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Enter the left door.");
		}	else if (TowerSelectMenuItems.EnterRightDoor.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Enter the right door.");
		}	else if (TowerSelectMenuItems.Waypoint.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Use the waypoint to teleport to a visited floor.");
		}	else if (TowerSelectMenuItems.ExitTower.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Exit the tower and return to the World Map.");
		}	else if (TowerSelectMenuItems.Profile.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("View character profile menu.");
		}	else {
			MenuController.Instance.InitHelpToolTip ("Not Implemented");
		}
	}
}
