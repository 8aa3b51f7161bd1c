using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of sprites and text meshes: Create* hands out a taken-back object before making a new
/// one, and AddBackToStack hides a finished one under the manager until it is handed out again.
/// Also resolves sprite collections and fonts by name.
/// </summary>
public static class WSGSpriteManager
{
    private static Stack<WSGSprite> _sprites = new Stack<WSGSprite>();
    private static Stack<WSGSlicedSprite> _slicedSprites = new Stack<WSGSlicedSprite>();
    private static Stack<WSGTextMesh> _textMeshes = new Stack<WSGTextMesh>();

    private static Dictionary<string, tk2dSpriteCollectionData> _spriteCollections = new Dictionary<string, tk2dSpriteCollectionData>();
    private static Dictionary<string, tk2dFontData> _fonts = new Dictionary<string, tk2dFontData>();

    private static Transform _myTransform;

    /// <summary>
    /// Kept across scenes, so pooled objects and assets under it survive a scene load.
    /// </summary>
    private static Transform MyTransform
    {
        get
        {
            if (_myTransform == null)
            {
                GameObject go = new GameObject("WSGSpriteManager");
                Object.DontDestroyOnLoad(go);
                _myTransform = go.transform;
            }
            return _myTransform;
        }
    }

    public static WSGSprite CreateSprite()
    {
        WSGSprite sprite = Pop(_sprites);
        return sprite != null ? sprite : WSGSprite.CreateNewSprite();
    }

    public static WSGSlicedSprite CreateSlicedSprite()
    {
        WSGSlicedSprite slicedSprite = Pop(_slicedSprites);
        return slicedSprite != null ? slicedSprite : WSGSlicedSprite.CreateNewSprite();
    }

    public static WSGTextMesh CreateTextMesh()
    {
        WSGTextMesh textMesh = Pop(_textMeshes);
        return textMesh != null ? textMesh : WSGTextMesh.CreateTextMesh();
    }

    public static void AddBackToStack(WSGBaseSprite sprite)
    {
        if (sprite is WSGSlicedSprite)
            Push(_slicedSprites, (WSGSlicedSprite)sprite);
        else if (sprite is WSGSprite)
            Push(_sprites, (WSGSprite)sprite);
    }

    public static void AddBackToStack(WSGTextMesh textMesh)
    {
        Push(_textMeshes, textMesh);
    }

    /// <summary>
    /// One collection per collection key (see WSGBaseSprite.GetSprColKey).
    /// </summary>
    public static tk2dSpriteCollectionData GetSpriteCollectionData(string sprName)
    {
        return GetAsset(_spriteCollections, WSGBaseSprite.GetSprColKey(sprName));
    }

    public static tk2dFontData GetFontData(string fontName)
    {
        return GetAsset(_fonts, fontName);
    }

    private static T GetAsset<T>(Dictionary<string, T> assets, string assetName) where T : Component
    {
        T asset;
        if (!assets.TryGetValue(assetName, out asset) || asset == null)
        {
            asset = new GameObject(assetName).AddComponent<T>();
            asset.transform.parent = MyTransform;
            assets[assetName] = asset;
        }
        return asset;
    }

    private static void Push<T>(Stack<T> stack, T pooled) where T : Component
    {
        if (stack.Contains(pooled))
            return;

        pooled.gameObject.SetActive(false);
        pooled.transform.parent = MyTransform;
        stack.Push(pooled);
    }

    /// <summary>
    /// Skips objects destroyed while pooled. The one handed out is active and unparented, like a
    /// new one.
    /// </summary>
    private static T Pop<T>(Stack<T> stack) where T : Component
    {
        while (stack.Count > 0)
        {
            T pooled = stack.Pop();
            if (pooled != null)
            {
                pooled.transform.parent = null;
                pooled.gameObject.SetActive(true);
                return pooled;
            }
        }
        return null;
    }
}
