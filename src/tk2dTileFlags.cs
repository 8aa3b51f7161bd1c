/*
 * Bit flags for tile flip and rotation, in bits 24, 25 and 26.
 */
using System;

/// <summary>
/// Flags can combine, e.g. FlipX | Rot90 is 16777216 + 67108864 = 83886080.
/// </summary>
[Flags]
public enum tk2dTileFlags
{
	None = 0,
	FlipX = 16777216,
	FlipY = 33554432,
	Rot90 = 67108864
}
