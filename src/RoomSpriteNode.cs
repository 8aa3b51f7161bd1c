/*
 * Builds the marked positions for a room node in one of three themes, plus single entries that
 * outside callers add on demand. GenerateMarkedPositions is run by the base class after it empties
 * the list. It always appends a room entry at (960, -540) first, then many more, most of them
 * placed, flipped or left out by Unity Random.Range rolls. The public Generate methods for chest,
 * fountain, door and magic circle each append one entry at a fixed spot with x near 960. They take
 * the theme as an argument instead of reading it from DemonRebellion. Because each load rebuilds
 * the list from empty, anything a caller adds must come after loading and before CreateMPSprites
 * to be drawn.
 */
using UnityEngine;

public class RoomSpriteNode : SpriteNode {
	
	/// <summary>
	/// Any other theme adds nothing, so the node ends with no entries after LoadMarkedPositions.
	/// </summary>
	protected override void GenerateMarkedPositions(){
		if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.ELF){
			GenerateElfMarkedPositions();
		}
		else if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.FIRE){
			GenerateFireMarkedPositions();
		}
		else if(DemonRebellion.Instance.TowerLevelTheme == LevelTheme.CASTLE){
			GenerateCastleMarkedPositions();
		}
	}
	
	private void GenerateElfMarkedPositions(){
		// Being added first, this entry is index 0, the one GetMainMarkedPosition in SpriteNode
		// returns.
		MarkedPositions.Add(new MarkedPosition(new Vector3(960, -540, 0), 
                                               0, "E3_Room"));

		MarkedPositions.Add(new MarkedPosition(new Vector3(959.5f, -213.5f, 0), 
                                               4, "E1_Door_Ivy"));

		// Entries from here through the lower cracks come as matching sets: x 685 and 498 on one
		// side, 1226 and 1413 on the other, with identical names and y values.
		MarkedPositions.Add(new MarkedPosition(new Vector3(685, -390, 0), 
                                               5, string.Empty, "E1_Torch"));

		// Whenever GetSpriteName returns an empty name for an entry like this, CreateMPSprites
		// recycles the pooled sprite and skips it, so the slot stays bare.
		MarkedPositions.Add(new MarkedPosition(new Vector3(498, -390, 0), 
                                               3, string.Empty, "E1_Shield", "E1_Banner"));

		MarkedPositions.Add(new MarkedPosition(new Vector3(498, -337, 0), 
                                               2, string.Empty, "E1_WCrack_1"));

		MarkedPositions.Add(new MarkedPosition(new Vector3(498, -553, 0), 
                                               2, 
                                               string.Empty, string.Empty, "E1_WCrack_3"));

		MarkedPositions.Add(new MarkedPosition(new Vector3(1226, -390, 0), 
                                               5, string.Empty, "E1_Torch"));

		MarkedPositions.Add(new MarkedPosition(new Vector3(1413, -390, 0), 
                                               3, string.Empty, "E1_Shield", "E1_Banner"));

		MarkedPositions.Add(new MarkedPosition(new Vector3(1413, -337, 0), 
                                               2, string.Empty, "E1_WCrack_1"));

		MarkedPositions.Add(new MarkedPosition(new Vector3(1413, -553, 0), 
                                               2, 
                                               string.Empty, string.Empty, "E1_WCrack_3"));

        // One offset in [-50, 50] moves the whole left urn group, so its pieces keep their
        // spacing. For example, an offset of -20 puts them at x 428, 493 and either 429 or 254.
        float randomXOffset = Random.Range(-50f, 50f);
		MarkedPositions.Add(new MarkedPosition(new Vector3(448 + randomXOffset, -780, 0), 
                                               9, string.Empty, "E1_Urn_4"));

		MarkedPositions.Add(new MarkedPosition(new Vector3(513 + randomXOffset, -749, 0), 
                                               8, "E1_Urn_2"));

		// Coin flip: either the vase or the urn at x 274 + offset is added, never both.
		if(Random.Range(0, 2) == 0){
			MarkedPositions.Add(new MarkedPosition(new Vector3(449 + randomXOffset, -732, 0), 
                                                   7, "E1_Vase_1"));
		}
		else{
			MarkedPositions.Add(new MarkedPosition(new Vector3(274 + randomXOffset, -765, 0), 
                                                   7, "E1_Urn_3"));
		}

        // A fresh offset is drawn for the right group, so the two groups shift independently. The
        // right group repeats the left layout with every x raised by 1000.
        randomXOffset = Random.Range(-50f, 50f);
		MarkedPositions.Add(new MarkedPosition(new Vector3(1448 + randomXOffset, -780, 0), 
                                               9, string.Empty, "E1_Urn_4"));

		MarkedPositions.Add(new MarkedPosition(new Vector3(1513 + randomXOffset, -749, 0), 
                                               8, "E1_Urn_2"));

		if(Random.Range(0, 2) == 0){
			MarkedPositions.Add(new MarkedPosition(new Vector3(1449 + randomXOffset, -732, 0), 
                                                   7, "E1_Vase_1"));
		}
		else{
			MarkedPositions.Add(new MarkedPosition(new Vector3(1274 + randomXOffset, -765, 0), 
                                                   7, "E1_Urn_3"));
		}

        // Boxes are added after the urns and vases, so they come last in the elf list.
        GenerateElfRandomBoxes();
    }

    private void GenerateElfRandomBoxes(){
		// Random.Range(1, 4) gives 1, 2 or 3. 1 adds both boxes, 2 only the one based at x 1420,
		// and 3 only the one at x 420, so at least one box always appears.
		int randomMain = Random.Range(1, 4);
        if(randomMain == 1){
            // Each box gets its own jitter. x lands within 50 of its base, and y runs from -875 up
            // to -825 because the second range spans -50 to 0.
            MarkedPositions.Add(new MarkedPosition(new Vector3(420 + Random.Range(-50f, 50f), -825 + Random.Range(-50f, -0f), 0), 
                                                   16, "E1_Wooden_Box"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(1420 + Random.Range(-50f, 50f), -825 + Random.Range(-50f, -0f), 0), 
                                                   16, "E1_Wooden_Box"));
        }
        else if(randomMain == 2){
            MarkedPositions.Add(new MarkedPosition(new Vector3(1420 + Random.Range(-50f, 50f), -825 + Random.Range(-50f, -0f), 0), 
                                                   16, "E1_Wooden_Box"));
        }
        else if(randomMain == 3){
            MarkedPositions.Add(new MarkedPosition(new Vector3(420 + Random.Range(-50f, 50f), -825 + Random.Range(-50f, -0f), 0), 
                                                   16, "E1_Wooden_Box"));
        }
    }

    /// <summary>
    /// Appends one chest entry without clearing the list, and any theme other than ELF or FIRE
    /// falls to the castle names. The elf chest's y varies from -900 to -880, while the other two
    /// are fixed at -845.
    /// </summary>
    public void GenerateTreasureChest(bool isClosed, LevelTheme whatTheme){
        if(whatTheme == LevelTheme.ELF){
            string spriteName = isClosed? "E1_Chest_Closed" : "E1_Chest_Opened";
            MarkedPositions.Add(new MarkedPosition(new Vector3(960, -900 + Random.Range(0f, 20f), 0), 
                                                   10, spriteName));
        }
        else if(whatTheme == LevelTheme.FIRE){
            string spriteName = isClosed? "F2_Closed_Chest" : "F2_Opened_Chest";
            MarkedPositions.Add(new MarkedPosition(new Vector3(960, -845, 0), 
                                                   10, spriteName));
        }
        else{ //CASTLE
            string spriteName = isClosed? "CL1_Closed_Chest" : "CL1_Opened_Chest";
            MarkedPositions.Add(new MarkedPosition(new Vector3(960, -845, 0), 
                                                   10, spriteName));
        }
    }

    /// <summary>
    /// Same pattern as the chest: one fixed entry at (960, -861), with castle art for any theme
    /// that is neither ELF nor FIRE.
    /// </summary>
    public void GenerateFountain(LevelTheme whatTheme){
        if(whatTheme == LevelTheme.ELF){
            MarkedPositions.Add(new MarkedPosition(new Vector3(960, -861, 0), 
                                                   10, "E1_Elf_Fountain"));
        }
        else if(whatTheme == LevelTheme.FIRE){
            MarkedPositions.Add(new MarkedPosition(new Vector3(960, -861, 0), 
                                                   10, "F2_Fire_Fountain"));
        }
        else{ //CASTLE
            MarkedPositions.Add(new MarkedPosition(new Vector3(960, -861, 0), 
                                                   10, "CL4_Castle_Fountain"));
        }
    }
    
    /// <summary>
    /// The name is built from a theme prefix, a state word and a suffix. Only ENTRANCE keeps Closed
    /// and every other event type gives Opened, so a FIRE room with a non-entrance event gets
    /// F2_Opened_Door.
    /// </summary>
    public void GenerateDoor(LevelTheme whatTheme, GameEventType eventType){
        string typeStr = "Closed";
        if(eventType != GameEventType.ENTRANCE){
            typeStr = "Opened";
        }

        if(whatTheme == LevelTheme.ELF){
            MarkedPositions.Add(new MarkedPosition(new Vector3(953, -395.5f, 0), 
                                                   3, "E1_" + typeStr + "_Door"));
        }
        else if(whatTheme == LevelTheme.FIRE){
            MarkedPositions.Add(new MarkedPosition(new Vector3(960, -434, 0), 
                                                   3, "F2_" + typeStr + "_Door"));
        }
        else{ //CASTLE
            MarkedPositions.Add(new MarkedPosition(new Vector3(960.5f, -420.5f, 0), 
                                                   3, "CL1_" + typeStr + "_Door"));
        }
    }
    
    /// <summary>
    /// Only version 1 selects the red circle; 0 or any other value keeps F1_Magic_Circle.
    /// </summary>
    public void GenerateMagicCircle(LevelTheme whatTheme, int version){
        string versionStr = "F1_Magic_Circle";
        if(version == 0){
            versionStr = "F1_Magic_Circle";
        }
        if(version == 1){
            versionStr = "F1_Magic_Circle_Red";    
        }

        MarkedPositions.Add(new MarkedPosition(new Vector3(973, -903, 0), 
                                               10, versionStr));
    }
    
	private void GenerateFireMarkedPositions(){
		MarkedPositions.Add(new MarkedPosition(new Vector3(960, -540, 0), 
                                               0, "F1_Room"));

        // Each side independently gets a sword or an axe. The left choice passes a second vector
        // of (-1, 1, 1), the right passes none, and an axe's x is rolled within its range.
        if(Random.Range(0, 2) == 0){
            MarkedPositions.Add(new MarkedPosition(new Vector3(389, -845, 0),
                                                   new Vector3(-1, 1, 1),  
                                                   6, "F2_Sword"));
        }
        else{
            MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(286f, 393f), -758, 0), 
                                                   new Vector3(-1, 1, 1), 
                                                   6, "F2_Axe"));
        }

        if(Random.Range(0, 2) == 0){
            MarkedPositions.Add(new MarkedPosition(new Vector3(1472, -866, 0), 
                                                   6, "F2_Sword"));
        }
        else{
            MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1514f, 1660f), -760, 0), 
                                                   6, "F2_Axe"));
        }

        // Three pillars share one name: the first at a random x from 1656 to 1862, the second only
        // half the time, the third always, so two or three appear.
        MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1656f, 1862f), -925, 0), 
                                               7, "F2_Floor_Pillar_1"));

        if(Random.Range(0, 2) == 0){
            MarkedPositions.Add(new MarkedPosition(new Vector3(606, -808, 0), 
                                                   7, "F2_Floor_Pillar_1"));
        }

        MarkedPositions.Add(new MarkedPosition(new Vector3(93.5f, -965, 0), 
                                               7, "F2_Floor_Pillar_1"));
        
        // An outer coin picks the crack layout, and each crack in it then has its own even chance,
        // so zero, one or two cracks show. Taking 0 as heads, heads-tails-heads gives only
        // F2_Crack_2 at x 1901.
        if(Random.Range(0, 2) == 0){
            if(Random.Range(0, 2) == 0){
                MarkedPositions.Add(new MarkedPosition(new Vector3(104, -480.5f, 0), 
                                                       3, "F2_Crack_1"));
            }
            if(Random.Range(0, 2) == 0){
                MarkedPositions.Add(new MarkedPosition(new Vector3(1901, -391.5f, 0), 
                                                       3, "F2_Crack_2"));
            }
        }
        else{
            if(Random.Range(0, 2) == 0){
                MarkedPositions.Add(new MarkedPosition(new Vector3(25, -502, 0), 
                                                       3, "F2_Crack_2"));
            }
            if(Random.Range(0, 2) == 0){
                MarkedPositions.Add(new MarkedPosition(new Vector3(1820, -480.5f, 0), 
                                                       3, "F2_Crack_1"));
            }
        }

        // randomSkeletons is 0 to 3. 0 adds only F2_Skeleton_1, 1 only F2_Skeleton_2, 2 both, and
        // 3 matches no branch, so the room then has no skeleton.
        int randomSkeletons = Random.Range(0, 4);

        // This coin decides sides. On 0, F2_Skeleton_1 takes x 290–568 and F2_Skeleton_2 takes x
        // 1374–1593; otherwise they use x 1318–1612.8 and 299.7–617.5, with slightly different y
        // values.
        if(Random.Range(0, 2) == 0){
            if(randomSkeletons == 0){
                MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(290f, 568f), -814.5f, 0), 
                                                       4, "F2_Skeleton_1"));

            }
            else if(randomSkeletons == 1){
                MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1374f, 1593f), -826, 0), 
                                                       4, "F2_Skeleton_2"));
            }
            else if(randomSkeletons == 2){
                MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(290f, 568f), -814.5f, 0), 
                                                       4, "F2_Skeleton_1"));


                MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1374f, 1593f), -826, 0), 
                                                       4, "F2_Skeleton_2"));
            }
        }
        else{
            if(randomSkeletons == 0){
                // Random.Range(1318, 1612.8f) converts the int to float, so the inclusive float
                // overload is used.
                MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1318, 1612.8f), -814.5f, 0), 
                                                       4, "F2_Skeleton_1"));

            }
            else if(randomSkeletons == 1){
                MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(299.7f, 617.5f), -837.2f, 0), 
                                                       4, "F2_Skeleton_2"));
            }
            else if(randomSkeletons == 2){
                MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1318, 1612.8f), -814.5f, 0), 
                                                       4, "F2_Skeleton_1"));


                MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(299.7f, 617.5f), -837.2f, 0), 
                                                       4, "F2_Skeleton_2"));
            }
        }

        // From here on every entry is unconditional; only the crate and barrel x values are
        // rolled.
        MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(1205f, 1220f), -1003, 0), 
                                               12, "F2_Crate_1"));

        MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(628f, 730f), -1004.5f, 0), 
                                               12, "F2_Crate_2"));

        MarkedPositions.Add(new MarkedPosition(new Vector3(Random.Range(290f, 431f), -969, 0), 
                                               12, "F2_Barrel"));

        MarkedPositions.Add(new MarkedPosition(new Vector3(1709.5f, -916, 0), 
                                               13, "F2_Dust_1"));

        MarkedPositions.Add(new MarkedPosition(new Vector3(1317.5f, -938, 0), 
                                               14, "F2_Dust_2"));

        MarkedPositions.Add(new MarkedPosition(new Vector3(347.5f, -814.5f, 0), 
                                               15, "F2_Dust_3"));

        MarkedPositions.Add(new MarkedPosition(new Vector3(1140, -830, 0), 
                                               16, "F2_Dust_4"));
	}
	
	/// <summary>
	/// The room and smoke entries are always present. The rest follows from separate rolls stored
	/// in the reused randomMain, one per prop group.
	/// </summary>
	private void GenerateCastleMarkedPositions(){
		MarkedPositions.Add(new MarkedPosition(new Vector3(960, -540, 0), 
                                               0, "CL3_Room"));
        
        MarkedPositions.Add(new MarkedPosition(new Vector3(960, -882, 0), 
                                               16, "CL4_Smoke"));

		// 0 gives the pair at x 1410.5 and 518, 1 the pair at x 125 and 1765, and 2 all four
		// stands. In each pair only the stand with the smaller x gets the (-1, 1, 1) vector.
		int randomMain = Random.Range(0, 3);
        if(randomMain == 0){
            MarkedPositions.Add(new MarkedPosition(new Vector3(1410.5f, -520, 0), 
                                                   10, "CL1_Candle_Stand_1"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(518, -534, 0), 
                                                   new Vector3(-1, 1, 1),
                                                   10, "CL1_Candle_Stand_1"));
        }
        else if(randomMain == 1){
            MarkedPositions.Add(new MarkedPosition(new Vector3(125, -719, 0), 
                                                   new Vector3(-1, 1, 1),
                                                   10, "CL1_Candle_Stand_1"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(1765, -719, 0), 
                                                   10, "CL1_Candle_Stand_1"));
        }
        else if(randomMain == 2){
            MarkedPositions.Add(new MarkedPosition(new Vector3(1410.5f, -520, 0), 
                                                   10, "CL1_Candle_Stand_1"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(518, -534, 0), 
                                                   new Vector3(-1, 1, 1),
                                                   10, "CL1_Candle_Stand_1"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(125, -719, 0), 
                                                   new Vector3(-1, 1, 1),
                                                   10, "CL1_Candle_Stand_1"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(1765, -719, 0), 
                                                   10, "CL1_Candle_Stand_1"));
        }

        // 0 adds both axes, 1 only the one at x 455, and 2 only the one at x 1492.5, so at least
        // one axe is always present.
        randomMain = Random.Range(0, 3);
        if(randomMain == 0){
            MarkedPositions.Add(new MarkedPosition(new Vector3(455, -863, 0), 
                                                   15, "CL1_Axe"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(1492.5f, -883.5f, 0), 
                                                   new Vector3(-1, 1, 1),
                                                   14, "CL1_Axe"));
        }
        else if(randomMain == 1){
            MarkedPositions.Add(new MarkedPosition(new Vector3(455, -863, 0), 
                                                   15, "CL1_Axe"));
        }
        else if(randomMain == 2){
            MarkedPositions.Add(new MarkedPosition(new Vector3(1492.5f, -883.5f, 0), 
                                                   new Vector3(-1, 1, 1),
                                                   12, "CL1_Axe"));
        }

        // Values 0 to 2 add one or both CL1_Skull_2 entries, while 3 adds none, so the skull is
        // absent one time in four.
        randomMain = Random.Range(0, 4);
        if(randomMain == 0){
            MarkedPositions.Add(new MarkedPosition(new Vector3(1360, -1020, 0), 
                                                   11, "CL1_Skull_2"));
        }
        else if(randomMain == 1){
            MarkedPositions.Add(new MarkedPosition(new Vector3(545, -1020, 0), 
                                                   new Vector3(-1, 1, 1),
                                                   11, "CL1_Skull_2"));
        }
        else if(randomMain == 2){
            MarkedPositions.Add(new MarkedPosition(new Vector3(1360, -1020, 0), 
                                                   11, "CL1_Skull_2"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(545, -1020, 0), 
                                                   new Vector3(-1, 1, 1),
                                                   11, "CL1_Skull_2"));
        }

        // Two independent coin flips follow: one for the single CL1_Skull_3 entry and one for the
        // carpet.
        randomMain = Random.Range(0, 2);
        if(randomMain == 0){
            MarkedPositions.Add(new MarkedPosition(new Vector3(667, -785.5f, 0), 
                                                   5, "CL1_Skull_3"));
        }

        randomMain = Random.Range(0, 2);
        if(randomMain == 0){
            MarkedPositions.Add(new MarkedPosition(new Vector3(965.5f, -975, 0), 
                                                   4, "CL2_Room_Carpet"));
        }

        // Here the both-skulls case is 3 and the value 2 adds nothing. Each added CL1_Skull_1
        // draws its own flip of 1 or -1, so the pair in case 3 can differ.
        randomMain = Random.Range(0, 4);
        if(randomMain == 0){
            int randomFlipSkull1 = Random.Range(0, 2) == 0? 1 : -1;
            MarkedPositions.Add(new MarkedPosition(new Vector3(252, -975, 0), 
                                                   new Vector3(randomFlipSkull1, 1, 1),
                                                   11, "CL1_Skull_1"));
        }
        else if(randomMain == 1){
            int randomFlipSkull1 = Random.Range(0, 2) == 0? 1 : -1;
            MarkedPositions.Add(new MarkedPosition(new Vector3(1638, -977, 0), 
                                                   new Vector3(randomFlipSkull1, 1, 1),
                                                   11, "CL1_Skull_1"));
        }
        else if(randomMain == 3){
            int randomFlipSkull1 = Random.Range(0, 2) == 0? 1 : -1;
            MarkedPositions.Add(new MarkedPosition(new Vector3(252, -975, 0), 
                                                   new Vector3(randomFlipSkull1, 1, 1),
                                                   11, "CL1_Skull_1"));

            randomFlipSkull1 = Random.Range(0, 2) == 0? 1 : -1;
            MarkedPositions.Add(new MarkedPosition(new Vector3(1638, -977, 0), 
                                                   new Vector3(randomFlipSkull1, 1, 1),
                                                   11, "CL1_Skull_1"));
        }
    }
}
