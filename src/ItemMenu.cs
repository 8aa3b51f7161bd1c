/*
 * Drives the item browser for owned items, selling and buying. A list of category buttons (All,
 * then one per ItemTypes value) sits beside a popup that lists the items of the selected category.
 * Init reads the instruction to pick Default, Sell or Buy mode, builds the buttons and title, and
 * fills the popup for All. Moving the selection calls InitHelpToolTip, which rebuilds the popup
 * when the category changes. In Buy mode the popup lists ShopMenu.GetShopItems; in the other modes
 * it lists the player's items from PlayerController.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemMenu : Menu
{
	public enum ItemMenuMode{
		Default,
		Sell,
        Buy
	}

	public enum ItemMenuFor{
		Storage,
		Dungeon
	}

	private const int MAX_MENU_ITEM_TO_DISPLAY = 15;
    
    private ItemMenuMode _itemMenuMode;
	public ItemMenuMode CurrentItemMenuMode{
		get{
			return _itemMenuMode;
		}
	}

	private ItemMenuFor _itemMenuFor;
	public ItemMenuFor CurrentItemMenuFor{
		get{
			return _itemMenuFor;
		}
	}

	/// <summary>
	/// Holds the category last shown in the popup, stored as menuIndex - 1. It starts at -10, which
	/// no non-negative menuIndex produces, so the first InitHelpToolTip call always rebuilds the
	/// popup.
	/// </summary>
	private int _curPopupMenu = -10;
	/// <summary>
	/// Kept from Init so RenewPopupMenu can choose the popup instruction string without the caller
	/// passing it again.
	/// </summary>
	private string _extraInstruction = string.Empty;

	#region Public Delegates
	public delegate void OnPressEvent(WSGTextMesh txtBtn);
	
	public delegate void OnHoverEvent(WSGTextMesh txtBtn);
	#endregion
	
	#region Public Events
	public event OnPressEvent menuItemEvent;
	
	public event OnHoverEvent menuHoverEvent;
	#endregion
	
	protected void OnPressMenuItem (WSGTextMesh txtBtn) {
		if (menuItemEvent != null) {
			menuItemEvent(txtBtn);
		}
	}
	
	protected void OnHoverMenuItem(WSGTextMesh txtBtn) {
		if(menuHoverEvent != null) {
			menuHoverEvent(txtBtn);
		}
	}

	public void Init(
		string extraInstruction = ""
	){
		ClearTextLists();
		
        // All is added first, so it sits at index 0 and each ItemTypes value i lands at index i +
        // 1. RenewPopupMenu and InitHelpToolTip undo this offset with MenuIndex - 1.
        AddTextButtonName("All", "GUI01_All_Icon");

        _extraInstruction = extraInstruction;
		for(int i=0;i<WSGUtility.GetEnumLength(typeof(ItemTypes));++i){
            ItemTypes it = (ItemTypes)i;
            AddTextButtonName(it.ToString(), "GUI01_"+it.ToString()+"_Icon");
		}
		
		name = "Item Menu";

		// Any instruction other than exactly Sell or Buy, including the empty default, gives
		// Default mode. Only Sell and Buy refresh the gold display.
		if(_extraInstruction.Equals("Sell")){
			_itemMenuMode = ItemMenuMode.Sell;
			ReCreateMenu("SELL ITEMS");

			RefreshGold();
		}else if(_extraInstruction.Equals("Buy")){
            _itemMenuMode = ItemMenuMode.Buy;
            ReCreateMenu("BUY ITEMS");

            RefreshGold();
        }else{            
			_itemMenuMode = ItemMenuMode.Default;
			ReCreateMenu("ITEMS");
		}

		// The Stacie portrait is shown only in Default mode, not when selling or buying.
		if(_itemMenuMode == ItemMenuMode.Default){
			MenuController.Instance.ShowCharSprite(string.Empty, CharacterNames.Stacie);			
		}

		// Index 0 selects All, so the first popup lists every item for the current mode.
		MenuIndex = 0;
		RenewPopupMenu();
	}
	
	protected override void InRayCast (Transform target) //for mouse move events
	{
		WSGTextMesh txtBtn = target.GetComponent<WSGTextMesh>();
		if(txtBtn != null){
			OnHoverMenuItem(txtBtn);
			
			if(Input.GetMouseButtonUp(0)){
				OnPressMenuItem(txtBtn);
			}
		}
	}

	public void HideMainMenu(){
		base.HideMainMenu(true);
	}

	/// <summary>
	/// Rebuilds the popup for the current MenuIndex. With samePageAndIndex it then restores the
	/// previous page and selection, clamped to the rebuilt list.
	/// </summary>
	public void RenewPopupMenu(bool samePageAndIndex = false){
		// With no category buttons there is no TextButtons entry to index, so nothing is built.
		if(TextButtons.Count <= 0){
			return;
		}

		int curPage = -1;
		int lastIndex = -1;

		// Stays empty in Default mode. The Sell and Buy strings are handed to the popup unchanged.
		string instruction = string.Empty;
		if(_extraInstruction.Equals("Sell")){
			instruction = "SP*-VALUE";
        }else if(_extraInstruction.Equals("Buy")){
            instruction = "BP*-VALUE";
		}

		// Page and index are read from the _popupMenu field before rebuilding, and only if a popup
		// already existed.
		if(_popupMenu != null && samePageAndIndex){
			curPage = _popupMenu.CurPage;
			lastIndex = _popupMenu.MenuIndex;
		}

        if(CurrentItemMenuMode == ItemMenuMode.Buy){
            if(MenuIndex == 0){
                popupMenu.Init(
                    TextButtons[MenuIndex].text.ToUpper(),
                    MAX_MENU_ITEM_TO_DISPLAY,
                    ShopMenu.GetShopItems(),
                    PopupMenuItem.Item,
                    false,
                    instruction,
                    _menuRect.Width + 10f
                );
            }else{
                // MenuIndex - 1 turns the button index into an ItemTypes value; for example,
                // MenuIndex 3 gives (ItemTypes)2.
                popupMenu.Init(
                    TextButtons[MenuIndex].text.ToUpper(),
                    MAX_MENU_ITEM_TO_DISPLAY,
                    ShopMenu.GetShopItems((ItemTypes)(MenuIndex - 1)),
                    PopupMenuItem.Item,
                    false,
                    instruction,
                    _menuRect.Width + 10f
                );
            }
        }else{
            if(MenuIndex == 0){
                popupMenu.Init(
                    TextButtons[MenuIndex].text.ToUpper(),
                    MAX_MENU_ITEM_TO_DISPLAY,
                    PlayerController.Instance.GetItems(),
                    PopupMenuItem.Item,
                    false,
                    instruction,
                    _menuRect.Width + 10f

                    );                
            }else{
                popupMenu.Init(
                    TextButtons[MenuIndex].text.ToUpper(),
                    MAX_MENU_ITEM_TO_DISPLAY,
                    PlayerController.Instance.GetItems((ItemTypes)(MenuIndex-1)),
                    PopupMenuItem.Item,
                    false,
                    instruction,
                    _menuRect.Width + 10f
               );
            }
        }

		if(_popupMenu != null && samePageAndIndex){
			// The saved page is capped at the new page count; for example, page 3 of a list that
			// now has 2 pages becomes page 2.
			if(curPage > popupMenu.NumberOfPages){
				curPage = popupMenu.NumberOfPages;
			}

			popupMenu.SetPage(curPage);

			// A saved index past the new LastIndex is pulled back to it, so saved 7 with LastIndex
			// 5 becomes 5. If LastIndex is negative, the index is left as the rebuilt popup set
			// it. A negative saved index is never restored.
			if(lastIndex > popupMenu.LastIndex){
				if(popupMenu.LastIndex >= 0){
					popupMenu.MenuIndex = popupMenu.LastIndex;
				}
			}else if(lastIndex >= 0){
				popupMenu.MenuIndex = lastIndex;
			}
		}
	}

	public override void CloseMenu ()
	{
		// The mode goes back to Default before the base close, so a later read of
		// CurrentItemMenuMode does not report Sell or Buy.
		_itemMenuMode = ItemMenuMode.Default;
		base.CloseMenu ();
	}

	protected override void InitHelpToolTip(
		int menuIndex
	){
		// tempInt is the shown category: -1 is All, and cases 0 to 8 follow the ItemTypes order.
		int tempInt = menuIndex - 1;

		// The popup is rebuilt only when the category changes, so repeated tooltip calls for the
		// same button do not reset it.
		if(_curPopupMenu != tempInt){
			RenewPopupMenu();
			_curPopupMenu = tempInt;
		}

		switch(tempInt){
		case -1:
            if(_itemMenuMode == ItemMenuMode.Buy){
                MenuController.Instance.InitHelpToolTip("View all items sold by the store.");
            }else{
			    MenuController.Instance.InitHelpToolTip("View all items you currently own.");
            }
			break;

		case 0:
			if(_itemMenuMode == ItemMenuMode.Buy){
                MenuController.Instance.InitHelpToolTip("View all consumables sold by the store.");
            }else{
                MenuController.Instance.InitHelpToolTip("View all consumables you currently own.");
            }
			break;

		case 1:
            if(_itemMenuMode == ItemMenuMode.Buy){
                MenuController.Instance.InitHelpToolTip("View all weapons sold by the store.");
            }else{
			    MenuController.Instance.InitHelpToolTip("View all weapons you currently own.");
            }
			break;

		case 2:
            if(_itemMenuMode == ItemMenuMode.Buy){
                MenuController.Instance.InitHelpToolTip("View all armors sold by the store.");
            }else{
			    MenuController.Instance.InitHelpToolTip("View all armors you currently own.");
            }
			break;

		case 3:
            if(_itemMenuMode == ItemMenuMode.Buy){
                MenuController.Instance.InitHelpToolTip("View all accessories sold by the store.");
            }else{
			    MenuController.Instance.InitHelpToolTip("View all accessories you currently own.");
            }
			break;

		case 4:
            if(_itemMenuMode == ItemMenuMode.Buy){
                MenuController.Instance.InitHelpToolTip("View all headgears sold by the store.");
            }else{
                MenuController.Instance.InitHelpToolTip("View all headgears you currently own.");
            }
			break;

		case 5:
            if(_itemMenuMode == ItemMenuMode.Buy){
                MenuController.Instance.InitHelpToolTip("View all gloves sold by the store.");
            }else{
                MenuController.Instance.InitHelpToolTip("View all gloves you currently own.");
            }
			break;

		case 6:
			if(_itemMenuMode == ItemMenuMode.Buy){
                MenuController.Instance.InitHelpToolTip("View all shoes sold by the store.");
            }else{
                MenuController.Instance.InitHelpToolTip("View all shoes you currently own.");
            }
			break;

		case 7:
            if(_itemMenuMode == ItemMenuMode.Buy){
                MenuController.Instance.InitHelpToolTip("View all souls sold by the store.");
            }else{
                MenuController.Instance.InitHelpToolTip("View all souls you currently own.");
            }
			break;

		case 8:
            if(_itemMenuMode == ItemMenuMode.Buy){
                MenuController.Instance.InitHelpToolTip("View all miscellaneous items sold by the store.");
            }else{
                MenuController.Instance.InitHelpToolTip("View all miscellaneous items you currently own.");
            }
			break;

		// Any value above 8 falls through to a placeholder tooltip.
		default:
			MenuController.Instance.InitHelpToolTip("ItemMenu - Not Supported?");
			break;
		}
	}
}
