/*
 * Integer sort-order constants for scene pieces, grouped by kind; values repeat across groups, so
 * pieces can tie.
 */
using UnityEngine;

public static class SortOrder {
	/// <summary>
	/// Grass values do not follow name order: GRASS_3 is 1, GRASS_1 is 2, GRASS_2 is 3.
	/// </summary>
	public const int FLOOR_SORT_ORDER = 0;
	public const int GRASS_5_SORT_ORDER = 5;
	public const int GRASS_4_SORT_ORDER = 4;
	public const int GRASS_3_SORT_ORDER = 1;
	public const int GRASS_2_SORT_ORDER = 3;
	public const int GRASS_1_SORT_ORDER = 2;
	
	/// <summary>
	/// COLUMN, BOX and BROKEN_URN, at 15 to 17, hold the highest values here.
	/// </summary>
	public const int COLUMN_SORT_ORDER = 15;
	public const int TREE_SORT_ORDER = 10;
	public const int BONES_SORT_ORDER = 11;
	public const int BOX_SORT_ORDER = 16;
	public const int BROKEN_URN_SORT_ORDER = 17;
	
	public const int TORCH_SORT_ORDER = 5;
	public const int IVY_SORT_ORDER = 6;
	/// <summary>
	/// URN5, URN3 and VASE all share 7.
	/// </summary>
	public const int URN5_SORT_ORDER = 7;
	public const int URN4_SORT_ORDER = 9;
	public const int URN3_SORT_ORDER = 7;
	public const int URN2_SORT_ORDER = 8;
	public const int VASE_SORT_ORDER = 7;
	
	public const int WALL_SORT_ORDER = 1;
	public const int WALL_CRACK_SORT_ORDER = 2;
	public const int DOOR_SORT_ORDER = 3;
	public const int DOOR_IVY_SORT_ORDER = 4;
	
	public const int ROOF_SORT_ORDER = 10;
	/// <summary>
	/// ROOF_SHADOW at 9 is one below ROOF at 10.
	/// </summary>
	public const int ROOF_SHADOW_ORDER = 9;
}
