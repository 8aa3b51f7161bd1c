/*
 * Builds the journal menu. Init lists the five sections, or only Combat and GameTerms while a
 * battle is running. Each Init* method fills the shared popup with one section's titles and
 * records that section in _currentMenu. ClosePopupMenu uses _currentMenu to also close the quest
 * popup for the Story and Characters sections. Mouse rays raise hover and press events for
 * subscribers, and InitHelpToolTip picks tooltip text from the selected button's IDString.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class JournalMenu : Menu
{
	public enum JournalMenuItems
	{
		Story,
		Characters,
		Combat,
		GameTerms,
		Achievements
	}

	/// <summary>
	/// Set at the end of each Init* popup method and read only by ClosePopupMenu.
	/// </summary>
	private JournalMenuItems _currentMenu;

	#region Public Delegates
	public delegate void OnPressEvent(WSGTextMesh txtBtn);
	
	public delegate void OnHoverEvent(WSGTextMesh txtBtn);
	#endregion
	
	#region Public Events
	public event OnPressEvent menuItemEvent;
	
	public event OnHoverEvent menuHoverEvent;
	#endregion
	
	protected void OnPressMenuItem(
		WSGTextMesh txtBtn
		) {
		if (menuItemEvent != null) {
			menuItemEvent(txtBtn);
		}
	}
	
	protected void OnHoverMenuItem(
		WSGTextMesh txtBtn
		) {
		if(menuHoverEvent != null) {
			menuHoverEvent(txtBtn);
		}
	}
	
	/// <summary>
	/// Activates the object and clears the lists before re-adding names, so calling it again
	/// rebuilds the menu.
	/// </summary>
	public void Init() {
		gameObject.SetActive(true);
		ClearTextLists();

		for(int i=0;i<WSGUtility.GetEnumLength(typeof(JournalMenuItems));++i){
            // During battle only the Combat and GameTerms buttons are added, so button indices no
            // longer match enum values. InitHelpToolTip compares IDString rather than indices for
            // this reason.
            if(BattleManager.Instance.isBattling){
                switch(i){
                    case (int)JournalMenuItems.Combat:
                    case (int)JournalMenuItems.GameTerms:
                        textButtonNames.Add(((JournalMenuItems)i).ToString().Replace("_", " "));
                        break;
                }
            }else{
                textButtonNames.Add(((JournalMenuItems)i).ToString().Replace("_", " "));
            }	
		}
		
		name = "Journal Menu";
		ReCreateMenu("JOURNAL");
	}

	public void InitQuests(){
		// Popup index i maps to quests[i], in the order stored in playerData. An empty quest list
		// passes an empty array.
		int numQuests = PlayerController.Instance.playerData.quests.Count;
		List<Quest> quests = PlayerController.Instance.playerData.quests;
		string[] questsArr = new string[numQuests];
		
		for(int i=0;i<numQuests;++i){
			questsArr[i] = quests[i].questName;
		}

		popupMenu.InitPopupMenu(
			"STORY ENTRIES",
			questsArr,
			PopupMenuItem.Quests,
			-Vector2.one,
			MenuRect.BorderDimensions.x + 10f
		);

        // Recorded after the popup opens, so ClosePopupMenu knows to close the quest popup too.
        _currentMenu = JournalMenuItems.Story;
	}

	public void InitCharacters(){
        string[] charactersArr = PlayerController.Instance.playerData.GetCharEntryDisplayNames();

        popupMenu.InitPopupMenu(
			"CHARACTER ENTRIES",
			charactersArr,
			PopupMenuItem.CharEntries,
			-Vector2.one,
			MenuRect.BorderDimensions.x + 10f
		);

        _currentMenu = JournalMenuItems.Characters;
    }
    
	public void InitCombatEntries(){
		int numCombatEntries = DataManager.Instance.ParsedCombatEntriesDatasDict.Count;
		string[] combatEntriesArr = new string[numCombatEntries];

		// Titles are fetched by position from 0 to Count - 1, so popup index i matches
		// GetCombatEntriesData(i).
		for(int i=0;i<DataManager.Instance.ParsedCombatEntriesDatasDict.Count;++i){
			combatEntriesArr[i] = DataManager.Instance.GetCombatEntriesData(i).title;
        }

        popupMenu.InitPopupMenu(
			"COMBAT ENTRIES",
			combatEntriesArr,
			PopupMenuItem.CombatEntries,
			-Vector2.one,
			MenuRect.BorderDimensions.x + 10f
		);

        _currentMenu = JournalMenuItems.Combat;
    }

    public void InitGameTermEntries(){
		int numGameTermEntries = DataManager.Instance.ParsedGameTermEntriesDatasDict.Count;
		string[] gameTermEntriesArr = new string[numGameTermEntries];
		
		// Uses the same positional lookup as the combat entries, through GetGameTermEntriesData.
		for(int i=0;i<DataManager.Instance.ParsedGameTermEntriesDatasDict.Count;++i){
			gameTermEntriesArr[i] = DataManager.Instance.GetGameTermEntriesData(i).title;
		}

		popupMenu.InitPopupMenu(
			"GAME TERM ENTRIES",
			gameTermEntriesArr,
			PopupMenuItem.GameTermEntries,
			-Vector2.one,
			MenuRect.BorderDimensions.x + 10f
		);

        _currentMenu = JournalMenuItems.GameTerms;
    }

    public void InitAchievements(){
        // The sync runs before the isUnlocked flags are read below.
        PlayerController.Instance.playerData.Achievements.SyncLocalAchievementWithSteam();

        int numAch = PlayerController.Instance.playerData.Achievements.achievements.Count;
        // Slot 0 holds the View on Steam entry, so achievements shift by startA. With 3
        // achievements the array has 4 slots and achArr[2] holds achievements[1].
        int startA = 1;
        string[] achArr = new string[numAch + startA];

        for(int i = 0; i < PlayerController.Instance.playerData.Achievements.achievements.Count + 1; ++i){
            if(i == 0){
                achArr[i] = "View on Steam";
            }else{
                string strikethru = string.Empty;
                // Locked achievements get the prefix string in front of their name; unlocked ones
                // are added as they are.
                if(!PlayerController.Instance.playerData.Achievements.achievements[i - startA].isUnlocked){
                    strikethru = "^C979797FF";
                }
                
                achArr[i] = strikethru + PlayerController.Instance.playerData.Achievements.achievements[i - startA].achievementName;
            }
        }

        popupMenu.InitPopupMenu(
            "ACHIEVEMENTS",
            achArr,
            PopupMenuItem.Achievements,
            -Vector2.one,
            MenuRect.BorderDimensions.x + 10f
        );

        _currentMenu = JournalMenuItems.Achievements;
    }

	protected override void InRayCast (Transform target) //for mouse move events
	{
		WSGTextMesh txtBtn = target.GetComponent<WSGTextMesh>();
		if(txtBtn != null){
			OnHoverMenuItem(txtBtn);
			
			// Press fires only on the frame the left button is released, after the hover event
			// from the same call.
			if(Input.GetMouseButtonUp(0)){
				OnPressMenuItem(txtBtn);
			}
		}
	}

	public override void ClosePopupMenu (){
		base.ClosePopupMenu ();

		// For Story and Characters the QuestPopupMenu is closed as well, after the base popup
		// close.
		if(_currentMenu == JournalMenuItems.Story || _currentMenu == JournalMenuItems.Characters){
			MenuController.Instance.QuestPopupMenu.CloseMenu();
		}
	}

	protected override void InitHelpToolTip(
		int menuIndex
	) {
		if(GetCurrentlySelectedTextMenu().IDString.Equals(
			JournalMenuItems.Story.ToString())
		){
			MenuController.Instance.InitHelpToolTip("View story entries.");
		}else if(GetCurrentlySelectedTextMenu().IDString.Equals(
			JournalMenuItems.Characters.ToString())
		){
			MenuController.Instance.InitHelpToolTip("View character entries.");
        }else if(GetCurrentlySelectedTextMenu().IDString.Equals(
			JournalMenuItems.Combat.ToString())
		){
			MenuController.Instance.InitHelpToolTip("View basic combat entries, such as switching targets and skills.");
        }else if(GetCurrentlySelectedTextMenu().IDString.Equals(
			JournalMenuItems.GameTerms.ToString())
		){
			MenuController.Instance.InitHelpToolTip("View game term entries, such as the meaning of each stats used in the game.");
        }else if(GetCurrentlySelectedTextMenu().IDString.Equals(
            JournalMenuItems.Achievements.ToString())
        ){
            MenuController.Instance.InitHelpToolTip("View achievements.");

        }else{
			// Any other IDString gets a placeholder tooltip.
			MenuController.Instance.InitHelpToolTip("Missing tooltip");
        }
	}
}
