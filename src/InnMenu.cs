/*
 * Builds the inn menu. Its buttons and greeting depend on quest progress and on whether the
 * current location is Pandemonium_Entrance. Init fills the button list, rebuilds the menu under a
 * location-dependent title, recovers HP and MP if no party member is alive, and opens a greeting
 * conversation in the chat menu. SelectRest opens a No/Yes popup tagged InnRest, and Rest shows
 * the line that follows resting. Mouse rays raise hover and press events for subscribers, and
 * InitHelpToolTip maps the selected IDString to tooltip text.
 */
using System;
using UnityEngine;

[Serializable]
public class InnMenu : Menu
{
	public enum InnMenuItems
	{
		Chat,
		Rest,
        Exit,
        Back
	}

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
		if(menuItemEvent != null) {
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

	public void Init(
        string extraInstruction
    ){
		ClearTextLists();
		
		for(int i=0;i<WSGUtility.GetEnumLength(typeof(InnMenuItems));++i){
            if(i == (int)InnMenuItems.Chat){
                Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
                Quest q2 = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);

                // Chat is hidden under the same DEFEND_THE_GATE / BATTLE_OF_PANDEMONIUM condition
                // as the headquarters menu. At Pandemonium_Entrance that condition does not hide
                // it.
                if(((q != null && q.IsCompleted && q2 == null) ||
                   (q2 != null && !q2.IsCompleted)) && DemonRebellion.Instance.CurrentLocation != Location.Pandemonium_Entrance){
                    
                    continue;
                }
            }else if(i == (int)InnMenuItems.Rest){
                Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.PROLOGUE_2);

                // Rest is hidden while PROLOGUE_2 is obtained but not completed. It is shown if
                // the quest was never obtained or is already done.
                if(q != null && !q.IsCompleted){
                    continue;
                }
            }else if(i == (int)InnMenuItems.Exit){
                // Exit and Back exclude each other: Exit is listed only away from
                // Pandemonium_Entrance and Back only there, so exactly one of them appears.
                if(DemonRebellion.Instance.CurrentLocation == Location.Pandemonium_Entrance){
                    continue;
                }
            }else if(i == (int)InnMenuItems.Back){
                if(DemonRebellion.Instance.CurrentLocation != Location.Pandemonium_Entrance){
                    continue;
                }
            }

            textButtonNames.Add(((InnMenuItems)i).ToString().Replace("_", " "));
        }

        name = "Inn Menu";
        // The title switches to PANDEMONIUM at Pandemonium_Entrance. The Vector2 is passed through
        // to ReCreateMenu unchanged.
        ReCreateMenu(DemonRebellion.Instance.CurrentLocation == Location.Pandemonium_Entrance ? "PANDEMONIUM" : "INN", new Vector2(225f, -1f));	

        // The empty-party check runs before the after_rest instruction, so it wins even right
        // after resting. RecoverHPandMP is called with 1f and true before the greeting is chosen.
        if(PlayerController.Instance.alivePartyMembers.Count == 0){
            PlayerController.Instance.RecoverHPandMP(
                1f,
                true
            );

             //Change greeting after battle of pandemonium
            Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
            Quest q2 = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);

            // Uses the B greeting under the Pandemonium quest condition, otherwise
            // NIKKI_INN_00006.
            if((q != null && q.IsCompleted && q2 == null) ||
               (q2 != null && !q2.IsCompleted)){
                MenuController.Instance.ChatMenu.Init(
                    DataManager.Instance.GetParsedConvoData(
                        ConvoKeys.NIKKI_INN_00001B
                    )
                );
                
            }else{
                MenuController.Instance.ChatMenu.Init(
                    DataManager.Instance.GetParsedConvoData(
                        ConvoKeys.NIKKI_INN_00006
                    )
                );
                
            }
        }else if(extraInstruction.Equals("after_rest")){
			//Change greeting after battle of pandemonium
            Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
            Quest q2 = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);

            // After resting, no greeting is opened when the quest condition holds away from
            // Pandemonium_Entrance. In every other case NIKKI_INN_00005 is shown.
            if(((q != null && q.IsCompleted && q2 == null) ||
               (q2 != null && !q2.IsCompleted)) && DemonRebellion.Instance.CurrentLocation != Location.Pandemonium_Entrance){
				
			
            }else{
                MenuController.Instance.ChatMenu.Init(
                    DataManager.Instance.GetParsedConvoData(
                        ConvoKeys.NIKKI_INN_00005
                    )
                );
            }
        }else if(DemonRebellion.Instance.CurrentLocation == Location.Pandemonium_Entrance){
            // At Pandemonium_Entrance the C greeting is used whatever the quest state.
            MenuController.Instance.ChatMenu.Init(
                DataManager.Instance.GetParsedConvoData(
                    ConvoKeys.NIKKI_INN_00001C
                )
            );
		}else{
            //Change greeting after battle of pandemonium
            Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
            Quest q2 = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);

            // Default greeting: the same quest condition picks NIKKI_INN_00001B, otherwise
            // NIKKI_INN_00001.
            if((q != null && q.IsCompleted && q2 == null) ||
               (q2 != null && !q2.IsCompleted)){
                MenuController.Instance.ChatMenu.Init(
                    DataManager.Instance.GetParsedConvoData(
                        ConvoKeys.NIKKI_INN_00001B
                    )
                );
                
            }else{
                MenuController.Instance.ChatMenu.Init(
                    DataManager.Instance.GetParsedConvoData(
                        ConvoKeys.NIKKI_INN_00001
                    )
                );
                
            }
        }	        
	}
    
    public void SelectRest(){
        // The handler for PopupMenuItem.InnRest sees the options in this order: index 0 is No and
        // index 1 is Yes.
        string[] rest = new string[2]{
            "No",
            "Yes"
        };
        
        // The last argument is the menu rectangle's width plus 10, the same value ItemMenu passes
        // to its popups.
        popupMenu.InitPopupMenu(
			"WOULD YOU LIKE TO REST?",
			rest,
			PopupMenuItem.InnRest,
			-Vector2.one,
			_menuRect.Width + 10f
		);
    }
	
	/// <summary>
	/// Only opens the line NIKKI_INN_00004, and skips it under the same condition as the after_rest
	/// branch of Init. No HP or MP is recovered here.
	/// </summary>
	public void Rest(){
		//Change greeting after battle of pandemonium
        Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
        Quest q2 = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);

        if(((q != null && q.IsCompleted && q2 == null) ||
            (q2 != null && !q2.IsCompleted)) && DemonRebellion.Instance.CurrentLocation != Location.Pandemonium_Entrance){
			
		
        }else{
            MenuController.Instance.ChatMenu.Init(
                DataManager.Instance.GetParsedConvoData(
                    ConvoKeys.NIKKI_INN_00004
                )
            );
        }
	}
	
	protected override void InRayCast (Transform target) //for mouse move events
	{
		WSGTextMesh txtBtn = target.GetComponent<WSGTextMesh>();
		if(txtBtn != null){
			OnHoverMenuItem(txtBtn);
			
			// Hover is raised on every hit; press fires only on the frame the left button is
			// released.
			if(Input.GetMouseButtonUp(0)){
				OnPressMenuItem(txtBtn);
			}
		}
	}

	protected override void InitHelpToolTip(
		int menuIndex
	){
		if(GetCurrentlySelectedTextMenu().IDString.Equals(InnMenuItems.Chat.ToString())){
			MenuController.Instance.InitHelpToolTip("Chat with Nikki.");
		}else if(GetCurrentlySelectedTextMenu().IDString.Equals(InnMenuItems.Rest.ToString())){
			MenuController.Instance.InitHelpToolTip("Rest and recover HP and MP.");
		}else if(GetCurrentlySelectedTextMenu().IDString.Equals(InnMenuItems.Exit.ToString())){
			MenuController.Instance.InitHelpToolTip("Exit the Inn.");
        }else if(GetCurrentlySelectedTextMenu().IDString.Equals(InnMenuItems.Back.ToString())){
            MenuController.Instance.InitHelpToolTip("Return to previous menu.");
        }else{
			MenuController.Instance.InitHelpToolTip("Not implemented?");
			print("Not implemented?");
		}
	}
}
