/*
 * Builds the level-0 scene in code: a manager object with per-monster tuning, a scaled GUI root
 * with its camera, input controller and thirteen menu containers, then music, lights and helper
 * objects. BuildLevel0 drives it all and first fills the shared static fields uber and gui, which
 * every builder below writes into. Because of that, uber must be set before BuildGui runs and gui
 * before any Container call. Container appends each container to gui.menuContainers as it is made,
 * so a container's index in that list is its position in BuildGui's order. The small helpers
 * create NGUI sprites, labels, buttons and tweens, and wire the tween groups that the objects'
 * UIPlayTweens later play.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level 0: "__UberManager", "UI Root" with the GUI camera, GUI_Control, InputController and the
/// 13 menu containers in Containers order, "MusicManager", "_Lights", "Focuser", the rating kit's
/// object and the FPS text. GUI objects are in pixels under "UI Root" (scaled 2/720, so the GUI
/// camera's orthographic size 1 spans the screen). Buttons are named Btn_&lt;event&gt;.
/// </summary>
static partial class Scenes
{
	/// <summary>
	/// Maps 720 pixels onto 2 world units, the full height seen by an orthographic camera of size
	/// 1, since orthographic size is half the height; a child at y = 360 lands at 360 * 2/720 = 1,
	/// the top edge.
	/// </summary>
	const float UiScale = 2f / 720f;

	/// <summary>
	/// Shared by all builder methods; assigned in BuildLevel0 before any helper that writes into it
	/// runs.
	/// </summary>
	static GUI_Control gui;
	static UberManager uber;

	static void BuildLevel0()
	{
		// The manager, bug manager and frame counter share one object; the counter is added but
		// switched off just below.
		GameObject uberGo = Obj("__UberManager", null, typeof(UberManager), typeof(BugsManager), typeof(FPS_Counter));
		uber = uberGo.GetComponent<UberManager>();
		uberGo.GetComponent<FPS_Counter>().enabled = false;
		uberGo.GetComponent<BugsManager>().bugPrefab = BuildBugPrefab();
		// Runs right after uber is known, because SetMonsterData writes into that component.
		SetMonsterData(uber);

		GameObject root = Obj("UI Root", null, typeof(GUI_LabelReader), typeof(GUI_Control), typeof(InputController));
		// Sets only the root's own layer, before any child exists.
		root.layer = (int)Layers.NGUI;
		root.transform.localScale = Vector3.one * UiScale;
		gui = root.GetComponent<GUI_Control>();
		// gui must already be assigned here, because Container and the other helpers add to its
		// lists and fields.
		BuildGui(root);

		GameObject music = Obj("MusicManager", null, typeof(AudioSource), typeof(DontDestroy));
		AudioSource src = music.GetComponent<AudioSource>();
		src.clip = gui.defaultMusic;
		src.loop = true;
		src.volume = 0.8f;
		// With playOnAwake off, the looping clip does not start by itself when the object wakes;
		// it plays only once some other code starts the source.
		src.playOnAwake = false;

		GameObject lights = Obj("_Lights", null, V(0, 10, -10), typeof(DontDestroy));
		Light main = Obj("Light_Main", lights, V(0, 0, 0), typeof(Light)).GetComponent<Light>();
		main.type = LightType.Directional;
		main.intensity = 0.9f;
		Light support = Obj("Light_Support", lights, V(5, -3, 0), typeof(Light)).GetComponent<Light>();
		support.type = LightType.Directional;
		support.intensity = 0.4f;
		// The manager gets both lights so it can reach them later.
		uber.mainLight = main;
		uber.supportLight = support;

		Obj("Focuser", null);
		Obj("UniRate", null, typeof(UniRate), typeof(DontDestroy));
		GameObject fps = Obj("FPS_Text", null, V(0.02f, 0.95f, 0), typeof(GUIText), typeof(ShowFPS), typeof(DontDestroy));
		// The FPS text exists from the start but is created with its display turned off.
		fps.GetComponent<ShowFPS>().enable = false;
	}

	/// <summary>
	/// Fills the same block of fields for monsters 1 to 4 under m1_..m4_ prefixes. Values rise with
	/// the monster number: prices 1000, 2500 and 5000 (monster 1 has no price), flight speed 1.0 to
	/// 1.6 in steps of 0.2, polyp jumps 3, 3, 4, 5, and the awesome reward is always double the
	/// great one (3/6, 4/8, 5/10, 6/12).
	/// </summary>
	static void SetMonsterData(UberManager u)
	{
		u.appVersion = 1.1f;
		u.musicVolume = 0.8f;
		u.storageLimit = 400;
		// An empty array rather than null, so readers of the field can take its length without a
		// null check.
		u.dummyArray = new int[0];
		u.monster_2_priceLoc = 1000;
		u.monster_3_priceLoc = 2500;
		u.monster_4_priceLoc = 5000;
		// Five 4×4 textures told apart only by name; the pause screen's debug panel also has five
		// Nm buttons, numbered 1 to 5.
		u.nm1 = new Texture2D(4, 4) { name = "EyeNormal_1" };
		u.nm2 = new Texture2D(4, 4) { name = "EyeNormal_2" };
		u.nm3 = new Texture2D(4, 4) { name = "EyeNormal_3" };
		u.nm4 = new Texture2D(4, 4) { name = "EyeNormal_4" };
		u.nm5 = new Texture2D(4, 4) { name = "EyeNormal_5" };
		// the species testingGuiBugs puts in place of the storage
		u.testingSpecies.Add(new BugSpecies(2, 2, 4, 0, 0, 0, false));
		u.testingSpecies.Add(new BugSpecies(4, 1, 0, 0, 1, 1, false));

		u.monster_1_Iris = new Color(0.25f, 0.6f, 0.95f, 1);
		// Monster 1's eyes share one vector; for monsters 2 to 4 the left and right vectors mirror
		// each other in their last two components, for example 5,-5 against -5,5 for monster 2.
		u.m1_leftEyeState = new EyeState(new Vector4(20, -20, 0, 0), true, true);
		u.m1_rightEyeState = new EyeState(new Vector4(20, -20, 0, 0), true, true);
		// Argument order is four upper teeth, four lower teeth, then fangs: monster 1 shows only
		// the upper row, while monster 4 shows only the lower row plus fangs.
		u.m1_teethState = Teeth(true, true, true, true, false, false, false, false, false);
		u.m1_flyingAnims = new[] { FlyClip(1), FlyClip(2), FlyClip(3), FlyClip(4) };
		// The chained assignment gives the Android and iOS speeds the same value.
		u.m1_bugFlyingSpeedAndroid = u.m1_bugFlyingSpeedIos = 1.0f;
		u.m1_polypBugsJumps = 3;
		// The colour count grows 3, 4, 4, 5; monster 3 drops orange but gains green.
		u.m1_bugColors = new BugColors { orange = true, purple = true, blue = true };
		u.m1_greatReward = 3;
		u.m1_awesomeReward = 6;
		u.m1_laughingAnimations = LaughClips(1);

		u.monster_2_Iris = new Color(0.3f, 0.85f, 0.3f, 1);
		u.m2_leftEyeState = new EyeState(new Vector4(30, -15, 5, -5), true, false);
		u.m2_rightEyeState = new EyeState(new Vector4(30, -15, -5, 5), true, false);
		u.m2_teethState = Teeth(true, true, true, true, true, true, true, true, false);
		u.m2_flyingAnims = new[] { FlyClip(3), FlyClip(4), FlyClip(5), FlyClip(6) };
		u.m2_bugFlyingSpeedAndroid = u.m2_bugFlyingSpeedIos = 1.2f;
		u.m2_polypBugsJumps = 3;
		u.m2_bugColors = new BugColors { orange = true, purple = true, blue = true, red = true };
		u.m2_greatReward = 4;
		u.m2_awesomeReward = 8;
		u.m2_laughingAnimations = LaughClips(2);

		u.monster_3_Iris = new Color(0.95f, 0.75f, 0.2f, 1);
		u.m3_leftEyeState = new EyeState(new Vector4(10, -30, 0, 10), false, true);
		u.m3_rightEyeState = new EyeState(new Vector4(10, -30, 0, -10), false, true);
		u.m3_teethState = Teeth(false, true, true, false, false, false, false, false, true);
		u.m3_flyingAnims = new[] { FlyClip(5), FlyClip(6), FlyClip(7), FlyClip(8) };
		u.m3_bugFlyingSpeedAndroid = u.m3_bugFlyingSpeedIos = 1.4f;
		u.m3_polypBugsJumps = 4;
		u.m3_bugColors = new BugColors { purple = true, blue = true, red = true, green = true };
		u.m3_greatReward = 5;
		u.m3_awesomeReward = 10;
		u.m3_laughingAnimations = LaughClips(3);

		u.monster_4_Iris = new Color(0.9f, 0.2f, 0.2f, 1);
		u.m4_leftEyeState = new EyeState(new Vector4(35, -10, -10, 0), true, true);
		u.m4_rightEyeState = new EyeState(new Vector4(35, -10, 10, 0), true, true);
		u.m4_teethState = Teeth(false, false, false, false, true, true, true, true, true);
		u.m4_flyingAnims = new[] { FlyClip(1), FlyClip(3), FlyClip(6), FlyClip(8) };
		u.m4_bugFlyingSpeedAndroid = u.m4_bugFlyingSpeedIos = 1.6f;
		u.m4_polypBugsJumps = 5;
		u.m4_bugColors = new BugColors { orange = true, purple = true, blue = true, red = true, green = true };
		u.m4_greatReward = 6;
		u.m4_awesomeReward = 12;
		u.m4_laughingAnimations = LaughClips(4);
	}

	static TeethState Teeth(bool u1, bool u2, bool u3, bool u4, bool l1, bool l2, bool l3, bool l4, bool fangs)
	{
		// Purely positional: all nine parameters are bool, so swapping two arguments compiles and
		// silently moves a tooth.
		return new TeethState { upper_1 = u1, upper_2 = u2, upper_3 = u3, upper_4 = u4, lower_1 = l1, lower_2 = l2, lower_3 = l3, lower_4 = l4, fangs = fangs };
	}

	// ---- GUI ----

	static GameObject Container(GameObject root, string name, bool background, bool deactivateAtStart = true)
	{
		// Each container gets its own GUI_Container and UIPlayTween. deactivateAtStart defaults to
		// true, and only Background passes false.
		GameObject c = Obj(name, root, typeof(GUI_Container), typeof(UIPlayTween));
		GUI_Container gc = c.GetComponent<GUI_Container>();
		gc.displayBackground = background;
		gc.deactivateAtStart = deactivateAtStart;
		// Starts with an empty panel array instead of null; InGame and Rate replace it with their
		// own panels.
		gc.myPanels = new GameObject[0];
		// slide out and in, forward (groups 0 and 5) and back (6 and 1)
		Tween<TweenPosition>(c, 0, 0.3f).to = V(-1280, 0, 0);
		// 1280 pixels is one full width on a 16:9 screen at this scale, the same width used by the
		// storage clip region and scroll collider.
		Tween<TweenPosition>(c, 5, 0.3f).from = V(1280, 0, 0);
		Tween<TweenPosition>(c, 6, 0.3f).to = V(1280, 0, 0);
		Tween<TweenPosition>(c, 1, 0.3f).from = V(-1280, 0, 0);
		// Appending here fixes each container's index by call order: Background 0, MainMenu 1 and
		// so on up to Rate 12. Reordering the blocks in BuildGui renumbers them.
		gui.menuContainers.Add(c);
		return c;
	}

	static T Tween<T>(GameObject go, int group, float duration) where T : UITweener
	{
		// Every tween built here starts disabled, so it moves only when a UIPlayTween with the
		// same tweenGroup plays it.
		T t = go.AddComponent<T>();
		t.tweenGroup = group;
		t.duration = duration;
		// A UITweener runs while it is enabled, so leaving this on would play the tween once as
		// soon as the scene starts.
		t.enabled = false;
		return t;
	}

	/// <summary>A tween played by the object's own UIPlayTween (group 2): a pop-in scale.</summary>
	static UIPlayTween Pop(GameObject go, AnimationOrTween.DisableCondition disable = AnimationOrTween.DisableCondition.DoNotDisable)
	{
		// Grows the object from a tenth of its size to full size in 0.25 s.
		TweenScale s = Tween<TweenScale>(go, 2, 0.25f);
		s.from = Vector3.one * 0.1f;
		s.to = Vector3.one;
		UIPlayTween p = Get<UIPlayTween>(go);
		p.tweenGroup = 2;
		// Callers pass DisableAfterReverse where a popped object must switch itself off after
		// popping out again, as the no-coins sprites and the no-combo label do.
		p.disableWhenFinished = disable;
		// EnableThenPlay matters because callers deactivate these objects right after building
		// them; without it, playing would not bring them back.
		p.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		return p;
	}

	static GameObject Btn(string evt, GameObject parent, float x, float y)
	{
		// Two buttons with the same event also get the same name, as the twin RateButtons and the
		// several Back buttons show.
		GameObject b = Obj("Btn_" + evt, parent, V(x, y, 0), typeof(UISprite), typeof(BoxCollider), typeof(GUI_ButtonEvent));
		// Gives an 80-pixel-high, 160-pixel-wide hit area, whatever the sprite's size.
		b.GetComponent<BoxCollider>().size = V(160, 80, 1);
		// The @ prefix is needed because event is a C# keyword; this string is what the button
		// reports.
		b.GetComponent<GUI_ButtonEvent>().@event = evt;
		return b;
	}

	static UILabel Lbl(string name, GameObject parent, float x, float y, string text = "")
	{
		UILabel l = Obj(name, parent, V(x, y, 0), typeof(UILabel)).GetComponent<UILabel>();
		l.text = text;
		return l;
	}

	static UILabel Lbl(string name, GameObject parent, float x, float y, LabelText label)
	{
		UILabel l = Lbl(name, parent, x, y);
		// Adds a GUI_Label holding the LabelText key on top of the plain label from the other
		// overload, which starts with empty text.
		l.gameObject.AddComponent<GUI_Label>().label = label;
		return l;
	}

	static GameObject Sprite(string name, GameObject parent, float x, float y)
	{
		return Obj(name, parent, V(x, y, 0), typeof(UISprite));
	}

	/// <summary>A storage count label with its limit animations and "check back later" note.</summary>
	static UILabel StorageLabel(string where, GameObject parent)
	{
		// Sits 40 pixels below its parent button.
		UILabel l = Lbl("Lbl_Storage_" + where, parent, 0, -40);
		GUI_StorageLabel sl = l.gameObject.AddComponent<GUI_StorageLabel>();
		// The scale and colour tweens share group 4, so a single play pulses the count to 1.2× and
		// to red, ping-ponging back and forth.
		TweenScale ts = Tween<TweenScale>(l.gameObject, 4, 0.5f);
		ts.from = Vector3.one;
		ts.to = Vector3.one * 1.2f;
		ts.style = UITweener.Style.PingPong;
		TweenColor tc = Tween<TweenColor>(l.gameObject, 4, 0.5f);
		tc.from = Color.white;
		tc.to = Color.red;
		tc.style = UITweener.Style.PingPong;
		GameObject later = Lbl("Lbl_CheckBackLater_" + where, l.gameObject, 0, -60, LabelText.TryLater).gameObject;
		Pop(later);
		// Pop is set up first, then the note is hidden; its EnableThenPlay lets a later play show
		// it again.
		later.SetActive(false);
		sl.checkBackLtr = later;
		// Requires the parent to carry a UISprite; every caller passes a button made by Btn, which
		// adds one.
		sl.btnSprite = parent.GetComponent<UISprite>();
		return l;
	}

	static void BuildGui(GameObject root)
	{
		// Tuning values read by GUI_Control, set before any container exists.
		gui.HDresLimit = 1000;
		gui.guiBugsInRow = 5;
		gui.guiBugRelativeSize = 0.8f;
		gui.guiBugRowOffset = 0.05f;
		gui.hiddenBugsInRow = 20;
		gui.hiddenBugRelativeSize = 0.8f;
		gui.hiddenBugRowOffset = 0.1f;
		gui.awardedBugRelativeSize = 150;
		gui.storageClearingSpeed = 800;
		gui.bugCoinValue = 100;
		gui.testingUI = false;

		// Local z -1800 under the scaled root puts the camera at -1800 * 2/720 = -5 world units;
		// GuiBugs_LookAt at -3600 sits at -10.
		GameObject camGo = Obj("Camera_GUI", root, V(0, 0, -1800), typeof(Camera), typeof(UICamera), typeof(Capturer));
		Camera cam = camGo.GetComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 1;
		cam.nearClipPlane = 0.1f;
		cam.farClipPlane = 20;
		// A depth of 1 draws this camera after any camera with a lower depth.
		cam.depth = 1;
		// The bit mask (1 << layer) for each layer limits this camera to the NGUI and GuiBugs
		// layers.
		cam.cullingMask = (1 << (int)Layers.NGUI) | (1 << (int)Layers.GuiBugs);
		gui.nGuiCam_ = cam;
		InputController input = root.GetComponent<InputController>();
		input.nguiCam = cam;
		input.swipeScreenLimit = 15;
		input.toFrontModifier = 0.2f;

		gui.referenceAtlas = Obj("Atlas_Reference", root, typeof(UIAtlas)).GetComponent<UIAtlas>();
		gui.referenceCompressedAtlas = Obj("Atlas_Compressed_Reference", root, typeof(UIAtlas)).GetComponent<UIAtlas>();
		gui.guiBugsLookAt = Obj("GuiBugs_LookAt", root, V(0, 0, -3600)).transform;
		gui.defaultMusic = new AudioClip("Music_BugHunt", 96);
		gui.discoMusic = new AudioClip("Music_Disco", 30);
		gui.bugCoinMtl = Mat("BugCoin", new Color(1, 1, 1, 0.25f));
		gui.realCoinMtl = Mat("RealCoin", new Color(1, 0.85f, 0.2f, 1));
		gui.bugCell = BuildCellPrefab();
		gui.bugTransformer = BuildTransformerPrefab();
		gui.bugCoin = BuildCoinPrefab();
		gui.coinGainEffect = BuildCoinGainPrefab();

		// 0 Background
		GameObject bg = Container(root, "Container_Background", true, false);
		GUI_Background gb = bg.AddComponent<GUI_Background>();
		gb.mainBackground = Sprite("Background_Main", bg, 0, 0);
		gb.storageBackground = Inactive(Sprite("Background_Storage", bg, 0, 0));
		gb.logo = Sprite("Logo", bg, 0, 250);
		gui.backgroundContainer = bg;
		// Only the Background container is set to enable itself before playing; it is also the
		// only one not deactivated at start.
		bg.GetComponent<UIPlayTween>().ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;

		// 1 MainMenu
		GameObject main = Container(root, "Container_MainMenu", true);
		Btn("Monster_01", main, 0, 0);
		Btn("Monsters", main, 0, -120);
		GameObject storageMain = Btn("Storage", main, -300, -250);
		// The label is parented under the storage button, so StorageLabel finds that button's
		// UISprite.
		gui.storageLblAtMainMenu = StorageLabel("MainMenu", storageMain);
		Btn("Settings", main, 300, -250);
		Lbl("Lbl_Coins_MainMenu", main, 500, 320).gameObject.AddComponent<GUI_CoinLabel>();
		// Two buttons with the same event and position are kept in separate SD and HD fields; both
		// get the Android-only component.
		gui.rateBtnSD = Btn("RateButton", main, 0, -250);
		gui.rateBtnHD = Btn("RateButton", main, 0, -250);
		gui.rateBtnSD.AddComponent<GUI_AndroidOnly>();
		gui.rateBtnHD.AddComponent<GUI_AndroidOnly>();

		// 2 Settings
		GameObject settings = Container(root, "Container_Settings", true);
		// SoundButton returns the GUI_SoundButtons component, so the music or sfx flag is set
		// straight on it.
		SoundButton("Music", settings, 0, 150).music = true;
		SoundButton("Sfx", settings, 0, 50).sfx = true;
		Lbl("Lbl_Quality", settings, -150, -50, LabelText.Quality);
		GameObject quality = Btn("QualitySwitch", settings, 100, -50);
		quality.AddComponent<UILabel>();
		gui.qualitySwitch = quality.AddComponent<GUI_QualitySwitch>();
		Btn("Back", settings, -500, 300);

		// 3 Monsters
		GameObject monsters = Container(root, "Container_Monsters", true);
		// x = -450 + 300 * (i - 1) gives -450, -150, 150 and 450, four slots centred on zero.
		for (int i = 1; i <= 4; i++) Btn("Monster_0" + i, monsters, -450 + 300 * (i - 1), 0);
		// Length 5 lets each array be indexed by monster number; slots 0 and 1 stay null because
		// only monsters 2 to 4 have a price.
		GameObject[] prices = new GameObject[5];
		GameObject[] unlocked = new GameObject[5];
		for (int i = 2; i <= 4; i++) {
			prices[i] = Lbl("Price_Monster_0" + i, monsters, -450 + 300 * (i - 1), -120).gameObject;
			prices[i].AddComponent<GUI_MonsterPrice>().monsterNo = i;
			// The price label and the unlocked sprite share one spot 120 pixels below each button.
			unlocked[i] = Sprite("Unlocked_Monster_0" + i, monsters, -450 + 300 * (i - 1), -120);
		}
		gui.monster_2_priceGo = prices[2];
		gui.monster_3_priceGo = prices[3];
		gui.monster_4_priceGo = prices[4];
		gui.monster_2_UnlockedImg = unlocked[2];
		gui.monster_3_UnlockedImg = unlocked[3];
		gui.monster_4_UnlockedImg = unlocked[4];
		gui.noCoinsDimmer = Sprite("NoCoinsDimmer", monsters, 0, 0);
		// The dimmer and the no-coins sprite both pop in, switch themselves off after reversing,
		// and start hidden.
		Pop(gui.noCoinsDimmer, AnimationOrTween.DisableCondition.DisableAfterReverse);
		gui.noCoinsDimmer.SetActive(false);
		gui.noCoinsSprt = Sprite("NoCoins", monsters, 0, 0);
		Pop(gui.noCoinsSprt, AnimationOrTween.DisableCondition.DisableAfterReverse);
		// The no-coins label is a child of the sprite, so it shows and hides with it.
		gui.noCoinsLbl = Lbl("Lbl_NoCoins", gui.noCoinsSprt, 0, 0, LabelText.NoCoins).gameObject;
		gui.noCoinsSprt.SetActive(false);
		Btn("Back", monsters, -500, 300);

		// 4 Loading
		GameObject loading = Container(root, "Container_Loading", true);
		Lbl("Lbl_Loading", loading, 0, 0, LabelText.Loading);

		// 5 InGame
		GameObject inGame = Container(root, "Container_InGame", false);
		BuildInGame(inGame, input);

		// 6 Storage
		GameObject storage = Container(root, "Container_Storage", true);
		storage.AddComponent<GUI_OnStorageDisable>();
		BuildStorage(storage, input);

		// 7 QualityCheck
		GameObject check = Container(root, "Container_QualityCheck", true);
		Lbl("Lbl_QualityCheck", check, 0, 100, LabelText.QualityCheck);
		// The quality progress bar is handed to the manager rather than to gui.
		uber.qualityProgressBar = Obj("ProgressBar_Quality", check, V(0, 0, 0), typeof(UIProgressBar)).GetComponent<UIProgressBar>();

		// 8 Pause
		GameObject pause = Container(root, "Container_Pause", true);
		Btn("Back", pause, 0, 120);
		Btn("Restart", pause, 0, 0);
		Btn("Home", pause, 0, -120);
		// the debug tools: glint and growth sliders, eye normal-map buttons
		GameObject debug = Obj("Panel_Debug", pause, V(-450, 0, 0));
		uber.gStrSlider = Obj("Slider_GlintStrength", debug, V(0, 100, 0), typeof(UISlider)).GetComponent<UISlider>();
		uber.gStrLbl = Lbl("Lbl_GlintStrength", debug, 0, 130);
		uber.gSzSlider = Obj("Slider_GlintSize", debug, V(0, 0, 0), typeof(UISlider)).GetComponent<UISlider>();
		uber.gSzLbl = Lbl("Lbl_GlintSize", debug, 0, 30);
		uber.growthSzSlider = Obj("Slider_Growth", debug, V(0, -100, 0), typeof(UISlider)).GetComponent<UISlider>();
		// x = -60 + 30 * i places the five buttons at -30, 0, 30, 60 and 90.
		for (int i = 1; i <= 5; i++) Btn("Nm" + i, debug, -60 + 30 * i, -200);

		// 9 rSUR: the yes/no question; its buttons get their events from SetRusr
		GameObject rsur = Container(root, "Container_rSUR", true);
		gui.rusrLabel = Lbl("Lbl_Rusr", rsur, 0, 100);
		gui.rusrYes = Btn("QuitApp", rsur, -150, -100).GetComponent<GUI_ButtonEvent>();
		// Renaming changes only the object name; the event strings QuitApp and Back stay until
		// they are reassigned.
		gui.rusrYes.name = "Btn_Yes";
		gui.rusrNo = Btn("Back", rsur, 150, -100).GetComponent<GUI_ButtonEvent>();
		gui.rusrNo.name = "Btn_No";

		// 10 Finished
		GameObject finished = Container(root, "Container_Finished", false);
		BuildFinished(finished);

		// 11 CoinHeader: the coin count over the monsters and storage screens (the main menu has its own)
		GameObject header = Container(root, "Container_CoinHeader", false);
		// Monsters and Storage both list the same header UIPlayTween, so one coin header appears
		// with either screen.
		monsters.GetComponent<GUI_Container>().additionalContainers.Add(header.GetComponent<UIPlayTween>());
		storage.GetComponent<GUI_Container>().additionalContainers.Add(header.GetComponent<UIPlayTween>());
		gui.coinLabel = Lbl("Lbl_Coins", header, 500, 320);
		gui.coinLabel.gameObject.AddComponent<GUI_CoinLabel>();
		// The label carries only the TweenScale added by Pop, so index 0 is that tween. Raising
		// from to 1.3 turns the pop into a shrink from 1.3× to normal size.
		Pop(gui.coinLabel.gameObject).GetComponents<TweenScale>()[0].from = Vector3.one * 1.3f;

		// 12 Rate
		GameObject rate = Container(root, "Container_Rate", true);
		GameObject ratePanel = Obj("Panel_Rate", rate, typeof(GUI_RateDialog));
		GUI_RateDialog dialog = ratePanel.GetComponent<GUI_RateDialog>();
		dialog.rateLbl = Lbl("Lbl_RateMessage", ratePanel, 0, 100, LabelText.RateMessage).gameObject;
		dialog.thanxLbl = Inactive(Lbl("Lbl_Thanx", ratePanel, 0, 100, LabelText.Thanx).gameObject);
		// The rate panel becomes this container's only listed panel; the thanks label starts
		// hidden while the message shows.
		rate.GetComponent<GUI_Container>().myPanels = new[] { ratePanel };
		Btn("DoRate", rate, -150, -100);
		Btn("CancelRate", rate, 150, -100);

		// The dimmer is not a container: it sits directly under the root, fades from black to
		// clear in 0.5 s in group 0, and switches off once the fade has played forward.
		GameObject dimmer = Sprite("Dimmer", root, 0, 0);
		TweenColor fade = Tween<TweenColor>(dimmer, 0, 0.5f);
		fade.from = Color.black;
		fade.to = new Color(0, 0, 0, 0);
		gui.dimmer = dimmer.AddComponent<UIPlayTween>();
		gui.dimmer.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;

		// Runs only after every GUI object has been created.
		SetLayer(root, Layers.NGUI);
		// the debug sliders report to the UberManager
		Slider(uber.gStrSlider, "SetGlintStrength");
		Slider(uber.gSzSlider, "SetGlintSize");
		Slider(uber.growthSzSlider, "SetGrowth");
	}

	static GUI_SoundButtons SoundButton(string evt, GameObject parent, float x, float y)
	{
		GameObject b = Btn(evt, parent, x, y);
		UIButtonColor c = b.AddComponent<UIButtonColor>();
		// Setting all three colours to white means the button never tints on hover or press.
		c.defaultColor = c.hover = c.pressed = Color.white;
		return b.AddComponent<GUI_SoundButtons>();
	}

	static void Slider(UISlider slider, string function)
	{
		// The slider sends its value to the manager's object under the given method name.
		slider.eventReceiver = uber.gameObject;
		slider.functionName = function;
	}

	static void BuildInGame(GameObject inGame, InputController input)
	{
		GameObject panel = Obj("Panel_InGame", inGame);
		// The pause button sits near the top-left corner, the same spot as the Back buttons of
		// Storage.
		Btn("Pause", panel, -560, 300);

		GameObject icon = Sprite("Storage_InGame", panel, 540, -280);
		// Group 3 grows the icon to 1.2× and tints it green; the icon's own UIPlayTween is set to
		// group 3 so it plays exactly these tweens.
		Tween<TweenScale>(icon, 3, 0.3f).to = Vector3.one * 1.2f;
		Tween<TweenColor>(icon, 3, 0.3f).to = Color.green;
		icon.AddComponent<UIPlayTween>().tweenGroup = 3;
		gui.storageIcon = icon;
		GameObject storageBtn = Btn("Storage", icon, 0, 0);
		gui.storageLblAtInGame = StorageLabel("InGame", storageBtn);
		gui.storageParticles = Obj("StorageParticles", icon, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		gui.bugRejecterIngame = Obj("BugRejecter_InGame", icon, V(0, 60, 0));
		Clips(gui.bugRejecterIngame, Clip("Rejecter_Throw", 1));
		gui.hiddenBugsHolder = Obj("HiddenBugs", panel).transform;

		GameObject help = Obj("Panel_Help", panel, V(560, 300, 0));
		GameObject helpBtn = Btn("Tutorial", help, 0, 0);
		UIButtonColor hc = helpBtn.AddComponent<UIButtonColor>();
		hc.defaultColor = hc.hover = hc.pressed = Color.white;
		helpBtn.AddComponent<GUI_HelpButton>();
		gui.tutorialHand = Sprite("TutorialHand", help, -80, -60);
		// Unlike the other labels, this one gets literal text instead of a LabelText key, and it
		// starts hidden.
		gui.tutorialLbl = Inactive(Lbl("Lbl_Tutorial", panel, 0, 250, "Find the hidden bugs!").gameObject);


		GameObject tutPanel = Obj("Panel_Tutorial", inGame, typeof(GUI_AllTutorials));
		GUI_AllTutorials tuts = tutPanel.GetComponent<GUI_AllTutorials>();
		gui.tutorialSwitch = tuts;
		tuts.tutMain = Tut(tutPanel, "Tut_Main", TutParent.Mouth, TutParent.Head, TutParent.Belly, TutParent.Arm_L, TutParent.Arm_R,
			TutParent.Eye_L, TutParent.Eye_R, TutParent.Foot_L, TutParent.Foot_R, TutParent.Trunk);
		tuts.tutMouth = Tut(tutPanel, "Tut_Mouth", TutParent.Tongue, TutParent.MouthStretch, TutParent.MouthCloser);
		tuts.tutHead = Tut(tutPanel, "Tut_Head", TutParent.Polyp_R, TutParent.Polyp_C, TutParent.Polyp, TutParent.HeadRot);
		tuts.tutFootL = Tut(tutPanel, "Tut_FootL", TutParent.Toe_L, TutParent.TrunkFootL);
		tuts.tutFootR = Tut(tutPanel, "Tut_FootR", TutParent.Toe_R, TutParent.TrunkFootR);
		// eye index 0 is the right eye (the first child of the monster's eyes parent)
		tuts.eyeTuts = new[] { Tut(tutPanel, "Tut_EyeR", TutParent.EyeRStretch), Tut(tutPanel, "Tut_EyeL", TutParent.EyeLStretch) };
		tuts.tutBug = Tut(tutPanel, "Tut_Bug", TutParent.None);
		// Tut with only TutParent.None makes a single Hand_Bug child, so this lookup finds that
		// one circle.
		GUI_TutorialCircle bugHand = tuts.tutBug.GetComponentInChildren<GUI_TutorialCircle>();
		// The bug hand does not depend on camera distance, unlike the body-part circles left at
		// their default.
		bugHand.dependentOnCamDistance = false;
		gui.bugTutHand = bugHand;
		tuts.tutScriptedArm = Tut(tutPanel, "Tut_ScriptedArm", TutParent.Fat_L, TutParent.Fat_R);
		tuts.tutScriptedHead = Tut(tutPanel, "Tut_ScriptedHead", TutParent.Head);
		tuts.tutScriptedPolyps = Tut(tutPanel, "Tut_ScriptedPolyps", TutParent.Polyp_C);

		// The in-game container lists both the HUD panel and the tutorial panel.
		inGame.GetComponent<GUI_Container>().myPanels = new[] { panel, tutPanel };
	}

	/// <summary>A tutorial guide: a group of circles and icons that follow their body parts.</summary>
	static GameObject Tut(GameObject panel, string name, params TutParent[] parts)
	{
		// Makes one child per part under a new group; with no parts the group stays empty.
		GameObject tut = Obj(name, panel);
		foreach (TutParent p in parts) {
			// None gives Hand_; names starting with Trunk, Tongue, MouthStretch, MouthCloser,
			// HeadRot, exactly Polyp, and anything ending in Stretch give Icon_; everything else
			// gives Circle_. For example, EyeLStretch becomes Icon_EyeLStretch, while Polyp_C
			// becomes Circle_Polyp_C.
			string kind = p == TutParent.None ? "Hand_" : p.ToString().StartsWith("Trunk") || p == TutParent.Tongue || p == TutParent.MouthStretch
				|| p == TutParent.MouthCloser || p == TutParent.HeadRot || p == TutParent.Polyp || p.ToString().EndsWith("Stretch") ? "Icon_" : "Circle_";
			GameObject c = Sprite(kind + (p == TutParent.None ? "Bug" : p.ToString()), tut, 0, 0);
			// Every child, the Hand_Bug one included, gets a GUI_TutorialCircle bound to its part.
			c.AddComponent<GUI_TutorialCircle>().tutParent = p;
		}
		return tut;
	}

	static void BuildStorage(GameObject storage, InputController input)
	{
		GameObject view = Obj("ScrollView", storage, typeof(UIPanel), typeof(UIScrollView));
		// The clip region is centre (0, -25) with size 1280 by 570, so it spans y from -25 - 285 =
		// -310 to -25 + 285 = 260. That matches the limit sprites at 259 and -310.21.
		view.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -25, 1280, 570);
		gui.bugScrollView = view;
		gui.bugsLimitTop = Sprite("Limit_Top", view, 0, 259).transform;
		gui.bugsLimitBottom = Sprite("Limit_Bottom", view, 0, -310.21f).transform;
		gui.bugScrollBar = Obj("ScrollBar", storage, V(620, 0, 0), typeof(UIScrollBar)).GetComponent<UIScrollBar>();
		// Starts the scroll bar at value 0 before the view is linked to it.
		gui.bugScrollBar.value = 0;
		view.GetComponent<UIScrollView>().verticalScrollBar = gui.bugScrollBar;
		GameObject holder = Obj("BugsHolder", storage, typeof(GUI_BugHolder));
		holder.GetComponent<GUI_BugHolder>().myScrollView = view.transform;
		gui.guiBugsHolder = holder.transform;
		GameObject drag = Obj("ScrollCollider", storage, typeof(BoxCollider), typeof(UIDragScrollView));
		// The drag collider covers the whole 1280 by 720 screen, so a drag anywhere on Storage
		// scrolls the view.
		drag.GetComponent<BoxCollider>().size = V(1280, 720, 1);
		input.scrollCollider = drag.GetComponent<UIDragScrollView>();
		input.fingerParticles = Obj("FingerParticles", storage, typeof(ParticleSystem)).GetComponent<ParticleSystem>();

		gui.noComboLbl = Lbl("Lbl_NoCombo", storage, 0, 0, LabelText.NoCombinations).gameObject;
		Pop(gui.noComboLbl, AnimationOrTween.DisableCondition.DisableAfterReverse);
		gui.noComboLbl.SetActive(false);
		gui.clearLabel = Lbl("Lbl_Clear", storage, 0, 100, LabelText.Clear).gameObject;
		Pop(gui.clearLabel);
		gui.clearanceCoinsLbl = Lbl("Lbl_ClearanceCoins", gui.clearLabel, 0, -80);
		gui.clearLabel.SetActive(false);
		gui.discoStuff = Obj("DiscoStuff", storage, typeof(DiscoRotate));
		// The inner lights and their parent rotate with opposite signs, -20 against 30.
		Obj("DiscoLights", gui.discoStuff, typeof(UISprite), typeof(DiscoRotate)).GetComponent<DiscoRotate>().speed = -20;
		gui.discoStuff.GetComponent<DiscoRotate>().speed = 30;
		gui.discoStuff.SetActive(false);

		gui.storageBugTut = Obj("StorageTut", storage);
		GameObject hHand = Sprite("Hand_Horizontal", gui.storageBugTut, 0, 0);
		GameObject vHand = Sprite("Hand_Vertical", gui.storageBugTut, 0, 0);
		// the hands sweep in turn: the first plays when the tutorial shows, each finished sweep switches hands
		TweenPosition hSweep = Tween<TweenPosition>(hHand, 2, 1f), vSweep = Tween<TweenPosition>(vHand, 2, 1f);
		// Only the horizontal sweep starts enabled, and the vertical hand starts inactive, so the
		// horizontal hand moves first.
		hSweep.enabled = true;
		hSweep.eventReceiver = hHand;
		vSweep.eventReceiver = vHand;
		// Each sweep calls SwitchHands on its own hand, whose GUI_StorageTut holds a reference to
		// the other hand.
		hSweep.callWhenFinished = vSweep.callWhenFinished = "SwitchHands";
		hHand.AddComponent<GUI_StorageTut>().verticalHand = vHand;
		vHand.AddComponent<GUI_StorageTut>().horizontalHand = hHand;
		vHand.SetActive(false);
		gui.storageBugTut.SetActive(false);

		Btn("Back", storage, -560, 300);
	}

	static void BuildFinished(GameObject finished)
	{
		GameObject panel = Obj("Panel_Finished", finished);
		gui.finishedPanel = panel.transform;
		// The three result labels share one position and each pops in; all start hidden so the
		// result can show just one.
		gui.failedLabelTwn = Pop(Lbl("Lbl_Failed", panel, 0, 200, LabelText.Failed).gameObject);
		gui.greatLabelTwn = Pop(Lbl("Lbl_Great", panel, 0, 200, LabelText.Great).gameObject);
		// Both bonus labels share one name and sit 60 pixels below their result label, so each
		// shows and hides with it.
		Lbl("Lbl_BonusMultiplier", gui.greatLabelTwn.gameObject, 0, -60);
		gui.awesomeLabelTwn = Pop(Lbl("Lbl_Awesome", panel, 0, 200, LabelText.Awesome).gameObject);
		Lbl("Lbl_BonusMultiplier", gui.awesomeLabelTwn.gameObject, 0, -60);
		gui.failedLabelTwn.gameObject.SetActive(false);
		gui.greatLabelTwn.gameObject.SetActive(false);
		gui.awesomeLabelTwn.gameObject.SetActive(false);
		gui.greatBugSpawner = Obj("Spawner_Great", panel, V(0, 60, 0)).transform;
		// Both spawners sit at the same point, 60 pixels above the panel centre.
		gui.awesomeBugSpawner = Obj("Spawner_Awesome", panel, V(0, 60, 0)).transform;

		GameObject store = Sprite("Storage_Finished", panel, 0, -200);
		Tween<TweenScale>(store, 3, 0.3f).to = Vector3.one * 1.2f;
		Tween<TweenColor>(store, 3, 0.3f).to = Color.green;
		store.AddComponent<UIPlayTween>().tweenGroup = 3;
		gui.storageAtFinished = store.transform;
		GameObject storeBtn = Btn("Storage", store, 0, 0);
		gui.storageLblAtFinished = StorageLabel("Finished", storeBtn);
		// The order is fixed: storage first, then Home, then Restart.
		gui.finishButtons = new[] { storeBtn, Btn("Home", panel, -300, -200), Btn("Restart", panel, 300, -200) };
		// A rejected award bug comes every 0.2 s and rides its rejecter for the 1 s clip: six are free to take one.
		gui.bugRejectersFinished = new GameObject[6];
		// x = -40 + 16 * i places the six rejecters at -40, -24, -8, 8, 24 and 40 above the
		// storage icon.
		for (int i = 0; i < 6; i++)
			Clips(gui.bugRejectersFinished[i] = Obj("BugRejecter_Finished_" + (i + 1), store, V(-40 + 16 * i, 60, 0)), Clip("Rejecter_Throw", 1));
		// The storage tutorial hand starts hidden, just below and to the right of the storage
		// icon.
		gui.storageTutHand = Inactive(Sprite("StorageTutHand", panel, 80, -260));
	}
}
