using UnityEngine;

/// <summary>
/// Upgrade skill menu.
/// </summary>
public class UpgradeSkillMenu : Menu
{
	public delegate void OnHoverEvent(WSGTextMesh txtBtn);
	public event OnHoverEvent menuHoverEvent;
	
	public delegate void OnPressEvent(WSGTextMesh txtBtn);
	public event OnPressEvent menuItemEvent;
	
	/// <summary>
	/// The character to view status details.
	/// </summary>
	protected Character characterToView;
	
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

	#region getters setters
		public Character character{
			get{
				return characterToView;
			}
		}
	
		PopupMenu _skillPopupMenu;
		public PopupMenu skillPopupMenu{
			get{
				if(_skillPopupMenu == null)
				{
					_skillPopupMenu = CreatePopupMenu();
				}
				return _skillPopupMenu;
			}
		}
	#endregion
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	public virtual void Init(){
		ClearTextLists();
		// Button order matches allPartyMembers, so a button's ID selects that member in
		// SelectMenu.
		for (int i = 0; i < PlayerController.Instance.allPartyMembers.Count; i++) {
			textButtonNames.Add (PlayerController.Instance.allPartyMembers[i].charDisplayName);
		}
		
		//create the menu
		name = "USkill Menu";
		string strTitle = "UPGRADE SKILLS";
		ReCreateMenu (strTitle);
		// The first member is selected at once, so characterToView is set before the skill points
		// GUI is built.
		MenuIndex = 0;
	}	
	
	/// <summary>
	/// Creates the number of skill points GUI.
	/// </summary>
	public void CreateNumberOfSkillPointsGUI(){
		popupMenu.InitStringPopup("SKILL POINTS", characterToView.skillPoints.ToString(), PopupMenuItem.SkillPoints, new Vector2(MenuRect.contentAreaSlicedSprite.dimensions.x, -1), 0, -(MenuRect.Height + 10), -1);	
	}
	
	public override void SelectMenu (int menuIndex)
	{
		base.SelectMenu (menuIndex);
		WSGTextMesh selectedMenu = GetCurrentlySelectedTextMenu();
		// The selected button's ID is used as an index into the party list.
		characterToView = PlayerController.Instance.allPartyMembers[selectedMenu.ID];
		// The skill popup is closed before it is rebuilt, so the new character's skills replace
		// the old ones.
		skillPopupMenu.CloseMenu();
		skillPopupMenu.Init("SKILLS", 15, characterToView, characterToView.skills, PopupMenuItem.UpgradeSkill, "LV", false, MenuRect.BorderDimensions.x + 10, 0);
		CreateNumberOfSkillPointsGUI();
		MenuController.Instance.ShowCharSprite(string.Empty, characterToView.ParsedPortraitData.characterName, "UI", 0);
	}
	
	protected override void InRayCast(Transform target)
	{
		WSGTextMesh sourceTxtMesh = target.GetComponent<WSGTextMesh>();
		if(sourceTxtMesh != null){
			OnHoverMenuItem(sourceTxtMesh);
			if(Input.GetMouseButtonUp(0))
				OnPressMenuItem(sourceTxtMesh);
		}
	}
	
	public override void CloseMenu ()
	{
		base.CloseMenu();
		// This uses the getter, so closing creates the skill popup if it does not exist yet.
		skillPopupMenu.CloseMenu();
	}
	
	protected override void InitHelpToolTip (int menuIndex)
	{
		MenuController.Instance.InitHelpToolTip ("Upgrade " + textButtonNames[menuIndex] + "'s skills.");
	}
}
