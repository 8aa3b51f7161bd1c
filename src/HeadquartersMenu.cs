/*
 * Builds the headquarters menu and opens a guard greeting. Init clears the text lists and adds a
 * button for each HeadquartersMenuItems value that current quest progress allows. It then rebuilds
 * the menu under the HEADQUARTERS title and opens a greeting conversation in the chat menu. Mouse
 * rays over a WSGTextMesh button raise menuHoverEvent and, when the left button is released,
 * menuItemEvent, so the actual actions belong to whoever subscribes. InitHelpToolTip matches the
 * selected button's IDString against the enum names to choose the tooltip text.
 */
using UnityEngine;
using System;

[Serializable]
public class HeadquartersMenu : Menu
{
	public enum HeadquartersMenuItems
	{
		Chat,
		Souls,
		Exit
	}

    public enum RecruitMenuItems
    {
        Leaders,
        Soldiers,
        Custom,
        Back
    }

	#region Public Delegates
	public delegate void OnPressEvent(WSGTextMesh txtBtn);
	
	public delegate void OnHoverEvent(WSGTextMesh txtBtn);
	#endregion
	
	/// <summary>
	/// Set by Init. When it is true, Init only stores the flag and clears the lists; it adds no
	/// buttons, rebuilds no menu and opens no greeting.
	/// </summary>
	private bool _isRecruitMenu;
	
	public bool IsRecruitMenu{
		get{
			return _isRecruitMenu;
		}
	}
	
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

	/// <summary>
	/// The object is activated and the lists are cleared first, so each call starts from an empty
	/// button list. The names added below are then laid out by ReCreateMenu.
	/// </summary>
	public void Init(
		string extraInstructions = "",
		bool isRecruitMenu = false
	) {
		gameObject.SetActive(true);
		_isRecruitMenu = isRecruitMenu;
		ClearTextLists();
        
        if(!isRecruitMenu){
            
            for(int i=0;i<WSGUtility.GetEnumLength(typeof(HeadquartersMenuItems));++i){

                if(i == (int)HeadquartersMenuItems.Chat){
                    Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
                    Quest q2 = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);

                    // Chat is hidden in two cases: DEFEND_THE_GATE is completed while
                    // BATTLE_OF_PANDEMONIUM has not been obtained, or BATTLE_OF_PANDEMONIUM is
                    // obtained but unfinished. The same condition picks the greeting further down.
                    if((q != null && q.IsCompleted && q2 == null) ||
                        (q2 != null && !q2.IsCompleted)){
                        continue;
                    }

                    if(extraInstructions.Equals("-nochat")){
                        continue;
                    }
                }else if(i == (int)HeadquartersMenuItems.Souls){
                    Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.A_STRANGE_INCARNATE);

                    // Souls appears only once GetQuest returns A_STRANGE_INCARNATE, whether or not
                    // that quest is completed.
                    if(q == null){
                        continue;
                    }
                }

                textButtonNames.Add(((HeadquartersMenuItems)i).ToString().Replace("_", " "));
            }

            name = "Headquarters Menu";
            ReCreateMenu("HEADQUARTERS");

            Quest q1 = PlayerController.Instance.GetQuest(Quest.QuestID.AMBUSH_ATTACK);
            Quest q3 = PlayerController.Instance.GetQuest(Quest.QuestID.FIND_THE_MEDICINE);

            // An open AMBUSH_ATTACK or FIND_THE_MEDICINE quest takes priority over the
            // Pandemonium-based greeting.
            if((q1 != null && !q1.IsCompleted) || (q3 != null && !q3.IsCompleted)){
                MenuController.Instance.ChatMenu.Init(
                    DataManager.Instance.GetParsedConvoData(
                        ConvoKeys.GUARD_AMBUSHED_CHAT_00011
                    )
                );
            }else{
                //Change greeting after battle of pandemonium
                Quest q = PlayerController.Instance.GetQuest(Quest.QuestID.DEFEND_THE_GATE);
                Quest q2 = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);

                if((q != null && q.IsCompleted && q2 == null) ||
                    (q2 != null && !q2.IsCompleted)){
                    MenuController.Instance.ChatMenu.Init(
                        DataManager.Instance.GetParsedConvoData(
                            ConvoKeys.R_GUARD_HQ_00001B
                        )
                    );
                    
                }else{
                    MenuController.Instance.ChatMenu.Init(
                        DataManager.Instance.GetParsedConvoData(
                            ConvoKeys.R_GUARD_HQ_00001
                        )
                    );
                    
                }
            }
        }
	}
	
	protected override void InRayCast (Transform target) //for mouse move events
	{
		WSGTextMesh txtBtn = target.GetComponent<WSGTextMesh>();
		if(txtBtn != null){
			OnHoverMenuItem(txtBtn);
			
			// Hover is raised on every ray hit, and press only on the frame the left button is
			// released. A click therefore raises hover and then press, in that order.
			if(Input.GetMouseButtonUp(0)){
				OnPressMenuItem(txtBtn);
			}
		}
	}

	protected override void InitHelpToolTip(
		int menuIndex
	){
		// IDString is compared with the enum names because Init named the buttons from those same
		// names.
		if(GetCurrentlySelectedTextMenu().IDString.Equals(HeadquartersMenuItems.Chat.ToString())){
			MenuController.Instance.InitHelpToolTip("Chat with the Rebellion Guard.");
		}else if(GetCurrentlySelectedTextMenu().IDString.Equals(HeadquartersMenuItems.Souls.ToString())){
			MenuController.Instance.InitHelpToolTip("Buy or Sell Souls.");
		}else if(GetCurrentlySelectedTextMenu().IDString.Equals(HeadquartersMenuItems.Exit.ToString())){
			MenuController.Instance.InitHelpToolTip("Exit the Headquarters.");
		}else{
			MenuController.Instance.InitHelpToolTip("Not implemented?");
			print("Not implemented?");
		}
	}
}
