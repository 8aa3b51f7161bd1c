/*
 * Lists a character's equipment slots under another menu. When opened for equipping, it opens a
 * popup of the player's items for the chosen slot. Init builds one row per slot, showing its item
 * or "Empty" with the slot icon; the padded overload also enables equipping. SelectMenu then
 * fetches items of the slot's type and records whether any exist, and the tooltip shows the
 * equipped item's description.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class EquipmentPopupMenu : Menu
{
    public delegate void OnPressEvent(WSGTextMesh txtBtn);
    public event OnPressEvent menuItemEvent;

    public delegate void OnHoverEvent(WSGTextMesh txtBtn);
    public event OnHoverEvent menuHoverEvent;

    private bool _canEquip;
    public bool CanEquip { get { return _canEquip; } }

    private bool _hasEquippableItems;
    public bool HasEquippableItems { get { return _hasEquippableItems; } }

    /// <summary>
    /// Offsets passed to the item popup that SelectMenu opens.
    /// </summary>
    private float _xPopUpPadding;
    private float _yPopUpPadding;

    private Character _characterToView;

    public void Init(Character characterToView, MIRINORRectWithStroke otherMenu)
    {
        _characterToView = characterToView;
        _canEquip = false;
        _hasEquippableItems = false;
        ClearTextLists();
        // Slot i holds item type i + 1, so slot 0 uses ItemTypes value 1 for its icon; an empty
        // slot shows "Empty".
        for(int i=0; i<characterToView.equipments.Length; i++)
        {
            Item item = characterToView.equipments[i];
            string itemText = item == null ? "Empty" : item.itemDisplayName;
            AddTextButtonName(itemText, "GUI01_" + ((ItemTypes)(i+1)).ToString() + "_Icon", string.Empty);
        }

        // Placed 10 units below the bottom of the other menu, with its content width matched to
        // that menu's content area.
        MyTransform.localPosition = new Vector3(otherMenu.MyTransform.localPosition.x, otherMenu.MyTransform.localPosition.y - otherMenu.Height - 10, 0);

        this.name = "Equipment";
        ReCreateMenu("EQUIPMENT", new Vector2(otherMenu.contentAreaSlicedSprite.dimensions.x, -1), string.Empty);
        this.gameObject.SetActive(true);
    }

    public void Init(Character characterToView, MIRINORRectWithStroke otherMenu, float popUpPaddingX, float popUpPaddingY)
    {
        // The base Init resets _canEquip to false, so equipping is turned on afterwards.
        Init(characterToView, otherMenu);
        _canEquip = true;
        _xPopUpPadding = popUpPaddingX;
        _yPopUpPadding = popUpPaddingY;
    }

    protected void OnPressMenuItem(WSGTextMesh txtBtn)
    {
        if (menuItemEvent != null)
        {
            menuItemEvent(txtBtn);
        }
    }

    protected void OnHoverMenuItem(WSGTextMesh txtBtn)
    {
        if(menuHoverEvent != null)
        {
            menuHoverEvent(txtBtn);
        }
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
        if (_canEquip)
        {
            // Uses the same i + 1 slot-to-type mapping as Init. The popup opens even when the list
            // is empty, and HasEquippableItems records that case.
            List<Item> items = PlayerController.Instance.GetItems((ItemTypes)(menuIndex + 1));
            if (items.Count == 0)
            {
                _hasEquippableItems = false;
            }
            else
            {
                _hasEquippableItems = true;
            }
            popupMenu.Init(((ItemTypes)(menuIndex + 1)).ToString().ToUpper(), 15, items, PopupMenuItem.EquipItem, true, string.Empty, _xPopUpPadding, _yPopUpPadding);
        }
    }

    protected override void InitHelpToolTip(int menuIndex)
    {
        
        // Rows are matched by their text, so a row reading "Empty" gets the fixed message instead
        // of an item lookup.
        if (GetCurrentlySelectedTextMenu().text.Equals("Empty"))
        {
            MenuController.Instance.InitHelpToolTip("No Item equipped.");
        }
        else
        {
            MenuController.Instance.InitHelpToolTip(_characterToView.equipments[menuIndex].GetItemDescription());
        }
    }

    /// <summary>
    /// Builds a bare holder; Init fills it later.
    /// </summary>
    public static EquipmentPopupMenu CreateMenu()
    {
        EquipmentPopupMenu _menu = new GameObject("EquipmentMenu").AddComponent<EquipmentPopupMenu>();
        return _menu;
    }
}
