/*
 * Shows a single-entry text popup beside the journal menu's popup. It holds either a quest's
 * description under the quest's upper-cased name, or a character's portrait description under a
 * given title. The quest being shown is kept for the currentQuest accessor and is cleared for
 * character entries and on close. Raycast hover and press are passed on as events.
 */
using UnityEngine;

[System.Serializable]
public class QuestPopupMenu : Menu {
    /// <summary>
    /// This is null while a character entry is shown and after CloseMenu.
    /// </summary>
    private Quest _currentQuest;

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

    public Quest currentQuest {
        get {
            return _currentQuest;
        }
    }

    public void Init(Quest q) {
        _currentQuest = q;

        gameObject.SetActive(true);
        ClearTextLists();
        // The description is added as the only text entry of the popup.
        AddTextButtonName(q.questDescription, 750f);

        name = "Quest Popup Menu";
        ReCreateMenu(q.questName.ToUpper(), string.Empty);

        // Places the popup 10 units right of the journal popup's border at the same height, so the
        // journal menu's popup must already be set up.
        MenuRect.MyTransform.position = new Vector3(MenuController.Instance.JournalMenu.popupMenu.MenuRect.MyTransform.position.x + MenuController.Instance.JournalMenu.popupMenu.MenuRect.BorderDimensions.x + 10f, MenuController.Instance.JournalMenu.popupMenu.MenuRect.MyTransform.position.y);
    }

    public void Init(CharacterNames charName, string title) {
        // Cleared so that currentQuest does not report a stale quest for a character entry.
        _currentQuest = null;

        gameObject.SetActive(true);
        ClearTextLists();
        AddTextButtonName(DataManager.Instance.GetParsedPortraitData(charName).charDesc, 650f);

        name = "Char Entry Popup Menu";
        ReCreateMenu(title, string.Empty);

        MenuRect.MyTransform.position = new Vector3(MenuController.Instance.JournalMenu.popupMenu.MenuRect.MyTransform.position.x + MenuController.Instance.JournalMenu.popupMenu.MenuRect.BorderDimensions.x + 10f, MenuController.Instance.JournalMenu.popupMenu.MenuRect.MyTransform.position.y);
    }

    public override void CloseMenu() {
        // The base close runs first, and then the quest reference is dropped.
        base.CloseMenu();
        _currentQuest = null;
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

    protected override void InitHelpToolTip(int menuIndex) {
        // The tooltip repeats the selected entry's text with a period appended.
        MenuController.Instance.InitHelpToolTip(textButtonNames[menuIndex] + ".");
    }
}
