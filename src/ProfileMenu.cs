/*
 * Builds the main in-game profile menu. Init fills the button list from the ProfileMenuItems enum,
 * hiding Save under Permadeath difficulty and CG until the BATTLE_OF_PANDEMONIUM quest is
 * completed, then rebuilds the menu and refreshes the gold and time readouts. Mouse raycasts over
 * text buttons are passed on as hover and press events, and listeners decide what each button
 * does. The Init...PopupMenu methods open the difficulty, save, load and formation popups, passing
 * the menu's width. Tooltips are chosen by matching the selected button's ID string against enum
 * member names.
 */
using UnityEngine;

[System.Serializable]
public class ProfileMenu : Menu {

    /// <summary>
    /// Member order matters because Init walks these by integer value and adds each member's
    /// ToString name as button text. The tooltip lookup also compares against these names, so
    /// renaming a member changes both what is shown and what is matched.
    /// </summary>
    public enum ProfileMenuItems {
        Items,
        Skills,
        Equipment,
        UpgradeStats,
        UpgradeSkills,
        Formation,
        Status,
        Journal,
        Load,
        Save,
        CG,
        Options,
        Difficulty,
        TitleScreen,

        /// <summary>
        /// CloseMenu must stay last, because the loop in Init stops one short of the enum length
        /// and so never adds it as a button.
        /// </summary>
        CloseMenu,
    }

    #region Public Events
    /// <summary>
    /// Raised with the text button that was clicked, so subscribers can tell which entry was
    /// chosen.
    /// </summary>
    public delegate void OnPressEvent(WSGTextMesh txtBtn);
    public event OnPressEvent menuItemEvent;

    public delegate void OnHoverEvent(WSGTextMesh txtBtn);
    public event OnHoverEvent menuHoverEvent;

    #endregion
    

    #region Private OnClicks
    /// <summary>
    /// Invokes menuItemEvent only when at least one handler is attached, so a press with no
    /// listener does nothing.
    /// </summary>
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
    
    public void Init() {
        ClearTextLists();
        // The loop skips the last enum value. With these 15 members, and GetEnumLength giving the
        // member count, i runs from 0 to 13, so TitleScreen (13) is the last button added.
        for (int i = 0; i < WSGUtility.GetEnumLength(typeof(ProfileMenuItems)) - 1; i++) {
            if (i == (int) ProfileMenuItems.Save) {
                // Permadeath runs get no Save button.
                if (PlayerController.Instance.playerData.difficulty == Difficulty.Permadeath) {
                    continue;
                }
            } else if (i == (int) ProfileMenuItems.CG) {
                // CG is shown only once that quest exists and is completed; a null quest counts as
                // not done.
                Quest quest = PlayerController.Instance.GetQuest(Quest.QuestID.BATTLE_OF_PANDEMONIUM);
                if (quest == null || !quest.IsCompleted) {
                    continue;
                }
            }            
            // The enum name itself becomes the button text, so UpgradeStats shows as
            // "UpgradeStats".
            textButtonNames.Add( ( (ProfileMenuItems) i).ToString() );
        }

        this.name = "Profile Menu";
        // Inside the tower the title carries the floor number, so floor 3 gives "MENU - F3";
        // anywhere else it is just "MENU".
        string menuName = DemonRebellion.Instance.CurrentLocation == Location.Tower ? "MENU - F" + DemonRebellion.Instance.FloorNumber : "MENU";
        // The button names must be filled before this rebuild, which is why ClearTextLists and the
        // loop come first.
        ReCreateMenu(menuName, string.Empty);

        // These run after the rebuild, so the readouts show current values.
        RefreshGold();
        RefreshPlayTime();
        RefreshGameTime();
    }

    public void InitDifficultyPopupMenu() {
        MenuController.Instance.InitDifficultyPopupMenu(popupMenu, MenuRect.Width, false);
    }

    public void InitSavePopupMenu() {
        MenuController.Instance.InitSavePopupMenu(popupMenu, MenuRect.Width);
    }

    public void InitLoadPopupMenu() {
        MenuController.Instance.InitLoadPopupMenu(popupMenu, MenuRect.Width, false);
    }

    /// <summary>
    /// With isSecondPopup false, this opens a FORMATION list of all party members. With true, it
    /// opens a "SWAP WITH" confirmation listing the same names, placed 10 units right of the open
    /// popup's width.
    /// </summary>
    public void InitFormationPopupMenu( bool isSecondPopup ) {
        System.Collections.Generic.List<Character> characters = PlayerController.Instance.allPartyMembers;
        // Names are copied in party order, so a popup index matches the same index in
        // allPartyMembers.
        string[] charNames = new string[ characters.Count ];

        for (int i = 0; i < characters.Count; i++) {
            charNames[i] = characters[i].charDisplayName;
        }

        if (!isSecondPopup) {
            popupMenu.InitPopupMenu("FORMATION", charNames, PopupMenuItem.Formation, -Vector2.one, MenuRect.Width + 10f, 0f);
        } else {
            MenuController.Instance.SetConfirmationBox("SWAP WITH", ConfirmationBox.ConfirmationFor.Formation, popupMenu.MenuRect.MyTransform.position + new Vector3(popupMenu.MenuRect.Width + 10f, 0f, 0f), charNames);
        }
    }

    /// <summary>
    /// Hover fires on every raycast hit on a text button. A press fires as well on the frame the
    /// left mouse button is released over that button.
    /// </summary>
    protected override void InRayCast(Transform target) {
        WSGTextMesh txtBtn = target.GetComponent<WSGTextMesh>();
        if (txtBtn != null) {
            OnHoverMenuItem(txtBtn);
            if (Input.GetMouseButtonUp(0)) {
                OnPressMenuItem(txtBtn);
            }
        }
    }

    /// <summary>
    /// Each branch compares the selected button's ID string with an enum name, and a button with no
    /// match gets no tooltip. The menuIndex argument is not used here.
    /// </summary>
    protected override void InitHelpToolTip(int menuIndex) {
        if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.Items.ToString())) {
            MenuController.Instance.InitHelpToolTip("View or use items.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.Skills.ToString())) {
            MenuController.Instance.InitHelpToolTip("View or use character skills.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.Equipment.ToString())) {
            MenuController.Instance.InitHelpToolTip("View or equip items.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.UpgradeStats.ToString())) {
            MenuController.Instance.InitHelpToolTip("View or upgrade character stats.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.UpgradeSkills.ToString())) {
            MenuController.Instance.InitHelpToolTip("View or upgrade character skills.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.Formation.ToString())) {
            MenuController.Instance.InitHelpToolTip("View or change formation.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.Status.ToString())) {
            MenuController.Instance.InitHelpToolTip("View character's status information.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.Journal.ToString())) {
            MenuController.Instance.InitHelpToolTip("View quests, events, and other journal entries.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.Load.ToString())) {
            MenuController.Instance.InitHelpToolTip("View or load your previously saved game data files.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.Save.ToString())) {
            MenuController.Instance.InitHelpToolTip("Save your current game session.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.CG.ToString())) {
            MenuController.Instance.InitHelpToolTip("View the ending CG.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.Options.ToString())) {
            MenuController.Instance.InitHelpToolTip("View or edit the game settings.");
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.Difficulty.ToString())) {
            // Under Permadeath the tooltip says the difficulty cannot be changed; otherwise it
            // offers to change it and shows the current setting.
            if (PlayerController.Instance.playerData.difficulty == Difficulty.Permadeath) {
                MenuController.Instance.InitHelpToolTip("Current Difficulty: " + PlayerController.Instance.playerData.difficulty.ToString() + ". Cannot change difficulty.");
            } else {
                MenuController.Instance.InitHelpToolTip("View or change the game's difficulty. Current Difficulty: " + PlayerController.Instance.playerData.difficulty.ToString());
            }            
        } else if (GetCurrentlySelectedTextMenu().IDString.Equals(ProfileMenuItems.TitleScreen.ToString())) {
            MenuController.Instance.InitHelpToolTip("Quit your current session and return to Title Screen.");
        }
    }
}
