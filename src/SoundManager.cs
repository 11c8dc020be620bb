using UnityEngine;

/// <summary>
/// BGM, voice and sound effects of a scene. The object's first AudioSource plays the BGM; voice
/// and SE get sources of their own. An index with no clip plays nothing.
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	/// <summary>Named sound effects, on SE slots the scripts' literal indices (3-11) leave free.</summary>
	public enum SE_ENUM
	{
		BUTTON_TOUCH = 0,
		BUTTON_SELECT = 1,
		JUMP = 2,
		RANKING_RESET = 12,
		DIALOG_OPEN = 13,
	}

	public AudioClip[] BGM;
	public AudioClip[] Voice;
	public AudioClip[] SE;
	public SoundVolume volume = new SoundVolume();

	private AudioSource bgmSource;
	private AudioSource voiceSource;
	private AudioSource seSource;

	void Awake()
	{
		bgmSource = GetComponent<AudioSource>();
		if (bgmSource == null)
		{
			bgmSource = gameObject.AddComponent<AudioSource>();
		}
		voiceSource = gameObject.AddComponent<AudioSource>();
		seSource = gameObject.AddComponent<AudioSource>();
	}

	public void PlayBGM(int index)
	{
		// BGM loops until a caller says otherwise.
		bgmSource.loop = true;
		Play(bgmSource, BGM, index, volume.BGM);
	}

	public void PlayVoice(int index)
	{
		Play(voiceSource, Voice, index, volume.Voice);
	}

	public void PlaySE(int index)
	{
		Play(seSource, SE, index, volume.SE);
	}

	/// <summary>Plays over whatever the SE source is playing.</summary>
	public void PlaySEOneShot(int index)
	{
		AudioClip clip = Clip(SE, index);
		if (clip != null)
		{
			seSource.volume = volume.SE;
			seSource.mute = volume.Mute;
			seSource.PlayOneShot(clip);
		}
	}

	private void Play(AudioSource source, AudioClip[] clips, int index, float clipVolume)
	{
		AudioClip clip = Clip(clips, index);
		if (clip == null)
		{
			return;
		}
		source.clip = clip;
		source.volume = clipVolume;
		source.mute = volume.Mute;
		source.Play();
	}

	private static AudioClip Clip(AudioClip[] clips, int index)
	{
		if (clips == null || index < 0 || index >= clips.Length)
		{
			return null;
		}
		return clips[index];
	}
}
