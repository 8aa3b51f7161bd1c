/*
 * Places a single roof-shadow sprite at (960, -109) with sort order 9.
 */
using UnityEngine;

public class ElfRoofShadowSpriteNode : SpriteNode
{
	protected override void GenerateMarkedPositions()
	{
		MarkedPositions.Add(new MarkedPosition(new Vector3(960f, -109f, 0f), 9, new string[1] { "E2_Roof_Shadow" }));
	}
}
