using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The title jobs: credits, a permadeath new game, save and load, return to the title, and the
/// options (changed, applied, reset, saved at quit and read back at the next start).
/// </summary>
public class TitleTests : GameTest
{
	const int LOAD = 8, SAVE = 9, OPTIONS = 10, TITLE_SCREEN = 12;

	static WSDCWSettings Settings { get { return DemonRebellion.Instance.ConfigSettings; } }

	/// <summary>
	/// Town → Profile → the entry at that index.
	/// </summary>
	string Profile(int entry)
	{
		Keys("DownArrow", "Return");
		for (int i = 0; i < entry; i++)
		{
			Keys("DownArrow");
		}
		return Keys("Return");
	}

	/// <summary>
	/// Quits as the end of input does, then starts again on the same save folder.
	/// </summary>
	void Restart()
	{
		EngineHost.Quit();
		Assert.Empty(EngineHost.Exceptions);
		EngineHost.Reset();
		Scenes.Register();
		SceneManager.LoadScene("title");
		Program.Settle();
	}

	[Fact]
	public void CreditsOpenAndClose()
	{
		string screen = Keys("DownArrow", "DownArrow", "Return");
		Assert.Contains("ROLE", screen);
		Assert.Contains("Sam Rivers", screen);
		screen = Keys("X");
		Assert.DoesNotContain("ROLE", screen);
		Assert.Contains("Credits", screen);
		// The title menu reads the keys again, still on Credits.
		Assert.Contains("ROLE", Keys("Return"));
	}

	[Fact]
	public void PermadeathNewGameOverridesTheChosenSlot()
	{
		PlayerController.Instance.NewPlayerData(Difficulty.Permadeath, (int)SaveFile.PERMADEATH_SAVE_SLOT_1);
		Data.AddCompletedGameEvent(GameEventType.PROLOGUE);
		PlayerController.Instance.SavePermaDeath();
		Assert.Contains("PERMADEATH SAVE SLOTS", Keys("Return", "UpArrow", "Return"));
		Assert.Contains("OVERRIDE PERMADEATH SAVE SLOT 1?", Keys("Return"));
		Keys("DownArrow", "Return");
		Assert.Equal("town", SceneManager.GetActiveScene().name);
		Assert.Equal(Difficulty.Permadeath, Data.difficulty);
		Assert.Equal((int)SaveFile.PERMADEATH_SAVE_SLOT_1, Data.saveSlot);
	}

	[Fact]
	public void SaveLoadFromTheTitleAndReturnToIt()
	{
		NewGame();
		int gold = Data.gold;
		Profile(SAVE);
		Assert.Contains("SAVE COMPLETE", Keys("Return", "DownArrow", "Return"));
		Assert.True(File.Exists(Path.Combine(SaveFolder, "SAVE_SLOT_1.xml")));
		Restart();
		string screen = Keys("DownArrow", "Return", "Return", "DownArrow", "Return", "Return");
		ToTownMenu();
		Assert.DoesNotContain("TITLE SCREEN", screen);
		Assert.Equal(gold, Data.gold);
		Assert.True(PlayerController.Instance.IsGameEventCompleted(GameEventType.PROLOGUE_BATTLE));
		// Profile → Title Screen → Yes: a fresh profile, and the title menu reads the keys again.
		Profile(TITLE_SCREEN);
		Keys("DownArrow", "Return");
		Assert.Equal("title", SceneManager.GetActiveScene().name);
		Assert.False(PlayerController.Instance.IsGameEventCompleted(GameEventType.PROLOGUE_BATTLE));
		Assert.Contains("DIFFICULTY", Keys("Return"));
	}

	[Fact]
	public void APotionIsUsedRightAfterALoadFromTheTitle()
	{
		NewGame();
		Data.storageItems.Add(new Item { _itemName = ItemNames.S_RedPotion });
		Data.partyMembers[0].TakeDamage(100f, true);
		PlayerController.Instance.SavePlayerData(SaveFile.SAVE_SLOT_1);
		Restart();
		Keys("DownArrow", "Return", "Return", "DownArrow", "Return", "Return");
		ToTownMenu();
		float hp = Data.partyMembers[0].currentHP;
		// Profile, Items, Consumable, the potion, Use Item, Luna.
		Keys("DownArrow", "Z", "Z", "DownArrow", "Z", "Z", "Z", "Z");
		Assert.Equal(hp + 50f, Data.partyMembers[0].currentHP);
		Assert.Equal(2, MenuController.Instance.BattleMenu.battlePortraits.Count);
	}

	[Fact]
	public void LoadInGameRestoresTheSave()
	{
		NewGame();
		int gold = Data.gold;
		PlayerController.Instance.SavePlayerData(SaveFile.SAVE_SLOT_2);
		Data.gold = gold + 500;
		Profile(LOAD);
		Assert.Contains("LOAD COMPLETE", Keys("DownArrow", "Return", "DownArrow", "Return"));
		Keys("Return");
		ToTownMenu();
		Assert.Equal(gold, Data.gold);
	}

	[Fact]
	public void DeadPermadeathSaveRefusesToLoad()
	{
		PlayerController.Instance.NewPlayerData(Difficulty.Permadeath, (int)SaveFile.PERMADEATH_SAVE_SLOT_1);
		Data.AddCompletedGameEvent(GameEventType.PROLOGUE);
		Data.isPermaDead = true;
		PlayerController.Instance.SavePermaDeath();
		Keys("DownArrow", "Return", "DownArrow", "DownArrow", "DownArrow");
		Assert.Contains("FAILED TO LOAD - PERMADEATH", Keys("Return", "DownArrow", "Return"));
		Assert.False(PlayerController.Instance.LoadGame(SaveFile.PERMADEATH_SAVE_SLOT_1));
		Keys("Return");
		Assert.Equal("title", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void OptionChangedIsSavedAtQuitAndReadBackAtTheNextStart()
	{
		NewGame();
		Profile(OPTIONS);
		// Gameplay → Inn - Rest Duration → Instant (Full, Half, Instant).
		Keys("Return", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return", "DownArrow", "DownArrow");
		Assert.Equal(InnDuration.Half, Settings.InnDuration);
		Keys("Return");
		Assert.Equal(InnDuration.Instant, Settings.InnDuration);
		Restart();
		Assert.Equal(InnDuration.Instant, Settings.InnDuration);
	}

	[Fact]
	public void VolumeReachesTheAudioManagerStopsAtFullAndResets()
	{
		NewGame();
		Profile(OPTIONS);
		// Sounds → SFX Volume: each Up adds 5%, from 55%.
		Keys("DownArrow", "Return", "DownArrow", "Return", "UpArrow");
		Assert.Equal(0.6f, Settings.SFXVolume, 3);
		Assert.Equal(0.6f, WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_bomb_fire, 1f).volume, 3);
		for (int i = 0; i < 9; i++)
		{
			Keys("UpArrow");
		}
		Assert.Equal(1f, Settings.SFXVolume);
		// Confirm, then Reset to Default → Yes.
		Keys("Return", "DownArrow", "DownArrow", "Return", "DownArrow", "Return");
		Assert.Equal(Settings.DEFAULT_SFX_VOLUME, Settings.SFXVolume);
		Assert.Equal(Settings.DEFAULT_SFX_VOLUME, WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_bomb_ice, 1f).volume, 3);
	}

	[Fact]
	public void ReboundKeyIsReadAtOnceAndACollidingOneIsRefused()
	{
		NewGame();
		Profile(OPTIONS);
		// Controls → Up (row 5) → W.
		Keys("DownArrow", "DownArrow", "Return", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return", "W");
		Assert.Equal(KeyCode.W, Settings.KM_UpKey);
		Keys("DownArrow", "W");
		Assert.Equal(5, CurrentMenu.MenuIndex);
		// Up again → Down Arrow, which Down already uses.
		Assert.Contains("already in used", Keys("Return", "DownArrow"));
		Assert.Equal(KeyCode.W, Settings.KM_UpKey);
		Assert.Equal(KeyCode.DownArrow, Settings.KM_DownKey);
	}
}
