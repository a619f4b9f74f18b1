using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes as the editor's scene files would hold them, built in code: level 0 (what lives
/// through the whole game: the GUI, the managers, music and lights), level 1 (the main menu's
/// empty scene) and level 2 (the game with the monster). Only what the scripts look up by name,
/// reference in their inspector fields or walk is built.
/// </summary>
static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterLevel(0, BuildLevel0);
		Engine.RegisterLevel(1, () => { });
		Engine.RegisterLevel(2, BuildLevel2);
	}

	// ---- helpers ----

	/// <summary>A new object under parent (local pose zero), with the given components.</summary>
	static GameObject Obj(string name, GameObject parent, params Type[] comps)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		foreach (Type t in comps) go.AddComponent(t);
		return go;
	}

	static GameObject Obj(string name, GameObject parent, Vector3 localPos, params Type[] comps)
	{
		GameObject go = Obj(name, parent, comps);
		go.transform.localPosition = localPos;
		return go;
	}

	static T Get<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject Scaled(GameObject go, float x, float y, float z)
	{
		go.transform.localScale = new Vector3(x, y, z);
		return go;
	}

	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	static void SetLayer(GameObject go, Layers layer) { SetLayer(go, (int)layer); }

	static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform t in go.transform) SetLayer(t.gameObject, layer);
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider b = Get<BoxCollider>(go);
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>A leaf object that is seen: a mesh renderer whose unit box is scaled to size.</summary>
	static GameObject Mesh(string name, GameObject parent, Vector3 localPos, Vector3 size, Material mat = null)
	{
		GameObject go = Obj(name, parent, localPos, typeof(MeshFilter), typeof(MeshRenderer));
		go.transform.localScale = size;
		if (mat != null) go.GetComponent<MeshRenderer>().sharedMaterial = mat;
		return go;
	}

	static readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();

	static Material Mat(string name)
	{
		Material m;
		if (materials.TryGetValue(name, out m) && m != null) return m;
		m = new Material(Shader.Find("Diffuse"));
		m.name = name;
		materials[name] = m;
		return m;
	}

	static Material Mat(string name, Color color)
	{
		Material m = Mat(name);
		m.color = color;
		return m;
	}

	static AnimationClip Clip(string name, float length)
	{
		AnimationClip c = new AnimationClip();
		c.name = name;
		c.length = length;
		return c;
	}

	/// <summary>Adds the clips to the object's Animation (created if missing); the first is its default clip.</summary>
	static Animation Clips(GameObject go, params AnimationClip[] clips)
	{
		Animation a = Get<Animation>(go);
		foreach (AnimationClip c in clips) {
			if (c == null) continue;
			a.AddClip(c, c.name);
			if (a.clip == null) a.clip = c;
		}
		return a;
	}

	/// <summary>A curve through the given (time, value) pairs.</summary>
	static AnimationCurve Curve(params float[] tv)
	{
		Keyframe[] keys = new Keyframe[tv.Length / 2];
		for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(tv[i * 2], tv[i * 2 + 1]);
		return new AnimationCurve(keys);
	}

	static AnimationCurve Smooth() { return Curve(0, 0, 0.5f, 0.5f, 1, 1); }

	static AnimationCurve Bell() { return Curve(0, 0, 0.5f, 1, 1, 0); }

	static GameObject Asset(GameObject go)
	{
		Engine.MakeAsset(go);
		return go;
	}
}
