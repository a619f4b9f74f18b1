// Stands in for the engine's particle systems, quality settings and the typed component shortcuts (renderer, collider, animation, ...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Particles are not simulated one by one: the system tracks how long its last emitted particle lives.
	public partial class ParticleSystem : Behaviour
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float playbackSpeed = 1f;
		public float startLifetime = 5f;
		public float startDelay;
		public float time;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float lastParticleLeft;

		public bool isPlaying { get { return playing && !paused; } }

		List<ParticleSystem> Tree(bool withChildren)
		{
			List<ParticleSystem> list = new List<ParticleSystem> { this };
			if (withChildren)
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) list.Add(p);
			return list;
		}

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Tree(withChildren)) {
				if (!p.isActiveAndEnabled) continue;
				if (!p.paused) p.time = 0f;
				p.playing = true;
				p.paused = false;
			}
		}

		public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Tree(withChildren)) { p.playing = false; p.paused = false; } }
		public void Pause(bool withChildren = true) { foreach (ParticleSystem p in Tree(withChildren)) if (p.playing || p.lastParticleLeft > 0f) p.paused = true; }
		public void Clear(bool withChildren = true) { foreach (ParticleSystem p in Tree(withChildren)) p.lastParticleLeft = 0f; }

		public bool IsAlive(bool withChildren = true)
		{
			foreach (ParticleSystem p in Tree(withChildren)) if (p.playing || p.paused || p.lastParticleLeft > 0f) return true;
			return false;
		}

		void OnEnable() { if (playOnAwake && !playing) Play(false); }
		void OnDisable() { playing = paused = false; lastParticleLeft = 0f; }

		void Update()
		{
			if (paused) return;
			float dt = Time.deltaTime * playbackSpeed;
			if (lastParticleLeft > 0f) lastParticleLeft = Mathf.Max(0f, lastParticleLeft - dt);
			if (!playing) return;
			time += dt;
			bool emitting = loop || time < startDelay + duration;
			if (emitting && enableEmission && time >= startDelay) lastParticleLeft = startLifetime;
			if (loop && duration > 0f && time >= startDelay + duration) time -= duration;
			if (!emitting && lastParticleLeft <= 0f) { playing = false; time = 0f; }
		}
	}

	public static class QualitySettings
	{
		/// <summary>
		/// A fixed list of eight level names in this stub; in Unity the names come from the
		/// project's quality settings.
		/// </summary>
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic", "Low", "High" };
		static int level = 7;

		/// <summary>
		/// Only clamps and stores the index here; Unity also applies the chosen level's rendering
		/// settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}

	public partial class Component
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public partial class GameObject
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	static class EngineRest
	{
		// Calls a parameterless message on every behaviour of the object (also when it is inactive).
		internal static void Call(GameObject go, string name)
		{
			foreach (Component c in go.GetComponents(typeof(MonoBehaviour))) {
				IEnumerator r = Engine.Call(c, name) as IEnumerator;
				if (r != null && go.activeInHierarchy) ((MonoBehaviour)c).StartCoroutine(r);
			}
		}
	}
}
