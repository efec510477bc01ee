using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One source for the music and a pool of sources for the effects, each reused once it is idle.
/// </summary>
public class OGAudioMgr : MonoBehaviour
{
	AudioSource bgmSource;
	List<AudioSource> sfxSources = new List<AudioSource>();

	void Awake()
	{
		bgmSource = gameObject.AddComponent<AudioSource>();
	}

	public void PlayBgm(AudioClip clip, bool loop)
	{
		bgmSource.clip = clip;
		bgmSource.loop = loop;
		bgmSource.Play();
	}

	public void SetBGMVolume(float volume)
	{
		bgmSource.volume = volume;
	}

	public void PauseBgm()
	{
		bgmSource.Pause();
	}

	/// <summary>
	/// args are name/value pairs: "pitch", "volume" and "delay" take a float, "loop" a bool.
	/// </summary>
	public void PlaySfx(AudioClip clip, params object[] args)
	{
		if(!God.ds.GameDb.soundEnabled) return;

		float pitch = 1f;
		float volume = 1f;
		float delay = 0f;
		bool loop = false;
		for(int i = 0; i + 1 < args.Length; i += 2)
		{
			string name = (string)args[i];
			if(name == "pitch") pitch = (float)args[i + 1];
			else if(name == "volume") volume = (float)args[i + 1];
			else if(name == "delay") delay = (float)args[i + 1];
			else if(name == "loop") loop = (bool)args[i + 1];
		}

		AudioSource source = null;
		foreach(AudioSource s in sfxSources)
		{
			// A looping clip that already loops is left alone, so PlayBGM can run again.
			if(loop && s.loop && s.clip == clip && s.isPlaying) return;
			if(source == null && !s.isPlaying) source = s;
		}

		if(source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
			sfxSources.Add(source);
		}

		source.clip = clip;
		source.pitch = pitch;
		source.volume = volume;
		source.loop = loop;
		if(delay > 0f)
			source.PlayDelayed(delay);
		else
			source.Play();
	}
}
