/*
 * A hallway node that records which two rooms its doors lead to and builds its own layered
 * sprites. Init names it, derives the door room numbers from the hallway number and rebuilds a
 * five-segment hallway. CreateSpriteNodes clears the old children, then lays floor, wall, roof
 * and, for the ELF theme, roof-shadow sprite nodes along 1920-unit segments.
 */
using System;
using UnityEngine;

[Serializable]
public class HallwayNode : BaseNode
{
	[SerializeField]
	private LevelTheme _levelTheme;

	[SerializeField]
	private int _nodeLength;

	[SerializeField]
	private int _hallwayNumber;

	[SerializeField]
	private int _leftDoorNumber;

	[SerializeField]
	private int _rightDoorNumber;

	public int NodeLength
	{
		get
		{
			return _nodeLength;
		}
	}

	/// <summary>
	/// Segments are 1920 units wide, so the five segments Init builds give 9600.
	/// </summary>
	public float HallwayLength
	{
		get
		{
			return _nodeLength * 1920;
		}
	}

	public int HallwayNumber
	{
		get
		{
			return _hallwayNumber;
		}
	}

	public int LeftDoorNumber
	{
		get
		{
			return _leftDoorNumber;
		}
	}

	public int RightDoorNumber
	{
		get
		{
			return _rightDoorNumber;
		}
	}

	public void Init(LevelTheme levelTheme, int hallwayNumber)
	{
		base.name = levelTheme.ToString() + " Hallway " + hallwayNumber;
		_levelTheme = levelTheme;
		_hallwayNumber = hallwayNumber;
		AssignDoorNumbers();
		CreateSpriteNodes(5, false);
	}

	/// <summary>
	/// Each range of hallway numbers maps to rooms with its own offsets: hallway 3 joins rooms 3
	/// and 4, hallway 7 joins 3 and 8, and hallway 12 joins 8 and 9. Floor.Init numbers hallways 1
	/// to 24; a number outside 1 to 40 leaves both door numbers unchanged.
	/// </summary>
	private void AssignDoorNumbers()
	{
		if (_hallwayNumber >= 1 && _hallwayNumber <= 4)
		{
			_leftDoorNumber = _hallwayNumber;
			_rightDoorNumber = _leftDoorNumber + 1;
		}
		else if (_hallwayNumber >= 5 && _hallwayNumber <= 9)
		{
			_leftDoorNumber = _hallwayNumber - 4;
			_rightDoorNumber = _hallwayNumber + 1;
		}
		else if (_hallwayNumber >= 10 && _hallwayNumber <= 13)
		{
			_leftDoorNumber = _hallwayNumber - 4;
			_rightDoorNumber = _leftDoorNumber + 1;
		}
		else if (_hallwayNumber >= 14 && _hallwayNumber <= 18)
		{
			_leftDoorNumber = _hallwayNumber - 8;
			_rightDoorNumber = _hallwayNumber - 3;
		}
		else if (_hallwayNumber >= 19 && _hallwayNumber <= 22)
		{
			_leftDoorNumber = _hallwayNumber - 8;
			_rightDoorNumber = _leftDoorNumber + 1;
		}
		else if (_hallwayNumber >= 23 && _hallwayNumber <= 27)
		{
			_leftDoorNumber = _hallwayNumber - 12;
			_rightDoorNumber = _hallwayNumber - 7;
		}
		else if (_hallwayNumber >= 28 && _hallwayNumber <= 31)
		{
			_leftDoorNumber = _hallwayNumber - 12;
			_rightDoorNumber = _leftDoorNumber + 1;
		}
		else if (_hallwayNumber >= 32 && _hallwayNumber <= 36)
		{
			_leftDoorNumber = _hallwayNumber - 16;
			_rightDoorNumber = _hallwayNumber - 11;
		}
		else if (_hallwayNumber >= 37 && _hallwayNumber <= 40)
		{
			_leftDoorNumber = _hallwayNumber - 16;
			_rightDoorNumber = _leftDoorNumber + 1;
		}
	}

	public void CreateSpriteNodes(int numOfNodes, bool createMPSprites)
	{
		// Clearing first destroys the previous sprite children and empties SpriteNodes, so a
		// repeated Init does not stack a second set.
		ClearChild(true);
		_nodeLength = numOfNodes;
		CreateFloorSpriteNodes(_nodeLength, createMPSprites);
		CreateWallSpriteNodes(HallwayLength, createMPSprites);
		CreateRoofSpriteNodes(HallwayLength, createMPSprites);
		CreateRoofShadowSpriteNodes(_nodeLength, createMPSprites);
	}

	/// <summary>
	/// Segments sit at x = 1920 * i; only the first and last pass true to Init, and each segment
	/// receives the main marked position of the one before it.
	/// </summary>
	private void CreateFloorSpriteNodes(int numOfNodes, bool createMPSprites)
	{
		MarkedPosition previousMarkedPosition = null;
		for (int i = 0; i < numOfNodes; i++)
		{
			FloorSpriteNode floorSpriteNode = SpriteNode.CreateSpriteNode(SpriteNodeCategory.FLOOR) as FloorSpriteNode;
			floorSpriteNode.MyTransform.parent = MyTransform;
			floorSpriteNode.MyTransform.localPosition = new Vector3(1920 * i, 0f, 0f);
			if (i == 0 || i == numOfNodes - 1)
			{
				floorSpriteNode.Init(createMPSprites, previousMarkedPosition, true);
			}
			else
			{
				floorSpriteNode.Init(createMPSprites, previousMarkedPosition, false);
			}
			SpriteNodes.Add(floorSpriteNode);
			previousMarkedPosition = floorSpriteNode.GetMainMarkedPosition();
		}
	}

	private void CreateWallSpriteNodes(float lengthOfHallway, bool createMPSprites)
	{
		float num = 0f;
		int num2 = 0;
		bool flag = false;
		bool flag2 = false;
		bool flag3 = false;
		MarkedPosition previousMarkedPosition = null;
		// Walls are packed by their own width plus offset rather than by fixed steps. flag marks
		// that under 1920 units remain, flag2 that the node after that mark was initialised with
		// true, and flag3 asks for one extra node when the last node placed past the end shows a
		// door sprite. The loop runs until the length is covered and that node is placed, plus any
		// extra node.
		while (num < lengthOfHallway || (!flag2 || flag3))
		{
			if (flag3)
			{
				flag3 = false;
			}
			SpriteNode spriteNode = SpriteNode.CreateSpriteNode(SpriteNodeCategory.WALL);
			spriteNode.MyTransform.parent = MyTransform;
			// Index 1 and the first node after the near-end mark pass true; for 9600 units that
			// mark is set once x passes 7680.
			if (num2 == 1 || (flag && !flag2))
			{
				spriteNode.Init(createMPSprites, previousMarkedPosition, true, num2);
				if (flag)
				{
					flag2 = true;
					flag = false;
				}
			}
			else
			{
				spriteNode.Init(createMPSprites, previousMarkedPosition, false, num2);
			}
			SpriteNodes.Add(spriteNode);
			spriteNode.MyTransform.localPosition = new Vector3(num + spriteNode.Offset.x, 0f, 0f);
			num += spriteNode.GetMainSpriteSize().x + spriteNode.Offset.x;
			num2++;
			if (!flag2 && lengthOfHallway - num < 1920f)
			{
				flag = true;
			}
			previousMarkedPosition = spriteNode.GetMainMarkedPosition();
			if (flag2 && num >= lengthOfHallway && previousMarkedPosition.GetSpriteName(false).ToLower().Contains("door"))
			{
				flag3 = true;
			}
		}
	}

	private void CreateRoofSpriteNodes(float lengthOfHallway, bool createMPSprites)
	{
		float num = 0f;
		int num2 = 0;
		while (num < lengthOfHallway)
		{
			SpriteNode spriteNode = SpriteNode.CreateSpriteNode(SpriteNodeCategory.ROOF);
			spriteNode.MyTransform.parent = MyTransform;
			int num3 = 10;
			// The repeat count starts at twice the segment count plus 10 and drops by one per
			// node: 20, 19, 18 and so on for a 9600-unit hallway.
			int numberOfRepeats = (int)(lengthOfHallway / 1920f) * 2 + num3 - num2;
			spriteNode.Init(createMPSprites, numberOfRepeats);
			SpriteNodes.Add(spriteNode);
			spriteNode.MyTransform.localPosition = new Vector3(num, 0f, 0f);
			// ELF roofs step by their sprite width less 85 units so that they overlap; other
			// themes step a full 1920.
			if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.ELF)
			{
				num += spriteNode.GetMainSpriteSize().x - 85f;
			}
			else
			{
				num += 1920f;
			}
			num2++;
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
		SpriteNodes.Add(spriteNode);
	}

	public static HallwayNode CreateHallway()
	{
		HallwayNode hallwayNode = new GameObject("HallwayNode").AddComponent<HallwayNode>();
		hallwayNode.MyTransform.position = Vector3.zero;
		return hallwayNode;
	}
}
