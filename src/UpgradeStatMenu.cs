/*
 * Reuses the status menu to let the player spend stat points. Init lists party members, builds the
 * status view with the equipment and skill sub-menus turned off, and shows the selected
 * character's remaining points in popupMenu. The lazily created popupStatMenu sits under the
 * status rect and, on selection, calls back into ShowUpgradeStatBonus to preview each shown stat
 * after the bonus, coloured against the current value. Refresh redraws both after a change.
 */
using UnityEngine;

/// <summary>
/// Upgrade stat menu.
/// </summary>
public class UpgradeStatMenu : StatusMenu
{
	/// <summary>
	/// Serialized, so an assigned instance is used as is; otherwise the getter creates one on first
	/// read and parents it under this menu.
	/// </summary>
	[SerializeField]
	protected UpgradeStatPopupMenu _popupStatMenu;
	
	protected bool _showStatPointGUI = true;
	
	#region getters setters
		public UpgradeStatPopupMenu popupStatMenu{
			get{
				if(_popupStatMenu == null)
				{
					_popupStatMenu = UpgradeStatPopupMenu.CreateMenu();
					_popupStatMenu.MyTransform.parent = MyTransform;
				}
				return _popupStatMenu;
			}
		}
	#endregion
	
	public override void Init(){
		_showStatPointGUI = true;
		ClearTextLists();
		for (int i = 0; i < PlayerController.Instance.allPartyMembers.Count; i++) {
			textButtonNames.Add (PlayerController.Instance.allPartyMembers[i].charDisplayName);
		}
		dontCreateEquipMenu = true;
		dontCreateSkillMenu = true;
		
		//create the menu
		name = "Upgrade Stat Menu";
		string strTitle = "UPGRADE STATS";
		ReCreateMenu (strTitle);
		
		CreateStatusMenu();
		CreateNumberOfStatPointsGUI();
	}
	
	public void Refresh(){
		CreateStatusMenu();
		CreateNumberOfStatPointsGUI();
		// Writes the current index back through the MenuIndex setter, so the setter's work reruns
		// for the same row without moving the selection.
		_popupStatMenu.MenuIndex = _popupStatMenu.MenuIndex;
	}
	
	public void ShowUpgradeStatBonus(int amount, Stats amountAppliedTo){
		for (int i = 0; i < WSGUtility.GetEnumLength(typeof(Stats)); i++) {
			if(!StatusMenu.IsShownInStatus((Stats)i))
				continue;
			CompareStat(StatusMenu.GetStatusValueListStatIndex((Stats)i), (Stats)i, amount, amountAppliedTo);
		}
	}
	
	protected void CompareStat(int statIndex, Stats stat, int amount, Stats amountAppliedTo){
		//show compared stats
		string statSoFar = string.Empty;		
		string addon = stat == Stats.CRIT? "%" : string.Empty;
		
		//handle max hp stat text
		if(statIndex == StatusMenu.GetStatusValueListStatIndex(Stats.MAX_HP)){
			// HP and MP rows show the current value over the previewed maximum, e.g. current 40
			// and preview 55 give "40/55"; CRIT rows get a percent sign.
			statSoFar = characterToView.currentHP.ToString () + "/";
		}
		else if(statIndex == StatusMenu.GetStatusValueListStatIndex(Stats.MAX_MP)){
			statSoFar = characterToView.currentMP.ToString () + "/";
		}
		
		float compareStat = characterToView.GetTempStat(stat, amount, amountAppliedTo);
		// The colour compares the character's present stat with the preview: a higher preview is
		// green, a lower one red, an equal one white.
		_statusValueList[statIndex].SetColorAndText(statSoFar + compareStat.ToString() + addon, 
		                                      GetStatColor(characterToView.GetStat(stat, true), compareStat));
	}
	
	/// <summary>
	/// Gets the color of the stat.
	/// </summary>
	/// <returns>The stat color.</returns>
	/// <param name="stat1">Stat1.</param>
	/// <param name="stat2">Stat2.</param>
	public Color GetStatColor(float stat1, float stat2){
		if(stat1 == stat2){
			return Color.white;
		}
		else if(stat1 > stat2){
			return Color.red;
		}
		else if(stat2 > stat1){
			return Color.green;
		}
		
		// Reached only when neither comparison holds, as with NaN, since a float NaN compares
		// false both ways.
		Debug.LogError("Something went wrong: " + stat1 + " " + stat2);
		return Color.cyan;
	}
	
	/// <summary>
	/// Determines whether this instance is attribute stat the specified stat.
	/// </summary>
	/// <returns><c>true</c> if this instance is attrib stat the specified stat; otherwise, <c>false</c>.</returns>
	/// <param name="stat">Stat.</param>
	protected bool IsAttribStat(Stats stat){
		return stat == Stats.STR || stat == Stats.MAX_MP || stat == Stats.ATK || stat == Stats.MAG || stat == Stats.DEF 
			|| stat == Stats.SPD || stat == Stats.CRIT;
	}
	
	/// <summary>
	/// Creates the number of stat points GUI.
	/// </summary>
	protected void CreateNumberOfStatPointsGUI(){
		popupMenu.InitStringPopup("STAT POINTS", characterToView.statPoints.ToString(), PopupMenuItem.StatPoints, new Vector2(MenuRect.contentAreaSlicedSprite.dimensions.x, -1), 0, -(MenuRect.Height + 10), -1);	
	}
	
	public void ShowPopupStatMenu(){
		// Passes the status rect so the popup's Init places it directly beneath that rect and
		// matches its width.
		popupStatMenu.Init(statusMenuRect);
	}
	
	public override void SelectMenu (int menuIndex)
	{
		base.SelectMenu (menuIndex);
		// Base selection runs first; the point display is then redrawn from characterToView.
		if(_showStatPointGUI)
			CreateNumberOfStatPointsGUI();
	}
}
