/*
 * Wraps an AudioSource and an AudioReverbFilter on the same GameObject, forwarding playback
 * controls to the source and configuring reverb from the game's global config settings. Init must
 * run before use unless both components were assigned beforehand.
 */
using UnityEngine;

public class Audio : MonoBehaviour
{
	public AudioSource audioSource;
	public AudioReverbFilter reverbFilter;

	/// <summary>
	/// These properties forward straight to audioSource, so they fail if Init has not run and no
	/// source was assigned.
	/// </summary>
	public AudioClip clip
	{
		get { return audioSource.clip; }
		set { audioSource.clip = value; }
	}

	public float volume
	{
		get { return audioSource.volume; }
		set { audioSource.volume = value; }
	}

	public bool isPlaying
	{
		get { return audioSource.isPlaying; }
	}

	public bool loop
	{
		get { return audioSource.loop; }
		set { audioSource.loop = value; }
	}

	public bool mute
	{
		get { return audioSource.mute; }
		set { audioSource.mute = value; }
	}

	/// <summary>
	/// Adds a component only when its field is empty, so components assigned beforehand are reused.
	/// Passing false switches reverb off instead of reading the config.
	/// </summary>
	public void Init(bool applyReverb)
	{
		if (audioSource == null) {
			audioSource = gameObject.AddComponent<AudioSource> ();
		}

		if (reverbFilter == null) {
			reverbFilter = gameObject.AddComponent<AudioReverbFilter> ();
		}

		if (applyReverb) {
			UpdateReverbFilter ();
		} else {
			reverbFilter.reverbPreset = AudioReverbPreset.Off;
		} 
	}

	/// <summary>
	/// Sets the preset from the stored config value cast to AudioReverbPreset. The fourteen
	/// individual reverb values are copied from the config only for the User preset.
	/// </summary>
	public void UpdateReverbFilter()
	{
		WSDCWSettings configSettings = DemonRebellion.Instance.ConfigSettings;

		reverbFilter.reverbPreset = (AudioReverbPreset)configSettings.audioReverbPreset;
		if (reverbFilter.reverbPreset == AudioReverbPreset.User) {
			reverbFilter.dryLevel = configSettings.audioReverb_DryLevel;
			reverbFilter.room = configSettings.audioReverb_Room;
			reverbFilter.roomHF = configSettings.audioReverb_RoomHF;
			reverbFilter.roomLF = configSettings.audioReverb_RoomLF;
			reverbFilter.decayTime = configSettings.audioReverb_DecayTime;
			reverbFilter.decayHFRatio = configSettings.audioReverb_DecayHFRatio;
			reverbFilter.reflectionsLevel = configSettings.audioReverb_ReflectionsLevel;
			reverbFilter.reflectionsDelay = configSettings.audioReverb_ReflectionsDelay;
			reverbFilter.reverbLevel = configSettings.audioReverb_ReverbLevel;
			reverbFilter.reverbDelay = configSettings.audioReverb_ReverbDelay;
			reverbFilter.hfReference = configSettings.audioReverb_HF_Reference;
			reverbFilter.lfReference = configSettings.audioReverb_LF_Reference;
			reverbFilter.diffusion = configSettings.audioReverb_Diffusion;
			reverbFilter.density = configSettings.audioReverb_Density;
		}
	}

	public void Play()
	{
		audioSource.Play ();
	}

	public void Stop()
	{
		audioSource.Stop ();
	}

	public void Pause()
	{
		audioSource.Pause ();
	}
}
