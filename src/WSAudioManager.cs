/*
 * Runs one persistent audio manager that drives two background-music sources and a pool of
 * reusable sound-effect objects. Instance builds the manager from a prefab on first use, and Awake
 * keeps only the first copy, creates both music sources and the pool collections, and keeps the
 * object across scene loads. The music methods only set flags, clips and volume scales. Update
 * then does the work frame by frame: it fades tracks, hands a track over to a second "stitch"
 * source, and brings back the main track when a temporary one's timer ends. Sound effects are
 * popped from a stack and tracked in one of two lists, depending on whether they play through
 * pause, and short per-clip cooldowns stop the same clip from restarting at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A manager for audio. Plays background music with fading and stitching, and plays pooled sound effects.
/// </summary>
public class WSAudioManager : MonoBehaviour
{
    /// <summary>
    /// Each value is used as an index into bgmAudioClips, so the order of entries must match the
    /// order of clips assigned to that array.
    /// </summary>
    public enum BgmAudioName
    {
		and_it_begins = 0,
		peace_in_mind_a = 1,
		peace_in_mind_b = 2,
		final_adventure_a = 3,
		final_adventure_b = 4,
		a_new_adventure_a = 5,
		a_new_adventure_b = 6,
		adventure_continues_a = 7,
		adventure_continues_b = 8,
		let_the_battle_begin_a = 9,
		let_the_battle_begin_b = 10,
		battle_continues_a = 11,
		battle_continues_b = 12,
		dancing_with_the_elf_guardian_a = 13,
		dancing_with_the_elf_guardian_b = 14,
		dancing_with_the_fire_guardian_a = 15,
		dancing_with_the_fire_guardian_b = 16,
		final_battle_a = 17,
		final_battle_b = 18,
		onwards_a = 19,
		onwards_b = 20,
		victory_a = 21,
		victory_b = 22,
		end_of_the_world = 23,
		evil_plans_a = 24,
		evil_plans_b = 25,
		shopping_district_a = 26,
		shopping_district_b = 27,
		congratulations = 28,
		night_night = 29
    }

	/// <summary>
	/// Each value indexes sfxClips, and its ToString() name is also the key for per-clip cooldowns
	/// and for GetSFXAudioNameEnum, so renaming or renumbering an entry changes all three lookups.
	/// </summary>
	public enum SfxAudioName
	{
		sfx_bomb_darkness = 0,
		sfx_bomb_fire = 1,
		sfx_bomb_fireball = 2,
		sfx_bomb_ice = 3,
		sfx_bomb_poison = 4,
		sfx_buff_attack_up = 5,
		sfx_buff_berserk = 6,
		sfx_buff_crit_up = 7,
		sfx_buff_defense_up = 8,
		sfx_buff_heal = 9,
		sfx_buff_hit_up = 10,
		sfx_buff_magic_up = 11,
		sfx_buff_restore_magic = 12,
		sfx_buff_speed = 13,
		sfx_chest_open = 14,
		sfx_damage = 15,
		sfx_damage_critical = 16,
		sfx_death = 17,
		sfx_resurrect = 18,
		sfx_shot_base = 19,
		sfx_shot_freeze = 20,
		sfx_shot_gravity = 21,
		sfx_slash = 22,
		sfx_slash_darkness = 23,
		sfx_slash_fire = 24,
		sfx_slash_ice = 25,
		sfx_spell_burn = 26,
		sfx_spell_clawstrike = 27,
		sfx_spell_confusion = 28,
		sfx_spell_darkness = 29,
		sfx_spell_freeze = 30,
		sfx_spell_ice_shard = 31,
		sfx_spell_paralyze = 32,
		sfx_spell_poison = 33,
		sfx_spell_provoke = 34,

		menu_ui_back = 35,
		menu_ui_confirm = 36,
		menu_ui_learn = 37,
		menu_ui_nav = 38,
		menu_ui_switch_page = 39,

		sfx_door_wood_open = 40,
		sfx_door_metal_open = 41,
		sfx_door_giant_open = 42,

		sfx_boss_dragon_slash = 43,
		sfx_boss_enigma = 44,
		sfx_buy = 45,
		sfx_cure = 46,
		sfx_damage_group = 47,
		sfx_debuff_attack_down = 48,
		sfx_debuff_crit_down = 49,
		sfx_debuff_defense_down = 50,
		sfx_debuff_hit_down = 51,
		sfx_debuff_magic_down = 52,
		sfx_debuff_speed_down = 53,
		sfx_fire_claw_group = 54,
		sfx_fire_claw_single = 55,
		sfx_fire_whip_group = 56,
		sfx_fire_whip_single = 57,
		sfx_fountain = 58,
		sfx_level_up = 59,
		sfx_number_pop = 60,
		sfx_rain_of_arrows = 61,
		sfx_select_highlight = 62,
		sfx_sell = 63,
		sfx_shot_burn = 64,
		sfx_shot_poison = 65,
		sfx_xp_bar_increase = 66,

		menu_ui_error = 67,

		sfx_fs_grass_01 = 68,
		sfx_fs_grass_02 = 69,
		sfx_fs_grass_03 = 70,
		sfx_fs_grass_04 = 71,

		sfx_fs_dirt_01 = 72,
		sfx_fs_dirt_02 = 73,
		sfx_fs_dirt_03 = 74,
		sfx_fs_dirt_04 = 75,

		sfx_fs_stone_01 = 76,
		sfx_fs_stone_02 = 77,
		sfx_fs_stone_03 = 78,
		sfx_fs_stone_04 = 79,

		sfx_fs_grass_sequence = 80
	}

	private const int PRESERVE_AMOUNT = 2;
	/// <summary>
	/// Number of new Audio objects created at once when PlaySFX finds the pool stack empty.
	/// </summary>
	private const int GROW_SIZE = 2;

	private AudioSource _bgmAudioSource;
	private AudioSource _additionalBGMAudioSource;
	/// <summary>
	/// Effects started without playThoughPause; they are paused along with the game and returned to
	/// the stack by UpdateAudios once they stop.
	/// </summary>
	public List<Audio> _sfxAudios;
	/// <summary>
	/// Effects started with playThoughPause; they keep playing while the game is paused and are
	/// recycled by UpdateAlwaysAudioSources.
	/// </summary>
	private List<Audio> _sfxAlwaysAudios;
	/// <summary>
	/// Idle Audio objects ready for reuse; their clip is cleared before they are pushed.
	/// </summary>
	private Stack<Audio> _sfxStackAudioSources;
	/// <summary>
	/// Cooldowns named after clips for ordinary effects, ticked only while the game is not paused;
	/// the list below is ticked every frame.
	/// </summary>
	private List<WSGCooldown> _sfxCoolDowns;
	private List<WSGCooldown> _sfxAlwaysUpdateCoolDowns;

	/// <summary>
	/// Set once PauseAllActiveAudioSources has run, so pausing and resuming each happen only once
	/// per change of the game's pause state.
	/// </summary>
	private bool _audioSourcesPaused;
	private bool _isSFXMute;
	/// <summary>
	/// _isFadePlay fades the main source down, _isFadePlayIncrease fades it back up to the
	/// configured level, and _isFadePlayAdditional crossfades from the additional source to the
	/// main one.
	/// </summary>
	private bool _isFadePlay;
	private bool _isFadePlayIncrease;
	private bool _isFadePlayAdditional;

	/// <summary>
	/// Clip the main source switches to once a fade-down reaches zero; null means the music fades
	/// out and stays silent.
	/// </summary>
	private AudioClip _fadeToThisClip;

	/// <summary>
	/// Set by PlayBGMFadeStitch so that, when the fade-down ends, the additional source is
	/// scheduled to start near the end of the new main clip.
	/// </summary>
	private bool _playAdditionalBGM;

	private float _sfxMasterVolume;
	/// <summary>
	/// Per-track multipliers applied to ConfigSettings.BGMVolume; they are kept so a master volume
	/// change can rescale each source.
	/// </summary>
	private float _bgmVolumeScale;
	private float _additionalVolumeScale;

	/// <summary>
	/// Runs while a temporary track plays; when it is ready, Update stops the additional source and
	/// unpauses the main one. An empty Name marks it inactive.
	/// </summary>
	private WSGCooldown _cdToResumeOriginalBGM;
	/// <summary>
	/// Seconds taken off the main clip's length when scheduling the stitch clip, so the stitch clip
	/// starts that much before the main clip ends.
	/// </summary>
	private float _extraFadeDelay;

	/// <summary>
	/// Arguments saved by PlayBGMFadeStitchDelayed and passed into PlayBGMFadeStitch when
	/// _cdToPlayFadeStitch becomes ready.
	/// </summary>
	private BgmAudioName _delayedClip;
	private BgmAudioName _delayedStitchClip;
	private float _delayedClipVolScale;
	private float _delayedStitchClipVolScale;
	private float _delayedExtraFadeDelay;

	private WSGCooldown _cdToPlayFadeStitch;

	public bool IsBGMLooping
	{
		get { return _bgmAudioSource.loop; }
	}

	public bool IsBGMPlaying
	{
		get { return _bgmAudioSource.isPlaying; }
	}

	public bool IsFadePlay
	{
		get { return _isFadePlay; }
	}
	
	public AudioClip[] bgmAudioClips;
	public AudioClip[] sfxClips;

	private static WSAudioManager _instance;
	/// <summary>
	/// Creates the manager from the Prefabs/WSAudioManager resource the first time it is read; the
	/// prefab must carry this component.
	/// </summary>
	public static WSAudioManager Instance
	{
		get
		{
			if (_instance == null)
			{
				var go = Instantiate(Resources.Load("Prefabs/WSAudioManager")) as GameObject;
				_instance = go.GetComponent<WSAudioManager>();
				go.name = "WSAudioManager";
			}
			return _instance;
		}
	}

	/// <summary>
	/// A second copy destroys itself, so only the first manager registered survives, and
	/// DontDestroyOnLoad keeps that one across scenes.
	/// </summary>
	void Awake()
	{
		if (_instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			if(_instance == null)
			{
				_instance = this;
			}

			// In Unity, priority 0 is the highest, so the main music source ranks above the
			// additional one.
			_bgmAudioSource = gameObject.AddComponent<AudioSource>();
			_bgmAudioSource.loop = true;
			_bgmAudioSource.volume = DemonRebellion.Instance.ConfigSettings.BGMVolume;
			_bgmAudioSource.priority = 0;

			_additionalBGMAudioSource = gameObject.AddComponent<AudioSource>();
			_additionalBGMAudioSource.loop = true;
			_additionalBGMAudioSource.volume = DemonRebellion.Instance.ConfigSettings.BGMVolume;
			_additionalBGMAudioSource.priority = 1;

			_sfxMasterVolume = DemonRebellion.Instance.ConfigSettings.SFXVolume;
			// A configured SFX volume of exactly zero starts effects muted rather than playing
			// them at zero volume.
			if(_sfxMasterVolume == 0)
			{
				_isSFXMute = true;
			}

			_sfxAudios = new List<Audio>();
			_sfxStackAudioSources = new Stack<Audio>();
			_sfxCoolDowns = new List<WSGCooldown>();
			_sfxAlwaysUpdateCoolDowns = new List<WSGCooldown>();
			_sfxAlwaysAudios = new List<Audio>();

			DontDestroyOnLoad(gameObject);
		}
	}

	public void ReloadAudioFiles()
	{
	}

	/// <summary>
	/// Timers run first, then fades, then the effect pool, so a timer that fires this frame can
	/// start a fade that is handled in the same frame.
	/// </summary>
	void Update()
	{
        // A non-empty Name marks the temporary-music timer as active; clearing the Name on expiry
        // stops this block from running again.
        if (_cdToResumeOriginalBGM != null && !string.IsNullOrEmpty(_cdToResumeOriginalBGM.Name))
        {
            if (_cdToResumeOriginalBGM.IsReady())
            {
                _cdToResumeOriginalBGM.Name = string.Empty;
                _additionalBGMAudioSource.Stop();
                _additionalBGMAudioSource.clip = null;
                _bgmAudioSource.UnPause();
            }
            else
            {
                _cdToResumeOriginalBGM.UpdateCD();
            }
        }

		// When the delayed stitch timer is ready, its saved arguments go into PlayBGMFadeStitch,
		// which sets _isFadePlay for the fade-down just below.
		if(_cdToPlayFadeStitch != null && !string.IsNullOrEmpty(_cdToPlayFadeStitch.Name))
		{
			if(_cdToPlayFadeStitch.IsReady())
			{
				_cdToPlayFadeStitch.Name = string.Empty;
				PlayBGMFadeStitch(_delayedClip, _delayedClipVolScale, _delayedStitchClip, _delayedStitchClipVolScale, _delayedExtraFadeDelay);
			}
			else
			{
				_cdToPlayFadeStitch.UpdateCD();
			}
		}

		// The fade-down lowers the main volume by 1 per second, so a volume of 0.8 takes about 0.8
		// seconds to fade out.
		if (_isFadePlay)
		{
			if (_bgmAudioSource.volume > 0)
			{
				float newVol = _bgmAudioSource.volume - 1 * Time.deltaTime;
				if (_bgmAudioSource.volume < 0)
				{
					_bgmAudioSource.volume = 0;
				}
				else
				{
					_bgmAudioSource.volume = newVol;
				}
			}
			else
			{
				// Once silent, the queued clip (if any) starts at ConfigSettings.BGMVolume times
				// _bgmVolumeScale; with no queued clip, the source stays at zero volume.
				if(_fadeToThisClip != null)
				{
					_bgmAudioSource.clip = _fadeToThisClip;
					_bgmAudioSource.volume = DemonRebellion.Instance.ConfigSettings.BGMVolume * _bgmVolumeScale;
					_bgmAudioSource.Play();
					// For a stitch, the additional source is scheduled for the new clip's length
					// minus _extraFadeDelay. For example, a 60-second clip with 2 extra seconds
					// starts it after 58 seconds, and since the main source does not loop, the
					// stitch clip carries on from there.
					if(_playAdditionalBGM)
					{
						_additionalBGMAudioSource.volume = DemonRebellion.Instance.ConfigSettings.BGMVolume * _additionalVolumeScale;
						_additionalBGMAudioSource.PlayDelayed((_bgmAudioSource.clip.length - _extraFadeDelay));
						_playAdditionalBGM = false;
					}
				}
				_isFadePlay = false;
			}
		}
        else if (_isFadePlayIncrease)
        {
            // The fade-up raises the main volume by 1 per second until it equals the configured
            // level times _bgmVolumeScale; it runs only when no fade-down is active.
            float volTo = DemonRebellion.Instance.ConfigSettings.BGMVolume * _bgmVolumeScale;
            if (_bgmAudioSource.volume != volTo)
            {
                float newVol = _bgmAudioSource.volume + 1 * Time.deltaTime;

                if (_bgmAudioSource.volume > volTo)
                {
                    _bgmAudioSource.volume = volTo;
                }
                else
                {
                    _bgmAudioSource.volume = newVol;
                }
            }
            else
            {
                _isFadePlayIncrease = false;
            }
        }

		// This is the crossfade started by PlayFadeStitchToBGM: the additional source fades down
		// while the main source switches to _fadeToThisClip, starts if idle, and rises to its
		// target level.
		if(_isFadePlayAdditional)
		{
			if(_additionalBGMAudioSource.volume > 0)
			{
				float newVol = _additionalBGMAudioSource.volume - 1 * Time.deltaTime;
				if (_additionalBGMAudioSource.volume < 0)
				{
					_additionalBGMAudioSource.volume = 0;
				}
				else
				{
					_additionalBGMAudioSource.volume = newVol;
				}
			}

			if(_bgmAudioSource.clip != _fadeToThisClip)
			{
				_bgmAudioSource.clip = _fadeToThisClip;
			}
			if(!_bgmAudioSource.isPlaying)
			{
				_bgmAudioSource.Play();
			}

			if(_bgmAudioSource.volume < (DemonRebellion.Instance.ConfigSettings.BGMVolume * _bgmVolumeScale))
			{
				float newVol = _bgmAudioSource.volume + 1 * Time.deltaTime;
				
				if (_bgmAudioSource.volume > (DemonRebellion.Instance.ConfigSettings.BGMVolume * _bgmVolumeScale))
				{
					_bgmAudioSource.volume = (DemonRebellion.Instance.ConfigSettings.BGMVolume * _bgmVolumeScale);
				}
				else
				{
					_bgmAudioSource.volume = newVol;
				}
			}
			else
			{
				// When the main source reaches its target, the additional source is stopped and
				// the crossfade ends, whether or not that source's own fade-down has finished.
				if(_additionalBGMAudioSource.isPlaying)
				{
					_additionalBGMAudioSource.Stop();
				}
				_isFadePlayAdditional = false;
			}
		}

		// Always-audible effects and their cooldowns are serviced even while the game is paused.
		UpdateAlwaysSFXCooldowns();
		UpdateAlwaysAudioSources();

		if (!DemonRebellion.Instance.IsPaused)
		{
			UpdateSFXCooldowns();

			UpdateAudios();

			if (_audioSourcesPaused)
			{
				ResumeAllActiveAudioSources();
				_audioSourcesPaused = false;
			}
		}
		else
		{
			if (!_audioSourcesPaused)
			{
				PauseAllActiveAudioSources();
				_audioSourcesPaused = true;
			}
		}
	}

	/// <summary>
	/// Walks backwards so that removing an entry does not skip the next one; stopped effects lose
	/// their clip and return to the stack.
	/// </summary>
	private void UpdateAudios()
	{
		for (int i = _sfxAudios.Count - 1; i > -1; i--)
		{
			// In the frame the game unpauses, the flag is still true here, so effects paused
			// earlier are not taken for finished ones before ResumeAllActiveAudioSources restarts
			// them.
			if (!_sfxAudios[i].isPlaying && !_audioSourcesPaused)
			{
				PushToStackAndRemoveFromList(_sfxAudios[i], _sfxAudios);
			}
		}
	}

	/// <summary>
	/// Same backward walk for the always-audible list, with no pause check because these effects
	/// are never paused.
	/// </summary>
	private void UpdateAlwaysAudioSources()
	{
		for (int i = _sfxAlwaysAudios.Count - 1; i > -1; i--)
		{
			if (!_sfxAlwaysAudios[i].isPlaying)
			{
				PushToStackAndRemoveFromList(_sfxAlwaysAudios[i], _sfxAlwaysAudios);
			}
		}
	}

	private void UpdateSFXCooldowns()
	{
		foreach (var cd in _sfxCoolDowns)
		{
			cd.UpdateCD();
		}
	}

	private void UpdateAlwaysSFXCooldowns()
	{
		foreach (var cd in _sfxAlwaysUpdateCoolDowns)
		{
			cd.UpdateCD();
		}
	}

	/// <summary>
	/// Playing effects are paused; finished ones have their clip cleared so that
	/// ResumeAllActiveAudioSources, which only restarts sources that hold a clip, leaves them
	/// silent.
	/// </summary>
	private void PauseAllActiveAudioSources()
	{
		foreach (var audio in _sfxAudios)
		{
			if (audio.isPlaying)
			{
				audio.Pause();
			}
			else
			{
				audio.clip = null;
			}
		}
	}

	/// <summary>
	/// Stops every effect in both lists without returning them to the stack; the update loops
	/// recycle them on later frames because they are no longer playing.
	/// </summary>
	public void StopAllAudioSources()
	{
		foreach (var audio in _sfxAudios)
		{
			audio.loop = false;
			audio.clip = null;
			audio.Stop();
		}

		foreach (var audio in _sfxAlwaysAudios)
		{
			audio.loop = false;
			audio.clip = null;
			audio.Stop();
		}
	}

	private void ResumeAllActiveAudioSources()
	{
		foreach (var audio in _sfxAudios)
		{
			if (!audio.isPlaying && audio.clip != null)
			{
				audio.Play();
			}
		}
	}

	/// <summary>
	/// Clears the clip before pooling so an idle object holds no clip reference.
	/// </summary>
	private void PushToStackAndRemoveFromList(Audio audio, List<Audio> _sfxListToRemove)
	{
		audio.clip = null;
		_sfxStackAudioSources.Push(audio);
		_sfxListToRemove.Remove(audio);
	}

	/// <summary>
	/// Works like UpdateAudios but ignores the pause flag, so it also recycles effects that are
	/// paused at the time of the call.
	/// </summary>
	public void PushAllInactiveAudioSources()
	{
		for (int i = _sfxAudios.Count - 1; i > -1; i--)
		{
			if (!_sfxAudios[i].isPlaying)
			{
				PushToStackAndRemoveFromList(_sfxAudios[i], _sfxAudios);
			}
		}
	}

	/// <summary>
	/// Clips are kept, so calling PlayBGM with the same clip afterwards does nothing; ResumeBGM
	/// starts it again.
	/// </summary>
	public void StopBGM()
	{
		_bgmAudioSource.Stop();
        if(_additionalBGMAudioSource != null && _additionalBGMAudioSource.isPlaying)
        {
            _additionalBGMAudioSource.Stop();
        }
	}

	public void PauseBGM()
	{
		_bgmAudioSource.Pause();
	}

	public void ResumeBGM()
	{
		_bgmAudioSource.Play();
	}

	/// <summary>
	/// Cancels any delayed stitch and fade-down, then switches at once. Asking for the clip already
	/// loaded keeps it playing and leaves its volume scale and loop setting unchanged. Any
	/// additional track is stopped either way.
	/// </summary>
	public void PlayBGM(BgmAudioName clip, float volumeScale, bool isLoop = true)
	{
		StopBGMFadeStitchDelayed();

		if (_bgmAudioSource.clip != bgmAudioClips[(int)clip])
		{
			_bgmAudioSource.clip = bgmAudioClips[(int)clip];

			_bgmVolumeScale = volumeScale;
			_bgmAudioSource.volume = DemonRebellion.Instance.ConfigSettings.BGMVolume * _bgmVolumeScale;
			_bgmAudioSource.loop = isLoop;
			_bgmAudioSource.Play();
		}

        if (_additionalBGMAudioSource.isPlaying)
        {
            _additionalBGMAudioSource.Stop();
        }
	}

	/// <summary>
	/// Only queues the change, and Update fades the current track down before starting the new
	/// clip. The loop flag is set on the same source now, so it also applies to the new clip.
	/// </summary>
	public void PlayBGMFade(BgmAudioName clip, float volumeScale, bool isLoop = true)
	{
		StopBGMFadeStitchDelayed();

		if (_bgmAudioSource.clip != bgmAudioClips[(int)clip])
		{
			_fadeToThisClip = bgmAudioClips[(int)clip];
			_bgmVolumeScale = volumeScale;
			_bgmAudioSource.loop = isLoop;
			_isFadePlay = true;
		}

		if (_additionalBGMAudioSource.isPlaying)
		{
			_additionalBGMAudioSource.Stop();
		}
	}

	/// <summary>
	/// Reuses the fade-down with no target clip, so the main source ends silent but keeps its clip;
	/// FadeBGMVolumeToOriginal raises it again.
	/// </summary>
	public void FadeBGMVolumeTo0()
	{
		_fadeToThisClip = null;
		_isFadePlay = true;
	}

	/// <summary>
	/// Cancels any fade-down in progress and lets Update run the fade-up.
	/// </summary>
	public void FadeBGMVolumeToOriginal()
	{
		_isFadePlay = false;
		_isFadePlayIncrease = true;
	}

	/// <summary>
	/// Sets the main volume to zero and lets Update crossfade from whatever the additional source
	/// is playing into the given clip, which loops on the main source.
	/// </summary>
	public void PlayFadeStitchToBGM(BgmAudioName clip, float volumeScale)
	{
		StopBGMFadeStitchDelayed();

		_fadeToThisClip = bgmAudioClips[(int)clip];
		_bgmVolumeScale = volumeScale;
		_bgmAudioSource.volume = 0f;
		_bgmAudioSource.loop = true;
		_isFadePlayAdditional = true;
	}

	/// <summary>
	/// Queues a fade to clip followed by stitchClip: after the fade-down, Update starts clip on the
	/// main source and schedules stitchClip on the additional source near its end. A negative
	/// stitchVolScale, the default, reuses volumeScale. Nothing is queued if clip is already
	/// loaded.
	/// </summary>
	public void PlayBGMFadeStitch(BgmAudioName clip, float volumeScale, BgmAudioName stitchClip, float stitchVolScale = -1, float extraFadeDelay = 0)
	{
		StopBGMFadeStitchDelayed();
		
		if (_bgmAudioSource.clip != bgmAudioClips[(int)clip])
		{
			_fadeToThisClip = bgmAudioClips[(int)clip];
			_bgmVolumeScale = volumeScale;
			if(stitchVolScale < 0)
			{
				_additionalVolumeScale = volumeScale;
			}
			else
			{
				_additionalVolumeScale = stitchVolScale;
			}

			_bgmAudioSource.loop = true;
			_additionalBGMAudioSource.clip = bgmAudioClips[(int)stitchClip];
			_playAdditionalBGM = true;
			_isFadePlay = true;
			_extraFadeDelay = extraFadeDelay;

			// The main source must not loop, or it would keep playing over the stitch clip
			// scheduled for when it ends.
			SetBGMLoop(false);
		}
	}

	/// <summary>
	/// Saves the arguments and arms a timer, and Update calls PlayBGMFadeStitch when it fires. The
	/// delay is the current main clip's length minus howEarlyToPlayTheseBGMs plus
	/// extraWhenToPlayFadeStitch; for example, a 90-second clip with 5 early and 1 extra gives 86.
	/// A main clip must already be loaded.
	/// </summary>
	public void PlayBGMFadeStitchDelayed(BgmAudioName clip, float volumeScale, BgmAudioName stitchClip, float stitchVolScale = -1, float extraFadeDelay = 0, float extraWhenToPlayFadeStitch = 0, float howEarlyToPlayTheseBGMs = 0)
	{
		_delayedClip = clip;
		_delayedClipVolScale = volumeScale;
		_delayedStitchClip = stitchClip;
		_delayedStitchClipVolScale = stitchVolScale;
		_delayedExtraFadeDelay = extraFadeDelay;

		extraWhenToPlayFadeStitch += (_bgmAudioSource.clip.length - howEarlyToPlayTheseBGMs);

		// The timer object is created once and re-armed on later calls; it needs a non-empty name
		// for Update to tick it.
		if(_cdToPlayFadeStitch == null)
		{
			_cdToPlayFadeStitch = new WSGCooldown("FadeStitch", extraWhenToPlayFadeStitch, extraWhenToPlayFadeStitch);
		}
		else
		{
			_cdToPlayFadeStitch.ReInit("FadeStitch", extraWhenToPlayFadeStitch, extraWhenToPlayFadeStitch);
		}
	}
	
	/// <summary>
	/// Disarms the delayed stitch by clearing the timer's name and also cancels any fade-down. The
	/// BGM play methods call this first, so a new request overrides an older one.
	/// </summary>
	public void StopBGMFadeStitchDelayed()
	{
		if(_cdToPlayFadeStitch != null)
		{
			_cdToPlayFadeStitch.Name = string.Empty;
			_cdToPlayFadeStitch.SetCDToMax();
		}
		_isFadePlay = false;

	}

	/// <summary>
	/// Pauses the main track and plays clip on the additional source; Update unpauses the main
	/// track after the clip's length plus extraTimeToResumeOriginalBGM. A repeat request while the
	/// same clip is loaded is ignored.
	/// </summary>
	public void PlayTempBGM(BgmAudioName clip, float volumeScale, float extraTimeToResumeOriginalBGM)
	{
        if (_additionalBGMAudioSource.clip != bgmAudioClips[(int)clip])
        {
            _bgmAudioSource.Pause();

            _additionalVolumeScale = volumeScale;
            _additionalBGMAudioSource.clip = bgmAudioClips[(int)clip];
            _additionalBGMAudioSource.volume = DemonRebellion.Instance.ConfigSettings.BGMVolume * _additionalVolumeScale;

			float timeToResumeCD = _additionalBGMAudioSource.clip.length + extraTimeToResumeOriginalBGM;
			if(_cdToResumeOriginalBGM != null)
			{
				// Naming the timer after the clip makes it active for Update, which treats an
				// empty name as idle.
				_cdToResumeOriginalBGM.ReInit(clip.ToString(), timeToResumeCD, timeToResumeCD);
			}
			else
			{
				_cdToResumeOriginalBGM = new WSGCooldown(clip.ToString(), timeToResumeCD, timeToResumeCD);
			}

           _additionalBGMAudioSource.Play();
        }
	}

	public void SetBGMLoop(bool isLoop)
	{
		_bgmAudioSource.loop = isLoop;
	}

	/// <summary>
	/// Rescales both music sources by their stored multipliers; for example, 0.5 with a scale of
	/// 0.8 gives 0.4.
	/// </summary>
	public void ChangeBGMMasterVolume(float newVolume)
	{
		_bgmAudioSource.volume = newVolume * _bgmVolumeScale;
		_additionalBGMAudioSource.volume = newVolume * _additionalVolumeScale;
	}

	/// <summary>
	/// Returns the started Audio, or null if the same clip is still inside its cooldown. Cooldowns
	/// are looked up by enum name in the list that matches playThoughPause, so paused and unpaused
	/// play of the same clip have separate limits.
	/// </summary>
	public Audio PlaySFX(SfxAudioName clip, float volumeScale, bool playThoughPause = false, bool isLoop = false, bool applyReverb = false)
	{
		Audio sfx = null;

		WSGCooldown cd = null;
		bool canPlayNewSound = true;

		if (!playThoughPause)
		{
			foreach (WSGCooldown currCD in _sfxCoolDowns)
			{
				if (currCD.Name.Equals(clip.ToString()))
				{
					cd = currCD;
					
					if(currCD.IsReady())
					{
						cd.SetCDToMax();
					}
					else
					{
						canPlayNewSound = false;
					}

					break;
				}
			}
		}
		else
		{
			foreach (WSGCooldown currCD in _sfxAlwaysUpdateCoolDowns)
			{
				if (currCD.Name.Equals(clip.ToString()))
				{
					cd = currCD;
					
					if(currCD.IsReady())
					{
						cd.SetCDToMax();
					}
					else
					{
						canPlayNewSound = false;
					}
					
					break;
				}
			}
		}

		// Reached when this clip has no cooldown or its cooldown was ready and has just been
		// restarted.
		if (cd == null || (canPlayNewSound && cd != null))
		{
			// When the stack is empty, the pool grows by GROW_SIZE child objects; pooled objects
			// are not destroyed, so the pool only grows.
			if (_sfxStackAudioSources.Count == 0)
			{
				// Add more audio sources to audio manager since we ran out already
				for (int i = 0; i < GROW_SIZE; i++)
				{
					GameObject go = new GameObject("Audio", typeof(Audio));
					Audio newAudio = go.GetComponent<Audio>();
				
					go.transform.parent = gameObject.transform;
					go.transform.localPosition = Vector3.zero;
				
					_sfxStackAudioSources.Push(newAudio);
				}
			}

			sfx = _sfxStackAudioSources.Pop();

			// Each reused object is reset by Init and gets _sfxMasterVolume times volumeScale, so
			// a master of 0.6 and a scale of 0.5 give 0.3. Muted effects still start, so
			// ChangeSFXMasterVolume can unmute them.
			sfx.Init(applyReverb);
			sfx.clip = sfxClips[(int)clip];
			sfx.loop = isLoop;
			sfx.mute = _isSFXMute;
			sfx.volume = _sfxMasterVolume * volumeScale;

			// An ordinary effect requested during pause is not started; it stays in _sfxAudios
			// with its clip, and ResumeAllActiveAudioSources starts it when the game unpauses.
			if (!DemonRebellion.Instance.IsPaused && !playThoughPause || playThoughPause)
			{
				sfx.Play();
			}

			if (!playThoughPause)
			{
				_sfxAudios.Add(sfx);
			}
			else
			{
				_sfxAlwaysAudios.Add(sfx);
			}

			// A clip with no cooldown first takes over any ready cooldown in the matching list by
			// renaming it, and only otherwise adds a new one built with 0.05.
			if (cd == null)
			{
				bool added = false;
				if (!playThoughPause)
				{
					foreach (var currCD in _sfxCoolDowns)
					{
						if (currCD.IsReady())
						{
							currCD.Name = clip.ToString();
							currCD.SetCDToMax();
							added = true;
							break;
						}
					}
				}
				else
				{
					foreach (var currCD in _sfxAlwaysUpdateCoolDowns)
					{
						if (currCD.IsReady())
						{
							currCD.Name = clip.ToString();
							currCD.SetCDToMax();
							added = true;
							break;
						}
					}
				}

				if (!added)
				{
					cd = new WSGCooldown(clip.ToString(), 0.05f, 0.05f);

					if (!playThoughPause)
					{
						_sfxCoolDowns.Add(cd);
					}
					else
					{
						_sfxAlwaysUpdateCoolDowns.Add(cd);
					}
				}
			}
		}

		return sfx;
	}

	/// <summary>
	/// Reports whether any ordinary effect holds a clip with exactly this name; the length test
	/// rejects most names before the string comparison. Always-audible effects are not searched.
	/// </summary>
	public bool CheckAudio(string nameOfAudioClip)
	{
		foreach (Audio audio in _sfxAudios)
		{
			if (audio.clip != null && audio.clip.name.Length == nameOfAudioClip.Length && audio.clip.name.Equals(nameOfAudioClip))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Turns looping off so the effect cannot restart, then fades it out through the coroutine; the
	/// update loops recycle it once it stops.
	/// </summary>
	public void FadeSFX(Audio audio, float seconds)
	{
		audio.loop = false;
		StartCoroutine(FadeSFXCoroutine(audio, seconds));
	}

	/// <summary>
	/// Returns 0 and logs a message when no main clip is loaded.
	/// </summary>
	public float GetBGMLength()
	{
		if (_bgmAudioSource != null && _bgmAudioSource.clip != null)
		{
			return _bgmAudioSource.clip.length;
		}

		print("No BGM found.");
		return 0;
	}

	/// <summary>
	/// Uses the starting volume so each step is the same size: 0.6 over 2 seconds drops by 0.3 per
	/// second. The loop also ends if the Audio object is destroyed.
	/// </summary>
	IEnumerator FadeSFXCoroutine(Audio audio, float seconds)
	{
		float volume = audio.volume;
		while (audio != null)
		{
			if (audio.volume <= 0)
			{
				audio.volume = 0;
				audio.Stop();
				break;
			}

			audio.volume -= volume / seconds * Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// Zero mutes effects but keeps the previous master volume, so unmuting later rescales from
	/// that value. Each live effect keeps its own scale: 0.3 at master 0.6 becomes 0.4 at master
	/// 0.8.
	/// </summary>
	public void ChangeSFXMasterVolume(float newVolume)
	{
		float oldVolume = _sfxMasterVolume;

		if (newVolume == 0)
		{
			_isSFXMute = true;
		}
		else
		{
			_sfxMasterVolume = newVolume;
			_isSFXMute = false;
		}

		foreach(Audio audio in _sfxAudios)
		{
			if (_isSFXMute)
			{
				audio.mute = true;
			}
			else
			{
				audio.mute = false;
				audio.volume = _sfxMasterVolume * (audio.volume / oldVolume);
			}
		}

		foreach (Audio audio in _sfxAlwaysAudios)
		{
			if (_isSFXMute)
			{
				audio.mute = true;
			}
			else
			{
				audio.mute = false;
				audio.volume = _sfxMasterVolume * (audio.volume / oldVolume);
			}
		}
	}

	/// <summary>
	/// Matches names without regard to case by scanning values from 0 up to the enum's length,
	/// which relies on the values running without gaps from 0. An unknown name logs an error and
	/// returns sfx_bomb_darkness, value 0.
	/// </summary>
	public static SfxAudioName GetSFXAudioNameEnum(string audioName)
	{
		for(int i = 0; i < WSGUtility.GetEnumLength(typeof(SfxAudioName)); i++)
		{
			if(((SfxAudioName)i).ToString().ToUpper().Equals(audioName.ToUpper()))
			{
				return (SfxAudioName)i;
			}			
		}

		Debug.LogError("Cannot find SFX: " + audioName + ". Returning SfxAudioName.sfx_bomb_darkness. Fix this.");
		return SfxAudioName.sfx_bomb_darkness;
	}
}
