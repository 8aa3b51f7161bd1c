using UnityEngine;
using Xunit;

/// <summary>
/// The Tower of Incarnation and the castle: doors, waypoints, the map, the hallway walk, chests,
/// fountains, demon circles and floor changes. Rooms are random, so a test that needs a room of
/// some kind turns the entrance's neighbour into one through the floor's own rooms.
/// </summary>
public class TowerTests : GameTest
{
	public TowerTests()
	{
		Random.InitState(7);
	}

	static TowerController Tower { get { return DemonRebellion.Instance.TowerController; } }

	static int Start { get { return Tower.floor.startingRoomNumber; } }

	/// <summary>
	/// The room beside the entrance in its row.
	/// </summary>
	static int Neighbour { get { return Start % 4 == 0 ? Start - 1 : Start + 1; } }

	static string TowardsNeighbour { get { return Neighbour > Start ? "RightArrow" : "LeftArrow"; } }

	/// <summary>
	/// New game, then Town → World Map.
	/// </summary>
	void ToWorldMap()
	{
		NewGame();
		Keys("X", "Z", "wait 60");
	}

	/// <summary>
	/// World Map → Tower of Incarnation: the floor-select screen.
	/// </summary>
	void ToTowerSelect()
	{
		ToWorldMap();
		Keys("DownArrow", "Z", "wait 60");
	}

	/// <summary>
	/// World Map → Pandemonium → Enter Castle.
	/// </summary>
	void EnterCastle()
	{
		Keys("DownArrow", "DownArrow", "Z", "wait 60", "DownArrow", "DownArrow", "Z", "wait 60", "wait 60");
	}

	/// <summary>
	/// The left door of floor 1, into the entrance room.
	/// </summary>
	void EnterFloor()
	{
		ToTowerSelect();
		Keys("Z", "wait 60");
		Assert.IsType<TowerMenu>(CurrentMenu);
	}

	/// <summary>
	/// Makes the entrance's neighbour a room of that kind, then Next Room → the map → that room →
	/// the hallway walk to its end.
	/// </summary>
	void WalkToNeighbourAs(GameEventType roomType)
	{
		Tower.floor.rooms[Neighbour - 1].Init(DemonRebellion.Instance.FloorNumber, Neighbour, roomType);
		Keys("Z", TowardsNeighbour, "Z", "RightArrow*90");
		Assert.Equal(Neighbour, DemonRebellion.Instance.PlayerCurrentRoom.roomNumber);
	}

	// Doors, the floor waypoint and leaving the tower

	[Fact]
	public void LeftDoorOpensAFireFloorAtItsMarkedEntrance()
	{
		EnterFloor();
		Assert.Contains("MENU - F1", Program.PrintScreen());
		Assert.Equal(LevelTheme.FIRE, DemonRebellion.Instance.TowerLevelTheme);
		Assert.Equal(GameEventType.ENTRANCE, DemonRebellion.Instance.PlayerCurrentRoom.GetGameEvent().gameEventType);
		Assert.True(Data.mapData.GetMapNode(TowerDestination.ROOM, Start - 1).completed);
	}

	[Fact]
	public void WaypointListsFloorsDownFromTheHighestAndMovesThere()
	{
		ToTowerSelect();
		Data.HighestTowerFloor = 3;
		string screen = Keys("DownArrow", "DownArrow", "Z");
		Assert.Contains("Floor 3", screen);
		Assert.Contains("Floor 1", screen);
		screen = Keys("DownArrow", "Z", "wait 60");
		Assert.IsType<TowerSelectMenu>(CurrentMenu);
		Assert.Contains("TOWER OF INCARNATION - F2", screen);
	}

	[Fact]
	public void ExitTowerReturnsToTheWorldMap()
	{
		ToTowerSelect();
		Keys("UpArrow", "UpArrow", "Z", "wait 60");
		Assert.IsType<WorldMapMenu>(CurrentMenu);
		Assert.Equal(Location.World_Map, DemonRebellion.Instance.CurrentLocation);
		Assert.Equal(TowerDestination.NOT_IN_TOWER, DemonRebellion.Instance.PlayerTowerDestination);
	}

	/// <summary>
	/// Floor 10 places the incarnate circle only while the quest is given and open; without the
	/// quest the floor still opens (it threw). Exit Floor re-enters it with new rooms.
	/// </summary>
	[Fact]
	public void FloorTenHasAnIncarnateCircleOnlyWhileItsQuestIsOpen()
	{
		ToTowerSelect();
		Data.HighestTowerFloor = 10;
		Keys("DownArrow", "DownArrow", "Z", "Z", "wait 60", "DownArrow", "Z", "wait 60");
		Assert.Contains("MENU - F10", Program.PrintScreen());
		Assert.Equal(LevelTheme.ELF, DemonRebellion.Instance.TowerLevelTheme);
		Assert.Equal(0, Tower.floor.incarnateCircleRoom);
		Assert.NotEqual(0, Tower.floor.demonCircleRoom);

		Data.quests.Add(new Quest(Quest.QuestID.A_STRANGE_INCARNATE));
		Keys("DownArrow", "DownArrow", "Z", "wait 60");
		Assert.Contains("TOWER OF INCARNATION - F10", Program.PrintScreen());
		Keys("Z", "wait 60");
		Assert.NotEqual(0, Tower.floor.incarnateCircleRoom);
	}

	// Hallways and moving between rooms

	[Fact]
	public void HallwayWalkFromTheMapEntersTheChosenRoomAndMarksItOnTheMap()
	{
		EnterFloor();
		Tower.floor.rooms[Neighbour - 1].Init(1, Neighbour, GameEventType.FOUNTAIN);
		Keys("Z");
		Assert.IsType<MapMenu>(CurrentMenu);
		Keys(TowardsNeighbour, "Z");
		Assert.Equal(TowerDestination.HALLWAY, DemonRebellion.Instance.PlayerTowerDestination);
		Assert.Null(CurrentMenu);
		Assert.False(Data.mapData.GetMapNode(TowerDestination.ROOM, Neighbour - 1).completed);

		Keys("RightArrow*90");
		Assert.Equal(TowerDestination.ROOM, DemonRebellion.Instance.PlayerTowerDestination);
		Assert.Equal(Neighbour, DemonRebellion.Instance.PlayerCurrentRoom.roomNumber);
		Assert.IsType<TowerMenu>(CurrentMenu);
		Assert.True(Data.mapData.GetMapNode(TowerDestination.ROOM, Neighbour - 1).completed);
	}

	[Fact]
	public void WalkingBackToTheHallwayStartReturnsToThePreviousRoom()
	{
		EnterFloor();
		Keys("Z", TowardsNeighbour, "Z", "RightArrow*30", "LeftArrow*60");
		Assert.Equal(Start, DemonRebellion.Instance.PlayerCurrentRoom.roomNumber);
		Assert.IsType<TowerMenu>(CurrentMenu);
	}

	[Fact]
	public void MapRefusesARoomThatIsNotNextToThisOne()
	{
		EnterFloor();
		Keys("Z", "UpArrow", "UpArrow", "Z");
		Assert.IsType<MapMenu>(CurrentMenu);
		Assert.Equal(Start, DemonRebellion.Instance.PlayerCurrentRoom.roomNumber);

		// Room 4 ends the row below room 5's and is not next to it.
		Tower.EnterRoom(5);
		Keys("X", "Z", "LeftArrow", "DownArrow", "Z");
		Assert.IsType<MapMenu>(CurrentMenu);
		Assert.Equal(5, DemonRebellion.Instance.PlayerCurrentRoom.roomNumber);
	}

	[Fact]
	public void FastTravelGoesOnlyToACompletedRoom()
	{
		EnterFloor();
		WalkToNeighbourAs(GameEventType.FOUNTAIN);
		string screen = Keys("DownArrow", "DownArrow", "Z", "UpArrow", "UpArrow", "Z");
		Assert.Contains("You can't fast travel to an unvisited room.", screen);
		Assert.IsType<MapMenu>(CurrentMenu);

		Keys("DownArrow", "DownArrow", Neighbour > Start ? "LeftArrow" : "RightArrow", "Z");
		Assert.IsType<TowerMenu>(CurrentMenu);
		Assert.Equal(Start, DemonRebellion.Instance.PlayerCurrentRoom.roomNumber);
	}

	// Chests and fountains

	[Fact]
	public void OpeningAChestGivesItsLootAndEmptiesIt()
	{
		EnterFloor();
		WalkToNeighbourAs(GameEventType.TREASURE);
		int items = Data.storageItems.Count;
		Keys("Z");
		Assert.Contains("UNLOCKED TREASURE CHEST", Program.PrintScreen());
		Assert.Contains("YOU'VE ACQUIRED", Keys("Z"));
		Assert.True(Data.storageItems.Count > items);
		Assert.Equal(GameEventType.OPENED_TREASURE, DemonRebellion.Instance.PlayerCurrentRoom.GetGameEvent().gameEventType);

		Assert.DoesNotContain("Inspect Chest", Keys("Z"));
		Assert.IsType<TowerMenu>(CurrentMenu);
	}

	[Fact]
	public void AFullBagLeavesTheChestShut()
	{
		EnterFloor();
		WalkToNeighbourAs(GameEventType.TREASURE);
		while (!PlayerController.Instance.IsBagFull())
		{
			Data.storageItems.Add(new Item { _itemName = ItemNames.S_RedPotion });
		}
		Assert.Contains("BAG IS FULL. 3000/3000", Keys("Z", "Z"));
		Assert.Equal(3000, Data.storageItems.Count);
		Assert.Equal(GameEventType.TREASURE, DemonRebellion.Instance.PlayerCurrentRoom.GetGameEvent().gameEventType);
	}

	[Fact]
	public void DrinkingFromTheFountainRestoresThePartyOnce()
	{
		EnterFloor();
		WalkToNeighbourAs(GameEventType.FOUNTAIN);
		Character luna = Data.partyMembers[0];
		luna.currentHP = 1;
		luna.currentMP = 0;
		Keys("Z");
		Assert.Contains("MYSTERIOUS FOUNTAIN", Program.PrintScreen());
		Assert.Contains("YOU DRANK FROM THE FOUNTAIN", Keys("Z"));
		Assert.Equal(luna.maxHP, luna.currentHP);
		Assert.Equal(luna.maxMP, luna.currentMP);

		Assert.DoesNotContain("Inspect Fountain", Keys("Z"));
		Assert.Equal(GameEventType.DRANK_FOUNTAIN, DemonRebellion.Instance.PlayerCurrentRoom.GetGameEvent().gameEventType);
	}

	// Demon circles

	[Fact]
	public void SacrificingASoulSummonsABattle()
	{
		EnterFloor();
		WalkToNeighbourAs(GameEventType.DEMON_CIRCLE);
		Data.storageItems.Add(new Item { _itemName = ItemNames.Fire_Fox_Soul });
		Assert.Contains("DEMON CIRCLE", Keys("Z"));
		Assert.Contains("Fire Fox Soul", Keys("Z"));
		Keys("Z");
		Assert.IsType<BattleMenu>(CurrentMenu);
		Assert.True(BattleManager.Instance.isBattling);
		Assert.Empty(PlayerController.Instance.GetItems(ItemTypes.Soul));
	}

	[Fact]
	public void WithoutASoulTheCircleSummonsNothing()
	{
		EnterFloor();
		WalkToNeighbourAs(GameEventType.DEMON_CIRCLE);
		Keys("Z", "Z", "Z");
		Assert.False(BattleManager.Instance.isBattling);
		Assert.Contains("SACRIFICE A SOUL", Program.PrintScreen());
	}

	// Changing floors and the castle

	[Fact]
	public void NextFloorRecordsTheHighestFloorAndOpensItsDoors()
	{
		EnterFloor();
		WalkToNeighbourAs(GameEventType.ASCEND);
		Keys("DownArrow", "Z", "wait 60");
		Assert.IsType<TowerSelectMenu>(CurrentMenu);
		Assert.Contains("TOWER OF INCARNATION - F2", Program.PrintScreen());
		Assert.Equal(2, Data.HighestTowerFloor);
		Keys("Z", "wait 60");
		Assert.True(Data.Achievements.IsAchievementUnlocked(Achievement.AchievementName.ACH_TO_THE_NEXT_FLOOR));
	}

	/// <summary>
	/// Exit Castle goes back to Pandemonium, and the tower after it is the tower again, not the
	/// castle.
	/// </summary>
	[Fact]
	public void CastleWaypointMovesFloorsAndExitCastleLeavesTheCastleBehind()
	{
		ToWorldMap();
		Data.HighestCastleTowerFloor = 3;
		EnterCastle();
		Assert.Contains("MENU - F3", Program.PrintScreen());
		Assert.Equal(LevelTheme.CASTLE, DemonRebellion.Instance.TowerLevelTheme);

		Keys("DownArrow", "DownArrow", "Z", "DownArrow", "Z", "wait 60");
		Assert.IsType<TowerMenu>(CurrentMenu);
		Assert.Contains("MENU - F2", Program.PrintScreen());

		Keys("DownArrow", "DownArrow", "DownArrow", "Z", "wait 60");
		Assert.IsType<PandemoniumMenu>(CurrentMenu);
		Keys("UpArrow", "Z", "wait 60", "DownArrow", "Z", "wait 60");
		Assert.IsType<TowerSelectMenu>(CurrentMenu);
		// The castle's floors leave the tower's highest floor as it was.
		Assert.Equal(1, Data.HighestTowerFloor);
	}

	/// <summary>
	/// A top castle floor of 5 is entered one below, and its waypoint leads to the throne room.
	/// </summary>
	[Fact]
	public void CastleFloorFiveIsTheThroneRoom()
	{
		ToWorldMap();
		Data.HighestCastleTowerFloor = 5;
		EnterCastle();
		Assert.Contains("MENU - F4", Program.PrintScreen());
		Assert.Contains("Floor 5", Keys("DownArrow", "DownArrow", "Z"));
		Program.Feed("Z");
		for (int i = 0; i < 120 && DemonRebellion.Instance.CurrentLocation != Location.Throne_Room; i++)
		{
			EngineHost.RunFrame();
		}
		Assert.Equal(Location.Throne_Room, DemonRebellion.Instance.CurrentLocation);
		Assert.True(BattleManager.Instance.isBattling);
	}

	/// <summary>
	/// After the king no fight is due in the throne room: the party goes back to town and wakes
	/// at the inn, where the ending plays once before the inn's menu.
	/// </summary>
	[Fact]
	public void ThroneRoomAfterTheKingLeadsToTheEndingAtTheInn()
	{
		ToWorldMap();
		Data.quests.Add(new Quest(Quest.QuestID.BATTLE_OF_PANDEMONIUM) { IsCompleted = true });
		Data.AddCompletedGameEvent(GameEventType.KING);
		Data.AddCompletedGameEvent(GameEventType.KING_2);
		Data.HighestCastleTowerFloor = 5;
		EnterCastle();
		Keys("DownArrow", "DownArrow", "Z");
		Assert.Contains("The king has fallen.", Keys("Z", "wait 60", "wait 60"));
		Assert.Equal(Location.Inn, DemonRebellion.Instance.CurrentLocation);
		Assert.Contains("It is over.", Keys("Z"));
		Keys("Z");
		Assert.IsType<InnMenu>(CurrentMenu);
		Assert.Single(Data.seenEvents, ConvoKeys.END_00218);
		EventManager.Instance.CheckEvents();
		Assert.IsType<InnMenu>(CurrentMenu);
	}
}
