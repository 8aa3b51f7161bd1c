using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of damage numbers: a taken-back one is hidden until CreateDamageText hands it out again.
/// </summary>
public static class PoolManager
{
    private static Stack<DamageText> _damageTexts = new Stack<DamageText>();

    public static DamageText CreateDamageText()
    {
        while (_damageTexts.Count > 0)
        {
            DamageText damageText = _damageTexts.Pop();
            // Skips one destroyed by a scene load while it was pooled.
            if (damageText != null)
            {
                damageText.gameObject.SetActive(true);
                return damageText;
            }
        }
        return DamageText.CreateNewDamageText();
    }

    public static void AddBackToStack(DamageText damageText)
    {
        damageText.gameObject.SetActive(false);
        _damageTexts.Push(damageText);
    }
}
