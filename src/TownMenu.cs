using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plaza menu of the rebellion town. Button IDStrings are the commands OnTownMenuSelect switches
/// on, in the order it reads them; WorldMap stays last, so Back highlights it.
/// </summary>
[System.Serializable]
public class TownMenu : Menu
{
	/// <summary>
	/// The places of the town; their names are both button IDStrings and ChangeBGImage codes.
	/// </summary>
	public enum TownMenuItems{
		Inn,
		Store,
		Headquarters
	}

	public void Init(){
		gameObject.SetActive(true);
		ClearTextLists();

		textButtonNames.Add("Chat");

		// The gate can only be defended while that quest is given and not yet done.
		Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
		if(q != null && !q.IsCompleted){
			textButtonNames.Add("DefendGate");
		}

		textButtonNames.Add("Profile");
		textButtonNames.Add(TownMenuItems.Store.ToString());
		textButtonNames.Add(TownMenuItems.Inn.ToString());
		textButtonNames.Add(TownMenuItems.Headquarters.ToString());
		textButtonNames.Add("WorldMap");

		name = "Town Menu";
		ReCreateMenu("TOWN");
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
		if (sourceStr.Equals ("Chat")) {
			MenuController.Instance.InitHelpToolTip ("Chat with a party member.");
		}	else if (sourceStr.Equals ("DefendGate")) {
			MenuController.Instance.InitHelpToolTip ("Defend the gate of the town.");
		}	else if (sourceStr.Equals ("Profile")) {
			MenuController.Instance.InitHelpToolTip ("View character profile menu.");
		}	else if (TownMenuItems.Store.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Enter the Store.");
		}	else if (TownMenuItems.Inn.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Enter the Inn.");
		}	else if (TownMenuItems.Headquarters.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Enter the Headquarters.");
		}	else if (sourceStr.Equals ("WorldMap")) {
			MenuController.Instance.InitHelpToolTip ("Leave the town for the World Map.");
		}	else {
			MenuController.Instance.InitHelpToolTip ("Not Implemented");
		}
	}
}
