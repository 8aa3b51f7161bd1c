/*
 * Fills a roof node's marked-position list with one of three hand-placed layouts, chosen by the
 * tower's current level theme. The base class empties the list in LoadMarkedPositions and then
 * calls GenerateMarkedPositions, so each theme method only appends. CreateMPSprites later turns
 * each entry with a non-empty name into a child sprite. Some entries are always added and others
 * depend on Unity Random.Range rolls, so two loads of the same theme can give different roofs.
 */
using UnityEngine;

public class RoofSpriteNode : SpriteNode {

	/// <summary>
	/// A theme other than these three adds nothing, so the list stays empty after
	/// LoadMarkedPositions.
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
		MarkedPositions.Add(new MarkedPosition(new Vector3(489, -52, 0), 
                                               10, "E1_Roof"));

        // spriteX can be any value from 320 to 450, because float Random.Range includes both ends.
        float spriteX = Random.Range(320f, 450f);
        // Integer Random.Range(0, 2) excludes 2, so flipSide is 1 or -1 with even odds. The same
        // value goes into both ivy entries below, so they always match.
        float flipSide = Random.Range(0, 2) == 0? 1 : -1;
		MarkedPositions.Add(new MarkedPosition(new Vector3(spriteX, -52, 0), 
                                               new Vector3(flipSide, 1, 1),
                                               11, 
                                               "E1_Roof_Ivy"));

		// If GetSpriteName returns an empty name for this entry, CreateMPSprites recycles its
		// sprite and draws nothing here.
		MarkedPositions.Add(new MarkedPosition(new Vector3(950, -52, 0), 
                                               new Vector3(flipSide, 1, 1),
                                               12, 
                                               string.Empty, "E1_Roof_Ivy"));
	}

    private void GenerateFireMarkedPositions(){
		// randomMain is 0 or 1. Both branches add the same first two pieces and differ only in the
		// third piece and its place.
		int randomMain = Random.Range(0, 2);
        if(randomMain == 0){
            MarkedPositions.Add(new MarkedPosition(new Vector3(513.5f, -51.5f, 0), 
                                                   10, "F2_Roof_4"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(707, -102.5f, 0), 
                                                   11, "F2_Roof_1"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(157.5f, -144, 0), 
                                                   11, "F2_Roof_3"));
        }
        else if(randomMain == 1){
            MarkedPositions.Add(new MarkedPosition(new Vector3(513.5f, -51.5f, 0), 
                                                   10, "F2_Roof_4"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(707, -102.5f, 0), 
                                                   11, "F2_Roof_1"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(211, -96, 0), 
                                                   11, "F2_Roof_2"));
        }

        // Half the time a second F2_Roof_4 is added at x 960, so a fire roof ends up with five or
        // six entries.
        if(Random.Range(0, 2) == 0){            
            MarkedPositions.Add(new MarkedPosition(new Vector3(960, -51.5f, 0), 
                                                   9, "F2_Roof_4"));
        }

        MarkedPositions.Add(new MarkedPosition(new Vector3(1618.5f, -107.5f, 0), 
                                                   10, "F2_Roof_5"));
        
        MarkedPositions.Add(new MarkedPosition(new Vector3(1067.5f, -94.5f, 0), 
                                                   11, "F2_Roof_2"));
    }

    private void GenerateCastleMarkedPositions(){
		// randomMain is 0, 1 or 2 with equal odds. 0 gives the lamp at x 952 only, 1 gives the two
		// at x 1564 and 361, and 2 gives all three at the same height.
		int randomMain = Random.Range(0, 3);
        if(randomMain == 0){
            MarkedPositions.Add(new MarkedPosition(new Vector3(952, -193.5f, 0), 
                                                   12, "CL1_Roof_Lamp"));
        }
        else if(randomMain == 1){
            MarkedPositions.Add(new MarkedPosition(new Vector3(1564, -193.5f, 0), 
                                                   12, "CL1_Roof_Lamp"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(361, -193.5f, 0), 
                                                   12, "CL1_Roof_Lamp"));
        }
        else if(randomMain == 2){
            MarkedPositions.Add(new MarkedPosition(new Vector3(952, -193.5f, 0), 
                                                   12, "CL1_Roof_Lamp"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(1564, -193.5f, 0), 
                                                   12, "CL1_Roof_Lamp"));

            MarkedPositions.Add(new MarkedPosition(new Vector3(361, -193.5f, 0), 
                                                   12, "CL1_Roof_Lamp"));
        }
    }
}
