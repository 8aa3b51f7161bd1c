/*
 * Lists the active party members by name so one can be chosen, then opens a skills popup for that
 * character to the menu's right. Selecting an index sets characterToView, which both the character
 * accessor and the tooltips read, so tooltips depend on a selection having been made. Unconscious
 * members are listed with an inline prefix, get no popup, and have a tooltip saying they are
 * unconscious.
 */
using UnityEngine;

public class SkillMenu : Menu {

    /// <summary>
    /// Set by SelectMenu from the same index in activePartyMembers; it stays null until the first
    /// selection.
    /// </summary>
    protected Character characterToView;

    #region Public Events
    public delegate void OnPressEvent(WSGTextMesh txtBtn);
    public event OnPressEvent menuItemEvent;

    public delegate void OnHoverEvent(WSGTextMesh txtBtn);
    public event OnHoverEvent menuHoverEvent;

    #endregion


    #region Private OnClicks
    protected void OnPressMenuItem(WSGTextMesh txtBtn) {
        if (menuItemEvent != null) {
            menuItemEvent(txtBtn);
        }
    }

    protected void OnHoverMenuItem(WSGTextMesh txtBtn) {
        if (menuHoverEvent != null) {
            menuHoverEvent(txtBtn);
        }
    }
    #endregion


    public Character character {
        get {
            return characterToView;
        }
    }

    public virtual void Init() {
        ClearTextLists();
        for (int i = 0; i < PlayerController.Instance.activePartyMembers.Count; i++) {
            Character c = PlayerController.Instance.activePartyMembers[i];
            // Zero or negative HP counts as unconscious. The prefixed name stored here is passed
            // through WSGUtility.RemoveInlineInitial when the tooltip is built.
            if (c.currentHP <= 0) {
                AddTextButtonName("^C979797FF" + c.charDisplayName, string.Empty, string.Empty);    
            } else {
                AddTextButtonName(c.charDisplayName, string.Empty, string.Empty);
            }                
        }

        this.name = "Skill Menu";
        ReCreateMenu("SKILL MENU", string.Empty);

        // Init always resets the selection to the first member; Refresh restores the previous
        // selection afterwards.
        MenuIndex = 0;
    }

    /// <summary>
    /// Rebuilds the list but keeps the cursor: index 2 is saved, Init resets it to 0, and then 2 is
    /// put back.
    /// </summary>
    public void Refresh() {
        int i = MenuIndex;
        Init();
        MenuIndex = i;
    }

    protected override void InRayCast(Transform target) {
        WSGTextMesh txtBtn = target.GetComponent<WSGTextMesh>();
        if (txtBtn != null) {
            OnHoverMenuItem(txtBtn);
            if (Input.GetMouseButtonUp(0)) {
                OnPressMenuItem(txtBtn);
            }
        }
    }

    public override void SelectMenu(int menuIndex) {
        // Button order equals activePartyMembers order, so the index maps straight to the
        // character.
        characterToView = PlayerController.Instance.activePartyMembers[ menuIndex ];
        base.SelectMenu(menuIndex);
        MenuController.Instance.ShowCharSprite(string.Empty, characterToView.ParsedPortraitData.characterName, "UI", 0);
        // For an unconscious character, any open popup is closed instead of showing skills.
        if (characterToView.currentHP <= 0) {
            ClosePopupMenu();
        } else if (BattleManager.Instance.isBattling) {
            popupMenu.Init("SKILLS", 15, characterToView, characterToView.skills, PopupMenuItem.Skill, "MP", true, MenuRect.MyTransform.localPosition.x + MenuRect.Width + 10f, 0f);
        } else {
            popupMenu.Init("SKILLS", 15, characterToView, characterToView.GetActiveSkills(true), PopupMenuItem.Skill, "MP", true, MenuRect.MyTransform.localPosition.x + MenuRect.Width + 10f, 0f);
        }
    }

    protected override void InitHelpToolTip(int menuIndex) {
        // There are three cases: conscious and able to act, conscious but unable to act, and
        // unconscious.
        if (characterToView.currentHP > 0 && characterToView.canAct) {
            MenuController.Instance.InitHelpToolTip("Use " + WSGUtility.RemoveInlineInitial(textButtonNames[menuIndex]) + "'s Support skills.");
        } else if (characterToView.currentHP > 0 && !characterToView.canAct) {
            MenuController.Instance.InitHelpToolTip(WSGUtility.RemoveInlineInitial(textButtonNames[menuIndex]) + "'s skills are disabled due to status ailment effect.");
        } else {
            MenuController.Instance.InitHelpToolTip(WSGUtility.RemoveInlineInitial(textButtonNames[menuIndex]) + " is unconscious.");
        }        
    }
}
