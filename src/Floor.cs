/*
 * Builds one tower floor of 16 rooms and 24 hallways. Init picks a random starting room, a boss
 * room away from it, and optional demon circle, incarnate circle, treasure and fountain rooms,
 * each drawn by retrying against the rooms already claimed. It then creates or re-initialises the
 * room and hallway nodes with the matching event types. Draw methods reload one node's sprites by
 * its 1-based number, and RecycleRoomAndHallway empties both lists so the next Init builds new
 * nodes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Floor : MonoBehaviour
{
	public const int NUMBER_OF_ROOMS = 16;

	public const int NUMBER_OF_HALLWAYS = 24;

	public const int ROOM_PER_ROW = 4;

	public const int MIN_TREASURE_PER_FLOOR = 3;

	public const int MAX_TREASURE_PER_FLOOR = 5;

	protected Transform _myTransform;

	private int _floorNumber;

	private List<RoomNode> _rooms = new List<RoomNode>();

	private List<HallwayNode> _hallways = new List<HallwayNode>();

	public int bossRoomNumber;

	public int startingRoomNumber;

	public int[] treasureRooms;

	public int demonCircleRoom;

	public int incarnateCircleRoom;

	public int fountainRoom;

	public List<RoomNode> rooms
	{
		get
		{
			return _rooms;
		}
	}

	public List<HallwayNode> hallways
	{
		get
		{
			return _hallways;
		}
	}

	public Transform MyTransform
	{
		get
		{
			if (_myTransform == null)
			{
				_myTransform = transform;
			}
			return _myTransform;
		}
	}

	public int FloorNumber
	{
		get
		{
			return _floorNumber;
		}
	}

	public int Init(int floorNumber_)
	{
		_floorNumber = floorNumber_;
		startingRoomNumber = UnityEngine.Random.Range(1, 17);
		bossRoomNumber = UnityEngine.Random.Range(1, 17);
		// The boss room is redrawn while its number equals the start or differs from it by 1, 3, 4
		// or 5; for start 6 this rejects 1, 2, 3, 5, 6, 7, 9, 10 and 11.
		while (bossRoomNumber == startingRoomNumber || bossRoomNumber == startingRoomNumber - 1 || bossRoomNumber == startingRoomNumber + 1 || bossRoomNumber == startingRoomNumber - 4 || bossRoomNumber == startingRoomNumber + 4 || bossRoomNumber == startingRoomNumber + 4 + 1 || bossRoomNumber == startingRoomNumber + 4 - 1 || bossRoomNumber == startingRoomNumber - 4 + 1 || bossRoomNumber == startingRoomNumber - 4 - 1)
		{
			bossRoomNumber = UnityEngine.Random.Range(1, 17);
		}
		// Special rooms are reset to 0 before any new draw so the previous floor's choices do not
		// block rooms; 0 never matches a real room, because rooms run from 1 to 16.
		incarnateCircleRoom = 0;
		demonCircleRoom = 0;
		fountainRoom = 0;
		treasureRooms = new int[UnityEngine.Random.Range(3, 6)];
		incarnateCircleRoom = 0;
		Quest strangeIncarnate = PlayerController.Instance.GetQuest(Quest.QuestID.A_STRANGE_INCARNATE);
		if (DemonRebellion.Instance.FloorNumber == 10 && strangeIncarnate != null && !strangeIncarnate.IsCompleted)
		{
			AssignRoomNumber(ref incarnateCircleRoom);
		}
		// Floors 5, 10, 15 and so on always get a demon circle; floor 14 gets one only when the
		// guardian event for the current ELF or FIRE theme is completed.
		if (DemonRebellion.Instance.FloorNumber != 0 && DemonRebellion.Instance.FloorNumber % 5 == 0)
		{
			AssignRoomNumber(ref demonCircleRoom);
		}
		else if (DemonRebellion.Instance.FloorNumber == 14)
		{
			if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.ELF)
			{
				if (PlayerController.Instance.IsGameEventCompleted(GameEventType.ELF_GUARDIAN))
				{
					AssignRoomNumber(ref demonCircleRoom);
				}
			}
			else if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.FIRE && PlayerController.Instance.IsGameEventCompleted(GameEventType.FIRE_GUARDIAN))
			{
				AssignRoomNumber(ref demonCircleRoom);
			}
		}
		PopulateTreasureRooms();
		AssignRoomNumber(ref fountainRoom);
		// The first Init creates and parents the nodes; later calls reuse them, and each
		// RoomNode.Init and HallwayNode.Init rebuilds that node's sprites in place.
		if (_rooms.Count == 0)
		{
			for (int i = 1; i <= 16; i++)
			{
				RoomNode roomNode = RoomNode.CreateRoom();
				GameEventType newGameEventType = GetNewGameEventType(i);
				roomNode.Init(DemonRebellion.Instance.FloorNumber, i, newGameEventType);
				roomNode.MyTransform.parent = MyTransform;
				roomNode.MyTransform.localPosition = Vector3.zero;
				_rooms.Add(roomNode);
			}
		}
		else
		{
			for (int j = 1; j <= _rooms.Count; j++)
			{
				RoomNode roomNode2 = _rooms[j - 1];
				GameEventType newGameEventType2 = GetNewGameEventType(j);
				roomNode2.Init(DemonRebellion.Instance.FloorNumber, j, newGameEventType2);
				roomNode2.MyTransform.localPosition = Vector3.zero;
			}
		}
		if (_hallways.Count == 0)
		{
			for (int k = 0; k < 24; k++)
			{
				HallwayNode hallwayNode = HallwayNode.CreateHallway();
				hallwayNode.Init(DemonRebellion.Instance.TowerLevelTheme, k + 1);
				hallwayNode.MyTransform.parent = MyTransform;
				hallwayNode.MyTransform.localPosition = Vector3.zero;
				_hallways.Add(hallwayNode);
			}
		}
		else
		{
			for (int l = 0; l < _hallways.Count; l++)
			{
				HallwayNode hallwayNode2 = _hallways[l];
				hallwayNode2.Init(DemonRebellion.Instance.TowerLevelTheme, l + 1);
				hallwayNode2.MyTransform.localPosition = Vector3.zero;
			}
		}
		return startingRoomNumber;
	}

	/// <summary>
	/// Allocates 3 to 5 zero-filled slots (the int Range maximum is exclusive), then fills each
	/// one; the zeros are ignored by the validity check because room numbers start at 1.
	/// </summary>
	private void PopulateTreasureRooms()
	{
		treasureRooms = new int[UnityEngine.Random.Range(3, 6)];
		for (int i = 0; i < treasureRooms.Length; i++)
		{
			AssignRoomNumber(ref treasureRooms[i]);
		}
	}

	/// <summary>
	/// Retries until a free room turns up; at most 10 of the 16 rooms are ever claimed (start,
	/// boss, two circles, five treasures, fountain), so free rooms always remain.
	/// </summary>
	private void AssignRoomNumber(ref int roomNumberToAssign)
	{
		int num = UnityEngine.Random.Range(1, 17);
		while (!IsValidRoom(num))
		{
			num = UnityEngine.Random.Range(1, 17);
		}
		roomNumberToAssign = num;
	}

	private bool IsValidRoom(int roomNumberToCheck)
	{
		if (fountainRoom == roomNumberToCheck || bossRoomNumber == roomNumberToCheck || startingRoomNumber == roomNumberToCheck || demonCircleRoom == roomNumberToCheck || incarnateCircleRoom == roomNumberToCheck || IsRoomOccupiedArray(ref treasureRooms, roomNumberToCheck))
		{
			return false;
		}
		return true;
	}

	private bool IsRoomOccupiedArray(ref int[] arrayToCheck, int roomNumberToCheck)
	{
		if (arrayToCheck == null)
		{
			return false;
		}
		for (int i = 0; i < arrayToCheck.Length; i++)
		{
			if (arrayToCheck[i] == roomNumberToCheck)
			{
				return true;
			}
		}
		return false;
	}

	private bool IsTreasureRoom(int roomNumberToCheck)
	{
		for (int i = 0; i < treasureRooms.Length; i++)
		{
			if (treasureRooms[i] == roomNumberToCheck)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first matching role, with the starting room checked first and treasure last; any
	/// room with no role becomes a battle.
	/// </summary>
	public GameEventType GetNewGameEventType(int i)
	{
		if (i == startingRoomNumber)
		{
			return GameEventType.ENTRANCE;
		}
		if (i == bossRoomNumber)
		{
			return GameEventType.BOSS;
		}
		if (i == demonCircleRoom)
		{
			return GameEventType.DEMON_CIRCLE;
		}
		if (i == incarnateCircleRoom)
		{
			return GameEventType.MAGIC_CIRCLE;
		}
		if (i == fountainRoom)
		{
			return GameEventType.FOUNTAIN;
		}
		if (IsRoomOccupiedArray(ref treasureRooms, i))
		{
			return GameEventType.TREASURE;
		}
		return GameEventType.BATTLE;
	}

	/// <summary>
	/// Room numbers are 1-based, so room 1 is _rooms[0]; the node's sprites are reloaded with
	/// random set to false before the node is returned.
	/// </summary>
	public BaseNode DrawRoom(int roomNumber)
	{
		_rooms[roomNumber - 1].ReloadMPSprites(false);
		return _rooms[roomNumber - 1];
	}

	public BaseNode DrawHallway(int hallwayNumber)
	{
		_hallways[hallwayNumber - 1].ReloadMPSprites(false);
		return _hallways[hallwayNumber - 1];
	}

	/// <summary>
	/// The null checks skip nodes Unity has already destroyed; clearing the lists makes the next
	/// Init create new nodes instead of reusing these.
	/// </summary>
	public void RecycleRoomAndHallway()
	{
		for (int i = 0; i < _rooms.Count; i++)
		{
			RoomNode roomNode = _rooms[i];
			if (roomNode != null)
			{
				roomNode.RecycleMPSprites();
			}
		}
		for (int j = 0; j < _hallways.Count; j++)
		{
			HallwayNode hallwayNode = _hallways[j];
			if (hallwayNode != null)
			{
				hallwayNode.RecycleMPSprites();
			}
		}
		_rooms.Clear();
		_hallways.Clear();
	}

	public static Floor CreateFloor()
	{
		Floor floor = new GameObject("Floor").AddComponent<Floor>();
		floor.MyTransform.position = Vector3.zero;
		return floor;
	}
}
