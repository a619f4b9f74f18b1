// Stands in for the sound kit's SoundManager: sound effects played through the engine's AudioSources, with mute and pause.
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{
	static GameObject host;
	static readonly List<AudioSource> sources = new List<AudioSource>();
	static readonly List<AudioSource> pausedSources = new List<AudioSource>();
	static bool mutedSFX;
	static bool paused;

	public static AudioClip Load(string clipname)
	{
		return Resources.Load(clipname) as AudioClip;
	}

	public static AudioSource PlaySFX(AudioClip clip, float volume = 1f, float pitch = 1f)
	{
		if (clip == null) return null;
		if (host == null) {
			host = new GameObject("SoundManager");
			Object.DontDestroyOnLoad(host);
		}
		AudioSource source = null;
		foreach (AudioSource s in host.GetComponents<AudioSource>())
			if (!s.isPlaying && !pausedSources.Contains(s)) {
				source = s;
				break;
			}
		if (source == null) source = host.AddComponent<AudioSource>();
		return Play(source, clip, false, volume, pitch);
	}

	public static AudioSource PlaySFX(GameObject ob, AudioClip clip, bool looping = false, float volume = 1f, float pitch = 1f)
	{
		if (ob == null || clip == null) return null;
		AudioSource source = ob.GetComponent<AudioSource>();
		if (source == null) source = ob.AddComponent<AudioSource>();
		return Play(source, clip, looping, volume, pitch);
	}

	static AudioSource Play(AudioSource source, AudioClip clip, bool looping, float volume, float pitch)
	{
		sources.RemoveAll(s => s == null);
		if (!sources.Contains(source)) sources.Add(source);
		pausedSources.Remove(source);
		source.playOnAwake = false;
		source.clip = clip;
		source.loop = looping;
		source.volume = volume;
		source.pitch = pitch;
		source.mute = mutedSFX;
		if (paused) source.Stop();
		else source.Play();
		return source;
	}

	public static void StopSFXObject(GameObject ob)
	{
		if (ob == null) return;
		AudioSource source = ob.GetComponent<AudioSource>();
		if (source == null) return;
		pausedSources.Remove(source);
		source.Stop();
	}

	public static bool MuteSFX(bool aval)
	{
		mutedSFX = aval;
		sources.RemoveAll(s => s == null);
		foreach (AudioSource s in sources) s.mute = aval;
		return mutedSFX;
	}

	public static void Pause()
	{
		if (paused) return;
		paused = true;
		sources.RemoveAll(s => s == null);
		foreach (AudioSource s in sources)
			if (s.isPlaying) {
				s.Pause();
				pausedSources.Add(s);
			}
	}

	public static void UnPause()
	{
		paused = false;
		foreach (AudioSource s in pausedSources)
			if (s != null) s.UnPause();
		pausedSources.Clear();
	}
}
