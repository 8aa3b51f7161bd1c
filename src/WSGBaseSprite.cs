/*
 * Wraps a tk2d sprite component in a reusable object. The Init overloads reset the name, scale,
 * sprite frame, position, color, layer, rotation and sorting, then activate the object. Recycle
 * hands it back to WSGSpriteManager. The renderer and collider are found lazily on the wrapped
 * sprite, not on this object, and cached in serialized fields. All fades share one DOTween
 * tweener, and each fade call first completes and discards the previous one, so only one fade runs
 * at a time. The color and alpha captured by Init are kept so RevertColor and RevertAlphaValue can
 * restore them later.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class WSGBaseSprite : MonoBehaviour
{
    [SerializeField]
    protected tk2dBaseSprite _sprite;
    [SerializeField]
    private Transform _myTransform;
    [SerializeField]
    private Renderer _myRenderer;
    [SerializeField]
    private Collider _myCollider;

    /// <summary>
    /// Alpha that RevertAlphaValue restores. Init sets it from the applied color, and only SetAlpha
    /// with overrideInit replaces it afterwards.
    /// </summary>
    [SerializeField]
    private float _initAlphaValue;
    /// <summary>
    /// Full color given to Init, restored by RevertColor.
    /// </summary>
    private Color _initColor;

    /// <summary>
    /// Null until a fade starts and again after KillTween; because auto-kill is turned off, it
    /// stays set after a fade finishes on its own.
    /// </summary>
    private Tweener _fadeTweeener;

    public virtual tk2dBaseSprite sprite
    {
        get { return _sprite; }
        set { _sprite = value; }
    }

    public Transform MyTransform
    {
        get
        {
            if (_myTransform == null)
            {
                _myTransform = this.transform;
            }
            return _myTransform;
        }
    }

    public Renderer MyRenderer
    {
        get
        {
            if (_myRenderer == null)
            {
                // Looked up on the wrapped sprite's GameObject rather than this one, so sprite
                // must be assigned before first use; MyCollider below works the same way.
                _myRenderer = sprite.GetComponent<Renderer>();
            }
            return _myRenderer;
        }
    }

    public Collider MyCollider
    {
        get
        {
            if (_myCollider == null)
            {
                _myCollider = sprite.GetComponent<Collider>();
            }
            return _myCollider;
        }
    }

    /// <summary>
    /// Exposes the current fade tween, which may be null.
    /// </summary>
    public Tweener tweener
    {
        get { return _fadeTweeener; }
    }

    public Color color
    {
        get { return sprite.color; }
        set { sprite.color = value; }
    }


    public void Init(string sprName, bool checkSprCol, Vector3 localPos)
    {
        Init(sprName, checkSprCol, localPos, Vector3.one, Color.white);
    }

    /// <summary>
    /// Scale is applied before SetSprite and the color after it. _initAlphaValue is then read back
    /// from the applied color, so a color with alpha 0.5 makes RevertAlphaValue restore 0.5. A
    /// failed SetSprite is only logged, and the object is still activated.
    /// </summary>
    public void Init(string sprName, bool checkSprCol, Vector3 localPos, Vector3 localScale, Color newColor, int gameObjectLayer = 0)
    {
        this.name = sprName;
        Scale = localScale;
        SetSprite(sprName, checkSprCol);

        MyTransform.localPosition = localPos;
        color = newColor;
        _initColor = newColor;

        gameObject.layer = gameObjectLayer;
        sprite.gameObject.layer = gameObjectLayer;

        _initAlphaValue = color.a;
        Rotation = Vector3.zero;

        SortingLayerName = "Default";
        SortingOrder = 0;

        // Uses the cached field rather than MyCollider, so no component lookup happens when no
        // collider has been fetched yet.
        if (_myCollider != null)
            _myCollider.enabled = false;
        gameObject.SetActive(true);
    }

    public void Init(string sprName, bool checkSprCol, Vector3 localPos, string sortLayerName, int sortOrder, int gameObjectLayer = 0)
    {
        Init(sprName, checkSprCol, localPos, sortLayerName, sortOrder, Color.white, gameObjectLayer);
    }

    public void Init(string sprName, bool checkSprCol, Vector3 localPos, string sortLayerName, int sortOrder, Color newColor, int gameObjectLayer = 0)
    {
        Init(sprName, checkSprCol, localPos, Vector3.one, newColor, gameObjectLayer);
        // The full Init has just reset sorting to "Default" and 0; these lines replace those
        // values.
        SortingLayerName = sortLayerName;
        SortingOrder = sortOrder;
    }

    /// <summary>
    /// With checkSprCol the collection is resolved by name through WSGSpriteManager; otherwise only
    /// the sprite's own SetSprite by name is used. Either path logs and returns false on a miss.
    /// </summary>
    public bool SetSprite(string sprName, bool checkSprCol = false, bool changeNameToSprite = false)
    {
        if (changeNameToSprite)
            this.name = sprName;

        if (checkSprCol)
        {
            if (sprite.SetSprite(WSGSpriteManager.GetSpriteCollectionData(sprName), sprName))
                return true;
            else
            {
                Debug.Log("Fail to SetSprite with GetSpriteCollectionData: Can't find - " + sprName);
                return false;
            }
        }
        else if (sprite.SetSprite(sprName))
        {
            return true;
        }

        Debug.Log("Fail to SetSprite: Can't find - " + sprName);
        return false;
    }

    // ******** Fading START ******** //
    public void FadeSpriteIn(float tweenTime = 0.25f, float startingAlphaValue = 0f)
    {
        // The previous fade is jumped to its end value and discarded, so _fadeTweeener is null
        // afterwards and a fresh tween is built from the current color.
        KillTween();

        // Alpha is only lowered, never raised. A sprite already at 0.2 fades up from 0.2, not from
        // 0; the target keeps the current RGB with alpha 1.
        if (sprite.color.a > startingAlphaValue)
            SetAlpha(startingAlphaValue);

        if (_fadeTweeener == null)
        {
            _fadeTweeener = DOTween.To(() => sprite.color, x => sprite.color = x, new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1), tweenTime)
                            .SetAutoKill(false);
        }
        else
            _fadeTweeener.PlayForward();
    }

    public void FadeSpriteOut(float tweenTime = 0.25f, float startingAlphaValue = 1f)
    {
        KillTween();

        // Mirror of FadeSpriteIn: alpha is only raised to startingAlphaValue, then tweened to 0
        // over tweenTime.
        if (sprite.color.a < startingAlphaValue)
            SetAlpha(startingAlphaValue);

        if (_fadeTweeener == null)
        {
            _fadeTweeener = DOTween.To(() => sprite.color, x => sprite.color = x, new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0), tweenTime)
                            .SetAutoKill(false);
        }
        else
            _fadeTweeener.PlayForward();
    }

    public void FadeSpriteOutAndRecycle(float tweenTime = 0.25f, float startingAlphaValue = 1f)
    {
        KillTween();

        if (sprite.color.a < startingAlphaValue)
            SetAlpha(startingAlphaValue);

        if (_fadeTweeener == null)
        {
            // Reaching alpha 0 calls Recycle, which pools this object. KillTween clears this
            // callback before forcing completion, so an interrupted fade does not recycle.
            _fadeTweeener = DOTween.To(() => sprite.color, x => sprite.color = x, new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0), tweenTime)
                            .SetAutoKill(false).OnComplete(Recycle);
        }
        else
            _fadeTweeener.PlayForward();
    }

    // ******** Fading End ******** //

    public void SetAlphaZero()
    {
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0);
    }

    public void SetAlpha(float newAlphaValue, bool overrideInit = false)
    {
        // With overrideInit the new alpha also becomes what RevertAlphaValue restores. _initColor
        // is untouched, so RevertColor still brings back Init's alpha.
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, newAlphaValue);

        if (overrideInit)
        {
            _initAlphaValue = newAlphaValue;
        }
    }

    public void RevertAlphaValue()
    {
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, _initAlphaValue);
    }

    public void RevertColor()
    {
        sprite.color = _initColor;
    }

    public void Recycle()
    {
        // The fade is forced to its end first, so a pooled sprite holds the final alpha of any
        // fade in progress rather than a partial value.
        KillTween();
        WSGSpriteManager.AddBackToStack(this);
    }

    private void KillTween()
    {
        if (_fadeTweeener != null)
        {
            // Complete runs first so the sprite ends at the fade's final alpha; its OnComplete is
            // cleared beforehand so a recycle fade does not recycle here.
            _fadeTweeener.OnComplete(null);
            _fadeTweeener.Complete();
            _fadeTweeener.Kill(false);
            _fadeTweeener = null;
        }
    }


    public string SortingLayerName
    {
        get { return MyRenderer.sortingLayerName; }
        set { MyRenderer.sortingLayerName = value; }
    }

    public int SortingOrder
    {
        get { return sprite.SortingOrder; }
        set { sprite.SortingOrder = value; }
    }

    public Vector3 Size
    {
        get { return sprite.GetBounds().size; }
    }

    public Vector3 UntrimmedSize
    {
        get { return sprite.GetUntrimmedBounds().size; }
    }

    public Vector3 Scale
    {
        get { return sprite.scale; }
        set { sprite.scale = value; }
    }

    public Vector3 Rotation
    {
        get { return MyTransform.eulerAngles; }
        set { MyTransform.eulerAngles = value; }
    }

    /// <summary>
    /// Returns the text before the first underscore: "hud_icon_star" gives "hud". A name without an
    /// underscore is returned whole, and an empty name gives an empty string.
    /// </summary>
    public static string GetSprColKey(string sprName)
    {
        string sprColName = string.Empty;

        for (int i = 0; i < sprName.Length; i++)
        {
            if (sprName[i] == '_')
                break;

            sprColName += sprName[i];
        }

        return sprColName;
    }
}
