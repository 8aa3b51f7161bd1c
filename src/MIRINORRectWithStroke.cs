/*
 * Builds a framed rectangle from child sprites. The content is either a colored sliced sprite or a
 * plain image sprite, and it is drawn in front of a larger sliced border sprite. An optional cover
 * sliced sprite can be drawn in front of the content. One of the Init overloads must run first:
 * each creates the content, then builds the border from the content's size and the stored _border
 * thicknesses, parents the border under the content and offsets it by anchor through AlignBorder.
 * Child sprites are created lazily by their accessors, so reading one before Init makes an empty
 * sprite. Later calls resize, recolor or hide parts, and Recycle calls Recycle on each child and
 * clears the references.
 */
using UnityEngine;

/// <summary>
/// Draws two nested squares thst can have different colors and sizes
/// </summary>
public class MIRINORRectWithStroke : MonoBehaviour {

    /// <summary>
    /// Cached by MyTransform on first read, so later reads skip the transform property.
    /// </summary>
    private Transform _myTransform;
    /// <summary>
    /// May be assigned in the Inspector; otherwise the MyCollider accessor fills it with the
    /// BoxCollider it finds or adds.
    /// </summary>
    [SerializeField] private BoxCollider _myCollider;
    [SerializeField] private bool _isbutton = false;

    [SerializeField] private WSGSlicedSprite _contentAreaSlicedSprite;
    [SerializeField] private WSGSprite _spriteContent;

    [SerializeField] private WSGSlicedSprite _borderAreaSlicedSprite;
    [SerializeField] private WSGSlicedSprite _coverContentAreaSlicedSprite;


    /// <summary>
    /// Outer border thickness packed as x = left, y = bottom, z = right, w = top, matching the
    /// Border properties below and the order passed to SetBorder.
    /// </summary>
    [SerializeField] private Vector4 _border;
    [SerializeField] private tk2dBaseSprite.Anchor spriteAnchor;
    /// <summary>
    /// Content area size captured when CreateContentArea runs. The percent setters scale from this
    /// value rather than the current size, so repeated calls do not compound.
    /// </summary>
    [SerializeField] private Vector2 _initContentDimensions;

    [SerializeField] private int _id = -1;
    [SerializeField] private string _idString = string.Empty;

	public Transform MyTransform
	{
		get
		{
			if(_myTransform == null)
				_myTransform = transform;
			
			return _myTransform;
		}
	}

    /// <summary>
    /// Never returns null: it uses the stored collider, then one already on the GameObject, and
    /// otherwise adds a new BoxCollider.
    /// </summary>
    public BoxCollider MyCollider
    {
        get 
        {
            if (_myCollider == null)
            {
                _myCollider = GetComponent<BoxCollider>();
                if (_myCollider == null)
                {
                    _myCollider = gameObject.AddComponent<BoxCollider>();
                }
            }
            
            return _myCollider; 
        }
    }

    /// <summary>
    /// Checks only the field, so it stays false for a BoxCollider already on the GameObject until
    /// MyCollider, IsButton or the Inspector has filled the field.
    /// </summary>
    public bool HasCollider
    {
        get 
        { 
            return _myCollider != null; 
        }
    }

    public bool IsButton
    {
        get { return _isbutton; }
        set 
        {
            _isbutton = value;

            // Turning on enables any existing collider, centers it on the local origin and moves
            // the GameObject to the UI layer. Turning off moves it to Default and disables the
            // collider, which stays attached.
            if (_isbutton)
            {
                if(_myCollider != null)
                    _myCollider.enabled = true;
                // Reading MyCollider adds a BoxCollider if none exists, so turning a button on
                // always leaves a collider. It is sized to the content area sliced sprite when one
                // exists, otherwise to spriteContent, which is created if missing.
                if (_contentAreaSlicedSprite != null)
                    MyCollider.size = _contentAreaSlicedSprite.Size;
                else
                    MyCollider.size = spriteContent.Size;
                MyCollider.center = Vector3.zero;
                
                gameObject.layer = (int)GameObjectConstants.Layers.UI;
            }
            else
            {
                gameObject.layer = (int)GameObjectConstants.Layers.Default;
                if(_myCollider != null)
                    _myCollider.enabled = false;
            }
        }
    }

    public int ID {
        get { return _id; }
    }

    public string IDString {
        get { return _idString; }
    }

	/// <summary>
	/// Like the other sprite accessors below, this creates a sliced sprite through WSGSpriteManager
	/// on first read, so it never returns null. Code that must not create one checks
	/// _contentAreaSlicedSprite directly.
	/// </summary>
	public WSGSlicedSprite contentAreaSlicedSprite
	{
		get
		{
			if(_contentAreaSlicedSprite == null)
				_contentAreaSlicedSprite = WSGSpriteManager.CreateSlicedSprite();
			
			return _contentAreaSlicedSprite;
		}
	}

    public WSGSprite spriteContent
    {
        get
        {
            if (_spriteContent == null)
                _spriteContent = WSGSpriteManager.CreateSprite();

            return _spriteContent;
        }
    }

	public WSGSlicedSprite borderAreaSlicedSprite
	{
		get
		{
			if(_borderAreaSlicedSprite == null)
				_borderAreaSlicedSprite = WSGSpriteManager.CreateSlicedSprite();
			
			return _borderAreaSlicedSprite;
		}
	}

    public WSGSlicedSprite coverContentAreaSlicedSprite
    {
        get
        {
            if (_coverContentAreaSlicedSprite == null)
                _coverContentAreaSlicedSprite = WSGSpriteManager.CreateSlicedSprite();

            return _coverContentAreaSlicedSprite;
        }
    }

	public float BorderLeft
	{ get { return _border.x; } }
	
	public float BorderBot
	{ get { return _border.y; } }
	
	public float BorderRight
	{ get { return _border.z; } }
	
	public float BorderTop
	{ get { return _border.w; } }
	
	public Vector2 Size
	{ get { return borderAreaSlicedSprite.Size; } }

    public Vector2 BorderDimensions
    { get { return borderAreaSlicedSprite.dimensions; } }

    public Vector2 ContentDimensions
    { get { return contentAreaSlicedSprite.dimensions; } }

    /// <summary>
    /// Border dimensions include the thickness on both sides. For example, content 100 wide with
    /// left 2 and right 3 gives a Width of 105.
    /// </summary>
    public float Width
    { get { return borderAreaSlicedSprite.dimensions.x; } }

    public float Height
    { get { return borderAreaSlicedSprite.dimensions.y; } }


    /// <summary>
    /// Creates a sliced border with a single color
    /// </summary>
    /// <param name="slicedSprName">Sliced sprite name within the atlas</param>
    /// <param name="sortLayer">Layer to appear in</param>
    /// <param name="sortOrder">Depth order in layer (higher appear in front of lower order values)</param>
    /// <param name="contentColor">Inside area color value</param>
    /// <param name="borderColor">Border color value</param>
    /// <param name="contentDimensions">Dimensions for the inner content area</param>
    /// <param name="border">Thickness of the left, right, top, and bottom borders</param>
    public void Init(string slicedSprName, string sortLayer, int sortOrder, Color contentColor, Color borderColor, Vector2 contentDimensions, Vector4 contentBorder, Vector4 border, int gameObjectLayer = (int)GameObjectConstants.Layers.Default, tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.UpperLeft)
    {
        // The content area takes contentBorder while the outer border takes border, and only
        // border is kept in _border. The border gets sortOrder - 1 so it draws behind the content:
        // sortOrder 10 puts content at 10, the border at 9 and a later cover at 11. Content is
        // created first because CreateBorder sizes and parents the border from it.
        spriteAnchor = anchor;
        _border = border;

        CreateContentArea(slicedSprName, sortLayer, sortOrder, contentColor, contentDimensions, contentBorder, gameObjectLayer, anchor);

        CreateBorder(slicedSprName, sortLayer, sortOrder - 1, borderColor, border, gameObjectLayer, anchor);

        // Only disables a collider that already exists and adds none, so a fresh rect does not
        // take hits until IsButton is set.
        DisableCollider();

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Create a sliced border with a given sprite as the content area
    /// </summary>
    /// <param name="rectImgName">String name of the image in the atlas</param>
    /// <param name="slicedSprName">Sliced sprite name within the atlas</param>
    /// <param name="sortLayer">Layer to appear in</param>
    /// <param name="sortOrder">Depth order in layer (higher appear in front of lower order values)</param>
    /// <param name="borderColor">Border color value</param>
    /// <param name="border">Thickness of the left, right, top, and bottom borders</param>
    public void Init(string rectImgName, string slicedSprName, string sortLayer, int sortOrder, Color borderColor, Vector4 border, int gameObjectLayer = (int)GameObjectConstants.Layers.Default, tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.UpperLeft)
    {
        // Same order as the other overload, but the content is a plain image sprite with no color
        // or dimensions, and the border is sized from that sprite's Size. _initContentDimensions
        // is not updated on this path.
        spriteAnchor = anchor;
        _border = border;

        CreateContentSprite(rectImgName, sortLayer, sortOrder, gameObjectLayer);

        CreateBorder(slicedSprName, sortLayer, sortOrder - 1, borderColor, border, gameObjectLayer, anchor);

        DisableCollider();

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Create a cover object to change the content area at will by scaling this object's dimensions
    /// </summary>
    /// <param name="slicedSprName">Sliced sprite name within the atlas</param>
    /// <param name="theColor">Cover color value</param>
    /// <param name="border">Thickness of the left, right, top, and bottom borders</param>
    /// <param name="anchor">Anchor that you want this cover to be drawn by</param>
    public void CreateCover(string slicedSprName, Color theColor, Vector2 dimensions, Vector4 border, int gameObjectLayer, tk2dBaseSprite.Anchor anchor)
    {
        // Takes the layer and order from whichever content exists, checking the field so no
        // content sliced sprite is created. With no content sliced sprite, spriteContent is read,
        // and created if missing. The cover goes one order in front of the content.
        string sortLayer = (_contentAreaSlicedSprite == null) ? spriteContent.SortingLayerName : contentAreaSlicedSprite.SortingLayerName;
        int sortOrder = (_contentAreaSlicedSprite == null) ? spriteContent.SortingOrder : contentAreaSlicedSprite.SortingOrder;

        // A later call reinitialises the existing cover in place instead of creating another.
        if (_coverContentAreaSlicedSprite == null)
        {
            _coverContentAreaSlicedSprite = CreateMIRINORSliceSprite(slicedSprName, sortLayer, sortOrder + 1, theColor, dimensions, border, gameObjectLayer, anchor);
            _coverContentAreaSlicedSprite.name = "Cover"; //debug
        }
        else
            InitSlicedSprite(ref _coverContentAreaSlicedSprite, slicedSprName, sortLayer, sortOrder + 1, theColor, dimensions, border, gameObjectLayer, anchor);
    }

    protected void CreateContentSprite(string rectImgName, string sortLayer, int sortOrder, int gameObjectLayer)
    {
        // Placed at this object's local origin; no anchor or dimensions are applied to the image
        // sprite.
        spriteContent.Init(rectImgName, true, Vector3.zero, sortLayer, sortOrder, gameObjectLayer);
        spriteContent.MyTransform.parent = MyTransform;
        spriteContent.MyTransform.localPosition = Vector3.zero;
        spriteContent.name = "Content Sprite"; //debug
    }

    protected void CreateContentArea(string slicedSprName, string sortLayer, int sortOrder, Color theColor, Vector2 dimensions, Vector4 border, int gameObjectLayer, tk2dBaseSprite.Anchor anchor)
    {
        // Reuses an existing content sliced sprite on re-Init, so repeated Init calls do not stack
        // extra sprites.
        if (_contentAreaSlicedSprite == null)
        {
             _contentAreaSlicedSprite = CreateMIRINORSliceSprite(slicedSprName, sortLayer, sortOrder, theColor, dimensions, border, gameObjectLayer, anchor);
            _contentAreaSlicedSprite.name = "Content Area"; //debug
        }
        else
            InitSlicedSprite(ref _contentAreaSlicedSprite, slicedSprName, sortLayer, sortOrder, theColor, dimensions, border, gameObjectLayer, anchor);

        // Read back from the sprite after SetDimensions rather than taken from the argument.
        _initContentDimensions = _contentAreaSlicedSprite.dimensions;
    }

    protected WSGSlicedSprite CreateMIRINORSliceSprite(string slicedSprName, string sortLayer, int sortOrder, Color theColor, Vector2 dimensions, Vector4 border, int gameObjectLayer, tk2dBaseSprite.Anchor anchor)
    {
        WSGSlicedSprite createdSlicedSprite = WSGSpriteManager.CreateSlicedSprite();
        InitSlicedSprite(ref createdSlicedSprite, slicedSprName, sortLayer, sortOrder, theColor, dimensions, border, gameObjectLayer, anchor);
        return createdSlicedSprite;
    }

    /// <summary>
    /// Shared by content and cover. It parents the sprite to this object at the local origin, then
    /// applies size with the anchor and the per-side border in x, y, z, w order. The last flag is
    /// false here, while CreateBorder passes true.
    /// </summary>
    protected void InitSlicedSprite(ref WSGSlicedSprite slicedSprToReInit, string slicedSprName, string sortLayer, int sortOrder, Color theColor, Vector2 dimensions, Vector4 border, int gameObjectLayer, tk2dBaseSprite.Anchor anchor)
    {
        slicedSprToReInit.Init(slicedSprName, true, Vector3.zero, sortLayer, sortOrder, theColor, gameObjectLayer);
        slicedSprToReInit.MyTransform.parent = MyTransform;
        slicedSprToReInit.MyTransform.localPosition = Vector3.zero;
        slicedSprToReInit.SetDimensions(dimensions.x, dimensions.y, anchor);
        slicedSprToReInit.SetBorder(border.x, border.y, border.z, border.w, false);
    }

    protected void CreateBorder(string slicedSprName, string sortLayer, int sortOrder, Color theColor, Vector4 border, int gameObjectLayer, tk2dBaseSprite.Anchor anchor)
    {
        // Makes the same field-first content choice as CreateCover, so a rect built from an image
        // sprite sizes its border from spriteContent.Size.
        Transform theContentTransform = (_contentAreaSlicedSprite == null) ? spriteContent.MyTransform : contentAreaSlicedSprite.MyTransform;
        Vector2 theContentDims = (_contentAreaSlicedSprite == null) ? new Vector2(spriteContent.Size.x, spriteContent.Size.y) : contentAreaSlicedSprite.dimensions;

        borderAreaSlicedSprite.Init(slicedSprName, true, Vector3.zero, sortLayer, sortOrder, theColor, gameObjectLayer);
        borderAreaSlicedSprite.name = "Border"; //debug
        // Parented to the content rather than to this object, so moving the content carries the
        // border with it.
        borderAreaSlicedSprite.MyTransform.parent = theContentTransform;
        // Example: content 100 by 50 with left 2, bottom 4, right 3 and top 1 gives a border of
        // 105 by 55.
        borderAreaSlicedSprite.SetDimensions(theContentDims.x + BorderLeft + BorderRight, theContentDims.y + BorderTop + BorderBot, anchor);
        borderAreaSlicedSprite.SetBorder(BorderLeft, BorderBot, BorderRight, BorderTop, true);

        AlignBorder();
    }

    public void SetID(string strID, int intID = -1)
    {
        _id = intID;
        // Strips every space, so "Play Button" becomes "PlayButton"; the integer ID defaults to -1
        // when not given.
        _idString = strID.Replace(" ", string.Empty);
    }

    /// <summary>
    /// Neither DisableCollider nor EnableCollider creates a collider; with none stored they do
    /// nothing.
    /// </summary>
    public void DisableCollider()
    {
        if (_myCollider != null)
        {
            _myCollider.enabled = false;
        }
    }

    public void EnableCollider()
    {
        if (_myCollider != null)
        {
            _myCollider.enabled = true;
        }
    }

    /// <summary>
    /// Aligns the border to match the sprite alignment
    /// This is used to fill out the corners
    /// </summary>
    protected void AlignBorder()
    {
        // The border shares the content's anchor, so it is shifted by the thickness on the
        // anchored sides to extend past the content. With UpperLeft, left 2 and top 1, the border
        // moves to (-2, 1) relative to the content. Any anchor not listed leaves the position
        // unchanged.
        switch (spriteAnchor)
        {
            case tk2dBaseSprite.Anchor.LowerCenter:
                borderAreaSlicedSprite.MyTransform.localPosition = new Vector3(0, -BorderBot, 0);
                break;
            case tk2dBaseSprite.Anchor.LowerLeft:
                borderAreaSlicedSprite.MyTransform.localPosition = new Vector3(-BorderLeft, -BorderBot, 0);
                break;
            case tk2dBaseSprite.Anchor.LowerRight:
                borderAreaSlicedSprite.MyTransform.localPosition = new Vector3(BorderRight, -BorderBot, 0);
                break;

            case tk2dBaseSprite.Anchor.MiddleLeft:
                borderAreaSlicedSprite.MyTransform.localPosition = new Vector3(-BorderLeft, 0, 0);
                break;
            case tk2dBaseSprite.Anchor.MiddleCenter:
                borderAreaSlicedSprite.MyTransform.localPosition = Vector3.zero;
                break;
            case tk2dBaseSprite.Anchor.MiddleRight:
                borderAreaSlicedSprite.MyTransform.localPosition = new Vector3(BorderRight, 0, 0);
                break;

            case tk2dBaseSprite.Anchor.UpperLeft:
                borderAreaSlicedSprite.MyTransform.localPosition = new Vector3(-BorderLeft, BorderTop, 0); 
                break;
            case tk2dBaseSprite.Anchor.UpperCenter:
                borderAreaSlicedSprite.MyTransform.localPosition = new Vector3(0, BorderTop, 0);
                break;
            case tk2dBaseSprite.Anchor.UpperRight:
                borderAreaSlicedSprite.MyTransform.localPosition = new Vector3(BorderRight, BorderTop, 0);
                break;
        }
    }

	/// <summary>
	/// Recolors whichever content exists, one or both, and creates neither.
	/// </summary>
	public void SetContentAreaColor(Color newColor)
    {
        if (_contentAreaSlicedSprite != null)
        {
            _contentAreaSlicedSprite.color = newColor;
        }

        if (_spriteContent != null)
        {
            _spriteContent.color = newColor;
        }
	}

    /// <summary>
    /// Does nothing before CreateCover. Afterwards it shows or hides the cover GameObject without
    /// destroying it.
    /// </summary>
    public void SetCoverVisible(bool isCoverVisible)
    {
        if (_coverContentAreaSlicedSprite == null)
            return;

        _coverContentAreaSlicedSprite.gameObject.SetActive(isCoverVisible);
    }

    /// <summary>
    /// Reading the accessor creates the border sprite if none exists.
    /// </summary>
    public void SetDrawBorderOnly(bool borderOnly)
    {
        borderAreaSlicedSprite.slicedSprite.BorderOnly = borderOnly;
    }

    /// <summary>
    /// 0-1 representation of content width size
    /// 
    /// 0 = 0
    /// 1 = original
    /// </summary>
    /// <param name="percent"></param>
    public void SetContentWidthDimensions(float percent)
    {
        // Example: an initial width of 200 and a percent of 0.5 give a width of 100, with height
        // and anchor kept. A percent of 0 or below zeroes the alpha and leaves the size unchanged.
        if (ContinueToSetDimensions(percent))
            contentAreaSlicedSprite.SetDimensions(_initContentDimensions.x * percent, contentAreaSlicedSprite.dimensions.y, contentAreaSlicedSprite.anchor);
    }

    /// <summary>
    /// 0-1 representation of content height size
    /// 
    /// 0 = 0
    /// 1 = original
    /// </summary>
    /// <param name="percent"></param>
    public void SetContentHeightDimensions(float percent)
    {
        // Same as the width version on the y axis. Percent is not clamped, so values above 1 grow
        // the content past its initial height.
        if (ContinueToSetDimensions(percent))
            contentAreaSlicedSprite.SetDimensions(contentAreaSlicedSprite.dimensions.x, _initContentDimensions.y * percent, contentAreaSlicedSprite.anchor);
    }

    public void SetHeightDimensions(float newHeightValue)
    {
        // diff is the old height minus the new one, and the border and cover change by the same
        // amount so the border thickness stays constant. Example: content going from 50 to 40
        // gives a diff of 10, so a 55 border becomes 45.
        float diff = contentAreaSlicedSprite.dimensions.y - newHeightValue;

        contentAreaSlicedSprite.ChangeYDimension(newHeightValue);

        if (_borderAreaSlicedSprite != null)
            _borderAreaSlicedSprite.ChangeYDimension(_borderAreaSlicedSprite.dimensions.y - diff);

        if (_coverContentAreaSlicedSprite != null)
            _coverContentAreaSlicedSprite.ChangeYDimension(_coverContentAreaSlicedSprite.dimensions.y - diff);
    }

    public void SetWidthDimensions(float newWidthValue)
    {
        // Same as the height version on x. The border and cover are adjusted only if they already
        // exist, while the content is created if missing.
        float diff = contentAreaSlicedSprite.dimensions.x - newWidthValue;

        contentAreaSlicedSprite.ChangeXDimension(newWidthValue);

        if (_borderAreaSlicedSprite != null)
            _borderAreaSlicedSprite.ChangeXDimension(_borderAreaSlicedSprite.dimensions.x - diff);

        if (_coverContentAreaSlicedSprite != null)
            _coverContentAreaSlicedSprite.ChangeXDimension(_coverContentAreaSlicedSprite.dimensions.x - diff);
    }

    public void SetBorderColor(Color newBorderColor)
    {
        borderAreaSlicedSprite.color = newBorderColor;
    }

    /// <summary>
    /// Returns the border color back to it's set value
    /// </summary>
    public void RevertBorderColor()
    {
        borderAreaSlicedSprite.RevertColor();
    }

    /// <summary>
    /// Shared gate for the percent setters. At or below zero it zeroes the content alpha and
    /// returns false. Above zero it restores the alpha of a fully transparent content and returns
    /// true, so going from 0 back to 0.3 makes the content visible again.
    /// </summary>
    private bool ContinueToSetDimensions(float percent)
    {
        if (percent <= 0)
        {
            contentAreaSlicedSprite.SetAlphaZero();
        }
        else if (contentAreaSlicedSprite.color.a <= 0f)
        {
            contentAreaSlicedSprite.RevertAlphaValue();
        }
        
        return percent > 0;
    }
	
	public void Recycle(bool destroyGO_ = false)
	{
		// Each reference is cleared after Recycle, so later accessor reads create new sprites
		// instead of touching the recycled ones.
		if(_contentAreaSlicedSprite != null)
		{
			_contentAreaSlicedSprite.Recycle();
			_contentAreaSlicedSprite = null;
		}
		
		if(_borderAreaSlicedSprite != null)
		{
			_borderAreaSlicedSprite.Recycle();
			_borderAreaSlicedSprite = null;
		}

        if (_coverContentAreaSlicedSprite != null)
        {
            _coverContentAreaSlicedSprite.Recycle();
            _coverContentAreaSlicedSprite = null;
        }

        if (_spriteContent != null)
        {
            _spriteContent.Recycle();
            _spriteContent = null;
        }

		// The GameObject is kept unless destroyGO_ is true, so the same component can be
		// initialised again.
		if(destroyGO_)
			Destroy(gameObject);
	}
	
	/// <summary>
	/// Creates a new, unparented GameObject carrying this component; Init must still run before any
	/// sprites exist.
	/// </summary>
	public static MIRINORRectWithStroke CreateMIRINORRectWithStroke()
	{
		MIRINORRectWithStroke newScrollRect = (new GameObject("MIRINORRectWithStroke")).AddComponent<MIRINORRectWithStroke>();
		return newScrollRect;
	}
}
