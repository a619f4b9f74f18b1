/*
 * Builds level 2 in code and wires it through direct field assignment. BuildLevel2 creates the
 * controller root, the gameplay and input planes, the limits and the camera. BuildMonster and its
 * helpers then make the rig, BuildScenery makes the podest, trunk and background, and the last
 * steps fill inspector values, behaviour presets and tutorial anchors. Clips come from a
 * name-keyed cache, so one clip object can sit both in a field and on the monster's Animation.
 * Later steps find objects by list index and child order (left before right, Eye_R first, middle
 * toe and polyp by position), so the creation order within each helper must be kept.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level 2, the game: the main camera and its targets, "__MonsterController" with the monster's
/// rig as MonsterController's Setup* methods walk it, "__Gameplay" with the gameplay plane, the
/// input planes and limits, the trunk, the background and the debug spheres. World units: the
/// monster stands at the origin facing the camera (which looks along +z from z = -26).
/// The head's frame, once it looks at its target: +x down, +y to the camera's left, +z to the camera.
/// </summary>
static partial class Scenes
{
	/// <summary>
	/// Clips cached by name for the life of the process: BuildLevel2 and BuildMonster both ask for
	/// "Dance" and get the same object, and rebuilding level 2 reuses the clips already made.
	/// </summary>
	static readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

	static AnimationClip SharedClip(string name, float length)
	{
		AnimationClip c;
		// The first request fixes the length; later calls with another length get the first clip
		// unchanged.
		if (!clips.TryGetValue(name, out c)) clips[name] = c = Clip(name, length);
		return c;
	}

	/// <summary>
	/// The index is appended after "0" and lengths cycle through 4 to 7 s: i = 1 gives BugFly_01, 5
	/// s; i = 4 gives BugFly_04, 4 s; i = 10 gives BugFly_010, 6 s.
	/// </summary>
	static AnimationClip FlyClip(int i) { return SharedClip("BugFly_0" + i, 4 + i % 4); }

	static AnimationClip[] LaughClips(int monster)
	{
		string m = "_0" + monster;
		// Four sizes per monster, 1.5, 2.5, 3.5 and 5 s; monster 2 gives Laugh_S_02 through
		// Laugh_XL_02.
		return new[] { SharedClip("Laugh_S" + m, 1.5f), SharedClip("Laugh_M" + m, 2.5f), SharedClip("Laugh_L" + m, 3.5f), SharedClip("Laugh_XL" + m, 5f) };
	}

	/// <summary>
	/// The head's offset along Spine's local x. Spine is turned 270° about z, which maps local +x
	/// to world -y, so the head sits about 3.78 above Spine, at world y of about 4.78, the height
	/// of the front look targets.
	/// </summary>
	const float HeadX = -3.77643f;

	static void BuildLevel2()
	{
		// All the monster's scripts sit on this one root, and the rig is built under it.
		GameObject mcGo = Obj("__MonsterController", null, typeof(MonsterController), typeof(MonsterBehaviour), typeof(MonsterAudio),
			typeof(MonsterDance), typeof(AutoDilate));
		MonsterController mc = mcGo.GetComponent<MonsterController>();
		// At the same point as the front targets below, between the head and the camera.
		GameObject offsetTgt = Obj("Head-Eye_OffsetTarget", mcGo, V(0, 4.8f, -15));
		mc.headEyeOffsetTgt = offsetTgt.transform;

		GameObject gameplay = Obj("__Gameplay", null, typeof(HideAndSeek), typeof(TutorialManager));
		gameplay.layer = (int)Layers.InputPln;
		// An 80 by 60 trigger at the origin, only 0.01 deep, so it acts as a plane facing the
		// camera.
		Box(gameplay, V(80, 60, 0.01f), true);

		GameObject local = Obj("LocalInputPlane", null, typeof(BoxCollider));
		local.layer = (int)Layers.LocalInput;
		// Built with its collider off; nothing in this level build turns it on.
		Box(local, V(40, 40, 0.01f), true).enabled = false;

		// Each limit is a trigger on the InputPln layer tagged Limit, built at the origin with its
		// collider off.
		Limit("Limit_Mouth", V(3.5f, 2.5f, 0.2f));
		Limit("Limit_Eyes_L", V(3, 3, 0.2f));
		Limit("Limit_Eyes_S", V(1.5f, 1.5f, 0.2f));
		Limit("Limit_Polyps", V(2, 2, 0.2f));
		Limit("Limit_Toes", V(1.5f, 1.5f, 0.2f));

		// camera and its targets
		GameObject camTarget = Obj("CamTarget", null, V(0, 3.5f, 0), typeof(CamTarget));
		GameObject camGo = Obj("_Camera_Main", null, typeof(Camera), typeof(AudioListener), typeof(CameraControl));
		// The MainCamera tag makes this Camera.main, which Program's ScreenPoint and screen
		// listing use.
		camGo.tag = "MainCamera";
		camGo.transform.rotation = Quaternion.Euler(6, 0, 0);
		Camera cam = camGo.GetComponent<Camera>();
		cam.fieldOfView = 60;
		cam.nearClipPlane = 0.3f;
		cam.farClipPlane = 200;
		// Everything but the NGUI and GuiBugs layers; objects on those are projected by another
		// camera in ScreenPoint.
		cam.cullingMask = ~((1 << (int)Layers.NGUI) | (1 << (int)Layers.GuiBugs));
		CameraControl cc = camGo.GetComponent<CameraControl>();
		cc.target = camTarget.transform;
		cc.distance = 26;
		cc.xSpeed = 3000;
		cc.camReactionLimit = Obj("CamReactionLimit", null, V(12, 0, 0)).transform;
		// Camera control and camera target reference each other, and the controller reaches the
		// camera through the target.
		camTarget.GetComponent<CamTarget>().cam = cc;
		mc.camTarget = camTarget.GetComponent<CamTarget>();
		// CamSpot's arguments are position, distance, pitch, yaw and the x limits: the head spot
		// is closer (12 against 26), steeper (50 against 6) and limited to ±60.
		mc.staticCamTargets = new[] {
			CamSpot("CamTarget_Default", V(0, 3.5f, 0), 26, 6, 0, -360, 360),
			CamSpot("CamTarget_Head", V(0, 6.5f, 0), 12, 50, 0, -60, 60)
		};
		// Children of the camera, 2 units ahead, so they move with it.
		mc.playerHeadTarget = Obj("PlayerHead_Tgt", camGo, V(0, 0, 2)).transform;
		mc.playerEyesTarget = Obj("PlayerEyes_Tgt", camGo, V(0, 0, 2)).transform;

		// targets the monster looks at
		mc.staticTargetFront = Target("StaticTarget_Front", V(0, 4.8f, -15));
		// These all start at the same point as staticTargetFront.
		mc.eyeTgt = Target("Eye_Tgt", V(0, 4.8f, -15));
		mc.fingerEyeTgt = Target("FingerEye_Tgt", V(0, 4.8f, -15));
		mc.headTgt = Target("Head_Tgt", V(0, 4.8f, -15));
		GameObject headEye = Obj("Head-Eye_Tgt", mcGo, V(0, 4.8f, -15), typeof(HeadTarget));
		mc.head_eye_tgt = headEye.transform;
		// Eye and head browse targets come in the same name order, so index i of one list matches
		// index i of the other. The head targets are nearer and lower, e.g. Ceiling_2 at (-6, 14,
		// -10) for the eyes and (-3, 9, -12) for the head.
		mc.browseEyeTgts = new[] {
			Target("BrowseEye_Front", V(0, 4.8f, -15)), Target("BrowseEye_Ceiling_2", V(-6, 14, -10)),
			Target("BrowseEye_Room_1", V(-12, 4, -12)), Target("BrowseEye_Room_2", V(12, 4, -12)), Target("BrowseEye_Ceiling_1", V(6, 14, -10))
		};
		mc.browseHeadTgts = new[] {
			Target("BrowseHead_Front", V(0, 4.8f, -15)), Target("BrowseHead_Ceiling_2", V(-3, 9, -12)),
			Target("BrowseHead_Room_1", V(-6, 4.8f, -13)), Target("BrowseHead_Room_2", V(6, 4.8f, -13)), Target("BrowseHead_Ceiling_1", V(3, 9, -12))
		};
		foreach (Transform t in mc.browseEyeTgts) t.gameObject.AddComponent<Gizmo>().gizmoColor = Color.yellow;

		// The rig must exist before the inspector values, behaviours and tutorial wiring below,
		// which read its objects.
		BuildMonster(mc, mcGo);
		BuildScenery(mc);

		// inspector values
		mc.mouthOpenSpeed = 1.5f;
		mc.lipsInfluence = 5;
		// Lip influence falls linearly from 1 to 0.
		mc.lipsCurve = Curve(0, 1, 1, 0);
		mc.mouthSpringSpeed = 2;
		// Spring curves overshoot to 1.1 at 0.6 and settle at 1; the toe spring below has the same
		// shape.
		mc.mouthSpringCurve = Curve(0, 0, 0.6f, 1.1f, 1, 1);
		mc.mouthNodeRotAmt = 10;
		mc.autoLipsCurve = Curve(0, 0, 1, 1);
		mc.headDefaultOffset = 0;
		mc.headOffsetAmt = 1;
		// Matches the up vector the head is given in BuildMonster.
		mc.headUp = Vector3.left;
		mc.headSwingInfluence = 0.05f;
		mc.headBobSpeed = 2;
		mc.headBobintensity = 0.5f;
		mc.headBobCurve = Bell();
		mc.eyeBlinkRandomMax = 600;
		mc.blinkingSpeed = 8;
		mc.eyelidNodeRotAmt = 5;
		mc.eyeSpringSpeed = 2;
		mc.eyeWiggleX = Bell();
		// Over the same span, the x wiggle rises and falls as a bell while the y wiggle dips to -1
		// and back.
		mc.eyeWiggleY = Curve(0, 0, 0.5f, -1, 1, 0);
		mc.eyeNoiseRotMin = new Vector2(-2, -3);
		mc.eyeNoiseRotMax = new Vector2(2, 3);
		mc.animNodeBeginSearch = 0.5f;
		mc.toeSpringCurve = Curve(0, 0, 0.6f, 1.1f, 1, 1);
		mc.toeSpringSpeed = 2;
		mc.toeNodeRotAmt = 10;
		mc.polypSpringSpeed = 2;
		mc.smoothCurve = Smooth();
		mc.linearCurve = Curve(0, 0, 1, 1);
		mc.hopCurve = Bell();
		mc.randomBugHuntLaugh = 3;
		mc.playIdle = true;
		// Through Mat's cache, so a level reload reuses these materials and sets their colors
		// again.
		mc.debugMat1 = Mat("Debug_Rest", Color.white);
		mc.debugMat2 = Mat("Debug_Green", Color.green);
		mc.debugMat3 = Mat("Debug_Red", Color.red);

		MonsterAudio audio = mcGo.GetComponent<MonsterAudio>();
		audio.stretch = new AudioClip("Stretch", 1.5f);
		audio.slap = new AudioClip("Slap", 0.5f);
		// The same clip object BuildMonster adds to the monster's Animation.
		mcGo.GetComponent<MonsterDance>().danceAnimation = SharedClip("Dance", 2);
		SetBehaviours(mcGo.GetComponent<MonsterBehaviour>());
		// WireTutorial reads mouthOpener, handColliders, eyesParent, feet and polypParents, all
		// set in BuildMonster.
		WireTutorial(gameplay.GetComponent<TutorialManager>(), mc);
	}

	static void Limit(string name, Vector3 size)
	{
		GameObject l = Obj(name, null);
		l.layer = (int)Layers.InputPln;
		l.tag = "Limit";
		Box(l, size, true).enabled = false;
	}

	/// <summary>
	/// A root object, so its local position is its world position.
	/// </summary>
	static Transform Target(string name, Vector3 pos) { return Obj(name, null, pos).transform; }

	static Transform CamSpot(string name, Vector3 pos, float distance, float pitch, float yaw, float xMin, float xMax)
	{
		// Every spot moves at speed 1.5 with horizontal rotation on.
		StaticCamTarget s = Obj(name, null, pos, typeof(StaticCamTarget)).GetComponent<StaticCamTarget>();
		s.camDistance = distance;
		s.speed = 1.5f;
		s.verticalRotation = pitch;
		s.horizontalRotation = yaw;
		s.doHorizontalRotation = true;
		s.xMinLimit = xMin;
		s.xMaxLimit = xMax;
		return s.transform;
	}

	static void BuildMonster(MonsterController mc, GameObject mcGo)
	{
		GameObject monster = Obj("Monster", mcGo);
		mc.monster = monster;
		List<AnimationClip> all = new List<AnimationClip>();
		// Every clip used in the rig is gathered in all and added to the monster's Animation at
		// the end.
		mc.startupAnimations = new[] { SharedClip("Startup_Pose", 1), SharedClip("Startup_Mouth", 1), SharedClip("Startup_Eyes", 1) };
		mc.mouthOpenAnimation = SharedClip("Mouth_Open", 0.5f);
		mc.mouthCloseAnimation = SharedClip("Mouth_Close", 0.5f);
		mc.tongueIn_OutAnimation = SharedClip("Tongue_InOut", 1);
		mc.finishAnimation = SharedClip("Finish", 3);
		all.AddRange(mc.startupAnimations);
		all.AddRange(new[] { mc.mouthOpenAnimation, mc.mouthCloseAnimation, mc.tongueIn_OutAnimation, mc.finishAnimation, SharedClip("Dance", 2) });
		for (int m = 1; m <= 4; m++) all.AddRange(LaughClips(m));

		GameObject body = Obj("Body", monster, V(0, 1, 0), typeof(SkinnedMeshRenderer));
		body.transform.localScale = V(6, 7, 4);
		GameObject armMeshL, armMeshR;
		GameObject spine = Obj("Spine", monster, V(0, 1, 0));
		// With Spine turned 270° about z, its local +x points down world -y, so children placed at
		// negative x sit above it.
		spine.transform.localRotation = Quaternion.Euler(0, 0, 270);

		// head: its world pose is the one LateUpdate gives it (looking at the camera, up = left)
		GameObject head = Obj("Head", spine, V(HeadX, 0, 0));
		// Set in world space after parenting, so Spine's turn does not change it: the head faces
		// -z, toward the camera, with world left as up.
		head.transform.rotation = Quaternion.LookRotation(V(0, 0, -1), Vector3.left);
		head.layer = (int)Layers.Head;
		// A solid, non-trigger box on the Head layer, the size of the head's mesh.
		Box(head, V(5, 6.5f, 2));
		mc.head = head.transform;
		Mesh("HeadMesh", head, Vector3.zero, V(5, 6.5f, 2));
		// Swipers sit 2.5 above the head's center (head-local -x is up) and 3.8 to either side; L
		// at -3.8 is on the camera's right, the monster's own left.
		mc.headSwipers = new[] { Swiper("HeadSwiper_L", head, -3.8f), Swiper("HeadSwiper_R", head, 3.8f) };
		mc.morpher_U = Obj("Morpher_U", head).transform;

		BuildEyes(mc, head);
		BuildMouth(mc, monster, head, all);
		BuildPolyps(mc, head);

		// arms and belly
		GameObject armL = AnimNode("Arm_L", monster, V(3.8f, 1.5f, -0.5f), "ArmL", "ArmSearchBhv", 7, all, out armMeshL);
		// Arm_L at x = 3.8 is on the camera's right, the monster's left; each arm has its own
		// animation layer, 7 and 8.
		GameObject armR = AnimNode("Arm_R", monster, V(-3.8f, 1.5f, -0.5f), "ArmR", "ArmSearchBhv", 8, all, out armMeshR);
		// Index 0 is the left arm, as WireTutorial expects.
		mc.handColliders = new List<Transform> { armL.transform, armR.transform };
		// Spine's turn maps local (1, 0, -2.2) to one unit below Spine and 2.2 toward the camera,
		// world (0, 0, -2.2).
		GameObject belly = Obj("Belly", spine, V(1, 0, -2.2f));
		belly.layer = (int)Layers.Belly;
		Box(belly, V(3, 3, 0.6f), true);
		Mesh("BellyMesh", belly, Vector3.zero, V(3, 3, 0.6f));
		mc.belly = belly.transform;
		// HeadMesh is found by name, so it must keep that name.
		mc.monsterMeshesForMainMtl = new[] { body, armMeshL, armMeshR, head.transform.Find("HeadMesh").gameObject };

		BuildFeet(mc, monster);
		// polypParents[0] is the Polyps object made in BuildPolyps, so this must follow it.
		mc.dynamicPolyp = mc.polypParents[0].gameObject.AddComponent<DynamicBone>();
		mc.dynamicPolyp.m_Stiffness = 0.5f;
		mc.dynamicPolyp.m_Gravity = V(0, -0.5f, 0);

		MonsterBehaviour mb = mcGo.GetComponent<MonsterBehaviour>();
		mb.faceAnimations = new[] { SharedClip("Face_Default", 0.5f), SharedClip("Face_Smile", 0.5f), SharedClip("Face_Sad", 0.5f),
			SharedClip("Face_Uu", 0.5f), SharedClip("Face_Meh", 0.5f) };
		all.AddRange(mb.faceAnimations);
		Animation anim = Clips(monster, all.ToArray());
		// Clips sets the first clip as default; clearing it and turning off playAutomatically
		// leaves the monster still until code plays a clip.
		anim.clip = null;
		anim.playAutomatically = false;
	}

	static MeshCollider Swiper(string name, GameObject head, float side)
	{
		GameObject s = Obj(name, head, V(-2.5f, side, 0), typeof(MeshCollider));
		s.layer = (int)Layers.Podest;
		s.transform.localScale = V(3, 2, 3);
		return s.GetComponent<MeshCollider>();
	}

	static GameObject AnimNode(string name, GameObject parent, Vector3 pos, string action, string behaviour, int layer,
		List<AnimationClip> all, out GameObject mesh)
	{
		GameObject n = Obj(name, parent, pos, typeof(AnimatedNode));
		n.layer = (int)Layers.AnimNode;
		Box(n, V(1.6f, 3, 1.6f), true);
		// The mesh is as tall as the trigger but slightly thinner (1.4 against 1.6).
		mesh = Mesh(name + "Mesh", n, Vector3.zero, V(1.4f, 3, 1.4f));
		AnimatedNode a = n.GetComponent<AnimatedNode>();
		a.myAnimation = SharedClip(action + "_Raise", 1);
		a.myBackwardsAnimation = SharedClip(action + "_Lower", 1);
		a.animationsLayer = layer;
		a.actionName = action;
		a.behaviourName = behaviour;
		// Sign of x: Arm_L at (3.8, 1.5, -0.5) gives side 1, eye target (6.8, 5.5, -6), head
		// target (5.8, 5.5, -10) and hiding place Armpit_L at (2.8, 2.5, -0.7), one unit nearer
		// the middle.
		float side = pos.x > 0 ? 1 : pos.x < 0 ? -1 : 0;
		a.myTargetEye = Target(action + "_EyeTgt", V(pos.x + 3 * side, pos.y + 4, -6));
		a.myTargetHead = Target(action + "_HeadTgt", V(pos.x + 2 * side, pos.y + 4, -10));
		// Substring(4) drops the first four characters, so Arm_L becomes L; the name needs at
		// least four characters.
		a.myHidingPlaces = new List<GameObject> { Obj("Armpit_" + name.Substring(4), parent, V(pos.x - 1 * side, pos.y + 1, pos.z - 0.2f), typeof(HidingPlace)) };
		all.Add(a.myAnimation);
		all.Add(a.myBackwardsAnimation);
		return n;
	}

	static void BuildEyes(MonsterController mc, GameObject head)
	{
		GameObject eyes = Obj("Eyes", head);
		mc.eyesParent = eyes.transform;
		// child 0 is the right eye (on the camera's left), child 1 the left eye
		foreach (string side in new[] { "R", "L" }) {
			// Head-local -0.6 on x is 0.6 up, and z 1.2 is toward the camera; Eye_R at y 1.5 is on
			// the camera's left.
			GameObject e = Obj("Eye_" + side, eyes, V(-0.6f, side == "R" ? 1.5f : -1.5f, 1.2f), typeof(Eye));
			// The eyeball's 1.6 box times this 0.6 scale is about 0.96 units across.
			e.transform.localScale = Vector3.one * 0.6f;
			Eye eye = e.GetComponent<Eye>();
			eye.xRotMin = -25;
			eye.xRotMax = 25;
			eye.yRotMin = -35;
			eye.yRotMax = 35;
			eye.defaultState = new EyeState(new Vector4(20, -20, 0, 0), true, true);
			eye.openState = new EyeState(new Vector4(10, -30, 0, 0), true, true);
			eye.currentState = new EyeState(new Vector4(20, -20, 0, 0), true, true);
			eye.eyeball = Mesh("Eyeball_" + side, e, Vector3.zero, Vector3.one * 1.6f).transform;
			eye.eyelidUp = Obj("Eyelid_Up_" + side, e).transform;
			eye.eyelidDown = Obj("Eyelid_Down_" + side, e).transform;
			eye.eyelidMeshes = new[] {
				Mesh("EyelidMesh_Up_" + side, eye.eyelidUp.gameObject, V(-0.5f, 0, 0.2f), V(1, 1.8f, 1.8f)),
				Mesh("EyelidMesh_Down_" + side, eye.eyelidDown.gameObject, V(0.5f, 0, 0.2f), V(1, 1.8f, 1.8f))
			};
			eye.eyelidStretcherUp = Obj("EyelidStretcher_Up_" + side, e, V(-1.1f, 0, 0.8f)).transform;
			eye.eyelidStretcherDown = Obj("EyelidStretcher_Down_" + side, e, V(1.1f, 0, 0.8f)).transform;
			// Each hiding place sits at 0.8 of its stretcher's position, so the upper one is at
			// (-0.88, 0, 0.64).
			eye.myHidingPlaces = new[] { EyeHide("EyeHide_Up_" + side, e, eye.eyelidStretcherUp, eye.eyeball), EyeHide("EyeHide_Down_" + side, e, eye.eyelidStretcherDown, eye.eyeball) };
			eye.upperLimiterScale = 0.7f;
			eye.lowerLimiterScale = 1;
		}
	}

	static GameObject EyeHide(string name, GameObject eye, Transform lid, Transform eyeball)
	{
		GameObject h = Obj(name, eye, lid.localPosition * 0.8f, typeof(HidingPlace), typeof(HidingPlace_Eye));
		HidingPlace_Eye he = h.GetComponent<HidingPlace_Eye>();
		he.eyelidNode = lid;
		he.eye = eyeball;
		he.bias = 0.6f;
		return h;
	}

	/// <summary>
	/// The lips: a ring of 20 automatic lips (each holding a segment that holds the draggable node),
	/// 20 upper lips on the head and 20 lower lips on the jaw, matched by index; node 0 at the top,
	/// node 10 at the bottom. The mouth opener, the mouth closer, the tongue, the jaw and its targets,
	/// and ten teeth.
	/// </summary>
	static void BuildMouth(MonsterController mc, GameObject monster, GameObject head, List<AnimationClip> all)
	{
		// Lip i lies at angle π·i/10 on an ellipse centred at head x 2.0. i = 0 gives (1.3, 0,
		// 1.3), the top, since head x points down; i = 10 gives (2.7, 0, 1.3), the bottom; i = 5
		// gives (2.0, 1.5, 1.3), on the camera's left.
		const float cx = 2.0f, rx = 0.7f, ry = 1.5f, z = 1.3f, jawX = 2.2f;
		GameObject jaw = Obj("Jaw", head, V(jawX, 0, 0));
		mc.jaw = jaw.transform;
		mc.jawHeadClosed = Obj("JawHead_Closed", head, V(jawX, 0, 0)).transform;
		// Jaw pose references in head space: at the jaw's position, 0.15 below it and 0.7 below
		// it.
		mc.jawHeadNormal = Obj("JawHead_Normal", head, V(jawX + 0.15f, 0, 0)).transform;
		mc.jawAnim = Obj("JawAnim", head, V(jawX + 0.7f, 0, 0)).transform;
		mc.jawDriver = Obj("JawDriver", monster).transform;
		Mesh("JawMesh", jaw, V(0.4f, 0, 0.3f), V(1, 3.5f, 1.5f));

		GameObject lips = Obj("Lips", head);
		GameObject upper = Obj("UpperLips", head);
		GameObject lower = Obj("LowerLips", jaw);
		mc.lipsParent = lips.transform;
		mc.upperLipsParent = upper.transform;
		mc.lowerLipsParent = lower.transform;
		for (int i = 0; i < 20; i++) {
			float a = Mathf.PI * i / 10;
			Vector3 p = V(cx - rx * Mathf.Cos(a), ry * Mathf.Sin(a), z);
			string n = i.ToString("00");
			GameObject auto = Obj("LipAuto_" + n, lips, p);
			GameObject seg = Obj("LipSegment_" + n, auto);
			Scaled(Obj("Lip_" + n, seg), 0.45f, 0.45f, 0.45f);
			Obj("UpperLip_" + n, upper, p);
			// Subtracting jawX puts each lower lip, under the jaw, at the same place as its upper
			// lip.
			Obj("LowerLip_" + n, lower, p - V(jawX, 0, 0));
		}

		GameObject opener = Obj("MouthOpener", head, V(cx, 0, 1.4f));
		opener.layer = (int)Layers.Mouth;
		mc.mouthOpener = Box(opener, V(0.8f, 1.8f, 0.2f), true);
		// The closer is 0.2 behind the opener, since head +z points to the camera; both triggers
		// are the same size but on different layers.
		GameObject closer = Obj("MouthCloser", head, V(cx, 0, 1.2f));
		closer.layer = (int)Layers.MouthCloser;
		mc.mouthCloser = Box(closer, V(0.8f, 1.8f, 0.2f), true);

		// On the jaw, so it moves with it; unlike the arms it gets no backwards clip, and its look
		// targets are children of the head.
		GameObject tongue = Obj("Tongue", jaw, V(0.1f, 0, 1.45f), typeof(AnimatedNode));
		tongue.layer = (int)Layers.AnimNode;
		tongue.tag = "Tongue";
		Box(tongue, V(0.4f, 0.6f, 0.2f), true);
		Mesh("TongueMesh", tongue, Vector3.zero, V(0.4f, 0.6f, 0.2f));
		AnimatedNode tn = tongue.GetComponent<AnimatedNode>();
		tn.myAnimation = SharedClip("Tongue_Raise", 1);
		tn.animationsLayer = 9;
		tn.actionName = "Tongue";
		tn.behaviourName = "MouthSearchBhv";
		tn.myTargetEye = Obj("Tongue_EyeTgt", head, V(3, 0, 6)).transform;
		tn.myTargetHead = Obj("Tongue_HeadTgt", head, V(1, 0, 10)).transform;
		tn.myHidingPlaces = new List<GameObject> { Obj("TongueHide", tongue, V(0, 0, 0.1f), typeof(HidingPlace)) };
		all.Add(tn.myAnimation);
		// Only the tongue is in the mouth cavity list.
		mc.mouthCavityColliders = new List<Transform> { tongue.transform };

		GameObject[] teeth = new GameObject[10];
		// Teeth 0–3 go on the head and 4–7 on the jaw, from y -0.6 to 0.6 in steps of 0.4. The
		// upper ones sit at head x 1.5 near the top lip, the lower ones at jaw x 0.3, head x 2.5,
		// near the bottom.
		for (int i = 0; i < 4; i++) {
			teeth[i] = Mesh("Tooth_Upper_" + (i + 1), head, V(cx - rx + 0.2f, -0.6f + 0.4f * i, z - 0.1f), V(0.3f, 0.25f, 0.1f));
			teeth[4 + i] = Mesh("Tooth_Lower_" + (i + 1), jaw, V(cx + rx - 0.2f - jawX, -0.6f + 0.4f * i, z - 0.1f), V(0.3f, 0.25f, 0.1f));
		}
		// Fang_R at index 8 and Fang_L at 9, at y ±0.9.
		teeth[8] = Mesh("Fang_R", head, V(cx - rx + 0.3f, 0.9f, z - 0.1f), V(0.5f, 0.2f, 0.1f));
		teeth[9] = Mesh("Fang_L", head, V(cx - rx + 0.3f, -0.9f, z - 0.1f), V(0.5f, 0.2f, 0.1f));
		mc.teeth = teeth;
	}

	/// <summary>Five polyps on top of the head: root, node (first child), hiding place (node's first child).</summary>
	static void BuildPolyps(MonsterController mc, GameObject head)
	{
		GameObject polyps = Obj("Polyps", head, V(-2.5f, 0, 0));
		for (int i = 0; i < 5; i++) {
			// Root x is -0.2 × (2 - |i - 2|), giving 0, -0.2, -0.4, -0.2, 0, so the middle polyp
			// stands highest (head -x is up); y runs from -1.6 to 1.6 in steps of 0.8.
			GameObject root = Obj("PolypRoot_" + i, polyps, V(-0.2f * (2 - Mathf.Abs(i - 2)), -1.6f + 0.8f * i, 0));
			GameObject node = Obj("Polyp_" + i, root, V(-0.6f, 0, 0));
			// Made before the mesh, so the hiding place is the node's child 0.
			Obj("PolypHide_" + i, node, V(-0.2f, 0, 0), typeof(HidingPlace));
			Mesh("PolypMesh_" + i, node, Vector3.zero, Vector3.one * 0.6f);
		}
		// The single entry is the Polyps object, whose children are the five roots in order.
		mc.polypParents = new List<Transform> { polyps.transform };
	}

	/// <summary>Two feet with three toes each (Node components placed on them) and two hiding places.</summary>
	static void BuildFeet(MonsterController mc, GameObject monster)
	{
		mc.feet = new List<Transform>();
		foreach (string side in new[] { "L", "R" }) {
			// Foot_L at x = 2, the monster's left.
			float x = side == "L" ? 2 : -2;
			GameObject foot = Obj("Foot_" + side, monster, V(x, -3.5f, -1), typeof(FootInfo));
			foot.layer = (int)Layers.FootSearch;
			Box(foot, V(2.2f, 1.2f, 2), true);
			Mesh("FootMesh_" + side, foot, Vector3.zero, V(2.2f, 1.2f, 2));
			FootInfo info = foot.GetComponent<FootInfo>();
			info.side = side;
			// The left foot's camera spot turns 15° one way, the right foot's 15° the other.
			info.myCamStaticTarget = CamSpot("CamTarget_Foot" + side, V(x, -3.5f, -1), 9, 25, side == "L" ? 15 : -15, -60, 60);
			for (int i = 0; i < 3; i++) {
				GameObject toe = Obj("Toe_" + side + i, foot, V(-0.7f + 0.7f * i, 0.1f, -1.25f), typeof(Node));
				toe.layer = (int)Layers.Toes;
				Box(toe, V(0.5f, 0.5f, 0.5f), true).enabled = false;
				Mesh("ToeMesh_" + side + i, toe, Vector3.zero, Vector3.one * 0.45f);
				// Added left to right, so myColliders[1] is the middle toe, the one WireTutorial
				// uses.
				info.myColliders.Add(toe.transform);
			}
			info.myHidingPlaces.Add(Obj("FootHide_" + side + "0", foot, V(-0.5f, 0.3f, -0.8f), typeof(HidingPlace)));
			info.myHidingPlaces.Add(Obj("FootHide_" + side + "1", foot, V(0.5f, 0.3f, -0.8f), typeof(HidingPlace)));
			mc.feet.Add(foot.transform);
		}
	}

	static void BuildScenery(MonsterController mc)
	{
		GameObject podest = Obj("Podest", null, V(0, -5, 0));
		podest.layer = (int)Layers.Podest;
		// A 12 × 2 × 12 solid box centred at y -5, so its top is at -4.
		Box(podest, V(12, 2, 12));
		Mesh("PodestMesh", podest, Vector3.zero, V(12, 2, 12));
		GameObject trunk = Mesh("Trunk", null, V(0, -10, 0), V(0.22f, 1.75f, 0.22f));
		trunk.layer = (int)Layers.FeetReturner;
		// in foot search its top, just above the podest's, takes a tap on the foot (collider off) or beside it
		BoxCollider trunkBox = Box(trunk, V(40, 4, 40), true);
		// With the trunk's scale (0.22, 1.75, 0.22) the box is 8.8 × 7 × 8.8 world units, centred
		// at y = -10 + 1.5 × 1.75 = -7.375, so its top is at -3.875, 0.125 above the podest's top.
		trunkBox.center = V(0, 1.5f, 0);
		trunkBox.enabled = false;
		mc.feetTrunkReturners = new[] { trunkBox };
		// A large plane 15 units behind the monster, with its collider off.
		GameObject returner = Obj("FeetReturner", null, V(0, 0, 15), typeof(MeshCollider));
		returner.layer = (int)Layers.FeetReturner;
		returner.transform.localScale = V(100, 70, 1);
		mc.feetReturner = returner.GetComponent<MeshCollider>();
		mc.feetReturner.enabled = false;
		// Render queue 1000, Unity's Background queue, so it draws before ordinary geometry.
		Mesh("Quad_Background", null, V(0, 5, 40), V(30, 30, 1)).AddComponent<RenderQueue>().renderQueue = 1000;
		Mesh("DebugCntrlSphere", null, V(-10, 12, 0), Vector3.one);
		Mesh("DebugBhvSphere", null, V(10, 12, 0), Vector3.one);
	}

	/// <summary>Behaviour presets, named as the code calls them, and the idle ones.</summary>
	static void SetBehaviours(MonsterBehaviour mb)
	{
		// Bhv takes mouth, eyes, eyelids, head, face, browsing face and blinking in that order.
		// ArmSearchBhv and MouthSearchBhv are the names AnimNode and BuildMouth give as
		// behaviourName.
		mb.defaultBehaviour = Bhv("DefaultBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.AtFront, BehaviourData.Eyelids.Default,
			BehaviourData.Head.FollowSightStraight, BehaviourData.Face.Default, BehaviourData.Face.Default, true);
		mb.mouthSearchBehaviour = Bhv("MouthSearchBhv", BehaviourData.Mouth.Animated, BehaviourData.Eyes.AtPlayer, BehaviourData.Eyelids.Open,
			BehaviourData.Head.AtPlayer_Direct, BehaviourData.Face.Opened, BehaviourData.Face.Opened, true);
		mb.eyeSearchBehaviour = Bhv("EyeSearchBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.Poked, BehaviourData.Eyelids.Unchanged,
			BehaviourData.Head.AtFront_Direct, BehaviourData.Face.Uu, BehaviourData.Face.Uu, false);
		mb.camRotateBehaviour = Bhv("CamRotateBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.AtPlayer, BehaviourData.Eyelids.Default,
			BehaviourData.Head.AtPlayer_Direct, BehaviourData.Face.Smile, BehaviourData.Face.Smile, true);
		mb.armSearchBehaviour = Bhv("ArmSearchBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.AtRaisingTarget, BehaviourData.Eyelids.Open,
			BehaviourData.Head.AtRaisingTarget, BehaviourData.Face.Meh, BehaviourData.Face.Meh, false);
		mb.headSearchBhv = Bhv("HeadSearchBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.Ceiling_1, BehaviourData.Eyelids.Open,
			BehaviourData.Head.IndependentStraight, BehaviourData.Face.Smile, BehaviourData.Face.Smile, true);
		mb.footSearchBhv = Bhv("FootSearchBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.Room_1, BehaviourData.Eyelids.Open,
			BehaviourData.Head.FollowSightStraight, BehaviourData.Face.Uu, BehaviourData.Face.Uu, true);
		mb.bugHuntBhv = Bhv("BugHuntBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.Bug, BehaviourData.Eyelids.Open,
			BehaviourData.Head.FollowSightStraight, BehaviourData.Face.Uu, BehaviourData.Face.Uu, false);
		mb.bugHuntMopenBhv = Bhv("BugHuntMopenBhv", BehaviourData.Mouth.Animated, BehaviourData.Eyes.Bug, BehaviourData.Eyelids.Open,
			BehaviourData.Head.FollowSightStraight, BehaviourData.Face.Opened, BehaviourData.Face.Opened, false);
		mb.smileBhv = Bhv("SmileBhv", BehaviourData.Mouth.Normal, BehaviourData.Eyes.AtPlayer, BehaviourData.Eyelids.Default,
			BehaviourData.Head.FollowSightStraight, BehaviourData.Face.Smile, BehaviourData.Face.Smile, true);
		mb.fartBhv = Bhv("FartBhv", BehaviourData.Mouth.Normal, BehaviourData.Eyes.Ceiling_2, BehaviourData.Eyelids.Default,
			BehaviourData.Head.FollowSightAway, BehaviourData.Face.Meh, BehaviourData.Face.Meh, true);
		mb.idleBehaviours = new List<BehaviourData> {
			Bhv("IdleBrowseBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.Browse, BehaviourData.Eyelids.Default,
				BehaviourData.Head.FollowSightStraight, BehaviourData.Face.Default, BehaviourData.Face.Meh, true),
			Bhv("IdleCeilingBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.Ceiling_1, BehaviourData.Eyelids.Open,
				BehaviourData.Head.Ceiling_1, BehaviourData.Face.Uu, BehaviourData.Face.Uu, true),
			Bhv("IdleRoomBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.Room_1, BehaviourData.Eyelids.Default,
				BehaviourData.Head.Room_1, BehaviourData.Face.Default, BehaviourData.Face.Default, true),
			Bhv("IdleRoomAwayBhv", BehaviourData.Mouth.Closed, BehaviourData.Eyes.Room_2, BehaviourData.Eyelids.Default,
				BehaviourData.Head.IndependentAway, BehaviourData.Face.Sad, BehaviourData.Face.Sad, true),
			Bhv("IdlePlayerBhv", BehaviourData.Mouth.Normal, BehaviourData.Eyes.AtPlayer, BehaviourData.Eyelids.Default,
				BehaviourData.Head.AtPlayer_Direct, BehaviourData.Face.Smile, BehaviourData.Face.Smile, true)
		};
	}

	/// <summary>The parents the tutorial circles follow, and the input blocker their visibility is measured against.</summary>
	static void WireTutorial(TutorialManager tm, MonsterController mc)
	{
		// Every parent comes from the rig by index or child order, so the order of creation in
		// BuildMonster and its helpers must stay as it is.
		tm.mouthCircleParent = mc.mouthOpener.transform;
		tm.headCircleParent = mc.head;
		tm.bellyCircleParent = mc.belly;
		// handColliders[0] is Arm_L, and its AnimatedNode's myHidingPlaces[0] is Armpit_L.
		tm.armLCircleParent = mc.handColliders[0];
		tm.armRCircleParent = mc.handColliders[1];
		tm.fatLCircleParent = mc.handColliders[0].GetComponent<AnimatedNode>().myHidingPlaces[0].transform;
		tm.fatRCircleParent = mc.handColliders[1].GetComponent<AnimatedNode>().myHidingPlaces[0].transform;
		// Child 0 is Eye_R, made first in BuildEyes.
		tm.eyeRCircleParent = mc.eyesParent.GetChild(0);
		tm.eyeLCircleParent = mc.eyesParent.GetChild(1);
		tm.footLCircleParent = mc.feet[0];
		tm.footRCircleParent = mc.feet[1];
		tm.toeLCircleParent = mc.feet[0].GetComponent<FootInfo>().myColliders[1];
		tm.toeRCircleParent = mc.feet[1].GetComponent<FootInfo>().myColliders[1];
		Transform polyps = mc.polypParents[0];
		// GetChild(2) is PolypRoot_2, the middle and highest, and GetChild(4) is PolypRoot_4;
		// their child 0 is the polyp node.
		tm.polypCCircleParent = polyps.GetChild(2).GetChild(0);
		tm.polypRCircleParent = polyps.GetChild(4).GetChild(0);
		// Placed at (0, 4, 0) on the InputBlocker layer, with no collider added to it.
		tm.inputBlocker = Obj("InputBlocker", null, V(0, 4, 0));
		tm.inputBlocker.layer = (int)Layers.InputBlocker;
	}

	static BehaviourData Bhv(string name, BehaviourData.Mouth mouth, BehaviourData.Eyes eyes, BehaviourData.Eyelids lids,
		BehaviourData.Head head, BehaviourData.Face face, BehaviourData.Face browsing, bool blinking)
	{
		BehaviourData b = new BehaviourData();
		b.name = name;
		// Every preset gets the same fourth and last arguments.
		b.SetBehaviour(mouth, eyes, lids, 5, head, face, browsing, blinking, false);
		return b;
	}
}
