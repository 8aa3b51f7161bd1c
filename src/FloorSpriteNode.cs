/*
 * Fills the inherited MarkedPositions list with sprite placements in one of three layouts, chosen
 * by the tower theme held in DemonRebellion.Instance. Each entry gets a position, an optional
 * scale, an integer value and one or more sprite names. Most x positions, mirror flips and
 * optional items are drawn from UnityEngine.Random. The elf layout can take its floor from
 * _markedPositionReference through GetCompatibleFloorMarkedPosition, and it leaves out the tree
 * when _isDoor is set. None of these methods clears the list, so each call appends to whatever it
 * already holds.
 */
using UnityEngine;

[System.Serializable]
public class FloorSpriteNode : SpriteNode
{
	#region Public Methods

	public FloorSpriteNode ()
	{
	}
	#endregion

	
	#region Protected Methods

	/// <summary>
	/// Any theme value other than ELF or FIRE falls through to the castle layout.
	/// </summary>
	protected override void GenerateMarkedPositions()
	{
		if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.ELF)
		{
			GenerateElfFloorMarkedPositions();
		}
		else if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.FIRE)
		{
			GenerateFireFloorMarkedPositions();
		}
		else
		{
			GenerateCastleFloorMarkedPositions();
		}
	}

	protected void GenerateElfFloorMarkedPositions()
	{
		if(_markedPositionReference == null)
		{
			// With int arguments Random.Range excludes the upper bound, so each call returns 0 or
			// 1 and each axis is flipped with even odds.
			float floorXScale = Random.Range(0,2) == 0? 1.0f : -1.0f;
			float floorYScale = Random.Range(0,2) == 0? 1.0f : -1.0f;
			
			// The Y flip goes into the x component and the X flip into y. Both are independent
			// coin flips, so the four sign pairs stay equally likely.
			MarkedPositions.Add(new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(floorYScale,floorXScale,1.0f) , 0, "E2_Floor_1", "E2_Floor_2"));
		}
		else
		{
			// When a reference exists, the floor is derived from it instead of drawn freely. The
			// returned value can be null and is added to the list as it is.
			MarkedPositions.Add(GetCompatibleFloorMarkedPosition());
		}
		
		//Sheet 1
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(314,340), -953, 0.0f) , 5, "E1_Grass_5"));
		// A scale of (-1,1,1) mirrors this grass horizontally. Its sprite name sits in the second
		// string slot, after an empty first one.
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(900,940), -1063, 0.0f) ,new Vector3(-1.0f,1.0f,1.0f), 5,string.Empty, "E1_Grass_5"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1466,1480), -900, 0.0f) , 4, "E1_Grass_4"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(605,640), -1063, 0.0f) ,new Vector3(-1.0f,1.0f,1.0f),  4,string.Empty, "E1_Grass_4"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1182,1220), -1069, 0.0f) , 1, "E1_Grass_3"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1675,1700), -1088, 0.0f) , 3, "E1_Grass_2"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(867,910), -789, 0.0f) , 2, "E1_Grass_1"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(780,820), -1062, 0.0f) , 2, "E1_Grass_1"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1299,1334), -984, 0.0f) , 2, string.Empty , "E1_Grass_1"));
		
		//Sheet 2
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(206,400), -780, 0.0f) , 15 ,string.Empty, "E1_Column_1","E1_Column_2"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1327,1638), -780, 0.0f) , 15,string.Empty, "E1_Column_1","E1_Column_2"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(160,1700), -963, 0.0f) , 16, string.Empty, string.Empty, "E1_Wooden_Box"));
		// The tree entry is added only when _isDoor is false, so a door node gets one entry fewer.
		if(!_isDoor)
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(374,1588), -300, 0.0f) , 10, string.Empty, string.Empty,  string.Empty, "E2_Tree"));
		}
		
		//Sheet 3
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(333,1588), -920, 0.0f) , 11,string.Empty, "E1_Bones"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(333,1588), -953, 0.0f) , 12, string.Empty, "E1_Bones"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(81,1588), -1029, 0.0f) , 17,string.Empty, "E1_Broken_Urn"));
	}

	/// <summary>
	/// Picks the elf floor at (960,-920) from the reference's sprite name and the signs of its
	/// scale, always keeping the reference's y sign. For E2_Floor_1 the new x scale is -1, and the
	/// sprite is E2_Floor_1 when the reference x is positive or E2_Floor_2 when it is negative. For
	/// example, a reference scale of (1,-1) gives E2_Floor_1 at (-1,-1). For E2_Floor_2, a negative
	/// reference x gives E2_Floor_2 at x 1. A positive one is a coin flip between E2_Floor_2 at x
	/// -1 and E2_Floor_1 at x 1.
	/// </summary>
	protected MarkedPosition GetCompatibleFloorMarkedPosition()
	{
		MarkedPosition tempMarkedPosition = null;

		if(_markedPositionReference.GetSpriteName(false).Equals("E2_Floor_1"))
		{
			if(_markedPositionReference.Scale.x > 0.0f && _markedPositionReference.Scale.y > 0.0f)
			{
				tempMarkedPosition = new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(-1.0f,1.0f,1.0f) , 0, "E2_Floor_1");
			}
			else if(_markedPositionReference.Scale.x < 0.0f && _markedPositionReference.Scale.y > 0.0f)
			{
				tempMarkedPosition = new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(-1.0f,1.0f,1.0f) , 0, "E2_Floor_2");
			}
			else if(_markedPositionReference.Scale.x > 0.0f && _markedPositionReference.Scale.y < 0.0f)
			{
				tempMarkedPosition = new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(-1.0f,-1.0f,1.0f) , 0, "E2_Floor_1");
			}
			else if(_markedPositionReference.Scale.x < 0.0f && _markedPositionReference.Scale.y < 0.0f)
			{
				tempMarkedPosition = new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(-1.0f,-1.0f,1.0f) , 0, "E2_Floor_2");
			}
		}
		else if(_markedPositionReference.GetSpriteName(false).Equals("E2_Floor_2"))
		{
			if(_markedPositionReference.Scale.x > 0.0f && _markedPositionReference.Scale.y > 0.0f)
			{
				if(Random.Range(0,2) == 0)
				{
					tempMarkedPosition = new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(-1.0f,1.0f,1.0f) , 0, "E2_Floor_2");
				}
				else
				{
					tempMarkedPosition = new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(1.0f,1.0f,1.0f) , 0, "E2_Floor_1");
				}
			}
			else if(_markedPositionReference.Scale.x < 0.0f && _markedPositionReference.Scale.y > 0.0f)
			{
				tempMarkedPosition = new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(1.0f,1.0f,1.0f) , 0, "E2_Floor_2");
			}
			else if(_markedPositionReference.Scale.x > 0.0f && _markedPositionReference.Scale.y < 0.0f)
			{
				if(Random.Range(0,2) == 0)
				{
					tempMarkedPosition = new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(-1.0f,-1.0f,1.0f) , 0, "E2_Floor_2");
				}
				else
				{
					tempMarkedPosition = new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(1.0f,-1.0f,1.0f) , 0, "E2_Floor_1");
				}
			}
			else if(_markedPositionReference.Scale.x < 0.0f && _markedPositionReference.Scale.y < 0.0f)
			{
				tempMarkedPosition = new MarkedPosition(new Vector3(960,-920,0.0f), new Vector3(1.0f,-1.0f,1.0f) , 0, "E2_Floor_2");
			}
		}

		// Any other sprite name, or a scale component of exactly zero, matches no branch. The
		// error is logged, but null is still returned.
		if(tempMarkedPosition == null)
		{
			Debug.LogError("NULL!");
		}
		return tempMarkedPosition;
	}

	protected void GenerateFireFloorMarkedPositions()
	{
		// The three floor tiles are spaced by this width, which puts them at x = 198, 1019 and
		// 1840.
		float FLOOR_STEP_WIDTH = 821f;
		// This offset is added to the integer value of the barrel, crate, pillar and weapon
		// entries, giving 6, 7 and 8. The floor and dust entries use fixed values.
		int ROW_ADJUSTER = 5;

		// This variable is reused as the 0-or-1 coin flip for each optional or alternative item
		// below.
		int generateThisItem = Random.Range(0,2);
		//Sheet 1
		MarkedPositions.Add(new MarkedPosition(new Vector3(198,-936.50f,0.0f), -1, "F1_Floor_1"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(198 + FLOOR_STEP_WIDTH,-936.50f,0.0f), -2, "F1_Floor_3"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(198 + FLOOR_STEP_WIDTH * 2,-936.50f,0.0f), 0, "F1_Floor_1"));

		//Sheet 2
		if(generateThisItem == 0)
		{
			// The right barrel appears half the time, while the barrel at 600..800 is always
			// added. With float arguments, Random.Range includes both ends.
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1750f,1800f), -800, 0.0f) , ROW_ADJUSTER + 1, "F2_Barrel"));
		}
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(600f,800f), -800, 0.0f) , ROW_ADJUSTER + 1, "F2_Barrel"));
		
		// The flips are nested: the right crate appears with 50% odds and is then one of two
		// sprites, so each sprite shows about 25% of the time.
		generateThisItem = Random.Range(0,2);
		if(generateThisItem == 0)
		{
			generateThisItem = Random.Range(0,2);
			if(generateThisItem == 0)
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1200f,1560f), -919, 0.0f) , ROW_ADJUSTER + 2, "F2_Crate_1"));
			}
			else
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1200f,1560f), -919, 0.0f) , ROW_ADJUSTER + 2, "F2_Crate_2"));
			}
		}
		
		// The left crate is always placed, and only its sprite is a coin flip.
		generateThisItem = Random.Range(0,2);
		if(generateThisItem == 0)
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(198f,415f), -919, 0.0f) , ROW_ADJUSTER + 2, "F2_Crate_1"));
		}
		else
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(198f,415f), -919, 0.0f) , ROW_ADJUSTER + 2, "F2_Crate_2"));
		}

		//Sheet 3
		generateThisItem = Random.Range(0,2);
		// Each pillar slot holds one of two sprites, and their y values differ: -829 for pillar 1
		// and -959 for pillar 2.
		if(generateThisItem == 0)
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(400f,550f), -829, 0.0f) , ROW_ADJUSTER + 3, "F2_Floor_Pillar_1"));
		}
		else
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(400f,550f), -959, 0.0f) , ROW_ADJUSTER + 3, "F2_Floor_Pillar_2"));
		}
		
		generateThisItem = Random.Range(0,2);
		if(generateThisItem == 0)
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(900f,1100f), -829, 0.0f), ROW_ADJUSTER + 3, "F2_Floor_Pillar_1"));
		}
		else
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(900f,1100f), -959, 0.0f), ROW_ADJUSTER + 3, "F2_Floor_Pillar_2"));
		}
		
		generateThisItem = Random.Range(0,2);
		if(generateThisItem == 0)
		{
			// The left weapon, placed with 50% odds, gets its own random horizontal mirror.
			float otherWeaponX = Random.Range(0,2) == 0? 1.0f : -1.0f;
			
			generateThisItem = Random.Range(0,2);
			if(generateThisItem == 0)
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(100f,300f), -871.50f, 0.0f) , new Vector3(otherWeaponX,1.0f,1.0f), ROW_ADJUSTER + 3, "F2_Sword"));
			}
			else
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(100f,300f), -788, 0.0f), new Vector3(otherWeaponX,1.0f,1.0f), ROW_ADJUSTER + 3, "F2_Axe"));
			}
		}
		
		// The right weapon's mirror is drawn separately from the left weapon's.
		float weaponX = Random.Range(0,2) == 0? 1.0f : -1.0f;
		
		// generateThisItem still holds the last flip. If the left weapon was placed, that is its
		// sword-or-axe choice, so the right weapon has the same type. If the left weapon was
		// skipped, the value is 1 and the right weapon is an axe. Example: flips 0 then 1 give a
		// left axe and a right axe.
		if(generateThisItem == 0)
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1300f,1550f), -871.50f, 0.0f) , new Vector3(weaponX,1.0f,1.0f), ROW_ADJUSTER + 3, "F2_Sword"));
		}
		else
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1300f,1550f), -788, 0.0f), new Vector3(weaponX,1.0f,1.0f), ROW_ADJUSTER + 3, "F2_Axe"));
		}
		
		// The dust entries have fixed positions and the values 13 to 16, with nothing random.
		MarkedPositions.Add(new MarkedPosition(new Vector3(1709.50f, -916, 0.0f) ,  13, "F2_Dust_1"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(1317.50f,  -938, 0.0f) ,  14, "F2_Dust_2"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(347.50f, -814.50f, 0.0f) ,  15, "F2_Dust_3"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(1140,- 830, 0.0f) ,  16, "F2_Dust_4"));
	}

	/// <summary>
	/// The castle layout has two fixed floor entries at x 613 and 1840, a carpet added with 50%
	/// odds and one smoke entry. Unlike the other layout methods, this one is public.
	/// </summary>
	public void GenerateCastleFloorMarkedPositions()
	{
		int generateThisItem = Random.Range(0,2);

		//Sheet 1
		MarkedPositions.Add(new MarkedPosition(new Vector3(613,-936.50f,0.0f), -1, "CL1_Floor"));
		MarkedPositions.Add(new MarkedPosition(new Vector3(1840,-936.50f,0.0f), -1, "CL1_Floor"));
		if(generateThisItem == 0)
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(975,-965,0.0f),0,"CL1_Carpet"));
		}
		MarkedPositions.Add(new MarkedPosition(new Vector3(960,-882,0.0f),16,"CL4_Smoke"));
	}
	#endregion
}
