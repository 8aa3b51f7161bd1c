// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dClippedSprite, tk2dSpriteCollectionData): they keep what is set on them; nothing is drawn.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public abstract class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor
    {
        LowerLeft,
        LowerCenter,
        LowerRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        UpperLeft,
        UpperCenter,
        UpperRight
    }

    // The art is not here: every sprite is a blank placeholder of this size (pixels at scale 1), as wide as the
    // screen-wide tiles the tower lays side by side.
    public const float PLACEHOLDER_SIZE = 1920f;

    private Color _color = Color.white;
    private Vector3 _scale = Vector3.one;
    private tk2dSpriteCollectionData _collection;
    private tk2dSpriteDefinition _currentSprite;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    // Kept on the renderer, as tk2d does.
    public int SortingOrder
    {
        get { return GetComponent<Renderer>().sortingOrder; }
        set { GetComponent<Renderer>().sortingOrder = value; }
    }

    public tk2dSpriteCollectionData Collection
    {
        get { return _collection; }
    }

    /// <summary>
    /// Null until a sprite is set; its name is the sprite name last set.
    /// </summary>
    public tk2dSpriteDefinition CurrentSprite
    {
        get { return _currentSprite; }
    }

    public bool SetSprite(string spriteName)
    {
        return SetSprite(_collection, spriteName);
    }

    /// <summary>
    /// Any name is accepted.
    /// </summary>
    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        _collection = newCollection;
        _currentSprite = new tk2dSpriteDefinition { name = spriteName };
        return true;
    }

    public virtual Bounds GetBounds()
    {
        return GetUntrimmedBounds();
    }

    public virtual Bounds GetUntrimmedBounds()
    {
        return new Bounds(Vector3.zero, ScaledSize(new Vector2(PLACEHOLDER_SIZE, PLACEHOLDER_SIZE)));
    }

    protected Vector3 ScaledSize(Vector2 size)
    {
        return new Vector3(System.Math.Abs(size.x * _scale.x), System.Math.Abs(size.y * _scale.y), 0f);
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    private Vector2 _dimensions = new Vector2(50f, 50f);
    private Anchor _anchor = Anchor.LowerLeft;
    private bool _borderOnly;

    public float borderTop = 0.2f, borderBottom = 0.2f, borderLeft = 0.2f, borderRight = 0.2f;

    public Vector2 dimensions
    {
        get { return _dimensions; }
        set { _dimensions = value; }
    }

    public Anchor anchor
    {
        get { return _anchor; }
        set { _anchor = value; }
    }

    public bool BorderOnly
    {
        get { return _borderOnly; }
        set { _borderOnly = value; }
    }

    public void SetBorder(float left, float bottom, float right, float top)
    {
        borderLeft = left;
        borderBottom = bottom;
        borderRight = right;
        borderTop = top;
    }

    /// <summary>
    /// The dimensions times the scale, placed around the anchor (LowerLeft grows up and right).
    /// </summary>
    public override Bounds GetUntrimmedBounds()
    {
        Vector3 size = ScaledSize(_dimensions);
        int a = (int)_anchor;
        return new Bounds(new Vector3(size.x / 2f - (a % 3) * size.x / 2f, size.y / 2f - (a / 3) * size.y / 2f, 0f), size);
    }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    private Vector2 _clipTopRight = new Vector2(1f, 1f);

    /// <summary>
    /// The visible part's top-right corner as a fraction of the sprite; the bottom-left is (0, 0).
    /// </summary>
    public Vector2 clipTopRight
    {
        get { return _clipTopRight; }
        set { _clipTopRight = value; }
    }

    public override Bounds GetBounds()
    {
        Vector3 full = GetUntrimmedBounds().size;
        float w = full.x * _clipTopRight.x, h = full.y * _clipTopRight.y;
        return new Bounds(new Vector3((w - full.x) / 2f, (h - full.y) / 2f, 0f), new Vector3(w, h, 0f));
    }
}

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
