/*
 * Builds the sprite layout for one wall segment of a tower level. GenerateMarkedPositions branches
 * on DemonRebellion.Instance.TowerLevelTheme into an elf, a fire or a castle path. Each path
 * appends MarkedPosition entries (a position, an optional scale, an integer and a sprite-name
 * array) to the inherited MarkedPositions list. The elf path picks a small or big wall and records
 * the choice in wallNumber. The fire and castle paths chain segments instead: they read the sprite
 * name of _markedPositionReference, pick a wall allowed to follow it, and set the inherited
 * _offset to a value fixed for that pairing. Decorations are added with UnityEngine.Random, so
 * repeated calls give different layouts.
 */
using UnityEngine;

[System.Serializable]
public class WallSpriteNode : SpriteNode
{
	/// <summary>
	/// Serialized with the node so the elf wall size chosen at generation survives with it. Only
	/// the elf branch assigns it: 0 selects the small wall layout and 1 the big one. The fire and
	/// castle paths leave it at its previous value.
	/// </summary>
	[SerializeField]
	protected int wallNumber;

	/// <summary>
	/// Read-only view of wallNumber; callers cannot change the chosen wall size through it.
	/// </summary>
	public int WallNumber { get { return wallNumber; } }

	/// <summary>
	/// Entry point for this node's layout. The theme is read from the DemonRebellion singleton, so
	/// it must be set before this runs. Any theme other than ELF or FIRE falls through to the
	/// castle path.
	/// </summary>
	protected override void GenerateMarkedPositions ()
	{
		if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.ELF)
		{
			// Unity's integer Random.Range excludes its upper bound, so Range(0, 2) gives 0 or 1
			// with equal odds. A door always gets 1, because only the big wall layout adds the
			// door sprites.
			wallNumber = _isDoor ? 1 : Random.Range ( 0, 2 );
			
			// The small layout is used only for a non-door with wallNumber 0. For example, a door
			// with wallNumber 1 goes to the big layout, as does a plain wall that rolled 1.
			if ( wallNumber == 0 && _isDoor == false )
			{
				GenerateSmallWallMarkedPositions ();
			}
			else
			{
				// The big layout checks _isDoor again itself, to add the door sprites and to leave
				// out its urn cluster.
				GenerateBigWallMarkedPositions ();
			}

		}
		else if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.FIRE)
		{
			// The fire path resets _offset itself and decides between a starting wall and a
			// chained one.
			GenerateFireWallMarkedPositions ();
		}
		else
		{
			// The castle path reads _isDoor, _timesLooped and the reference sprite name to decide
			// what to place.
			GenerateCastleWallMarkedPositions();
		}
	}

	private void GenerateCastleWallMarkedPositions() {
		// Only delegates, so the castle path has a single entry that mirrors the fire path's
		// structure.
		AddCompatibleCastleWallMarkedPosition ();
	}

	private void GenerateFireWallMarkedPositions ()
	{
		// Cleared first, so any fire branch below that assigns no offset leaves the segment at
		// zero rather than at an older value. For example, a door whose reference name matches
		// none of the listed walls ends with _offset at zero.
		_offset = Vector2.zero;
		
		// With no reference there is nothing to match against, so the first fire segment is always
		// F3_Wall_7.
		if ( _markedPositionReference == null )
		{
			GenerateF3Wall7MarkedPositions ();
		}
		else
		{
			// Only reached with a non-null reference, which the compatible-wall method
			// dereferences on every branch.
			AddCompatibleFireWallMarkedPosition();
		}
	}

	/// <summary>
	/// Castle counterpart of the fire chaining. A door places its door sprite, and a wall either
	/// starts the chain or follows the reference. Branches that assign no _offset leave its earlier
	/// value in place, since nothing in this path resets it.
	/// </summary>
	protected void AddCompatibleCastleWallMarkedPosition() {
		if (_isDoor) {
			// The door sprite is added before the reference is checked, so it is placed even when
			// the reference name matches none of the cases below.
			MarkedPositions.Add (new MarkedPosition (new Vector3 (314.5f, -420.5f, 0), 3, new string[] { "CL1_Closed_Door" }));

			// The door's horizontal offset depends on which wall precedes it. Walls 1 and 2 each
			// have their own value, and every other name gets -3.
			if (_markedPositionReference.GetSpriteName (false).Equals ("CL2_Wall_1")) {
				_offset = new Vector2 (-298.5f, 0);
			} else if (_markedPositionReference.GetSpriteName (false).Equals ("CL2_Wall_2")) {
				_offset = new Vector2 (-305.5f, 0);
			} else {
				_offset = new Vector2 (-3, 0);
			}
		} else {
			// A _timesLooped of zero marks the first segment: it ignores the reference and starts
			// with wall 1 or wall 2 at even odds.
			if (_timesLooped == 0) {
				//initial
				int init = Random.Range (0, 2);
				if (init == 0) {
					GenerateCL2Wall1MarkedPositions ();
				} else {
					GenerateCL2Wall2MarkedPositions ();
				}
			} else {
				//looping
				if (_markedPositionReference.GetSpriteName (false).Equals ("CL1_Closed_Door")) {
					int init = Random.Range (0, 2);
					if (init == 0) {
						GenerateCL2Wall1MarkedPositions ();
						// The offset pairs the chosen wall with the preceding sprite. For example,
						// wall 1 after the door shifts -93 and wall 2 after the door shifts -97.
						_offset = new Vector2 (-93, 0);
					} else if (init == 1) {
						GenerateCL2Wall2MarkedPositions ();
						_offset = new Vector2 (-97, 0);
					}
				} else if (_markedPositionReference.GetSpriteName (false).Equals ("CL2_Wall_1")) {
					int init = Random.Range (0, 2);
					if (init == 0) {
						GenerateCL2Wall3MarkedPositions ();
						_offset = new Vector2 (-217, 0);
					} else if (init == 1) {
						GenerateCL2Wall4MarkedPositions ();
						_offset = new Vector2 (-225, 0);
					}
				} else if (_markedPositionReference.GetSpriteName (false).Equals ("CL2_Wall_2")) {
					int init = Random.Range (0, 2);
					if (init == 0) {
						GenerateCL2Wall3MarkedPositions ();
						_offset = new Vector2 (-222, 0);
					} else if (init == 1) {
						GenerateCL2Wall4MarkedPositions ();						_offset = new Vector2 (-225, 0);

					}
				} else if (_markedPositionReference.GetSpriteName (false).Equals ("CL2_Wall_3")) {
					// Range(0, 3) gives three equal outcomes. The third repeats wall 3, with
					// flipping requested so that it mirrors the one before it.
					int init = Random.Range (0, 3);
					if (init == 0) {
						GenerateCL2Wall1MarkedPositions ();
						_offset = new Vector2 (-3, 0);
					} else if (init == 1) {
						GenerateCL2Wall2MarkedPositions ();
						_offset = new Vector2 (-3, 0);
					} else if (init == 2) {
						// No _offset is assigned in this case, so the value left by the previous
						// segment stays.
						GenerateCL2Wall3MarkedPositions (true);
					}
				} else if (_markedPositionReference.GetSpriteName (false).Equals ("CL2_Wall_4")) {
					int init = Random.Range (0, 3);
					if (init == 0) {
						GenerateCL2Wall1MarkedPositions ();
						_offset = new Vector2 (-3, 0);
					} else if (init == 1) {
						GenerateCL2Wall2MarkedPositions ();
						_offset = new Vector2 (-3, 0);
					} else if (init == 2) {
						GenerateCL2Wall4MarkedPositions (true);
						// Repeating wall 4 takes a -1 shift instead of the -3 used when switching
						// back to wall 1 or 2.
						_offset = new Vector2 (-1, 0);
					}
				} else {
					// An unrecognised reference name only logs; no wall entry is added for this
					// segment.
					Debug.LogError ("GetCompatibleFireWallMarkedPosition() NULL! " + _markedPositionReference.GetSpriteName (false));
				}
			}
		}
	}

	/// <summary>
	/// Chooses a fire wall allowed to follow the reference sprite. Each follow-on wall is paired
	/// with an offset that aligns it to that predecessor.
	/// </summary>
	protected void AddCompatibleFireWallMarkedPosition ()
	{
		if ( _isDoor )
		{
			// Like the castle door, the door sprite is added before any name check, so a door
			// always gets it.
			MarkedPositions.Add(new MarkedPosition(new Vector3(296f, -396f, 0f), 3, new string[] {"F2_Closed_Door" }));
			
			// Each known predecessor gets its own small leftward shift. An unlisted name leaves
			// _offset at the zero set in GenerateFireWallMarkedPositions.
			if (_markedPositionReference.GetSpriteName ( false ).Equals ( "F3_Wall_2" ) )
			{
				_offset = new Vector2( -7f, 0f );
			}
			else if ( _markedPositionReference.GetSpriteName ( false ).Equals ( "F3_Wall_3" ) )
			{
				_offset = new Vector2( -5f, 0f );
			}
			else if( _markedPositionReference.GetSpriteName ( false ).Equals ( "F3_Wall_6" ) )
			{
				_offset = new Vector2( -5f, 0f );
			}
			else if( _markedPositionReference.GetSpriteName ( false ).Equals ( "F3_Wall_1" ) )
			{
				_offset = new Vector2( -4f, 0f );
			}
			else if( _markedPositionReference.GetSpriteName ( false ).Equals ( "F3_Wall_7" ) )
			{
				_offset = new Vector2( -4f, 0f );
			}
		}
		else 
		{
			if (_markedPositionReference.GetSpriteName ( false ).Equals ( "F2_Closed_Door" ) )
			{
				// After the door, all five walls are possible at one in five each, and every one
				// shares the same -159 shift.
				int init = Random.Range ( 0, 5 );
				if ( init == 0 )
				{
					GenerateF3Wall2MarkedPositions ();
					_offset = new Vector2( -159, 0 );
				}
				else if( init == 1 )
				{
					GenerateF3Wall1MarkedPositions ();
					_offset = new Vector2( -159, 0 );
				}
				else if( init == 2 )
				{
					// Flipping is not requested here, so this wall 3 keeps a scale x of 1 after
					// the door.
					GenerateF3Wall3MarkedPositions ( false );
					_offset = new Vector2( -159, 0 );
				}
				else if( init == 3 )
				{
					GenerateF3Wall7MarkedPositions ();
					_offset = new Vector2( -159, 0 );
				}
				else
				{
					GenerateF3Wall6MarkedPositions();
					_offset = new Vector2( -159, 0 );
				}
			}
			else if ( _markedPositionReference.GetSpriteName ( false ).Equals ( "F3_Wall_2" ) )
			{
				// After wall 2, all five walls remain possible. Only the offsets differ, ranging
				// from -3 to -4.
				int init = Random.Range ( 0, 5 );
				if ( init == 0 )
				{
					GenerateF3Wall1MarkedPositions ();
					_offset = new Vector2( -4, 0 );
				}
				else if( init == 1 )
				{
					GenerateF3Wall2MarkedPositions ();
					_offset = new Vector2( -4, 0 );
				}
				else if( init == 2 )
				{
					// Flipping is requested, but the helper flips only when the reference is
					// itself F3_Wall_3. With F3_Wall_2 as the reference here, ff stays 1.
					GenerateF3Wall3MarkedPositions ( true );
					_offset = new Vector2( -3, 0 );
				}
				else if( init == 3 )
				{
					GenerateF3Wall6MarkedPositions ();
					_offset = new Vector2( -3.5f, 0 );
				}
				else
				{
					GenerateF3Wall7MarkedPositions ();
					_offset = new Vector2( -3, 0 );
				}
			}
			else if( _markedPositionReference.GetSpriteName ( false ).Equals ( "F3_Wall_3" ) )
			{
				int init = Random.Range ( 0, 5 );
				if ( init == 0 )
				{
					GenerateF3Wall1MarkedPositions ();
					_offset = new Vector2( -2, 0 );
				}
				else if( init == 1 )
				{
					GenerateF3Wall2MarkedPositions ();
					_offset = new Vector2( -2, 0 );
				}
				else if( init == 2 )
				{
					// Here the reference is F3_Wall_3, so the flip applies. A reference scale x of
					// 1 gives ff = -1, and -1 gives ff = 1, which alternates the mirroring along a
					// run of wall 3.
					GenerateF3Wall3MarkedPositions ( true );
					_offset = new Vector2( -3, 0 );
				}
				else if( init == 3 )
				{
					GenerateF3Wall6MarkedPositions ();
					_offset = new Vector2( -2.5f, 0 );
				}
				else
				{
					GenerateF3Wall7MarkedPositions ();
					_offset = new Vector2( -2.5f, 0 );
				}
			}
			else if( _markedPositionReference.GetSpriteName ( false ).Equals ( "F3_Wall_1" ) )
			{
				// Range(0, 4) gives four choices that leave out wall 1. This branch therefore
				// never places F3_Wall_1 right after another F3_Wall_1, and all four options shift
				// by -1.
				int init = Random.Range ( 0, 4 );
				if ( init == 0 )
				{
					GenerateF3Wall2MarkedPositions ();
					_offset = new Vector2( -1, 0 );
				}
				else if( init == 1 )
				{
					GenerateF3Wall3MarkedPositions ( false );
					_offset = new Vector2( -1, 0 );
				}
				else if( init == 2 )
				{
					GenerateF3Wall6MarkedPositions ();
					_offset = new Vector2( -1, 0 );
				}
				else
				{
					GenerateF3Wall7MarkedPositions ();
					_offset = new Vector2( -1, 0 );
				}
			}
			else if( _markedPositionReference.GetSpriteName ( false ).Equals ( "F3_Wall_6" ) )
			{
				// After wall 6, all five walls are allowed, each with its own offset between -1
				// and -3.
				int init = Random.Range ( 0, 5 );
				if ( init == 0 )
				{
					GenerateF3Wall1MarkedPositions ();
					_offset = new Vector2( -2, 0 );
				}
				else if( init == 1 )
				{
					GenerateF3Wall2MarkedPositions ();
					_offset = new Vector2( -3, 0 );
				}
				else if( init == 2 )
				{
					GenerateF3Wall3MarkedPositions ( false );
					_offset = new Vector2( -1, 0 );
				}
				else if( init == 3 )
				{
					GenerateF3Wall6MarkedPositions ();
					_offset = new Vector2( -3, 0 );
				}
				else
				{
					GenerateF3Wall7MarkedPositions ();
					_offset = new Vector2( -1, 0 );
				}
			}
			else if( _markedPositionReference.GetSpriteName ( false ).Equals ( "F3_Wall_7" ) )
			{
				// After wall 7, the same five walls are allowed. Only wall 1 and wall 2 use the
				// smaller -2 shift.
				int init = Random.Range ( 0, 5 );
				if ( init == 0 )
				{
					GenerateF3Wall1MarkedPositions ();
					_offset = new Vector2( -2, 0 );
				}
				else if( init == 1 )
				{
					GenerateF3Wall2MarkedPositions ();
					_offset = new Vector2( -2, 0 );
				}
				else if( init == 2 )
				{
					GenerateF3Wall3MarkedPositions ( false );
					_offset = new Vector2( -3, 0 );
				}
				else if( init == 3 )
				{
					GenerateF3Wall6MarkedPositions ();
					_offset = new Vector2( -3, 0 );
				}
				else
				{
					GenerateF3Wall7MarkedPositions ();
					_offset = new Vector2( -3, 0 );
				}
			}
			else
			{
				// An unknown predecessor only logs; the segment gets no wall entry and keeps the
				// zero offset.
				Debug.LogError ( "GetCompatibleFireWallMarkedPosition() NULL! " + _markedPositionReference.GetSpriteName ( false ) );
			}
		}
	}
	
	/// <summary>
	/// Picks one of four fire walls at equal odds without checking any reference name. Flipping is
	/// disabled for wall 3, so it needs no predecessor.
	/// </summary>
	private void GenerateRandomFireThemeWall ()
	{
		// Four outcomes: wall 3, wall 2, wall 6, or wall 7 for the remaining value 3.
		int init = Random.Range ( 0, 4 );
		
		if ( init == 0 )
		{
			GenerateF3Wall3MarkedPositions(false);
		}
		else if ( init == 1 )
		{
			GenerateF3Wall2MarkedPositions ();
		}
		else if( init == 2 )
		{
			GenerateF3Wall6MarkedPositions();
		}
		else
		{
			GenerateF3Wall7MarkedPositions ();
		}
	}

	private void GenerateCL2Wall1MarkedPositions() {
		// The wall itself is always added first, and then up to two independent decoration rolls
		// follow.
		MarkedPositions.Add (new MarkedPosition (new Vector3 (291, -407.5f, 0), 4, new string[] { "CL2_Wall_1" }));
		// Values 0 to 2 each add one wall hanging, and 3 adds none. That makes a three in four
		// chance of a flag or shield.
		int init = Random.Range (0, 4);
		if (init == 0) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
		} else if (init == 1) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
		} else if (init == 2) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (295, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
		}
		// A fresh, independent roll: one in four places a statue at x 284.
		init = Random.Range (0, 4);
		if (init == 0) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (284, -723f, 0), 8, new string[] { "CL4_Statue_1" }));
		}
	}
	/// <summary>
	/// Same structure as wall 1, with all three hanging options placed at x 290.
	/// </summary>
	private void GenerateCL2Wall2MarkedPositions() {
		MarkedPositions.Add (new MarkedPosition (new Vector3 (291, -407.5f, 0), 4, new string[] { "CL2_Wall_2" }));
		int init = Random.Range (0, 4);
		if (init == 0) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (290, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
		} else if (init == 1) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (290, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
		} else if (init == 2) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (290, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
		}
		init = Random.Range (0, 4);
		if (init == 0) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (284, -723f, 0), 8, new string[] { "CL4_Statue_1" }));
		}
	}
	/// <summary>
	/// Wall 3 carries two hanging spots (x 297 and 766), weapon racks and statues. With flipx set
	/// it mirrors a preceding wall 3, as in the fire variant.
	/// </summary>
	private void GenerateCL2Wall3MarkedPositions(bool flipx = false) {
		float ff = 1;
		if (flipx && _markedPositionReference.GetSpriteName (false).Equals ("CL2_Wall_3")) {
			// Negating the reference scale alternates the facing. For example, a predecessor with
			// scale x -1 gives ff = 1.
			ff = _markedPositionReference.Scale.x * -1;
		}
		MarkedPositions.Add (new MarkedPosition (new Vector3 (531, -407.5f, 0), new Vector3 (ff, 1, 1), 1, new string[] { "CL2_Wall_3" }));
		// First roll: 0 fills both spots, 1 only the left, 2 only the right, and 3 leaves both
		// bare, one in four each.
		int init = Random.Range (0, 4);
		if (init == 0) {
			// Nine outcomes, one for each ordered pair of flag, shield 1 and shield 2 across the
			// two spots, so every combination is equally likely.
			init = Random.Range (0, 9);
			if (init == 0) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
			} else if (init == 1) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
			} else if (init == 2) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
			} else if (init == 3) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
			} else if (init == 4) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
			} else if (init == 5) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
			} else if (init == 6) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
			} else if (init == 7) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
			} else if (init == 8) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
			}
		} else if (init == 1) {
			init = Random.Range (0, 3);
			if (init == 0) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
			} else if (init == 1) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
			} else if (init == 2) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (297, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
			}
		} else if (init == 2) {
			init = Random.Range (0, 3);
			if (init == 0) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
			} else if (init == 1) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
			} else if (init == 2) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (766, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
			}
		}
		// One in three places a single rack at a random x between 296 and 777. Otherwise two racks
		// go at the ends. Each rack faces left or right by its own coin flip of the x scale.
		init = Random.Range (0, 3);
		if (init == 0) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (Random.Range (296f, 777f), -456, 0), new Vector3 (Random.Range (0, 2) == 0 ? 1 : -1, 1, 1), 6, new string[] { "CL1_Weapon_Rack" }));
		} else {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (298, -456, 0), new Vector3 (Random.Range (0, 2) == 0 ? 1 : -1, 1, 1), 6, new string[] { "CL1_Weapon_Rack" }));
			MarkedPositions.Add (new MarkedPosition (new Vector3 (777, -456, 0), new Vector3 (Random.Range (0, 2) == 0 ? 1 : -1, 1, 1), 6, new string[] { "CL1_Weapon_Rack" }));
		}
		// Five equal outcomes: statues at both ends, left only, right only, one at a random x
		// between the ends, or none.
		init = Random.Range (0, 5);
		if (init == 0) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (284, -723f, 0), 8, new string[] { "CL4_Statue_1" }));
			MarkedPositions.Add (new MarkedPosition (new Vector3 (767, -723f, 0), 8, new string[] { "CL4_Statue_1" }));
		} else if (init == 1) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (284, -723f, 0), 8, new string[] { "CL4_Statue_1" }));
		} else if (init == 2) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (767, -723f, 0), 8, new string[] { "CL4_Statue_1" }));
		} else if (init == 3) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (Random.Range (284f, 767f), -723f, 0), 8, new string[] { "CL4_Statue_1" }));
		}
	}
	/// <summary>
	/// Same layout rules as wall 3, but with wall 4's own positions: hangings at 407.5 and 770, and
	/// racks at 278 and 770.
	/// </summary>
	private void GenerateCL2Wall4MarkedPositions(bool flipx = false) {
		float ff = 1;
		// The flip applies only when the predecessor is also CL2_Wall_4, so ff keeps the value 1
		// on any other reference.
		if (flipx && _markedPositionReference.GetSpriteName (false).Equals ("CL2_Wall_4")) {
			ff = _markedPositionReference.Scale.x * -1;
		}
		MarkedPositions.Add (new MarkedPosition (new Vector3 (587, -426.1f, 0), new Vector3 (ff, 1, 1), 1, new string[] { "CL2_Wall_4" }));


		// One in four each: both hangings, left only, right only, or none.
		int init = Random.Range (0, 4);
		if (init == 0) {
			init = Random.Range (0, 9);
			if (init == 0) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
			} else if (init == 1) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
			} else if (init == 2) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
			} else if (init == 3) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
			} else if (init == 4) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
			} else if (init == 5) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
			} else if (init == 6) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
			} else if (init == 7) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
			} else if (init == 8) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
			}
		} else if (init == 1) {
			init = Random.Range (0, 3);
			if (init == 0) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
			} else if (init == 1) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
			} else if (init == 2) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (407.5f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
			}
		} else if (init == 2) {
			init = Random.Range (0, 3);
			if (init == 0) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Flag_Wall_1" }));
			} else if (init == 1) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_1" }));
			} else if (init == 2) {
				MarkedPositions.Add (new MarkedPosition (new Vector3 (770f, -407.5f, 0), 5, new string[] { "CL1_Shield_Wall_2" }));
			}
		}
		// Unlike wall 3, this roll has a bare outcome. Value 2 adds no rack, so a third of wall 4
		// segments have none.
		init = Random.Range (0, 3);
		if (init == 0) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (Random.Range (276f, 777f), -456, 0), new Vector3 (Random.Range (0, 2) == 0 ? 1 : -1, 1, 1), 6, new string[] { "CL1_Weapon_Rack" }));
		} else if (init == 1) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (278, -456, 0), new Vector3 (Random.Range (0, 2) == 0 ? 1 : -1, 1, 1), 6, new string[] { "CL1_Weapon_Rack" }));
			MarkedPositions.Add (new MarkedPosition (new Vector3 (770, -456, 0), new Vector3 (Random.Range (0, 2) == 0 ? 1 : -1, 1, 1), 6, new string[] { "CL1_Weapon_Rack" }));
		}
		// Same five-way statue choice as wall 3, at the same x positions.
		init = Random.Range (0, 5);
		if (init == 0) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (284, -723f, 0), 8, new string[] { "CL4_Statue_1" }));
			MarkedPositions.Add (new MarkedPosition (new Vector3 (767, -723f, 0), 8, new string[] { "CL4_Statue_1" }));
		} else if (init == 1) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (284, -723f, 0), 8, new string[] { "CL4_Statue_1" }));
		} else if (init == 2) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (767, -723f, 0), 8, new string[] { "CL4_Statue_1" }));
		} else if (init == 3) {
			MarkedPositions.Add (new MarkedPosition (new Vector3 (Random.Range (284f, 767f), -723f, 0), 8, new string[] { "CL4_Statue_1" }));
		}
	}

	private void GenerateF3Wall1MarkedPositions()
	{
		// A single fixed entry with no decoration rolls.
		MarkedPositions.Add(new MarkedPosition(new Vector3(84f, -386.5f, 0f), 2, new string[] { "F3_Wall_1" }));
	}
	
	private void GenerateF3Wall2MarkedPositions()
	{
		// The wall goes first; then a four-way roll adds a floor decoration or none.
		MarkedPositions.Add(new MarkedPosition(new Vector3(671f, -415f, 0f), 1, new string[] { "F3_Wall_2" }));
		
		// Value 0 gives skeleton 1, 1 gives skeleton 2, 2 gives a skull, and 3 adds nothing. Each
		// decoration's x is drawn within its own band.
		int init = Random.Range ( 0, 4 );
		
		if ( init == 0 )
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(623f, 725f), -730f, 0f), 3, new string[] { "F2_Skeleton_1" }));
		}
		else if( init == 1 )
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(660f, 684f), -747.5f, 0f), 3, new string[] { "F2_Skeleton_2" }));
		}
		else if( init == 2 )
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(593f, 750f), -769f, 0),3, new string[] { "F2_Skull_Head" }));
		}
	}
	
	private void GenerateF3Wall3MarkedPositions(bool flipX = false)
	{
		// Mirrors only a preceding F3_Wall_3, by negating its x scale. Otherwise the scale x is 1.
		float ff = flipX && _markedPositionReference.GetSpriteName ( false ) .Equals ( "F3_Wall_3" ) ? _markedPositionReference.Scale.x * -1 : 1f;
		MarkedPositions.Add(new MarkedPosition(new Vector3(393f, -409f, 0f), new Vector3(ff, 1, 1), 1, new string[] { "F3_Wall_3" }));
		
		// This roll decides whether one large crack or two are drawn. It is reused for the floor
		// decorations only after being re-rolled below.
		int init = Random.Range ( 0, 2 );
		
		// Each scale falls between 1 and 1.5 and is used on both axes, so cracks grow without
		// distortion. The second value is used only in the two-crack case.
		float crackScale = Random.Range ( 1f, 1.5f );
		float crackScale2 = Random.Range ( 1f, 1.5f );
		// Half the time small cracks are added. Within that, either one sits at x 384, or two sit
		// roughly 100 to 150 to either side of it.
		if ( Random.Range( 0, 2 ) == 0 )
		{
			if( Random.Range ( 0, 2 ) == 0 )
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(384f + Random.Range ( -100f, -150 ), -410f, 0f), 3, new string[] { "F2_Crack_1" }));
				MarkedPositions.Add(new MarkedPosition(new Vector3(384f + Random.Range ( 100f, 150 ), -410f, 0f), 3, new string[] { "F2_Crack_1" }));
			}
			else
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(384f , -410f, 0f), 3, new string[] { "F2_Crack_1" }));
			}
		}
		
		// One crack sits near the wall centre, or two sit at opposite corners, each with its own
		// scale and a small random vertical shift.
		if ( init == 0 )
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(384f, -387f, 0f), new Vector3 ( crackScale, crackScale, 1f ), 4, new string[] { "F2_Crack_2" }));
		}
		else
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(320f, -313f + Random.Range ( 0, -30 ), 0f), new Vector3 ( crackScale, crackScale, 1 ), 4, new string[] { "F2_Crack_2" }));
			MarkedPositions.Add(new MarkedPosition(new Vector3(470f, -485f + Random.Range ( 0, 30 ), 0f), new Vector3 ( crackScale2, crackScale2, 1 ), 5, new string[] { "F2_Crack_2" }));
		}
		
		// Two rolls pick the floor decoration. init selects skeleton 1, skeleton 2 or skull as the
		// main type, or nothing for 3. init2 picks none, one or two pieces. For example, init 1
		// with init2 0 adds nothing.
		init = Random.Range ( 0, 4 );
		int init2 = Random.Range ( 0, 3 );
		
		if ( init == 0 )
		{
			if( init2 == 1 )
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(125f, 648f), -753.5f, 0f), 3, new string[] { "F2_Skeleton_1" }));
			}
			else if( init2 == 2 )
			{
				// With two pieces, a coin flip decides which piece takes the left x band and which
				// takes the right, so they do not overlap.
				if ( Random.Range(0, 2) == 0 )
				{
					MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(125f, 275f), -753.5f, 0f), 3, new string[] { "F2_Skeleton_1" }));
					MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(575f, 670f), -778f, 0f), 3, new string[] { "F2_Skeleton_2" }));
				}
				else
				{
					MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(500f, 648f), -753.5f, 0f), 3, new string[] { "F2_Skeleton_1" }));
					MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(139f, 300f), -778f, 0f), 3, new string[] { "F2_Skeleton_2" }));
				}
			}
		}
		else if( init == 1 )
		{
			if( init2 == 1 )
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(139f, 670f), -778f, 0f), 3, new string[] { "F2_Skeleton_2" }));
			}
			else if( init2 == 2 )
			{
				if ( Random.Range(0, 2) == 0 )
				{
					MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(500f, 690f), -795f, 0f), 3, new string[] { "F2_Skull_Head" }));
					MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(139f, 300f), -778f, 0f), 3, new string[] { "F2_Skeleton_2" }));
				}
				else
				{
					MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(85f, 300f), -795f, 0f), 3, new string[] { "F2_Skull_Head" }));
					MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(500f, 670f), -778f, 0f), 3, new string[] { "F2_Skeleton_2" }));
				}
			}
		}
		else if( init == 2 )
		{
			if( init2 == 1 )
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(85f, 690f), -795f, 0f), 3, new string[] { "F2_Skull_Head" }));
			}
			else if( init2 == 2 )
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(500f, 690f), -795f, 0f), 3, new string[] { "F2_Skull_Head" }));
				MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(85f, 300f), -795f, 0f), 3, new string[] { "F2_Skull_Head" }));
			}
		}
	}
	
	private void GenerateF3Wall6MarkedPositions()
	{
		// Fixed single entry with no decorations.
		MarkedPositions.Add(new MarkedPosition(new Vector3(126.5f, -402f, 0f), 1, new string[] { "F3_Wall_6" }));
	}
	
	private void GenerateF3Wall7MarkedPositions()
	{
		// Fixed single entry. It is also the starting wall of a fire chain.
		MarkedPositions.Add(new MarkedPosition(new Vector3(217f, -412f, 0f), 2, new string[] { "F3_Wall_7" }));
	}
	
	/// <summary>
	/// Elf small wall. Fixed entries for the wall, torch, wall hanging, cracks and ivy, plus one
	/// random ivy variant and an urn. Several name arrays hold more than one entry, and
	/// MarkedPosition decides how they are used.
	/// </summary>
	private void GenerateSmallWallMarkedPositions()
	{
		MarkedPositions.Add(new MarkedPosition(new Vector3(187f, -390f, 0f), 1, new string[] { "E2_Wall_Small" }));
		MarkedPositions.Add(new MarkedPosition(new Vector3(374f, -390f, 0f), 5, new string[] { string.Empty, "E1_Torch" }));
		
		MarkedPositions.Add(new MarkedPosition(new Vector3(187f, -390f, 0f), 3, new string[] { string.Empty, "E1_Shield", "E1_Banner" }));
		
		MarkedPositions.Add(new MarkedPosition(new Vector3(187f, -337f, 0f), 2, new string[] { string.Empty, "E1_WCrack_1" }));
		
		MarkedPositions.Add(new MarkedPosition(new Vector3(187f, -553f, 0f), 2, new string[] { string.Empty, string.Empty, "E1_WCrack_3" }));
		
		MarkedPositions.Add(new MarkedPosition(new Vector3(385f, -685f, 0f), 6, new string[] { string.Empty, "E1_Ivy_3" }));
		
		// A coin flip chooses between ivy 1, mirrored by a -1 x scale, and ivy 2 at a different
		// spot.
		if ( Random.Range ( 0, 2 ) == 0 )
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(84f, -621f, 0f), new Vector3 ( -1, 1, 1 ), 6, new string[] { string.Empty, "E1_Ivy_1" }));
		}
		else
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(72f, -685f, 0f), 6, new string[] { string.Empty, "E1_Ivy_2" }));
		}
		
		// The urn's x is drawn between 119 and 250, so its position varies along the wall base.
		MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range ( 119f, 250f ), -694f, 0f), 7, new string[] { string.Empty, string.Empty,  "E1_Urn_5"}));
	}
	
	/// <summary>
	/// Elf big wall, used for every door and for plain walls that rolled 1. Door sprites and the
	/// urn cluster are mutually exclusive here.
	/// </summary>
	private void GenerateBigWallMarkedPositions()
	{
		MarkedPositions.Add(new MarkedPosition(new Vector3(271f, -390f, 0f), 1, new string[] { "E2_Wall_Big" }));
		MarkedPositions.Add(new MarkedPosition(new Vector3(542f, -390f, 0f), 5, new string[] { string.Empty, "E1_Torch", "E1_Torch" }));

		MarkedPositions.Add(new MarkedPosition(new Vector3(557f, -685f, 0f), 6, new string[] { string.Empty, "E1_Ivy_3" }));
		
		MarkedPositions.Add(new MarkedPosition(new Vector3(248f, -426f, 0f), 2, new string[] { string.Empty, "E1_WCrack_2" }));
		// The same crack is placed twice, with the second mirrored, so the pair sits symmetrically
		// at x 248 and 312.
		MarkedPositions.Add(new MarkedPosition(new Vector3(312f, -426f, 0f), new Vector3 ( -1, 1, 1 ), 2, new string[] { string.Empty, "E1_WCrack_2" }));
		
		MarkedPositions.Add(new MarkedPosition(new Vector3(26f, -541f, 0f), 2, new string[] { string.Empty, string.Empty, "E1_WCrack_4" }));
		
		// The two ivy rolls are independent, so the left and right sides can show different
		// variants. The right side is always mirrored.
		if ( Random.Range ( 0, 2 ) == 0 )
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(460f, -629f, 0f), 6, new string[] { string.Empty, "E1_Ivy_1" }));
		}
		else
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(460f, -698f, 0f), 6, new string[] { string.Empty, "E1_Ivy_2" }));
		}
		
		if ( Random.Range ( 0, 2 ) == 0 )
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(632f, -621f, 0f), new Vector3 ( -1, 1, 1 ), 6, new string[] { string.Empty, "E1_Ivy_1" }));
		}
		else
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(632f, -698f, 0f), new Vector3 ( -1, 1, 1 ), 6, new string[] { string.Empty, "E1_Ivy_2" }));
		}
		
		// The door and its ivy are centred at x 271, the same x as the wall itself.
		if ( _isDoor )
		{
			MarkedPositions.Add(new MarkedPosition(new Vector3(271f, -394f, 0f), 3, new string[] { "E1_Closed_Door" }));
			MarkedPositions.Add(new MarkedPosition(new Vector3(271f, -219f, 0f), 4, new string[] { "E1_Door_Ivy"}));
		}
		
		// The urn cluster appears on half of the non-door big walls and never on a door.
		if ( !_isDoor && Random.Range ( 0, 2 ) == 0 )
		{
			// One shared offset moves every piece of the cluster, keeping their spacing. For
			// example, an offset of 20 puts the urns at x 268 and 333.
			float offset = Random.Range ( -50f, 50f );
			
			MarkedPositions.Add(new MarkedPosition(new Vector3(248f + offset, -780f, 0f), 9, new string[] { string.Empty, "E1_Urn_4"}));
			MarkedPositions.Add(new MarkedPosition(new Vector3(313f + offset, -749f, 0f), 8, new string[] { "E1_Urn_2"}));
			
			// Either a vase near the urns or a third urn further left completes the cluster, at
			// even odds.
			if ( Random.Range ( 0, 2 ) == 0 )
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(249f + offset, -732f, 0f), 7, new string[] { "E1_Vase_1"}));
			}
			else
			{
				MarkedPositions.Add(new MarkedPosition(new Vector3(74f + offset, -765f, 0f), 7, new string[] { "E1_Urn_3" }));
			}
		}
	}
}
