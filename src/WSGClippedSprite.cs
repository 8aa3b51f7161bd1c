/*
 * Specializes the base sprite for a tk2d clipped sprite, changing only the top-right corner of its
 * clip region, one axis at a time.
 */
using UnityEngine;

[System.Serializable]
public class WSGClippedSprite : WSGBaseSprite
{
	public tk2dClippedSprite clippedSprite
	{
		get { return _sprite as tk2dClippedSprite; }
		set { _sprite = value; }
	}

	public void SetRectangleWidth(float percent)
	{
		// Replaces the clip's top-right x with percent unscaled and keeps its y;
		// SetRectangleHeight does the reverse.
		clippedSprite.clipTopRight = new Vector2(percent, clippedSprite.clipTopRight.y);
	}

	public void SetRectangleHeight(float percent)
	{
		clippedSprite.clipTopRight = new Vector2(clippedSprite.clipTopRight.x, percent);
	}

    public static WSGClippedSprite CreateNewSprite ()
    {
        // Builds the wrapper and the tk2d sprite on two separate objects, places the wrapper at
        // the world origin, then parents the tk2d object under it.
        WSGClippedSprite newWSGSprite = new GameObject("WSGClippedSprite").AddComponent<WSGClippedSprite>();
        tk2dClippedSprite newtk2dSprite = new GameObject("tk2dClippedSprite").AddComponent<tk2dClippedSprite>();

        newWSGSprite.sprite = newtk2dSprite;
        newWSGSprite.transform.position = Vector3.zero;

        newtk2dSprite.transform.parent = newWSGSprite.transform;
        return newWSGSprite;
    }
}
