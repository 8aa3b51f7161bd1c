/*
 * Drives one on-screen enemy in battle by pairing a Character's stats with a WSGSprite and a
 * WSGFade, and turning damage, heals and status into floating text, sound, shaking and tint.
 * CreateEnemy builds an instance once, Init places and paints it, and Recycle later parks it in
 * EnemyManager's pool, so Init must run again for each reuse. Tinting is layered: the selected
 * color shows while the enemy is targeted or shaking, and SetToDefaultColor picks a status tint
 * before falling back to the stored default. TextDamageAndShake holds a string back, and Update
 * shows it once its cooldown is ready unless the character has died.
 */
using UnityEngine;
using DG.Tweening;

public class Enemy : MonoBehaviour {
    public WSGSprite sprite;
    public WSGFade wsgFade;

    private bool _selected;
    private Color _defaultColor;
    /// <summary>
    /// True while a status tint is shown instead of _defaultColor; UpdateEndOfTurnActions reads it
    /// to decide whether a repaint is needed.
    /// </summary>
    private bool _isNotUsingDefaultColor;
    public Character character;
    private WSGCooldown _dmgAndTextCD; //Used for clustering big attacks so user cannot see it
    private string _dmgAndTextStr;
    private Color _dmgAndTextColor;
    public EnemyPositions enemyPosition;

    [SerializeField]
    private Transform _myTransform;
    private Tweener _tweener;
    /// <summary>
    /// Set by Init and cleared by Recycle; Recycle only pools the enemy while this is true.
    /// </summary>
    public bool _isActive;

    public bool Selected
    {
        get
        {
            return this._selected;
        }
        set
        {
            this._selected = value;
            // Deselecting does not simply restore the default color: SetToDefaultColor may put
            // back a freeze, paralyze, stop or confuse tint.
            if (this._selected)
            {
                this.SetToSelectedColor();
            }
            else
            {
                this.SetToDefaultColor();
            }
        }
    }

    public Vector3 Scale
    {
        get { return this.sprite.Scale; }
        set
        {
            this.sprite.Scale = value;
        }
    }

    public string SortingLayerName
    {
        get { return this.sprite.SortingLayerName; }
        set
        {
            this.sprite.SortingLayerName = value;
        }
    }
    public int SortingOrder
    {
        get { return this.sprite.SortingOrder; }
        set { this.sprite.SortingOrder = value; }
    }

    public Transform MyTransform
    {
        get
        {
            // Uses the serialized reference when it is set, otherwise caches transform on first
            // access.
            if (this._myTransform == null)
            {
                this._myTransform = this.transform;
            }
            return this._myTransform;
        }
    }

    public bool IsBusyTweening
    {
        // Reads the flag that Shake raises and ShakeComplete lowers;
        // EnemyManager.RemoveDeadEnemies waits on it before playing a death.
        get { return this.character.isBusyShaking; }
    }
    public bool IsPlayingDeathAnimation
    {
        get { return this.wsgFade.IsTweening; }
    }

    /// <summary>
    /// Must follow CreateEnemy or a reuse from the pool: it marks the enemy active, rebuilds the
    /// sprite from the character's BattleSpriteName at the enemy's own origin, stores the color as
    /// the default and clears the status-tint flag.
    /// </summary>
    public void Init(Vector3 localPos, string sortLayer, int sortOrder, Color color_)
    {
        this._isActive = true;
        this.sprite.Init(
            this.character.BattleSpriteName,
            true,
            Vector3.zero,
            sortLayer,
            sortOrder,
            color_
            );
        this._defaultColor = color_;
        this.MyTransform.localPosition = localPos;
        this._isNotUsingDefaultColor = false;
    }

    private void Update()
    {
        // Runs only while delayed text is waiting; the cooldown is ticked with UpdateCD each frame
        // until IsReady, and then the text is shown once and cleared.
        if (this._dmgAndTextCD != null && !string.IsNullOrEmpty(this._dmgAndTextStr))
        {
            if (this._dmgAndTextCD.IsReady())
            {
                // If the character's HP reached zero during the wait, the stored text is dropped
                // instead of shown.
                if (this.character != null && this.character.currentHP <= 0f)
                {
                    this._dmgAndTextStr = string.Empty;
                }
                else
                {
                    // Passes false so the delayed text does not shake the enemy again, because
                    // TakeDamage already shook it when the hit landed.
                    this.DisplayTextAndShake(
                        this._dmgAndTextStr,
                        this._dmgAndTextColor,
                        false);
                    this._dmgAndTextStr = string.Empty;
                }
            }
            else
            {
                this._dmgAndTextCD.UpdateCD();
            }
        }
    }
    /// <summary>
    /// Repaints only while a status tint is up, so a status that ended this turn is cleared and one
    /// still active is applied again.
    /// </summary>
    public void UpdateEndOfTurnActions()
    {
        if (this._isNotUsingDefaultColor)
        {
            this.SetToDefaultColor();
        }
    }

    /// <summary>
    /// Builds a fresh enemy when EnemyManager's pool is empty. The sprite is parented at zero under
    /// the enemy, so moving MyTransform moves the art, and the fade is wired to that sprite and
    /// transform. The enemy stays inactive until Init.
    /// </summary>
    public static Enemy CreateEnemy(Character character)
    {
        Enemy returnValue = new GameObject("Enemy").AddComponent<Enemy>();
        returnValue.sprite = WSGSpriteManager.CreateSprite();
        returnValue.character = character;
        returnValue.sprite.MyTransform.parent = returnValue.MyTransform;
        returnValue.sprite.MyTransform.localPosition = Vector3.zero;
        returnValue.wsgFade = WSGFade.CreateWSGFade();
        returnValue.wsgFade.Init(
            returnValue.sprite,
            returnValue.MyTransform
            );

        return returnValue;
    }

    public float TakeDamage(float amount, bool isCrit, float critDmg, bool ignoreDef = false, bool dontGoBelow1HP = false)
    {
        // A crit multiplies and rounds: amount 37 with critDmg 1.5 gives 55.5, rounded to 56. A
        // normal hit passes amount through unchanged, so fractions survive.
        float dmg = isCrit ? Mathf.Round(amount * critDmg) : amount;

        float actualDamageTaken = 0;
        // The number shown is what Character.TakeDamage returns, not dmg, so ignoreDef and
        // dontGoBelow1HP shape both the text and the return value.
        actualDamageTaken = this.character.TakeDamage(dmg, ignoreDef, dontGoBelow1HP);

        // The text anchor is the character's offset scaled by the sprite, so an offset of (0, 200)
        // on a back-row enemy at scale 0.8 lands 160 units above the enemy's position.
        Vector3 localHpBarPos = new Vector3(
                this.character.DamageOffSetPosition.x * this.sprite.Scale.x,
                this.character.DamageOffSetPosition.y * this.sprite.Scale.y,
                0f);


        Color txtColor = isCrit ? Color.yellow : Color.red;
        WSAudioManager.SfxAudioName sfxName = isCrit ? WSAudioManager.SfxAudioName.sfx_damage_critical : WSAudioManager.SfxAudioName.sfx_damage;
        float volume = isCrit ? DemonRebellion.Instance.ConfigSettings.sfx_damage_critical : DemonRebellion.Instance.ConfigSettings.sfx_damage;
        WSAudioManager.Instance.PlaySFX(
                   sfxName,
                   volume,
                   false,
                   false,
                   true
                   );
        PoolManager.CreateDamageText().Init(
            this.MyTransform.position + localHpBarPos,
            actualDamageTaken.ToString(),
            txtColor
            );

        // Shake also tints the enemy with the selected color until the shake ends.
        this.Shake();


        return actualDamageTaken;
    }

    public float TextDamageAndShake(float amount, bool isCrit, float critDmg, string txt, Color color)
    {
        // Each call restarts the wait: the first call creates the cooldown, later calls reset it
        // to max, and the text and color are overwritten, so a burst of hits leaves only the last
        // string to show after the wait.
        if (this._dmgAndTextCD == null)
        {
            this._dmgAndTextCD = new WSGCooldown(0.5f, 0.5f);
        }
        else
        {
            this._dmgAndTextCD.SetCDToMax();
        }

        this._dmgAndTextStr = txt;
        this._dmgAndTextColor = color;
        // The damage number, sound and shake happen at once; only txt is delayed.
        return this.TakeDamage(amount, isCrit, critDmg);
    }
    /// <summary>
    /// Shows any text at the same anchor as damage numbers; the shake flag lets Update show delayed
    /// text without moving the enemy.
    /// </summary>
    public void DisplayTextAndShake(string txt, Color color, bool shake = true)
    {
        Vector3 localHpBarPos = new Vector3(
                this.character.DamageOffSetPosition.x * this.sprite.Scale.x,
                this.character.DamageOffSetPosition.y * this.sprite.Scale.y,
                0f);
        PoolManager.CreateDamageText().Init(
            this.MyTransform.position + localHpBarPos,
            txt,
            color
            );
        if(shake)
            this.Shake();
    }

    public float Heal(float amount, bool isCrit, float critDmg)
    {
        // The text appears before RestoreHP runs, and the method returns this computed heal, not
        // anything RestoreHP does with it.
        float heal = isCrit ? Mathf.Round(amount * critDmg) : amount;

		Vector3 localHpBarPos = new Vector3 (this.character.DamageOffSetPosition.x * this.sprite.Scale.x, this.character.DamageOffSetPosition.y * this.sprite.Scale.y,0f);
        PoolManager.CreateDamageText().Init(
            this.MyTransform.position + localHpBarPos,
            heal.ToString(),
            Color.green
            );
        this.character.RestoreHP(heal);
        return heal;
    }
    public void HealHPandMP(float hpAmount, float mpAmount, bool isCrit, float critDmg)
    {
        float heal = isCrit ? Mathf.Round(hpAmount * critDmg) : hpAmount;
        float manaR = isCrit ? Mathf.Round(mpAmount * critDmg) : mpAmount;
        // Both amounts go into one string, each prefixed by an embedded code string, and this Init
        // call gets no separate color argument.
        string txt = "^C00FF00FF" + heal.ToString() + "  ^C00D2FFFF" + manaR.ToString();

		Vector3 localHpBarPos = new Vector3 (this.character.DamageOffSetPosition.x * this.sprite.Scale.x, this.character.DamageOffSetPosition.y * this.sprite.Scale.y,0f);
        PoolManager.CreateDamageText().Init(
            this.MyTransform.position + localHpBarPos,
            txt
            );
        this.character.RestoreHP(heal);
        this.character.RestoreMP(manaR);
    }
    public void HealMP(float mpAmount, bool isCrit, float critDmg)
    {
        // Uses the same crit rounding as HP heals, and the text takes the MP bar color.
        float manaR = isCrit ? Mathf.Round(mpAmount * critDmg) : mpAmount;
        Vector3 localHpBarPos = new Vector3(
            this.character.DamageOffSetPosition.x * this.sprite.Scale.x,
            this.character.DamageOffSetPosition.y * this.sprite.Scale.y,
            0f);
        PoolManager.CreateDamageText().Init(
            this.MyTransform.position + localHpBarPos,
            manaR.ToString(),
            DemonRebellionStatic.MP_BAR_COLOR
            );

        this.character.RestoreMP(manaR);
    }


    private void Shake()
    {
        if (this._tweener != null)
        {
            // Completing the previous shake first runs its ShakeComplete, so the tint and busy
            // flag are set after it and hold for the new shake.
            this._tweener.Complete();
        }
        this.SetToSelectedColor();
        this.character.isBusyShaking = true;
        // Shakes for 0.5 seconds with strength 25 on x and y, vibrato 15 and randomness 45. OnKill
        // clears _tweener, so a finished shake is never completed a second time.
        this._tweener = this.MyTransform.DOShakePosition(0.5f, new Vector3(25, 25, 0), 15, 45f, false)
            .OnComplete(ShakeComplete)
            .OnKill(delegate()
            {
                this._tweener = null;
            });
    }
    private void ShakeComplete()
    {
        this.character.isBusyShaking = false;

        // A dead enemy keeps the selected tint here; Die restores the default color before fading.
        if (this.character.currentHP > 0f)
        {
            this.SetToDefaultColor();
        }
    }

    /// <summary>
    /// Only stores the color; the sprite keeps its current tint until SetToDefaultColor next runs.
    /// </summary>
    public void ChangeDefaultColor(Color color_)
    {
        this._defaultColor = color_;
    }

    public void Die()
    {
        // Clears any selected or shake tint before the fade starts.
        this.SetToDefaultColor();
        this.wsgFade.FadeIn(.3f);
        // FadeComplete then calls Recycle when the fade-in event fires.
        this.wsgFade.fadeInCompleteEvent += FadeComplete;
    }

    private void FadeComplete()
    {
        this.Recycle();
    }

    public void SetToDefaultColor()
    {
        // Status tints win in a fixed order: frozen, paralyzed, stopped, then confused. An enemy
        // that is both frozen and confused shows the freeze color.
        if (this.character.frozen)
        {
            this.sprite.color = DemonRebellionStatic.FREEZE_COLOR;
            this._isNotUsingDefaultColor = true;
        }
        else
        if (this.character.paralyzed)
        {
            this.sprite.color = DemonRebellionStatic.PARALYZE_COLOR;
            this._isNotUsingDefaultColor = true;
        }
        else
        if (this.character.isStopped)
        {
            this.sprite.color = DemonRebellionStatic.STOPPED_COLOR;
            this._isNotUsingDefaultColor = true;
        }
        else
        if (this.character.confused)
        {
            this.sprite.color = DemonRebellionStatic.CONFUSED_COLOR;
            this._isNotUsingDefaultColor = true;
        }
        else
        {
            this.sprite.color = this._defaultColor;
            this._isNotUsingDefaultColor = false;
        }
    }
    public void SetToSelectedColor()
    {
        // Leaves _isNotUsingDefaultColor as it was, so a later UpdateEndOfTurnActions still knows
        // whether a status tint must be restored.
        this.sprite.color = DemonRebellionStatic.ENEMY_SELECTED_COLOR;
    }

    /// <summary>
    /// Parks the enemy off screen, pools it and drops it from every battle list; the instant fade-out
    /// ends the death fade.
    /// </summary>
    public void Recycle()
    {
        // ClearEnemies and FadeComplete can both reach this for one enemy; the guard keeps it from
        // entering the pool twice.
        if (this._isActive)
        {
            EnemyManager.AddBackToStack(this);
            this.wsgFade.FadeOut(0f);
            this._isActive = false;
        }
    }
}
