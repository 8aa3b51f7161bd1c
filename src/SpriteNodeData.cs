/*
 * Holds a map from string keys to lists of Vector3 values, with no behavior of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteNodeData
{
	public Dictionary<string, List<Vector3>> spriteData;
}
