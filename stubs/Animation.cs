// Stands in for the engine's legacy animation: clips are a name and a length, states run on time only (no keyframes).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public partial class AnimationClip : Object
	{
		// Settable here so that scene builders can give a clip its length.
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationClip() { name = ""; }
	}

	public partial class AnimationState
	{
		public Animation animation;
		public AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1f;
		public float weight;
		public int layer;
		public bool enabled;
		public AnimationBlendMode blendMode = AnimationBlendMode.Blend;
		public WrapMode wrapMode;
		internal float fadeTarget = -1f, fadeRate;

		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }

		internal void Stop() { enabled = false; time = 0f; weight = 0f; fadeTarget = -1f; }
	}

	public partial class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		[SerializeField] List<string> m_ClipNames = new List<string>();
		[NonSerialized] List<AnimationState> states;

		List<AnimationState> States {
			get {
				if (states == null) {
					states = new List<AnimationState>();
					for (int i = 0; i < m_Clips.Count; i++) MakeState(m_Clips[i], m_ClipNames[i]);
					if (clip != null && this[clip.name] == null) MakeState(clip, clip.name);
				}
				return states;
			}
		}

		AnimationState MakeState(AnimationClip c, string newName)
		{
			AnimationState s = new AnimationState { animation = this, clip = c, name = newName, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
			states.Add(s);
			return s;
		}

		public AnimationState this[string name] {
			get {
				foreach (AnimationState s in States) if (s.name == name) return s;
				return null;
			}
		}

		public IEnumerator GetEnumerator() { return new List<AnimationState>(States).GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			RemoveClip(newName);
			m_Clips.Add(clip);
			m_ClipNames.Add(newName);
			MakeState(clip, newName);
		}

		public void RemoveClip(string clipName)
		{
			States.RemoveAll(s => s.name == clipName);
			int j = m_ClipNames.IndexOf(clipName);
			if (j >= 0) { m_Clips.RemoveAt(j); m_ClipNames.RemoveAt(j); }
		}

		public bool isPlaying { get { foreach (AnimationState s in States) if (s.enabled) return true; return false; } }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name, PlayMode.StopSameLayer); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in States)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.Stop();
			s.enabled = true;
			s.weight = 1f;
			s.fadeTarget = -1f;
			return true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null) return;
			if (fadeLength <= 0f) { Play(animation, mode); return; }
			foreach (AnimationState o in States)
				if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.fadeTarget = 0f; o.fadeRate = 1f / fadeLength; }
			if (!s.enabled) s.weight = 0f;
			s.enabled = true;
			s.fadeTarget = 1f;
			s.fadeRate = 1f / fadeLength;
		}

		public void Stop() { foreach (AnimationState s in States) s.Stop(); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.Stop(); }
		public void Rewind() { foreach (AnimationState s in States) s.time = 0f; }
		/// <summary>
		/// Does nothing in this stub, whereas Unity's Sample applies the current states' poses at
		/// once.
		/// </summary>
		public void Sample() { }

		void Start()
		{
			if (playAutomatically && clip != null && !isPlaying) Play();
		}

		void Update()
		{
			float dt = Time.deltaTime;
			foreach (AnimationState s in States) {
				if (!s.enabled) continue;
				if (s.fadeTarget >= 0f) {
					s.weight = Mathf.MoveTowards(s.weight, s.fadeTarget, s.fadeRate * dt);
					if (s.weight == s.fadeTarget) {
						if (s.fadeTarget == 0f) { s.Stop(); continue; }
						s.fadeTarget = -1f;
					}
				}
				if (s.speed == 0f) continue;
				s.time += dt * s.speed;
				float len = s.length;
				if (s.time >= 0f && s.time <= len) continue;
				// PingPong wraps back to the start here, just like Loop. In Unity, PingPong plays
				// the clip forward and then backward.
				if ((s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) && len > 0f) s.time = ((s.time % len) + len) % len;
				else if (s.wrapMode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0f, len);
				else s.Stop();
			}
		}
	}

	public partial class GameObject
	{
		// Clips hold no keyframes here, so sampling one leaves the pose as it is.
		public void SampleAnimation(AnimationClip clip, float time) { }
	}
}
