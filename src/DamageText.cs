/*
 * A floating number that shakes vertically and fades out at a point, then returns itself to the
 * pool. Init creates its text mesh on first use, styles and places it, then starts a shake tween
 * and a delayed alpha tween. Update pushes the tweened alpha into the mesh each frame. When the
 * fade completes it calls Recycle, which completes any live tweens, restores full alpha and adds
 * the object back to the pool.
 */
using UnityEngine;

using DG.Tweening;

public class DamageText : MonoBehaviour
{
    private Transform _myTransform;
    public Transform MyTransform
    {
        get
        {
            if (_myTransform == null)
            {
                _myTransform = transform;
            }
            return _myTransform;
        }
    }

    private WSGTextMesh _textMsh;
    private WSGTextMesh textMsh
    {
        get
        {
            if (_textMsh == null)
            {
                _textMsh = WSGSpriteManager.CreateTextMesh();
            }
            return _textMsh;
        }
    }

    private bool _isActive;
    public bool IsActive { get { return _isActive; } }

    private Tweener _tweener, _fadeTweener;

    /// <summary>
    /// Written by the fade tween and copied to the text mesh in Update; 1 is fully opaque.
    /// </summary>
    public float alphaValue = 1.0f;

    /// <summary>
    /// Only the y strength is non-zero, so the shake moves the text up and down only.
    /// </summary>
    private Vector3 shakeVector = new Vector3(0f, 25f, 0f);

    public Color color { get { return textMsh.color; } set { textMsh.color = value; } }

    public void Update()
    {
        if (!_isActive)
        {
            return;
        }

        if(_textMsh != null)
        {
            textMsh.SetAlpha(alphaValue);
        }
    }

    public void Init(Vector3 pos, string text, Color color_)
    {
        alphaValue = 1.0f;
        _isActive = true;
        textMsh.Init(text, DemonRebellionStatic.GetFontSize(DemonRebellionStatic.DAMAGE_TEXT_FONT_SIZE, true), DemonRebellion.SPECIAL_FONT_ASSET_MB, DemonRebellion.POPUP_UI_LAYER_STRING, 50, gameObject.layer, TextAnchor.MiddleCenter);
        textMsh.MyTransform.parent = MyTransform;
        textMsh.MyTransform.localPosition = Vector3.zero;
        color = color_;
        MyTransform.position = pos;

        // The fade waits 0.25 s and then runs for 0.25 s, so it ends at 0.5 s together with the
        // 0.5 s shake.
        float delay = 0.25f;
        float duration = delay;
        // OnKill clears the field, so Recycle only completes tweens that are still alive.
        _tweener = MyTransform.DOShakePosition(0.5f, shakeVector, 20, 0f, false).OnKill(
            delegate { _tweener = null; }
            );
        _fadeTweener = DOTween.To(() => alphaValue, x => alphaValue = x, 0f, duration).SetDelay(delay).OnKill(
            delegate { _fadeTweener = null; }
            ).OnComplete(Recycle);
    }

    public void Init(Vector3 pos, string text)
    {
        Init(pos, text, Color.white);
    }

    public void Recycle()
    {
        // Completing the fade fires its OnComplete, which calls Recycle again; the flag, cleared
        // first, stops that nested call from adding the object to the pool a second time.
        if (_isActive)
        {
            _isActive = false;

            if (_tweener != null && _tweener.IsActive())
            {
                _tweener.Complete();
                _tweener = null;
            }

            if (_fadeTweener != null && _fadeTweener.IsActive())
            {
                _fadeTweener.Complete();
                _fadeTweener = null;
            }

            if (_textMsh != null)
            {
                // Alpha returns to 1 so the reused text is visible from its next Init.
                alphaValue = 1.0f;
                textMsh.SetAlpha(alphaValue);
            }
            
            PoolManager.AddBackToStack(this);
        }
    }

    public static DamageText CreateNewDamageText()
    {
        // Only the holder object is made here; the text mesh is made lazily and parented under it
        // in Init.
        DamageText _newText = new GameObject("DamageText").AddComponent<DamageText>();
        _newText.MyTransform.position = Vector3.zero;
        _newText.gameObject.layer = DemonRebellionStatic.GAMEOBJECT_UI_LAYER;
        return _newText;
    }
}
