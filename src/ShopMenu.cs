using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shop menu for every shop owner. Button IDStrings are the commands OnShopMenuSelect switches
/// on; the way out (Exit, Back or WorldMap) stays last, so Back highlights it.
/// </summary>
[System.Serializable]
public class ShopMenu : Menu
{
	/// <summary>
	/// Also read by PopupMenu as the price column of an item list: Buy shows the value, Sell the
	/// sell price and Exit none.
	/// </summary>
	public enum ShopMenuItems{
		Buy,
		Sell,
		Exit
	}

	// Stock: the store sells the small consumables and the training gear nothing else gives, the
	// black market the next tier, and the headquarters guard the souls its Souls entry names.
	private static readonly ItemNames[] STORE_STOCK = {
		ItemNames.S_RedPotion, ItemNames.M_RedPotion, ItemNames.S_BluePotion, ItemNames.M_BluePotion, ItemNames.Rebirth_Potion,
		ItemNames.Training_Sword, ItemNames.Training_Rod, ItemNames.Bow, ItemNames.Training_Clothes, ItemNames.Training_Gloves,
		ItemNames.Training_Boots, ItemNames.Leather_Hat
	};
	private static readonly ItemNames[] BLACK_MARKET_STOCK = {
		ItemNames.L_RedPotion, ItemNames.L_BluePotion, ItemNames.L_Rebirth_Potion, ItemNames.Sword, ItemNames.Rod, ItemNames.Spear,
		ItemNames.Leather_Clothes, ItemNames.Leather_Gloves, ItemNames.Leather_Boots, ItemNames.Leather_Helm,
		ItemNames.Steel_Sword, ItemNames.Steel_Armor, ItemNames.Steel_Gloves, ItemNames.Steel_Boots, ItemNames.Steel_Helm
	};
	private static readonly ItemNames[] SOUL_STOCK = {
		ItemNames.Elf_Fairy_Soul, ItemNames.Elf_Warrior_Soul, ItemNames.Elf_Archer_Soul,
		ItemNames.Fire_Fox_Soul, ItemNames.Fire_Cat_Soul, ItemNames.Fire_Wolf_Soul
	};

	[SerializeField]
	private CharacterNames _shopOwner;
	public CharacterNames shopOwner{
		get{
			return _shopOwner;
		}
	}

	/// <summary>
	/// extraInstruction is the owner's CharacterNames name. A trailing "b" means the player is
	/// coming back from the item menu, so the owner does not greet again.
	/// </summary>
	public void Init(string extraInstruction){
		gameObject.SetActive(true);
		ClearTextLists();

		bool isBack = extraInstruction.EndsWith("b");
		_shopOwner = (CharacterNames)System.Enum.Parse(typeof(CharacterNames), isBack ? extraInstruction.Substring(0, extraInstruction.Length - 1) : extraInstruction);

		textButtonNames.Add(ShopMenuItems.Buy.ToString());
		// The tower's extra shop (Rebellion_Guard_M) sells once and buys nothing.
		if(_shopOwner != CharacterNames.Rebellion_Guard_M){
			textButtonNames.Add(ShopMenuItems.Sell.ToString());
		}
		// Only these owners have a chat branch in OnShopMenuSelect.
		if(_shopOwner == CharacterNames.Lily || _shopOwner == CharacterNames.Store_Lady || _shopOwner == CharacterNames.Rebellion_Guard_F){
			textButtonNames.Add("Chat");
		}
		// Back returns to the Pandemonium menu (or closes the extra shop), the black market is
		// left by the world map, and every town shop exits to the plaza.
		if(_shopOwner == CharacterNames.Rebellion_Guard_M || DemonRebellion.Instance.CurrentLocation == Location.Pandemonium_Entrance){
			textButtonNames.Add("Back");
		}else if(DemonRebellion.Instance.CurrentLocation == Location.Black_Market){
			textButtonNames.Add("WorldMap");
		}else{
			textButtonNames.Add(ShopMenuItems.Exit.ToString());
		}

		name = "Shop Menu";
		ReCreateMenu("SHOP");
		RefreshGold();

		if(!isBack){
			if(_shopOwner == CharacterNames.Store_Lady){
				MenuController.Instance.ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.STORE_LADY_00001));
			}else if(_shopOwner == CharacterNames.Lily){
				MenuController.Instance.ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.LILY_SHOP_00001));
			}else if(_shopOwner == CharacterNames.Rebellion_Guard_F){
				MenuController.Instance.ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.REBELLION_SHOP_00001));
			}else if(_shopOwner == CharacterNames.Pandemonium_Guard_M){
				MenuController.Instance.ChatMenu.Init(DataManager.Instance.GetParsedConvoData(ConvoKeys.BMARKET_SHOP_00001));
			}
		}
	}

	public void InitBuyMenu(){
		MenuController.Instance.Init(typeof(ItemMenu).ToString(), MenuMode.READ_WRITE, ShopMenuItems.Buy.ToString());
	}

	public void InitSellMenu(){
		MenuController.Instance.Init(typeof(ItemMenu).ToString(), MenuMode.READ_WRITE, ShopMenuItems.Sell.ToString());
	}

	/// <summary>
	/// The current owner's stock, built anew on each call so a bought item is never the listed one.
	/// </summary>
	public static List<Item> GetShopItems(){
		CharacterNames owner = MenuController.Instance.ShopMenu.shopOwner;
		ItemNames[] stock = STORE_STOCK;
		if(owner == CharacterNames.Rebellion_Guard_F){
			stock = SOUL_STOCK;
		}else if(owner == CharacterNames.Pandemonium_Guard_M){
			stock = BLACK_MARKET_STOCK;
		}

		List<Item> items = new List<Item>();
		for (int i = 0; i < stock.Length; i++) {
			items.Add(new Item(DataManager.Instance.GetParsedItemData(stock[i])));
		}
		return items;
	}

	public static List<Item> GetShopItems(ItemTypes itemType){
		List<Item> items = GetShopItems();
		items.RemoveAll(item => item.itemType != itemType);
		return items;
	}

	//Hover selection is done by Menu.UpdateRayCast; presses go through MenuController
	protected override void InRayCast(Transform target){}

	protected override void InitHelpToolTip (int menuIndex)
	{
		string sourceStr = GetCurrentlySelectedTextMenu().IDString;
		if (ShopMenuItems.Buy.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Buy items.");
		}	else if (ShopMenuItems.Sell.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Sell items.");
		}	else if (sourceStr.Equals ("Chat")) {
			MenuController.Instance.InitHelpToolTip ("Chat with the shopkeeper.");
		}	else if (ShopMenuItems.Exit.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Exit the shop.");
		}	else if (sourceStr.Equals ("Back")) {
			MenuController.Instance.InitHelpToolTip ("Return to previous menu.");
		}	else if (sourceStr.Equals ("WorldMap")) {
			MenuController.Instance.InitHelpToolTip ("Leave for the World Map.");
		}	else {
			MenuController.Instance.InitHelpToolTip ("Not Implemented");
		}
	}
}
