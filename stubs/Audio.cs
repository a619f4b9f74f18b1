// Stands in for the engine's audio: sources keep time against their clip's length, and every sound that starts is printed as "sound: NAME".
using System;

namespace UnityEngine
{
	public partial class AudioClip : Object
	{
		// Settable here: a clip is a name and a length in seconds.
		public float length = 1f;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public partial class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool ignoreListenerPause;
		public float time;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float oneShotLeft;

		public bool isPlaying { get { return (playing && !paused) || oneShotLeft > 0f; } }

		internal static void Announce(AudioSource source, AudioClip clip)
		{
			if (clip == null || source.mute || (AudioListener.pause && !source.ignoreListenerPause)) return;
			Console.WriteLine("sound: " + clip.name);
		}

		public void Play()
		{
			if (clip == null || !isActiveAndEnabled) return;
			playing = true;
			paused = false;
			time = 0f;
			Announce(this, clip);
		}

		public void Stop() { playing = false; paused = false; time = 0f; oneShotLeft = 0f; }
		public void Pause() { if (playing) paused = true; }
		public void UnPause() { paused = false; }

		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		void OnDisable() { Stop(); }

		void Update()
		{
			if (AudioListener.pause && !ignoreListenerPause) return;
			float dt = Time.unscaledDeltaTime;
			if (oneShotLeft > 0f) oneShotLeft = Mathf.Max(0f, oneShotLeft - dt);
			if (!playing || paused || clip == null) return;
			// Time always counts up at the absolute pitch, so a negative pitch runs forward here;
			// Unity plays the clip in reverse for a negative pitch.
			time += dt * Mathf.Abs(pitch);
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else { playing = false; time = 0f; }
		}
	}
}
