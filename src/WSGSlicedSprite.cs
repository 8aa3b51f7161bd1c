/*
 * Specializes the base sprite for a tk2d sliced sprite, exposing its dimensions, anchor and
 * border. SetDimensions, ChangeXDimension, ChangeYDimension and SetBorder write straight into the
 * tk2d component, and CreateNewSprite builds a wrapper with a child tk2d sliced sprite.
 */
using UnityEngine;

[System.Serializable]
public class WSGSlicedSprite : WSGBaseSprite
{
	public tk2dSlicedSprite slicedSprite
	{
		get { return _sprite as tk2dSlicedSprite; }
		set { _sprite = value; }
	}

    public Vector2 dimensions
    {
        get { return slicedSprite.dimensions; }
    }

    public tk2dBaseSprite.Anchor anchor
    {
        get { return slicedSprite.anchor; }
    }

    public void SetDimensions(float x, float y, tk2dBaseSprite.Anchor spriteAnchor = tk2dBaseSprite.Anchor.MiddleCenter)
    {
        slicedSprite.dimensions = new Vector2(x, y);
        // The anchor is reassigned on every call, to MiddleCenter unless another is given.
        slicedSprite.anchor = spriteAnchor;
    }

    public void ChangeYDimension(float y)
    {
        // Keeps the current width and replaces only the height; ChangeXDimension keeps the height.
        slicedSprite.dimensions = new Vector2(slicedSprite.dimensions.x, y);
    }

    public void ChangeXDimension(float x)
    {
        slicedSprite.dimensions = new Vector2(x, slicedSprite.dimensions.y);
    }

    public void SetBorder(float left, float bot, float right, float top, bool drawBorderOnly = false)
    {
        // Each border value is divided by 200 before reaching tk2d, so 20 becomes 0.1.
        slicedSprite.SetBorder(left / 200, bot / 200, right / 200, top / 200);
        // Applied on every call, so omitting drawBorderOnly turns border-only drawing off.
        slicedSprite.BorderOnly = drawBorderOnly;
    }

    public static WSGSlicedSprite CreateNewSprite()
    {
        WSGSlicedSprite newWSGSprite = new GameObject("WSGSlicedSprite").AddComponent<WSGSlicedSprite>();
        tk2dSlicedSprite newtk2dSprite = new GameObject("tk2dSlicedSprite").AddComponent<tk2dSlicedSprite>();

        newWSGSprite.sprite = newtk2dSprite;
        newWSGSprite.transform.position = Vector3.zero;

        newtk2dSprite.transform.parent = newWSGSprite.transform;
        return newWSGSprite;
    }
}
