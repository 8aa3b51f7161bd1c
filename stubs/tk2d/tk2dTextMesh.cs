// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh, tk2dFontData): keeps its text and settings and estimates its bounds; nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    // Estimate for a 70-pixel font at scale 1: every character this wide, every line this tall.
    public const float CHAR_WIDTH = 35f;
    public const float LINE_HEIGHT = 70f;

    // Inline colour codes (^cRGBA, ^CRRGGBBAA and the gradient codes) take no room.
    private static readonly Regex _styleCodes = new Regex(@"\^(c[0-9a-fA-F]{4}|C[0-9a-fA-F]{8}|g[0-9a-fA-F]{8}|G[0-9a-fA-F]{16})");

    private string _text = string.Empty;
    private Color _color = Color.white;
    private Vector3 _scale = Vector3.one;
    private TextAnchor _anchor = TextAnchor.LowerLeft;
    private int _maxChars = 16;
    private bool _inlineStyling;
    private tk2dFontData _font;

    public string text
    {
        get { return _text; }
        set { _text = value; }
    }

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

    public TextAnchor anchor
    {
        get { return _anchor; }
        set { _anchor = value; }
    }

    public int maxChars
    {
        get { return _maxChars; }
        set { _maxChars = value; }
    }

    // Kept on the renderer, as tk2d does.
    public int SortingOrder
    {
        get { return GetComponent<Renderer>().sortingOrder; }
        set { GetComponent<Renderer>().sortingOrder = value; }
    }

    public bool inlineStyling
    {
        get { return _inlineStyling; }
        set { _inlineStyling = value; }
    }

    public tk2dFontData font
    {
        get { return _font; }
        set { _font = value; }
    }

    /// <summary>
    /// Longest line times CHAR_WIDTH by the number of lines times LINE_HEIGHT, scaled, placed
    /// around the anchor (UpperLeft grows down and right).
    /// </summary>
    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        if (_inlineStyling)
            str = _styleCodes.Replace(str, string.Empty).Replace("^^", "^");

        string[] lines = str.Split('\n');
        int longest = 0;
        foreach (string line in lines)
            longest = System.Math.Max(longest, line.Length);

        float w = System.Math.Abs(longest * CHAR_WIDTH * _scale.x);
        float h = System.Math.Abs(lines.Length * LINE_HEIGHT * _scale.y);
        int a = (int)_anchor;
        return new Bounds(new Vector3(w / 2f - (a % 3) * w / 2f, (a / 3) * h / 2f - h / 2f, 0f), new Vector3(w, h, 0f));
    }
}

public class tk2dFontData : MonoBehaviour
{
}
