/*
 * A numbered room that holds one game event and builds its own sprites. Init records the room
 * type, creates a GameEvent for the floor and rebuilds the sprites: a background decorated
 * according to the room type, then the roof and, for the ELF theme, one roof-shadow node.
 * SetGameEvent and CompleteRoom keep the room fields and the event in step, and completion
 * refreshes the room's map icon.
 */
using System;
using UnityEngine;

[Serializable]
public class RoomNode : BaseNode
{
	[SerializeField]
	protected int _roomNumber;

	[SerializeField]
	protected GameEventType _roomType;

	[SerializeField]
	private LevelTheme _levelTheme;

	[SerializeField]
	private GameEvent _gameEvent;

	[SerializeField]
	private bool _isCompleted;

	public int roomNumber
	{
		get
		{
			return _roomNumber;
		}
	}

	public void Init(int floorNumber, int roomNumber, GameEventType gameEventType)
	{
		base.name = "Room " + roomNumber;
		_roomType = gameEventType;
		_roomNumber = roomNumber;
		_gameEvent = new GameEvent(floorNumber, gameEventType);
		CreateSpriteNodes(false);
	}

	/// <summary>
	/// Only the type fields change; sprites built for the old type stay until CreateSpriteNodes
	/// runs again.
	/// </summary>
	public void SetGameEvent(GameEventType gameEventType_)
	{
		_roomType = gameEventType_;
		_gameEvent.gameEventType = gameEventType_;
	}

	public GameEvent GetGameEvent()
	{
		return _gameEvent;
	}

	public void CompleteRoom()
	{
		_isCompleted = true;
		_gameEvent.isEventComplete = true;
		MenuController.Instance.MapMenu.RefreshRoomMapIcon(this);
	}

	public void CreateSpriteNodes(bool createMPSprites)
	{
		// Clearing first removes the previous sprites, so rebuilding does not duplicate them.
		ClearChild(true);
		CreateRoomBG(createMPSprites);
		CreateRoofSpriteNodes(1920f, createMPSprites);
		CreateRoofShadowSpriteNodes(1, createMPSprites);
	}

	private void CreateRoomBG(bool createMPSprites)
	{
		CreateSpriteNode(Vector3.zero, createMPSprites, SpriteNodeCategory.ROOM);
	}

	private void CreateRoofSpriteNodes(float lengthOfHallway, bool createMPSprites)
	{
		if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.ELF)
		{
			float num = 0f;
			int num2 = 0;
			while (num < lengthOfHallway)
			{
				SpriteNode spriteNode = SpriteNode.CreateSpriteNode(SpriteNodeCategory.ROOF);
				spriteNode.MyTransform.parent = MyTransform;
				int num3 = 10;
				// For a single 1920-unit room the first roof node gets 12 repeats, the next 11,
				// and so on; nodes overlap by 85 units until 1920 is covered.
				int numberOfRepeats = (int)(lengthOfHallway / 1920f) * 2 + num3 - num2;
				spriteNode.Init(createMPSprites, numberOfRepeats);
				SpriteNodes.Add(spriteNode);
				spriteNode.MyTransform.localPosition = new Vector3(num, 0f, 0f);
				num += spriteNode.GetMainSpriteSize().x - 85f;
				num2++;
			}
		}
		else
		{
			CreateSpriteNode(Vector3.zero, createMPSprites, SpriteNodeCategory.ROOF);
		}
	}

	private void CreateRoofShadowSpriteNodes(int numOfNodes, bool createMPSprites)
	{
		if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.ELF)
		{
			for (int i = 0; i < numOfNodes; i++)
			{
				CreateSpriteNode(new Vector3(1920 * i, 0f, 0f), createMPSprites, SpriteNodeCategory.ROOF_SHADOW);
			}
		}
	}

	private void CreateSpriteNode(Vector3 localPos_, bool createMPSprites_, SpriteNodeCategory spriteNodeCategory_)
	{
		SpriteNode spriteNode = SpriteNode.CreateSpriteNode(spriteNodeCategory_);
		spriteNode.MyTransform.parent = MyTransform;
		spriteNode.MyTransform.localPosition = localPos_;
		spriteNode.Init(createMPSprites_);
		// Only ROOM nodes are cast to RoomSpriteNode and decorated: treasure, fountain and the two
		// circle types each add their own piece, with 0 passed for the incarnate circle and 1 for
		// the demon circle.
		if (spriteNodeCategory_ == SpriteNodeCategory.ROOM)
		{
			if (_roomType == GameEventType.TREASURE)
			{
				((RoomSpriteNode)spriteNode).GenerateTreasureChest(true, DemonRebellion.Instance.TowerLevelTheme);
			}
			else if (_roomType == GameEventType.FOUNTAIN)
			{
				((RoomSpriteNode)spriteNode).GenerateFountain(DemonRebellion.Instance.TowerLevelTheme);
			}
			else if (_roomType == GameEventType.MAGIC_CIRCLE)
			{
				((RoomSpriteNode)spriteNode).GenerateMagicCircle(DemonRebellion.Instance.TowerLevelTheme, 0);
			}
			else if (_roomType == GameEventType.DEMON_CIRCLE)
			{
				((RoomSpriteNode)spriteNode).GenerateMagicCircle(DemonRebellion.Instance.TowerLevelTheme, 1);
			}
			// Boss and ASCEND rooms get the ASCEND door; every other room type gets the ENTRANCE
			// door.
			if (_roomType == GameEventType.ASCEND || _roomType == GameEventType.BOSS)
			{
				((RoomSpriteNode)spriteNode).GenerateDoor(DemonRebellion.Instance.TowerLevelTheme, GameEventType.ASCEND);
			}
			else
			{
				((RoomSpriteNode)spriteNode).GenerateDoor(DemonRebellion.Instance.TowerLevelTheme, GameEventType.ENTRANCE);
			}
		}
		SpriteNodes.Add(spriteNode);
	}

	public static RoomNode CreateRoom()
	{
		RoomNode roomNode = new GameObject("RoomNode").AddComponent<RoomNode>();
		roomNode.MyTransform.position = Vector3.zero;
		return roomNode;
	}
}
