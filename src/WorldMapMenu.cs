using UnityEngine;

/// <summary>
/// World map menu. Button IDStrings are the destinations OnWorldMapMenuSelect switches on, in its
/// order.
/// </summary>
[System.Serializable]
public class WorldMapMenu : Menu
{
	public enum WorldMapMenuItems{
		RebellionTown,
		TowerofIncarnation,
		Pandemonium,
		BlackMarket,
		Battlegrounds
	}

	public void Init(){
		gameObject.SetActive(true);
		ClearTextLists();
		for (int i = 0; i < WSGUtility.GetEnumLength(typeof(WorldMapMenuItems)); i++) {
			textButtonNames.Add(((WorldMapMenuItems)i).ToString());
		}

		name = "World Map Menu";
		ReCreateMenu("WORLD MAP");
		// The ID has no capital to space "of" out by.
		TextButtons[(int)WorldMapMenuItems.TowerofIncarnation].text = "Tower of Incarnation";
	}

	//Hover selection is done by Menu.UpdateRayCast; presses go through MenuController
	protected override void InRayCast(Transform target){}

	protected override void InitHelpToolTip (int menuIndex)
	{
		string sourceStr = GetCurrentlySelectedTextMenu().IDString;
		if (WorldMapMenuItems.RebellionTown.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Travel to the rebellion town.");
		}	else if (WorldMapMenuItems.TowerofIncarnation.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Travel to the Tower of Incarnation.");
		}	else if (WorldMapMenuItems.Pandemonium.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Travel to the entrance of Pandemonium.");
		}	else if (WorldMapMenuItems.BlackMarket.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Travel to the black market.");
		}	else if (WorldMapMenuItems.Battlegrounds.ToString ().Equals (sourceStr)) {
			MenuController.Instance.InitHelpToolTip ("Travel to the battlegrounds.");
		}	else {
			MenuController.Instance.InitHelpToolTip ("Not Implemented");
		}
	}
}
