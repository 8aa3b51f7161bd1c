/*
 * Shows the spoils after a battle and drives the EXP bar animation. Init plays the congratulations
 * music followed by location music, lists EXP, gold and sorted loot, and gives the reward to the
 * player. Update waits for one cooldown before giving EXP to the battle portraits. It then watches
 * the portraits until no EXP bar is updating and posts a closing popup, which ends the busy state
 * read through IsScreenBusy.
 */
using UnityEngine;


public class EXPRewardScreen : Menu
{
    public delegate void OnPressEvent(WSGTextMesh txtBtn);
    public event OnPressEvent menuItemEvent;

    public delegate void OnHoverEvent(WSGTextMesh txtBtn);
    public event OnHoverEvent menuHoverEvent;

    /// <summary>
    /// True from Init until EXP has been handed to the portraits in Update.
    /// </summary>
    private bool _updateOnce;
    private WSGCooldown _updateCD;

    private bool _isExpBusy;
    public bool IsScreenBusy { get { return _isExpBusy; } }

    private Reward _rewards;

    public void Init(Reward rewards)
    {
        // The congratulations track starts first. The delayed stitched track after it follows the
        // tower theme, or is the onwards track outside the tower; a tower theme other than fire,
        // elf or castle gets no follow-up track.
        WSAudioManager.Instance.PlayBGM(WSAudioManager.BgmAudioName.congratulations, DemonRebellion.Instance.ConfigSettings.bgm_congraulations, false);
        if (DemonRebellion.Instance.CurrentLocation == Location.Tower)
        {
            if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.FIRE)
            {
                WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.adventure_continues_a, DemonRebellion.Instance.ConfigSettings.bgm_adventure_continues, WSAudioManager.BgmAudioName.adventure_continues_b, DemonRebellion.Instance.ConfigSettings.bgm_adventure_continues, 0.0f, -1.5f, 0.0f);
            }
            else if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.ELF)
            {
                WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.a_new_adventure_a, DemonRebellion.Instance.ConfigSettings.bgm_new_adventure, WSAudioManager.BgmAudioName.a_new_adventure_b, DemonRebellion.Instance.ConfigSettings.bgm_new_adventure, 0.0f, -1.5f, 0.0f);
            }
            else if (DemonRebellion.Instance.TowerLevelTheme == LevelTheme.CASTLE)
            {
                WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.final_adventure_a, DemonRebellion.Instance.ConfigSettings.bgm_final_adventure, WSAudioManager.BgmAudioName.final_adventure_b, DemonRebellion.Instance.ConfigSettings.bgm_final_adventure, 0.0f, -1.5f, 0.0f);
            }
        }
        else
        {
            WSAudioManager.Instance.PlayBGMFadeStitchDelayed(WSAudioManager.BgmAudioName.onwards_a, DemonRebellion.Instance.ConfigSettings.bgm_onwards, WSAudioManager.BgmAudioName.onwards_b, DemonRebellion.Instance.ConfigSettings.bgm_onwards, 0.0f, -1.5f, 0.0f);
        }
        _isExpBusy = true;
        _rewards = new Reward(rewards);
        _updateOnce = true;

        if(_updateCD == null)
        {
            _updateCD = new WSGCooldown(0.1f, 0.1f);
        }

        MenuController.Instance.RevealCharacterPortraits(true);
        MenuController.Instance.BattleMenu.MoveBattlePortraitsForEXPScreen(false);
        MenuController.Instance.ShowRandomCharSprite("Dim", -1);

        ClearTextLists();
        // Row order is EXP, gold, then loot; InitHelpToolTip relies on it when mapping rows back
        // to rewards.
        AddTextButtonName(_rewards.exp.ToString() + " EXP", "GUI01_EXP_Icon", string.Empty);
        AddTextButtonName(_rewards.gold.ToString() + " Gold", "GUI01_Coin_Icon", string.Empty);
        // Sorted before the loot rows are added, so the row order and the loot indexes in
        // InitHelpToolTip both follow the sorted list.
        _rewards.SortRewards();
        for(int i=0; i<_rewards.loots.Count; i++)
        {
            AddTextButtonName(_rewards.loots[i].itemDisplayName, "GUI01_" + _rewards.loots[i].itemType.ToString() + "_Icon", string.Empty);
        }
        this.name = "EXP Reward Menu";

        ReCreateMenu("SPOILS", string.Empty);
        // Starts on the EXP row.
        this.MenuIndex = 0;

        // Receives the reward passed in, not the _rewards field.
        PlayerController.Instance.GiveReward(rewards, false);
    }

    protected void Update()
    {
        base.Update();

        // Runs only once EXP has been handed out. On the frame that happens, _updateOnce is still
        // true at this point, so this check first runs on the following frame.
        if(_isExpBusy && !_updateOnce)
        {
            bool _isBusy = false;
            // The flag ends true only when no portrait is updating its EXP bar; the first updating
            // one sets it false and stops the loop. With no portraits it stays false and no popup
            // appears.
            for(int i=0; i<MenuController.Instance.BattleMenu.battlePortraits.Count; i++)
            {
                if (MenuController.Instance.BattleMenu.battlePortraits[i].IsUpdatingEXPBar)
                {
                    _isBusy = false;
                    break;
                }
                else
                {
                    _isBusy = true;
                }
            }

            if(_isBusy)
            {
                _isExpBusy = false;
                // A full bag swaps the popup title for a notice that shows the stored item count
                // out of 3000.
                if (PlayerController.Instance.IsBagFull())
                {
                    popupMenu.InitStringPopup("SOME ITEMS DISCARDED. BAG IS FULL. " + PlayerController.Instance.playerData.storageItems.Count + "/" + 3000, "Press [" + DemonRebellion.Instance.ConfigSettings.KM_ConfirmKey.ToString() + "] to continue.", Menu.PopupMenuItem.None, -Vector2.one, MenuRect.BorderDimensions.x + 10, 0, -1f);
                }
                else
                {
                    popupMenu.InitStringPopup("SPOILS RETRIEVED", "Press [" + DemonRebellion.Instance.ConfigSettings.KM_ConfirmKey.ToString() + "] to continue.", Menu.PopupMenuItem.None, -Vector2.one, MenuRect.BorderDimensions.x + 10, 0, -1f);
                }
            }
        }

        if(_updateOnce)
        {
            // EXP goes out once, when the cooldown is ready; setting the cooldown back to max
            // makes the next Init wait again before its own handout.
            if(_updateCD.IsReady())
            {
                MenuController.Instance.BattleMenu.GiveEXPToPortraits(_rewards.exp);
                _updateOnce = false;
                _updateCD.SetCDToMax();
            }
            else
            {
                _updateCD.UpdateCD();
            }
        }
    }

    protected void OnPressMenuItem(WSGTextMesh txtBtn)
    {
        if (menuItemEvent != null)
        {
            menuItemEvent(txtBtn);
        }
    }

    protected void OnHoverMenuItem(WSGTextMesh txtBtn)
    {
        if (menuHoverEvent != null)
        {
            menuHoverEvent(txtBtn);
        }
    }

    protected override void InRayCast(Transform target)
    {
        WSGTextMesh menuTxtBtn = target.GetComponent<WSGTextMesh>();
        if (menuTxtBtn != null)
        {
            OnHoverMenuItem(menuTxtBtn);
            if (Input.GetMouseButtonUp(0))
            {
                OnPressMenuItem(menuTxtBtn);
            }
        }
    }

    protected override void InitHelpToolTip(int menuIndex)
    {
        // Shifting by one maps row 0 to EXP, row 1 to gold, and each row n from 2 up to loots[n -
        // 2]; row 3, for example, gives indexAdjusted 2 and loots[1].
        int indexAdjusted = menuIndex - 1;
        switch(indexAdjusted)
        {
            case -1:
                MenuController.Instance.InitHelpToolTip(_rewards.exp.ToString() + " Experience Points");
                break;
            case 0:
                MenuController.Instance.InitHelpToolTip(_rewards.gold.ToString() + " Gold");
                break;
            default:
                MenuController.Instance.InitHelpToolTip(_rewards.loots[indexAdjusted - 1].GetItemDescription());
                break;
        }
    }
}
