/*
 * Builds the bug, storage cell, transformer, coin and coin-gain prefabs in code, each on first
 * request; later calls return the object cached in its static field. Most builders create a root
 * object with its main component, add child meshes, particle objects or labels, and wire them into
 * that component. Each then sets the root's layer and passes it through Asset before caching the
 * result. The bug builder also builds the eye prefab, four six-color material sets and eight
 * flight clips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs (assets): the bug with its eye and particle systems, the storage cell, transformer
/// and coin, and the coin-gain effect. Built once, kept through level loads.
/// </summary>
static partial class Scenes
{
	static GameObject bugPrefab, cellPrefab, transformerPrefab, coinPrefab, coinGainPrefab;

	/// <summary>
	/// Index 5 repeats index 0's name, in step with the sixth color in BugMaterials, which is also
	/// green.
	/// </summary>
	static readonly string[] colorNames = { "Green", "Orange", "Purple", "Blue", "Red", "Green" };

	/// <summary>
	/// Passes Mat the name "Bug" + kind + "_" + color with its color; for example, kind "Fur" and i
	/// = 1 give "BugFur_Orange" with (1, 0.55, 0).
	/// </summary>
	static Material[] BugMaterials(string kind)
	{
		Color[] colors = { Color.green, new Color(1, 0.55f, 0, 1), new Color(0.6f, 0.2f, 0.8f, 1), Color.blue, Color.red, Color.green };
		Material[] mats = new Material[6];
		for (int i = 0; i < 6; i++) mats[i] = Mat("Bug" + kind + "_" + colorNames[i], colors[i]);
		return mats;
	}

	/// <summary>
	/// Makes a one-shot system that waits to be played: no loop, no play on awake, and particles
	/// live as long as the whole run. The bug's hit bursts get a DestroyShuriken, but its flying
	/// trails do not.
	/// </summary>
	static GameObject Particles(string name, float duration, bool destroyWhenDone)
	{
		GameObject p = Obj(name, null, typeof(ParticleSystem));
		ParticleSystem ps = p.GetComponent<ParticleSystem>();
		ps.duration = duration;
		ps.loop = false;
		ps.playOnAwake = false;
		ps.startLifetime = duration;
		if (destroyWhenDone) p.AddComponent<DestroyShuriken>();
		return Asset(p);
	}

	static GameObject BuildBugPrefab()
	{
		// Cached after the first build, so the eye, materials and clips are made only once.
		if (bugPrefab) return bugPrefab;
		GameObject eye = Obj("BugEye", null, typeof(BugzEye));
		BugzEye be = eye.GetComponent<BugzEye>();
		be.eyeball = Mesh("Eyeball", eye, Vector3.zero, Vector3.one * 0.3f);
		be.eyelidTop = Mesh("Eyelid_Top", eye, V(0, 0.05f, 0), V(0.32f, 0.16f, 0.32f));
		be.eyelidBottom = Mesh("Eyelid_Bottom", eye, V(0, -0.05f, 0), V(0.32f, 0.16f, 0.32f));
		SetLayer(eye, Layers.Bugs);
		// The eye has no parent and becomes its own asset; the bug refers to it only through
		// eyePrefab.
		Asset(eye);

		GameObject bug = Obj("Bug", null, typeof(Bug), typeof(SphereCollider), typeof(AudioSource));
		bug.GetComponent<SphereCollider>().radius = 0.5f;
		bug.GetComponent<AudioSource>().playOnAwake = false;
		Bug b = bug.GetComponent<Bug>();
		// The flat body starts in use, while the 3D body is created inactive.
		b.bodyIs3D = false;
		b.bugBody = Inactive(Mesh("Body", bug, Vector3.zero, Vector3.one * 0.8f));
		b.bugBodyPln = Mesh("BodyPln", bug, Vector3.zero, V(1, 1, 0.05f));
		b.wings = new[] { Mesh("Wing_L", bug, V(0.45f, 0.2f, 0.1f), V(0.5f, 0.3f, 0.02f)), Mesh("Wing_R", bug, V(-0.45f, 0.2f, 0.1f), V(0.5f, 0.3f, 0.02f)) };
		b.glow = Inactive(Mesh("Glow", bug, V(0, 0, 0.05f), V(1.4f, 1.4f, 0.01f)));
		GameObject c = Obj("EyeNull_C", bug, V(0, 0.15f, -0.1f));
		GameObject l = Obj("EyeNull_L", bug, V(0.18f, 0.15f, -0.1f));
		GameObject r = Obj("EyeNull_R", bug, V(-0.18f, 0.15f, -0.1f));
		// eye types: 0 small, 1 small with lashes, 2 small with ring (pair), 3 big, 4 big with ring (pair)
		b.eyeTypes = new List<EyeTypes>();
		// Five eye types by index: 0, 1 and 3 use the centre null, and 2 and 4 use the left and
		// right pair.
		foreach (GameObject[] nulls in new[] { new[] { c }, new[] { c }, new[] { l, r }, new[] { c }, new[] { l, r } }) {
			EyeTypes t = new EyeTypes();
			t.eyeNulls.AddRange(nulls);
			b.eyeTypes.Add(t);
		}
		b.eyePrefab = eye;
		b.bugMtls = BugMaterials("");
		b.bugFurMtls = BugMaterials("Fur");
		b.bugPlnMtlsN1 = BugMaterials("PlnN1");
		b.bugPlnMtlsN2 = BugMaterials("PlnN2");
		List<AnimationClip> paths = new List<AnimationClip>();
		// Clips 1 to 8 are added without autoplay, and clip 1 becomes the default flying
		// animation.
		for (int i = 1; i <= 8; i++) paths.Add(FlyClip(i));
		Clips(bug, paths.ToArray()).playAutomatically = false;
		b.flyingAnim = paths[0];
		b.flyingAnimSpeed = 1;
		b.flyingPtSmall = Particles("FlyingParticles_S", 1, false);
		b.flyingPtMedium = Particles("FlyingParticles_M", 1, false);
		b.flyingPtLarge = Particles("FlyingParticles_L", 1, false);
		b.hitPtSmall = Particles("HitParticles_S", 0.5f, true);
		b.hitPtMedium = Particles("HitParticles_M", 0.5f, true);
		b.hitPtLarge = Particles("HitParticles_L", 0.5f, true);
		SetLayer(bug, Layers.Bugs);
		return bugPrefab = Asset(bug);
	}

	static GameObject BuildCellPrefab()
	{
		if (cellPrefab) return cellPrefab;
		GameObject cell = Obj("BugCell", null, typeof(GUI_BugCell));
		cell.layer = (int)Layers.GuiBugs;
		return cellPrefab = Asset(cell);
	}

	static GameObject BuildTransformerPrefab()
	{
		if (transformerPrefab) return transformerPrefab;
		GameObject tr = Obj("BugTransformer", null, typeof(GUI_BugTransformer));
		tr.layer = (int)Layers.GuiBugs;
		GameObject vis = Mesh("Visibility", tr, Vector3.zero, V(0.3f, 0.3f, 0.01f));
		// The transformer and its visibility mesh refer to each other, and both links are set
		// here.
		vis.AddComponent<GUI_BugVisibility>().myTransformer = tr.GetComponent<GUI_BugTransformer>();
		tr.GetComponent<GUI_BugTransformer>().visibilator = vis.GetComponent<GUI_BugVisibility>();
		return transformerPrefab = Asset(tr);
	}

	static GameObject BuildCoinPrefab()
	{
		if (coinPrefab) return coinPrefab;
		GameObject coin = Obj("BugCoin", null, typeof(GUI_BugCoin));
		coin.layer = (int)Layers.GuiBugs;
		GUI_BugCoin bc = coin.GetComponent<GUI_BugCoin>();
		GameObject mesh = Mesh("CoinMesh", coin, V(0, 0, 0.1f), V(0.5f, 0.5f, 0.01f), Mat("BugCoin"));
		// Scales the coin's X from 0.5 down to 0, while the glow below grows from 0.6 to 1.2.
		TweenScale spin = Tween<TweenScale>(mesh, 0, 0.3f);
		spin.to = V(0, 0.5f, 0.01f);
		spin.from = V(0.5f, 0.5f, 0.01f);
		bc.myCoinTween = mesh.AddComponent<UIPlayTween>();
		GameObject glow = Mesh("CoinGlow", coin, V(0, 0, 0.12f), V(0.6f, 0.6f, 0.01f));
		bc.myGlowTween = Tween<TweenScale>(glow, 0, 0.3f);
		bc.myGlowTween.from = V(0.6f, 0.6f, 0.01f);
		bc.myGlowTween.to = V(1.2f, 1.2f, 0.01f);
		GameObject particles = Obj("CoinParticles", coin, typeof(ParticleSystem));
		ParticleSystem ps = particles.GetComponent<ParticleSystem>();
		ps.duration = 0.5f;
		ps.loop = false;
		ps.playOnAwake = false;
		bc.myParticles = ps;
		GameObject vis = Mesh("CoinVisibility", coin, Vector3.zero, V(0.3f, 0.3f, 0.01f));
		bc.visibilator = vis.AddComponent<GUI_CoinVisibility>();
		bc.visibilator.myMesh = mesh;
		return coinPrefab = Asset(coin);
	}

	static GUI_CoinGainEffect BuildCoinGainPrefab()
	{
		// On later calls the component is read from the cached object, so callers get the
		// GUI_CoinGainEffect either way.
		if (coinGainPrefab) return coinGainPrefab.GetComponent<GUI_CoinGainEffect>();
		GameObject fx = Obj("CoinGainEffect", null, typeof(GUI_CoinGainEffect));
		fx.layer = (int)Layers.NGUI;
		GUI_CoinGainEffect e = fx.GetComponent<GUI_CoinGainEffect>();
		// The label starts inactive and is the tween's target, with Lbl_Bonus under it.
		GameObject gain = Inactive(Obj("CoinGain", fx, typeof(UILabel)));
		e.myLabel = gain.GetComponent<UILabel>();
		e.bonusLabel = Obj("Lbl_Bonus", gain, typeof(UILabel)).GetComponent<UILabel>();
		e.myTweener = fx.AddComponent<UIPlayTween>();
		e.myTweener.tweenTarget = gain;
		e.duration = 0.5f;
		coinGainPrefab = Asset(fx);
		return e;
	}
}
