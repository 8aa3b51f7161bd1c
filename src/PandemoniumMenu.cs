using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Menu of the Pandemonium entrance. Button IDStrings are the commands OnPandemoniumMenuSelect
/// switches on, in its order; WorldMap stays last, so Back highlights it.
/// </summary>
[System.Serializable]
public class PandemoniumMenu : Menu
{
	public enum PandemoniumMenuItems{
		Chat,
		Profile,
		EnterCastle,
		Rest,
		Shop,
		WorldMap
	}

	public void Init(){
		gameObject.SetActive(true);
		ClearTextLists();
		for (int i = 0; i < WSGUtility.GetEnumLength(typeof(PandemoniumMenuItems)); i++) {
			textButtonNames.Add(((PandemoniumMenuItems)i).ToString());
		}

		name = "Pandemonium Menu";
		ReCreateMenu("PANDEMONIUM");
	}

	/// <summary>
	/// Row 0 is Stacie and row n is allPartyMembers[n - 1], as the Chat popup handler reads it.
	/// </summary>
	public void InitChatPopup(){
		List<Character> characters = PlayerController.Instance.allPartyMembers;
		string[] charNames = new string[characters.Count + 1];
		charNames[0] = CharacterNames.Stacie.ToString();
		for (int i = 0; i < characters.Count; i++) {
			charNames[i + 1] = characters[i].charDisplayName;
		}

		popupMenu.InitPopupMenu("CHAT", charNames, PopupMenuItem.Chat, -Vector2.one, MenuRect.Width + 10.0f, 0);
	}

	//Hover selection is done by Menu.UpdateRayCast; presses go through MenuController
	protected override void InRayCast(Transform target){}

	protected override void InitHelpToolTip (int menuIndex)
	{
		string sourceStr = GetCurrentlySelectedTextMenu().IDString;
		if (PandemoniumMenuItems.Chat.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Chat with a party member.");
		}	else if (PandemoniumMenuItems.Profile.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("View character profile menu.");
		}	else if (PandemoniumMenuItems.EnterCastle.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Enter the castle of Pandemonium.");
		}	else if (PandemoniumMenuItems.Rest.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Rest and recover HP and MP.");
		}	else if (PandemoniumMenuItems.Shop.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Buy or sell items.");
		}	else if (PandemoniumMenuItems.WorldMap.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Leave Pandemonium for the World Map.");
		}	else {
			MenuController.Instance.InitHelpToolTip ("Not Implemented");
		}
	}
}
