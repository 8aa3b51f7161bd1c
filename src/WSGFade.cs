using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Tweens one sprite's alpha: FadeOut takes it to 1 and FadeIn to 0. As the screen fade (a black
/// square over the screen) FadeOut darkens the screen and FadeIn shows it again; as an enemy's
/// death fade it works on the enemy's own sprite. Complete handlers unsubscribe themselves.
/// </summary>
public class WSGFade : MonoBehaviour
{
    [SerializeField]
    private WSGBaseSprite _sprite;
    [SerializeField]
    private Transform _myTransform;

    private Tweener _tweener;

    public event Action fadeInCompleteEvent;
    public event Action fadeOutCompleteEvent;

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

    public bool IsTweening
    {
        get { return _tweener != null; }
    }

    public static WSGFade CreateWSGFade()
    {
        return new GameObject("WSGFade").AddComponent<WSGFade>();
    }

    /// <summary>
    /// Screen fade: a 1920 by 1080 square of the given sprite and colour, clear until FadeOut.
    /// </summary>
    public void Init(string sprName, string sortLayerName, int sortOrder, Color color, int gameObjectLayer, tk2dBaseSprite.Anchor anchor)
    {
        WSGSlicedSprite square = WSGSpriteManager.CreateSlicedSprite();
        square.MyTransform.parent = MyTransform;
        square.Init(sprName, true, Vector3.zero, sortLayerName, sortOrder, color, gameObjectLayer);
        square.SetDimensions(1920f, 1080f, anchor);
        square.SetAlpha(0f);
        _sprite = square;
    }

    /// <summary>
    /// Death fade: fades the given sprite itself and follows its owner.
    /// </summary>
    public void Init(WSGSprite sprite, Transform parent)
    {
        _sprite = sprite;
        MyTransform.parent = parent;
        MyTransform.localPosition = Vector3.zero;
    }

    public void FadeIn(float tweenTime)
    {
        Fade(0f, tweenTime, true);
    }

    public void FadeOut(float tweenTime)
    {
        Fade(1f, tweenTime, false);
    }

    /// <summary>
    /// A new fade replaces a running one, whose handlers then do not run.
    /// </summary>
    private void Fade(float alpha, float tweenTime, bool isFadeIn)
    {
        if (_tweener != null)
            _tweener.Kill();

        _tweener = DOTween.To(() => _sprite.color.a, x => _sprite.SetAlpha(x), alpha, tweenTime).OnComplete(
            delegate
            {
                // Cleared first, so a handler can start the next fade.
                _tweener = null;
                Action completeEvent = isFadeIn ? fadeInCompleteEvent : fadeOutCompleteEvent;
                if (completeEvent != null)
                    completeEvent();
            });
    }
}
