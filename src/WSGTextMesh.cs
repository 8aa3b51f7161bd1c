/*
 * Pooled wrapper around a tk2d text mesh that can also act as a clickable button. The text setter
 * turns null into empty and widens maxChars when needed. In button mode it also resizes a
 * BoxCollider to the estimated text bounds, or disables it for empty text. IsButton switches
 * layer, name and collider state together, and Recycle clears button mode before returning the
 * object to WSGSpriteManager. The Init overloads load a font by name, set text, color, scale,
 * anchor and layer, and optionally sorting, then activate the object.
 */
using UnityEngine;

[System.Serializable]
public class WSGTextMesh : MonoBehaviour
{
    [SerializeField]
    public tk2dTextMesh textMesh;

    [SerializeField]
    private Transform _myTransform;
    [SerializeField]
    private Renderer _myRenderer;
    [SerializeField]
    private BoxCollider _myCollider;

    // Default Color is white. This is to make sure all textMesh color is set to white on Init.
    public static Color defaultColor = Color.white;

    [SerializeField]
    private bool _isbutton = false;
    [SerializeField]
    private int _id = -1;
    [SerializeField]
    private string _idString = string.Empty;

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
                _myRenderer = textMesh.GetComponent<Renderer>();
            }
            return _myRenderer;
        }
    }

    public BoxCollider MyCollider
    {
        get
        {
            // Unlike the renderer, the collider lives on this object, and one is added if none
            // exists, so reading this property can create a component. HasCollider and the enable
            // and disable helpers read the field instead to avoid that.
            if (_myCollider == null)
            {
                _myCollider = GetComponent<BoxCollider>();
                if (_myCollider == null)
                    _myCollider = gameObject.AddComponent<BoxCollider>();
            }
            return _myCollider;
        }
    }

    public bool HasCollider
    {
        get { return _myCollider != null; }
    }

    public bool IsButton
    {
        get { return _isbutton; }
        set
        {
            _isbutton = value;

            if (_isbutton)
            {
                if (_myCollider != null)
                    _myCollider.enabled = true;

                gameObject.layer = DemonRebellionStatic.GAMEOBJECT_UI_LAYER;
                // Reassigning the current text reruns the setter, which sizes and enables the
                // collider now that _isbutton is true.
                this.text = text; // To update the collider
                this.name = text;
            }
            else
            {
                gameObject.layer = 0; // Set gameObject back to default.
                this.name = "WSGTextMesh";
                if (_myCollider != null)
                    _myCollider.enabled = false;
            }
        }
    }

    public int ID
    {
        get { return _id; }
    }

    public string IDString
    {
        get { return _idString; }
    }

    public string text
    {
        get { return textMesh.text; }
        set
        {
            if (string.IsNullOrEmpty(value))
                textMesh.text = string.Empty;
            else
                textMesh.text = value;

            // Example: with maxChars 16, a 20-character string raises maxChars to 20; it is never
            // lowered here.
            if (textMesh.text.Length > textMesh.maxChars)
                RenewMaxCharacters();

            if (_isbutton)
            {
                // The collider gets the estimated mesh bounds of the stored text. MyCollider adds
                // a BoxCollider first if none exists yet.
                if (!string.IsNullOrEmpty(value))
                {
                    MyCollider.size = bounds.size;
                    MyCollider.center = bounds.center;

                    if (!MyCollider.enabled)
                        MyCollider.enabled = true;
                }
                else if (MyCollider.enabled)
                {
                    MyCollider.enabled = false;
                }
            }
        }
    }

    public int SortingOrder
    {
        get { return textMesh.SortingOrder; }
        set { textMesh.SortingOrder = value; }
    }
    
    public Bounds bounds
    {
        // Empty text yields a default Bounds with zero size, so width and height read 0.
        get { if (string.IsNullOrEmpty(textMesh.text)) return new Bounds(); else return textMesh.GetEstimatedMeshBoundsForString(textMesh.text); }
    }

    public float height
    {
        get { return bounds.size.y; }
    }

    public float width
    {
        get { return bounds.size.x; }
    }

    public Color color
    {
        get { return textMesh.color; }
        set { textMesh.color = value; }
    }

    public void Init(string txt, Vector3 scale, string fontData, Color txtColor, int gameObjectLayer = 0, TextAnchor textAnchor = TextAnchor.UpperLeft)
    {
        // The font is assigned before the text so later bounds estimates use it. The final alpha
        // comes from txtColor, because color is assigned after SetAlpha(1).
        textMesh.font = WSGSpriteManager.GetFontData(fontData);
        this.text = txt;
        SetAlpha(1);
        color = txtColor;
        textMesh.scale = scale;
        textMesh.anchor = textAnchor;
        
        this.gameObject.layer = gameObjectLayer;
        textMesh.gameObject.layer = gameObjectLayer;
        // Only an already cached collider is disabled; _isbutton is not reset here.
        DisableCollider();
        this.gameObject.SetActive(true);
    }

    public void Init(string txt, Vector3 scale, string fontData, int gameObjectLayer = 0, TextAnchor textAnchor = TextAnchor.UpperLeft)
    {
        Init(txt, scale, fontData, defaultColor, gameObjectLayer, textAnchor);
    }

    public void Init(string txt, Vector3 scale, string fontData, string sortLayerName, int sortOrder, int gameObjectLayer = 0, TextAnchor textAnchor = TextAnchor.UpperLeft)
    {
        Init(txt, scale, fontData, sortLayerName, sortOrder, defaultColor, gameObjectLayer, textAnchor);
    }

    public void Init(string txt, Vector3 scale, string fontData, string sortLayerName, int sortOrder, Color txtColor, int gameObjectLayer = 0, TextAnchor textAnchor = TextAnchor.UpperLeft)
    {
        Init(txt, scale, fontData, txtColor, gameObjectLayer, textAnchor);
        // Applied after the full Init, on the renderer of the child text mesh.
        MyRenderer.sortingLayerName = sortLayerName;
        this.SortingOrder = sortOrder;
    }

    public void DisableCollider()
    {
        if (_myCollider != null)
            _myCollider.enabled = false;
    }

    public void EnableCollider()
    {
        if (_myCollider != null)
            _myCollider.enabled = true;
    }

    public void SetID(string strID, int intID = -1)
    {
        _id = intID;
        // Spaces are removed, so "Play Game" becomes "PlayGame"; null or empty becomes empty.
        _idString = string.IsNullOrEmpty(strID) ? string.Empty : strID.Replace(" ", string.Empty);
        return;
    }

    public void SetFontAndColor(string fontData, Color newColor)
    {
        textMesh.font = WSGSpriteManager.GetFontData(fontData);
        color = newColor;
    }

    public void SetColorAndText(string newText, Color newColor)
    {
        this.text = newText;
        color = newColor;
    }

    public void SetAlpha(float alphaValue)
    {
        // Skips the assignment when the alpha already matches.
        if (color.a != alphaValue)
            color = new Color(color.r, color.g, color.b, (float)alphaValue);
    }

    public void SetColliderWidth(float width, float centerXPadding)
    {
        MyCollider.size = new Vector2(width, MyCollider.size.y);
        // The center x is half the width plus the padding, which puts the left edge at
        // centerXPadding. Width 100 and padding 5 give center 55, spanning 5 to 105; the height
        // and center y are kept.
        MyCollider.center = new Vector2(width / 2 + centerXPadding, MyCollider.center.y);
    }

    public void RenewMaxCharacters()
    {
        textMesh.maxChars = text.Length;
    }

    public Bounds GetEstimatedBounds(string str)
    {
        return textMesh.GetEstimatedMeshBoundsForString(str);
    }

    public void Recycle()
    {
        // Clearing button mode first sets the layer to 0, renames the object and disables its
        // collider before it is pooled.
        IsButton = false;
        WSGSpriteManager.AddBackToStack(this);
    }

    // Create a whole new Text Mesh Sprites
    public static WSGTextMesh CreateTextMesh()
    {
        // Builds the wrapper and a child carrying the tk2d text mesh, so MyRenderer looks on the
        // child while MyCollider lives on the wrapper.
        WSGTextMesh newWSGTextMesh = new GameObject("WSGTextMesh").AddComponent<WSGTextMesh>();
        tk2dTextMesh newtk2dTextMesh = new GameObject("tk2dTextMesh").AddComponent<tk2dTextMesh>();
        newtk2dTextMesh.inlineStyling = true;

        newWSGTextMesh.textMesh = newtk2dTextMesh;
        newWSGTextMesh.transform.position = Vector3.zero;

        newtk2dTextMesh.transform.parent = newWSGTextMesh.transform;
        return newWSGTextMesh;
    }
}
