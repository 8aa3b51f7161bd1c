/*
 * Shows a six-row STATS popup under another menu rect and maps the highlighted row to a Stats
 * value. Selecting a row asks MenuController's UpgradeStatMenu to preview a one-point bonus to
 * that stat, and hovering a row shows an "Upgrade:" tooltip. Press and hover on its text meshes
 * are forwarded to subscribers.
 */
using UnityEngine;

public class UpgradeStatPopupMenu : Menu
{
	public delegate void OnHoverEvent(WSGTextMesh txtBtn);
	public event OnHoverEvent menuHoverEvent;
	
	public delegate void OnPressEvent(WSGTextMesh txtBtn);
	public event OnPressEvent menuItemEvent;
	
	private float _xPopUpPadding = 0;
	private float _yPopUpPadding = 0;
	public Stats statToShow;
	
	#region events
		/// <summary>
		/// Raises the press menu item event to the listeners.
		/// </summary>
		/// <param name="txtBtn">Txt button.</param>
		protected void OnPressMenuItem(WSGTextMesh txtBtn){
			if(menuItemEvent != null)
			{
				menuItemEvent(txtBtn);
			}
			
		}

		/// <summary>
		/// Raises the hover menu item event to the listeners.
		/// </summary>
		/// <param name="txtBtn">Txt button.</param>
		protected void OnHoverMenuItem(WSGTextMesh txtBtn){
			if(menuHoverEvent != null)
			{
				menuHoverEvent(txtBtn);
			}
		}
	#endregion
	
	#region helpers
		/// <summary>
		/// Init this instance.
		/// </summary>
		/// <param name="otherMenu">Other menu.</param>
		public void Init(MIRINORRectWithStroke otherMenu){
			ClearTextLists();
			// Row order fixes the index mapping in SelectMenu and InitHelpToolTip: 0 is STR,
			// through 5 for LUK.
			AddTextButtonName("STR");
			AddTextButtonName("INT");
			AddTextButtonName("VIT");
			AddTextButtonName("DEX");
			AddTextButtonName("AGI");
			AddTextButtonName("LUK");
			 
			// Keeps the other rect's x and sits its height plus 10 below it, e.g. y 100 and height
			// 80 give y 10.
			MyTransform.localPosition = new Vector3(otherMenu.MyTransform.localPosition.x, 
			                                        otherMenu.MyTransform.localPosition.y - otherMenu.Height - 10, 0);

			//create the menu
			name = "Upg Stat Popup";
			string strTitle = "STATS";
			ReCreateMenu (strTitle, new Vector2(otherMenu.contentAreaSlicedSprite.dimensions.x, -1));
		}
	
		protected override void InRayCast(Transform target)
		{
			WSGTextMesh sourceTxtMesh = target.GetComponent<WSGTextMesh>();
			if(sourceTxtMesh != null){
				OnHoverMenuItem(sourceTxtMesh);
				if(Input.GetMouseButtonUp(0))
					OnPressMenuItem(sourceTxtMesh);
			}
		}

		public override void SelectMenu (int menuIndex)
		{
			base.SelectMenu (menuIndex);
			// Defaults to STR, so row 0 and any index outside 1 to 5 preview STR.
			statToShow = Stats.STR;
			if(menuIndex == 1)
				statToShow = Stats.INTEL;
			else if(menuIndex == 2)
				statToShow = Stats.VIT;
			else if(menuIndex == 3)
				statToShow = Stats.DEX;
			else if(menuIndex == 4)
				statToShow = Stats.AGI;
			else if(menuIndex == 5)
				statToShow = Stats.LUK;
			
			// Previews a one-point increase on the shared UpgradeStatMenu, recolouring its stat
			// rows.
			MenuController.Instance.UpgradeStatMenu.ShowUpgradeStatBonus(1, statToShow);		
		}
		
		protected override void InitHelpToolTip (int menuIndex)
		{
			// Also overwrites statToShow, so hovering changes it just as selecting does.
			statToShow = Stats.STR;
			if(menuIndex == 1)
				statToShow = Stats.INTEL;
			else if(menuIndex == 2)
				statToShow = Stats.VIT;
			else if(menuIndex == 3)
				statToShow = Stats.DEX;
			else if(menuIndex == 4)
				statToShow = Stats.AGI;
			else if(menuIndex == 5)
				statToShow = Stats.LUK;

			string statStr = statToShow.ToString();
			// INTEL is shown as INT to match its row label; other stats use the enum name, e.g.
			// "Upgrade: DEX.".
			if(statToShow == Stats.INTEL)
				statStr = "INT";
			statStr += ".";
			MenuController.Instance.InitHelpToolTip("Upgrade: " + statStr);
		}
	#endregion
	
	#region static
		public static UpgradeStatPopupMenu CreateMenu(){
			// The new object is not parented here; the popupStatMenu getter in UpgradeStatMenu
			// attaches it.
			UpgradeStatPopupMenu menu = new GameObject("UpgradeStatPopupMenu").AddComponent<UpgradeStatPopupMenu>();
			return menu;
		}
	#endregion
}
