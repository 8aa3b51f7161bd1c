/*
 * A pop-up list of options whose behaviour depends on what it was opened for. Init fills the
 * option list, rebuilds the box and places it; the Item overload also keeps an item for the party
 * try-on preview. SelectMenu and InitHelpToolTip react to the highlighted row according to
 * confirmationFor. Depending on that value they drive the equip preview, the stat upgrade preview,
 * the shown portrait or the help text. CloseMenu drops the item again.
 */
using UnityEngine;

using System;

[Serializable]
public class ConfirmationBox : Menu
{
    public enum ConfirmationFor
    {
        Save,
        Load,
        Item,
        ResetKMSettings,
        ResetSoundsSettings,
        ResetGameplaySettings,
        ChatChoice,
        Formation,
        StatusMenu,
        UpgradeSkill,
        UpgradeStats,
        OK,
        ReturnToTitleScreen,
        Permadeath
    }

    /// <summary>
    /// Chooses the branch taken in SelectMenu and InitHelpToolTip; it stays set after CloseMenu
    /// until the next Init.
    /// </summary>
    public ConfirmationFor confirmationFor;

    public delegate void OnPressEvent(WSGTextMesh txtBtn);
    public event OnPressEvent menuItemEvent;

    public delegate void OnHoverEvent(WSGTextMesh txtBtn);
    public event OnHoverEvent menuHoverEvent;

    private bool _isActive;
    public bool IsActive { get { return _isActive; } }

    private Item _confirmationBoxItem;
    public Item confirmationBoxItem { get { return _confirmationBoxItem; } }

    protected void OnPressMenuItem(WSGTextMesh txtBtn)
    {
        if (menuItemEvent != null)
        {
            menuItemEvent(txtBtn);
        }
    }

    protected void OnHoverMenuItem(WSGTextMesh txtBtn)
    {
        if (menuHoverEvent != null)
        {
            menuHoverEvent(txtBtn);
        }
    }

    /// <summary>
    /// Clears both the kept item and the old options before copying the new ones, so every open
    /// starts from only the strings passed here.
    /// </summary>
    public void Init(string title, ConfirmationFor confirmationFor_, Vector3 pos, Vector3 contentDimens, params string[] options)
    {
        _isActive = true;
        _confirmationBoxItem = null;
        confirmationFor = confirmationFor_;
        ClearTextLists();
        for (int i = 0; i < options.Length; i++)
        {
            textButtonNames.Add(options[i]);
        }
        this.name = "Confirmation Box";

        ReCreateMenu(title, contentDimens, string.Empty);
        // Set after ReCreateMenu, since the rect is what that call rebuilds.
        MenuRect.MyTransform.position = pos;
    }

    /// <summary>
    /// The item is stored after the base Init because that call resets it to null.
    /// </summary>
    public void Init(string title, ConfirmationFor confirmationFor_, Vector3 pos, Vector3 contentDimens, Item item_, params string[] options)
    {
        Init(title, confirmationFor_, pos, contentDimens, options);

        _confirmationBoxItem = item_;
    }

    protected override void InRayCast(Transform target)
    {
        WSGTextMesh menuTxtBtn = target.GetComponent<WSGTextMesh>();
        if (menuTxtBtn != null)
        {
            OnHoverMenuItem(menuTxtBtn);
            if (Input.GetMouseButtonUp(0))
            {
                OnPressMenuItem(menuTxtBtn);
            }
        }
    } 

    public override void SelectMenu(int menuIndex)
    {
        base.SelectMenu(menuIndex);

        // Rows 0 and LastIndex close the equip preview. Every row between them previews the item
        // on allPartyMembers[menuIndex - 1], shown 10 units right of the box; row 1, for example,
        // tries it on the first member.
        if (confirmationFor == ConfirmationFor.Item && _confirmationBoxItem != null)
        {
            if (menuIndex != 0 && menuIndex != LastIndex)
            {
                MenuController.Instance.EquipMenu.InitTryOn(MenuRect.MyTransform.localPosition + new Vector3(MenuRect.Width + 10, 0, 0), _confirmationBoxItem, PlayerController.Instance.allPartyMembers[menuIndex - 1]);
            }
            else
            {
                MenuController.Instance.EquipMenu.CloseMenu();
            }
        }
        else if (confirmationFor == ConfirmationFor.UpgradeStats)
        {
            // Highlight rows 2-3 preview a bonus of 5, rows 4-5 a bonus of 25 and any other row a
            // bonus of 1, for the stat the popup stat menu is showing.
            if (MenuIndex >= 2 && MenuIndex <= 3)
            {
                MenuController.Instance.UpgradeStatMenu.ShowUpgradeStatBonus(5, MenuController.Instance.UpgradeStatMenu.popupStatMenu.statToShow);
            }
            else if (MenuIndex >= 4 && MenuIndex <= 5)
            {
                MenuController.Instance.UpgradeStatMenu.ShowUpgradeStatBonus(25, MenuController.Instance.UpgradeStatMenu.popupStatMenu.statToShow);
            }
            else
            {
                MenuController.Instance.UpgradeStatMenu.ShowUpgradeStatBonus(1, MenuController.Instance.UpgradeStatMenu.popupStatMenu.statToShow);
            }
        }
    }

    protected override void InitHelpToolTip(int menuIndex)
    {
        // For Formation the highlighted row indexes allPartyMembers directly, with no offset, and
        // shows that member's portrait.
        if(confirmationFor == ConfirmationFor.Formation)
        {
            MenuController.Instance.ShowCharSprite(string.Empty, PlayerController.Instance.allPartyMembers[MenuIndex].portraitID, DemonRebellion.UI_LAYER_STRING, 0);
        }
        else if (confirmationFor == ConfirmationFor.StatusMenu)
        {
            // Help text for StatusMenu is picked by row and, for rows 0 and 1, by the row's own
            // text, since those rows carry different entries in and out of battle.
            if (MenuIndex == 0)
            {
                if (BattleManager.Instance.isBattling)
                {
                    if (GetCurrentlySelectedTextMenu().text.ToLower().Contains("skill"))
                    {
                        MenuController.Instance.InitHelpToolTip("View Skills.");
                    }
                    else
                    {
                        MenuController.Instance.InitHelpToolTip("View Spoils.");
                    }
                }
                else
                {
                    MenuController.Instance.InitHelpToolTip("View Equipment.");
                }
            }
            else if (MenuIndex == 1)
            {
                if (GetCurrentlySelectedTextMenu().text.ToLower().Contains("status effect"))
                {
                    MenuController.Instance.InitHelpToolTip("View Status Effects.");
                }
                else
                {
                    MenuController.Instance.InitHelpToolTip("View Skills.");
                }
            }
            else if (MenuIndex == 2)
            {
                MenuController.Instance.InitHelpToolTip("View Status Effects.");
            }
        }
    }

    /// <summary>
    /// Releases the item so a later box opened without one cannot preview a stale item.
    /// </summary>
    public override void CloseMenu()
    {
        _isActive = false;
        
        _confirmationBoxItem = null;
        base.CloseMenu();
    }

}
