/*
 * A status menu that shows a character's equipment and previews how an item would change their
 * stats. Init lists the party and builds the status and equipment panels. InitTryOn builds the
 * same panels for one character at a given position and compares a candidate item. CompareStat
 * equips the item or empties the slot, reads the stat, puts the old state back and colours the
 * shown value by the change.
 */
using UnityEngine;


public class EquipMenu : StatusMenu
{
    public override void Init()
    {
        // Set before the panels are built so the status menu skips its skill panel; CloseMenu
        // clears it.
        dontCreateSkillMenu = true;
        ClearTextLists();
        for (int i = 0; i < PlayerController.Instance.allPartyMembers.Count; i++)
        {
            textButtonNames.Add( PlayerController.Instance.allPartyMembers[i].charDisplayName);
        }
        this.name = "Equip Menu";

        ReCreateMenu("EQUIP MENU", string.Empty);
        CreateStatusMenu();
        CreateEquipMenu(characterToView, true);
    }

    public void InitTryOn(Vector3 pos_, Item itemToTry, Character charToTryOn)
    {
        dontCreateSkillMenu = true;

        characterToView = charToTryOn;
        // The status panel is built before it is moved, then the equipment panel follows for the
        // same character.
        CreateStatusMenu();

        statusMenuRect.MyTransform.localPosition = pos_;
        CreateEquipMenu(characterToView, true);

        this.gameObject.SetActive(true);

        CompareItemStats(itemToTry);
    }

    public void ReCreateEquipAndStatusMenu()
    {
        CreateEquipMenu(characterToView, true);
        CreateStatusMenu();
    }
    
    public void CompareItemStats(Item itemToCompare)
    {
        // Walks every Stats value and compares only those shown in the status panel.
        for (int i = 0; i < WSGUtility.GetEnumLength(typeof(Stats)); i++)
        {
            if (!IsShownInStatus((Stats)i))
            {
                continue;
            }

            CompareStat(GetStatusValueListStatIndex((Stats)i), itemToCompare, (Stats)i);
        }
    }

    private void CompareStat(int statIndex, Item itemToCompare, Stats stat)
    {
        string currentHPorMP = string.Empty;
        string percentSign = stat == Stats.CRIT ? "%" : string.Empty;
        // A null item means previewing an empty slot, taken from the selected equipment row.
        // Otherwise the slot is the item type minus 1, the same slot-to-type offset
        // EquipmentPopupMenu uses.
        int itemTypeValue = itemToCompare == null ? equipmentMenu.GetCurrentlySelectedTextMenu().ID : (int)itemToCompare.itemType - 1;

        float stat1 = characterToView.GetStat(stat, true);

        if (statIndex == 1)
        {
            currentHPorMP = characterToView.currentHP.ToString() + "/";
        }
        else if (statIndex == 2)
        {
            currentHPorMP = characterToView.currentMP.ToString() + "/";
        }

        Item tempItem = null;

        // The item handed back by the swap is re-equipped afterwards; when none comes back the
        // slot is emptied again, so the character ends as before.
        if(itemToCompare == null)
        {
            tempItem = characterToView.UnequipItem(itemTypeValue);
        }
        else
        {
            tempItem = characterToView.EquipItem(itemToCompare);
        }
        
        float stat2 = characterToView.GetStat(stat, true);

        if (tempItem != null)
        {
            characterToView.EquipItem(tempItem);
        }
        else
        {
            characterToView.UnequipItem(itemTypeValue);
        }

        // Rows 1 and 2 prefix current HP or MP. An HP value going from 100 to 120 with 80 current,
        // for example, shows "80/120" in green.
        _statusValueList[statIndex].SetColorAndText(currentHPorMP + stat2.ToString() + percentSign, GetStatColor(stat1, stat2));
    }

    public Color GetStatColor(float stat1, float stat2)
    {
        if(stat1 == stat2)
        {
            return Color.white;
        }
        else if(stat1 > stat2)
        {
            return Color.red;
        }
        else if(stat2 > stat1)
        {
            return Color.green;
        }

        // Reached only when a stat is NaN, since every comparison with NaN is false.
        Debug.LogError("Something went wrong: " + stat1 + " " + stat2);
        return Color.cyan;
    }

    public override void ChangeMenuFocus(MenuFocus menuFocus_)
    {
        base.ChangeMenuFocus(menuFocus_);

        // While focus is on the equipment panel, the main party list is hidden.
        if(menuFocus_.Equals(MenuFocus.Equipment))
        {
            HideMainMenu(true);
        }
        else
        {
            HideMainMenu(false);
        }
    }

    public override void CloseMenu()
    {
        base.CloseMenu();

        dontCreateSkillMenu = false;

        MyTransform.localPosition = Vector3.zero;
    }

}
