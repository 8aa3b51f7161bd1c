/*
 * Handles the battle-menu side of MenuController: it moves from the skill, item and battle menus
 * into ally, self or enemy targeting, checks the target, and runs the matching BattleManager
 * coroutine. It also handles chest, fountain and equip popups, clearing child objects, and the
 * escape or death exit. The selection methods share _currentMenu and _previousMenu. Entering a
 * target state sets _currentMenu to BattleMenu, and DeSelectAlly sets it back to
 * _previousMenu.popupMenu. PreviousMenuTypeString decides whether a finished item or skill ends
 * the turn or returns to the menu it came from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class MenuController : MonoBehaviour
{
	#region Functionality

	#region Select Ally and Enemy

	/// <summary>
	/// The item menu sits over another menu, so both _currentMenu and _previousMenu are hidden
	/// before BattleMenu takes over targeting. Items get no MP check.
	/// </summary>
	private void SelectAllyFromItemMenu(Item itemToUse)
	{
		SwitchToConfirmationBox(false);
		_currentMenu.HideMainMenu(true);
		_previousMenu.HideMainMenu(true);
		_currentMenu = BattleMenu;
		BattleMenu.SelectAlly(itemToUse);
	}

	/// <summary>
	/// Battle-menu variant: only the current popup is open, so only it is hidden.
	/// </summary>
	private void SelectAllyFromBattleMenu(Item itemToUse)
	{
		SwitchToConfirmationBox(false);
		_currentMenu.HideMainMenu(true);
		_currentMenu = BattleMenu;
		BattleMenu.SelectAlly(itemToUse);
	}

	/// <summary>
	/// Skill targeting starts only when CheckMP passes. On failure the menus stay as they are, and
	/// CheckMP has already played the error sound.
	/// </summary>
	private void SelectAllyFromBattleMenu(Skill skillToUse)
	{
		if(CheckMP(skillToUse))
		{
			_currentMenu.HideMainMenu(true);
			_currentMenu = BattleMenu;
			BattleMenu.SelectAlly(skillToUse);
		}
	}

	/// <summary>
	/// Same MP gate as SelectAllyFromBattleMenu, but BattleMenu targets the caster instead of
	/// letting the player pick an ally.
	/// </summary>
	private void SelectSelf(Skill skillToUse)
	{
		if(CheckMP(skillToUse))
		{
			_currentMenu.HideMainMenu(true);
			_currentMenu = BattleMenu;
			BattleMenu.SelectSelf(skillToUse);
		}
	}

	/// <summary>
	/// _currentMenu must be a PopupMenu here, because the selected skill is read through a cast. An
	/// ALL_ALLIES skill selects the whole party at once; any other usage waits for a single pick.
	/// </summary>
	private void SelectAllyFromSkillMenu()
	{
		Skill skill = ((PopupMenu)_currentMenu).GetSelectedSkill();

		if(CheckMP(skill))
		{
			_currentMenu.HideMainMenu(true);
			_previousMenu.HideMainMenu(true);
			_currentMenu = BattleMenu;

			if(skill.usage == Usage.ALL_ALLIES) 
			{
				BattleMenu.SelectAllAllies(skill);
			} 
			else 
			{
				BattleMenu.SelectAlly(skill);
			}
		}
	}

	/// <summary>
	/// When no skill is passed, it is read from the current PopupMenu. The paying character is the
	/// popup's character if the current menu type is PopupMenu, otherwise the character whose turn
	/// it is. It plays the confirm or error sound itself, so callers do not play one. A null
	/// character counts as failure.
	/// </summary>
	private bool CheckMP(Skill skillToUse_ = null)
	{
		if(skillToUse_ == null)
		{
			skillToUse_ = ((PopupMenu)_currentMenu).GetSelectedSkill();
		}

		Character character = null;
		if(CurrentMenuTypeString.Equals(typeof(PopupMenu).ToString()))
		{
			character = ((PopupMenu)_currentMenu).character;
		}
		else
		{
			character = BattleMenu.currentCharactersTurn;
		}
		
		if(character != null && PlayerController.Instance.CheckMP(skillToUse_, character))
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
			return true;
		}
		else
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
			return false;
		}
	}

	/// <summary>
	/// Runs when an ally is confirmed. A pending item is handled before a pending skill. If neither
	/// is set, the coroutine only yields once.
	/// </summary>
	private IEnumerator OnAllySelect(bool isSelf = false)
	{
		// checkHP is fixed at true, so the heal rules below always require some target below full
		// health.
		bool checkHP = true;
		bool ignoreAnimTime = false;

		if(BattleMenu.ItemToUse != null)
		{
			bool isRes = BattleMenu.ItemToUse.skillForVFX.skillDictionaryKey == SkillNames.Resurrection;
			// Ordinary items need a living target. A Resurrection item needs a target at 0 HP or
			// less. Any other case plays the error sound.
			if((BattleMenu.CurrentBattlePortrait.character.currentHP > 0 && !isRes) || (BattleMenu.CurrentBattlePortrait.character.currentHP <= 0 && isRes))
			{
				bool isHeal = BattleMenu.ItemToUse.skillForVFX.skillDictionaryKey == SkillNames.Heal;
				bool isMPHeal = BattleMenu.ItemToUse.skillForVFX.skillDictionaryKey == SkillNames.MP_Heal;
				// A value below 1 means below full. For example, 0.75 means three quarters of
				// maximum.
				bool hpBelowOneHundred = (BattleMenu.CurrentBattlePortrait.character.hpInPercent < 1);
				bool mpBelowOneHundred = (BattleMenu.CurrentBattlePortrait.character.mpInPercent < 1);
				
				// special race condition where in the middle of using an ALL_Allies skill, the user could die so since 
				// the selected Character is a prev selected character that died, it would assume you used it on a dead person 
				// which could cause a null reference error
				// when this happens though the skill was already used on the Characters still alive so it just needs to skip this and just enough
				// the rest of this function.
				if(BattleMenu.ItemToUse.usage == Usage.ALL_ALLIES)
				{
					// For ALL_ALLIES items, the portrait's HP check is replaced by a scan of
					// living allies. For example, with allies at 1, 1 and 0.6, the scan stops at
					// the third and the heal is allowed.
					hpBelowOneHundred = false;
					List<Character> aliveChars = BattleMenu.GetAliveCharacters();
					for(int i = 0; i < aliveChars.Count; i++)
					{
						if(aliveChars[i].hpInPercent < 1)
						{
							hpBelowOneHundred = true;
							break;
						}
					}
				}

				// The item is used if it is a Heal and someone is below full HP, or an MP heal and
				// the portrait's MP is below full, or neither kind of heal. A Heal on an ally at
				// full HP only plays the error sound.
				if((isHeal && checkHP && hpBelowOneHundred) || (isMPHeal && mpBelowOneHundred) || (!checkHP || (!isHeal && !isMPHeal)))
				{
					WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
					yield return StartCoroutine(BattleManager.Instance.UseItem(BattleMenu.ItemToUse, ignoreAnimTime));
					
					// An item picked from the battle menu costs the turn. From the item menu, the
					// list is rebuilt and targeting ends so the player can keep choosing.
					if(PreviousMenuTypeString.Equals(typeof(BattleMenu).ToString()))
					{
						AfterSkillOrItemEndTurn();
					}
					else
					{
						ItemMenu.RenewPopupMenu();
						DeSelectAlly();
						
						// When the rebuilt list holds only the "Empty" entry, the popup is closed.
						if(_currentMenu.GetActiveTextButtonCount() == 1 && _currentMenu.GetMIRINORTextMesh(0).IDString.Equals("Empty"))
						{
							SwitchMenuToPopup(false);
						}
					}
				}
				else
				{
					WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
				}
			}
			else
			{
				WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
			}
		}
		else if(BattleMenu.SkillToUse != null)
		{
			bool isResSkill = BattleMenu.SkillToUse.skillDictionaryKey == SkillNames.Resurrection;
			// ALL_ALLIES skills skip the alive or dead check. Single-target skills follow the same
			// rule as items: a living target, or a downed one for Resurrection.
			if(BattleMenu.SkillToUse.usage == Usage.ALL_ALLIES || ((BattleMenu.CurrentBattlePortrait.character.currentHP > 0 && !isResSkill) || (BattleMenu.CurrentBattlePortrait.character.currentHP <= 0 && isResSkill)))
			{
				// Heal_All counts as a healing skill along with Heal. Both are refused when nobody
				// targeted is hurt.
				bool isHealingSkill = (BattleMenu.SkillToUse.skillDictionaryKey == SkillNames.Heal || BattleMenu.SkillToUse.skillDictionaryKey == SkillNames.Heal_All);
				bool hpBelowOneHundred = (BattleMenu.SkillToUse.usage == Usage.ALL_ALLIES) ? false : (BattleMenu.CurrentBattlePortrait.character.hpInPercent < 1);

				// special race condition where in the middle of using an ALL_Allies skill, the user could die so since 
				// the selected Character is a prev selected character that died, it would assume you used it on a dead person 
				// which could cause a null reference error
				// when this happens though the skill was already used on the Characters still alive so it just needs to skip this and just enough
				// the rest of this function.
				if(BattleMenu.SkillToUse.usage == Usage.ALL_ALLIES)
				{
					hpBelowOneHundred = false;
					List<Character> aliveChars = BattleMenu.GetAliveCharacters();
					for(int i = 0; i < aliveChars.Count; i++)
					{
						if(aliveChars[i].hpInPercent < 1)
						{
							hpBelowOneHundred = true;
							break;
						}
					}
				}
					
				if((isHealingSkill && checkHP && hpBelowOneHundred) || (!checkHP || !isHealingSkill))
				{
					// From the skill menu, the caster is the party member whose ID is selected in
					// the previous menu. Targeting then ends without ending a turn. Otherwise the
					// current turn's character casts and the turn ends.
					if(PreviousMenuTypeString.Equals(typeof(SkillMenu).ToString()))
					{
						yield return StartCoroutine(BattleManager.Instance.UseSupportSkill(PlayerController.Instance.activePartyMembers[_previousMenu.GetCurrentlySelectedTextMenu().ID], BattleMenu.SkillToUse, ignoreAnimTime));
						DeSelectAlly();
					}
					else
					{
						yield return StartCoroutine(BattleManager.Instance.UseSupportSkill(BattleMenu.currentCharactersTurn, BattleMenu.SkillToUse, ignoreAnimTime));
						AfterSkillOrItemEndTurn();
					}
				}
				else
				{
					WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
				}
			}
			else
			{
				WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
			}
		}

		yield return null;
	}

	/// <summary>
	/// The enemy action comes from the selected entry's IDString. Attack always uses the normal
	/// attack skill. Skill runs only if SkillToUse is set and currentCharactersTurn.UseSkill
	/// returns true. Any other entry does nothing. onceOnly is passed on unchanged.
	/// </summary>
	private void OnEnemySelect(bool onceOnly = false)
	{
		string selectMenuItem = _currentMenu.GetCurrentlySelectedTextMenu().IDString;
		
		if(selectMenuItem.Equals(BattleMenu.BattleMenuItems.Attack.ToString()))
		{
			StartCoroutine(BattleManager.Instance.AttackEnemyTargets(BattleMenu.currentCharactersTurn, BattleMenu.currentCharactersTurn.normalAttackSkill, onceOnly, true, null));
		}
		else if(selectMenuItem.Equals(BattleMenu.BattleMenuItems.Skill.ToString()))
		{
			if(BattleMenu.SkillToUse != null && BattleMenu.currentCharactersTurn.UseSkill(BattleMenu.SkillToUse))
			{
				StartCoroutine(BattleManager.Instance.AttackEnemyTargets(BattleMenu.currentCharactersTurn, BattleMenu.SkillToUse, onceOnly, false, null));
			}
		}
	}

	#endregion

	#region DeSelect Enemy and Ally
	/// <summary>
	/// If a skill was chosen from the battle menu's popup, the enemy highlight is cleared and the
	/// skill popup shown again. Otherwise the battle menu is reset. Enemy selection in EnemyManager
	/// is cleared in both cases.
	/// </summary>
	private void DeSelectEnemy()
	{
		if(_battleMenu.SkillToUse != null && PreviousMenuTypeString.Equals(typeof(BattleMenu).ToString()))
		{
			BattleMenu.DeSelectEnemies();
			_currentMenu = BattleMenu.popupMenu;
			_currentMenu.HideMainMenu(false);
		}
		else
		{
			BattleMenu.ResetMenu(false);
		}

		EnemyManager.Instance.DeSelectEnemies();
		
		// The current index is assigned back through MenuIndex, so the restored menu reapplies its
		// selection, as DeSelectAlly also does.
		_currentMenu.MenuIndex = _currentMenu.MenuIndex;
	}

	/// <summary>
	/// Does nothing if no previous menu exists. _disableCharSprite stays true for the whole method
	/// and is cleared at the end. This includes the popup switches made for the skill menu.
	/// </summary>
	private void DeSelectAlly()
	{
		if(_previousMenu == null)
		{
			return;
		}

		_disableCharSprite = true;
		BattleMenu.DeSelectAlly();
		_currentMenu = _previousMenu.popupMenu;
		_currentMenu.HideMainMenu(false);
		_previousMenu.HideMainMenu(false);
		// The index is saved because the skill menu is refreshed and its popup closed and reopened
		// below. The saved value is then written back so the cursor stays on the same skill.
		int index = _currentMenu.MenuIndex; // save old index for skillmenu
		_currentMenu.MenuIndex = _currentMenu.MenuIndex;
		
		if(PreviousMenuTypeString.Equals(typeof(ItemMenu).ToString()))
		{
			ShowCharSprite(string.Empty, CharacterNames.Stacie, "UI", 0);
		}
		
		// This refresh only happens outside battle. In battle, a skill from the skill menu leads
		// here through OnAllySelect without the menu being rebuilt.
		if(PreviousMenuTypeString.Equals(typeof(SkillMenu).ToString()) && !BattleManager.Instance.isBattling)
		{
			SkillMenu.Refresh();
			SwitchMenuToPopup(false);
			_currentMenu.MenuIndex = _currentMenu.MenuIndex;
			SwitchMenuToPopup(true);
			_currentMenu.MenuIndex = index;
		}
		_disableCharSprite = false;
	}

	/// <summary>
	/// Order matters: DeSelectAlly first makes the popup the current menu, so CloseMenu and
	/// SwitchMenuToPopup act on it before BattleManager ends the turn.
	/// </summary>
	private void AfterSkillOrItemEndTurn()
	{
		DeSelectAlly();
		_currentMenu.CloseMenu();
		SwitchMenuToPopup(false);
		BattleManager.Instance.EndTurn();
	}
	#endregion

#region onSelect events

	/// <summary>
	/// Ignored while currentActiveMenu is DoNothing. Entries are matched by comparing IDString with
	/// the BattleMenuItems names.
	/// </summary>
	protected void OnBattleMenuItemSelect(WSGTextMesh txtMsh)
	{
		if(BattleMenu.currentActiveMenu == Menu.ActiveMenuItem.DoNothing)
		{
			return;
		}

		if (txtMsh.IDString.Equals(BattleMenu.BattleMenuItems.Attack.ToString())) 
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
			SelectEnemy(BattleMenu.currentCharactersTurn.normalAttackSkill);
		} 
		else if (txtMsh.IDString.Equals(BattleMenu.BattleMenuItems.Skill.ToString())) 
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
			BattleMenu.PopulateCurrentPlayerSkillMenuItems();
			SwitchMenuToPopup(true);
		}
		else if(txtMsh.IDString.Equals(BattleMenu.BattleMenuItems.Item.ToString()))
		{
			// A provoked character cannot use items while the provoker is still alive. An error
			// sound and a tooltip explain why, and no menu opens.
			if(BattleMenu.currentCharactersTurn.isProvoked && BattleMenu.currentCharactersTurn.IsProvokerAlive)
			{
				WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
				helpTooltip.Init(BattleMenu.currentCharactersTurn.charDisplayName + " is provoked. Unable to use items while provoked.");
			}
			else
			{
				WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
				BattleMenu.PopulateItemMenuItems();
				SwitchMenuToPopup(true);
			}
		}
		else if(txtMsh.IDString.Equals(BattleMenu.BattleMenuItems.Defend.ToString()))
		{
			if(BattleMenu.currentCharactersTurn.isProvoked && BattleMenu.currentCharactersTurn.IsProvokerAlive)
			{
				WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error);
				helpTooltip.Init(BattleMenu.currentCharactersTurn.charDisplayName + " is provoked. Unable to Defend while provoked."); 
			}
			else
			{
				// Defend plays no confirm sound here and goes straight to BattleManager.
				StartCoroutine(BattleManager.Instance.Defend());
			}
		}
		else if(txtMsh.IDString.Equals(BattleMenu.BattleMenuItems.Inspect.ToString()))
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
			// Inspect opens the StatusMenu, then sets the battle menu's hidden flag to false so it
			// stays shown behind it.
			Init(typeof(StatusMenu).ToString(), MenuMode.READ_WRITE);

			BattleMenu.HideMainMenu(false);
		}
		else if(txtMsh.IDString.Equals(BattleMenu.BattleMenuItems.Escape.ToString()))
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
			BattleMenu.InitEscapeMenu();
			SwitchMenuToPopup(true);
		}
		else if(txtMsh.IDString.Equals(BattleMenu.BattleMenuItems.Help.ToString()))
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_confirm, DemonRebellion.Instance.ConfigSettings.menu_ui_confirm);
			Init(typeof(JournalMenu).ToString(), MenuMode.READ_WRITE);
		}
	}

	/// <summary>
	/// ID 0 opens the chest and ID 1 backs out. Any other ID is ignored.
	/// </summary>
	protected void OnUnlockedChestSelect(WSGTextMesh txtMsh)
	{
		if(txtMsh.ID == 0)
		{
			// Check bag space
			if(!PlayerController.Instance.IsBagFull())
			{
				WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_chest_open, DemonRebellion.Instance.ConfigSettings.sfx_chest_open, false, false, true);
				// Bag space is checked before the reward is rolled for the current floor, so a
				// full bag gives no reward and leaves the chest closed.
				Reward reward = LootTable.GetTreasureChestRewards(DemonRebellion.Instance.FloorNumber);
				PlayerController.Instance.GiveReward(reward, false);
				_currentMenu.CloseMenu();
				SwitchMenuToPopup(false);
				// The old popup is closed and switched off before the reward list is set up and
				// switched back on. The new popup is 10 wider than the current menu.
				_currentMenu.popupMenu.Init("YOU'VE ACQUIRED", 15, reward.loots, Menu.PopupMenuItem.RewardViewOnly, false, string.Empty, _currentMenu.MenuRect.Width + 10);
				SwitchMenuToPopup(true);

				// Set Game Event & change sprite image
				DemonRebellion.Instance.TowerController.currentRoomNode.SetGameEvent(GameEventType.OPENED_TREASURE);
				// The room is marked as opened and its chest sprite swapped. The map icon is
				// refreshed only if a map menu already exists.
				DemonRebellion.Instance.TowerController.currentRoomNode.ChangeAndReloadFirstSpriteNode(typeof(RoomSpriteNode), DemonRebellion.Instance.GetChestImageName(false, DemonRebellion.Instance.TowerLevelTheme), DemonRebellion.Instance.GetChestImageName(true, DemonRebellion.Instance.TowerLevelTheme));
				
				if(_mapMenu != null)
				{
					MapMenu.RefreshRoomMapIcon(DemonRebellion.Instance.PlayerCurrentRoom);
				}
			}
			else
			{
				WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_error, DemonRebellion.Instance.ConfigSettings.menu_ui_error, false, false, true);

				string[] possibleAnswers = new string[1]{ "OK" };
				// The message shows the stored item count over the literal 3000. The box position
				// is taken before the menu closes.
				string openText = "BAG IS FULL. " + PlayerController.Instance.playerData.storageItems.Count + "/" + 3000;
				Vector3 boxPosition = _currentMenu.MenuRect.MyTransform.position;
				_currentMenu.CloseMenu();
				SwitchMenuToPopup(false);
				SetConfirmationBox(openText, ConfirmationBox.ConfirmationFor.OK, boxPosition, possibleAnswers);
			}
		}
		else if(txtMsh.ID == 1)
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, true);
			_currentMenu.CloseMenu();
			SwitchMenuToPopup(false);
		}
	}

	/// <summary>
	/// ID 0 drinks: HP and MP are restored and a result popup shown, then the room is marked
	/// DRANK_FOUNTAIN so the event is recorded. ID 1 backs out.
	/// </summary>
	protected void OnInspectFountainSelect(WSGTextMesh txtMsh)
	{	
		if(txtMsh.ID == 0)
		{
			_currentMenu.CloseMenu();
			SwitchMenuToPopup(false);
			string[] messages = new string[]{"HP and MP fully restored."};
			PlayerController.Instance.RecoverHPandMP();
			_currentMenu.popupMenu.InitPopupMenu("YOU DRANK FROM THE FOUNTAIN", messages, Menu.PopupMenuItem.DrankFountain, -Vector3.one, _currentMenu.MenuRect.Width + 10);
			SwitchMenuToPopup(true);
			DemonRebellion.Instance.TowerController.currentRoomNode.SetGameEvent(GameEventType.DRANK_FOUNTAIN);
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_fountain, DemonRebellion.Instance.ConfigSettings.sfx_fountain, false, false, true);
		}
		else if(txtMsh.ID == 1)
		{
			WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.menu_ui_back, DemonRebellion.Instance.ConfigSettings.menu_ui_back, false, false, true);
			_currentMenu.CloseMenu();
			SwitchMenuToPopup(false);
		}
	}

	/// <summary>
	/// Acts only when a previous menu exists and the popup is an EquipItem list. The slot comes
	/// from the equipment menu's selected ID, and the popup closes only if equipping succeeds.
	/// </summary>
	protected void OnPopupMenuItemSelect(WSGTextMesh txtMsh)
	{
		if(_previousMenu != null)
		{
			if(_currentMenu.currentPopupMenu == Menu.PopupMenuItem.EquipItem)
			{
				PopupMenu pm = ((PopupMenu)_currentMenu);
				if(PlayerController.Instance.EquipItem(EquipMenu.character, pm.GetSelectedItem(), EquipMenu.equipmentMenu.GetCurrentlySelectedTextMenu().ID))
				{
					EquipMenu.ReCreateEquipAndStatusMenu();
					SwitchMenuToPopup(false);
				}
			}
		}
	}
#endregion
	/// <summary>
	/// Children are collected before any are destroyed. DestroyImmediate detaches them at once, so
	/// destroying while indexing would skip every other child. For example, with 4 children, only 2
	/// would go.
	/// </summary>
	public void ClearChild()
	{
		List<GameObject> delObj = new List<GameObject>();
		for(int i = 0; i < MyTransform.childCount; i++)
		{
			delObj.Add(MyTransform.GetChild(i).gameObject);
		}

		for(int j = 0; j < delObj.Count; j++)
		{
			DestroyImmediate(delObj[j]);
		}
	}

	/// <summary>
	/// Clears the event-fight flag and the dimmed sprite. Permadeath saves the dead state and
	/// returns to the title; any other difficulty fades to town.
	/// </summary>
	public void BringUpEscapeScreen(bool wasPlayerDead)
	{
		DemonRebellion.Instance.EventFight = false;
		DisableDimmedSlicedSprite();

		if(PlayerController.Instance.playerData.difficulty == Difficulty.Permadeath)
		{
			PlayerController.Instance.playerData.isPermaDead = true;
			PlayerController.Instance.SavePermaDeath();

			// The handler is subscribed before FadeOut starts, so it is in place when the 0.5
			// second fade completes.
			WSGFade.fadeOutCompleteEvent += OnReturnToTitleScreenComplete;
			WSGFade.FadeOut(0.5f);
		}
		else
		{
			FadetoTown();
		}

		// Only a living player's exit counts as running away.
		if(!wasPlayerDead)
		{
			DemonRebellion.Instance.RanAway = true;
		}
	}
	#endregion
}
