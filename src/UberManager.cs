/*
 * Keeps the game's saved progress and per-monster setup in one object that survives scene loads: a
 * float stats list and five columns of caught bug species, both stored through SecuredPlayerPrefs.
 * Awake sets the prefs key and loads the stats and packed column ints, and DefineCaughtSpecies
 * unpacks those ints into BugSpecies lists. Start then updates the start-up stats, saves them and
 * applies quality. During play the static BugCaught, BugRejected and BugEscaped take species out
 * of the paired hiddenSpecies/hiddenGuiBugs lists, and SaveStats packs the columns back into ints.
 * SetQuality and SetLoadedMonster choose materials, textures, lights and the selected monster's
 * eyes, laughs, bug speed and colours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UberManager : MonoBehaviour
{
	/// <summary>
	/// Upper music volume shared with other code; Start replaces it with this component's
	/// musicVolume.
	/// </summary>
	[NonSerialized]
	public static float maxMusicVolume = 0.8f;

	public float appVersion;

	/// <summary>
	/// When set, Start fills caughtSpecies from testingSpecies instead of keeping the saved catch.
	/// </summary>
	public bool testingGuiBugs;

	public List<BugSpecies> testingSpecies = new List<BugSpecies>();

	public float musicVolume = 0.8f;

	/// <summary>
	/// Copied into Statics.storageLimit at the end of Start; AddTestingBugs checks against that
	/// static copy.
	/// </summary>
	public int storageLimit = 400;

	/// <summary>
	/// The debug lists are pointed at the matching static lists in Start, so the inspector shows
	/// the live lists rather than copies.
	/// </summary>
	public List<BugSpecies> debugSortedSpecies = new List<BugSpecies>();

	public List<BugSpecies> debugCaughtSpecies = new List<BugSpecies>();

	public List<BugSpecies> debugHiddenSpecies = new List<BugSpecies>();

	public List<BugSpecies> debugCaughtColumn_1 = new List<BugSpecies>();

	public List<BugSpecies> debugCaughtColumn_2 = new List<BugSpecies>();

	public List<BugSpecies> debugCaughtColumn_3 = new List<BugSpecies>();

	public List<BugSpecies> debugCaughtColumn_4 = new List<BugSpecies>();

	public List<BugSpecies> debugCaughtColumn_5 = new List<BugSpecies>();

	public List<GameObject> debugVisibleGuiBugs = new List<GameObject>();

	/// <summary>
	/// Number of bugs caught or rejected since the counter was last reset; it is sent with the
	/// FinishPlay message once no hidden species remain.
	/// </summary>
	[NonSerialized]
	public static int caughtInPlaythrough;

	/// <summary>
	/// Set while an FPS measurement is running, either from CheckQuality or from the testingFPS
	/// path in Start.
	/// </summary>
	[NonSerialized]
	public static bool qualityCheck;

	[NonSerialized]
	public static UnityScript.Lang.Array caughtSpecies_Ints = new UnityScript.Lang.Array();

	[NonSerialized]
	public static UnityScript.Lang.Array caughtSpecies_Rows = new UnityScript.Lang.Array();

	[NonSerialized]
	public static UnityScript.Lang.Array caughtSpecies_Columns = new UnityScript.Lang.Array();

	/// <summary>
	/// Flat list of every caught species across all five columns; it is rebuilt by
	/// DefineCaughtSpecies and added to by BugCaught.
	/// </summary>
	[NonSerialized]
	public static List<BugSpecies> caughtSpecies = new List<BugSpecies>();

	[NonSerialized]
	public static List<BugSpecies> griddedSpecies = new List<BugSpecies>();

	[NonSerialized]
	public static List<BugSpecies> nonGriddedSpecies = new List<BugSpecies>();

	[NonSerialized]
	public static List<BugSpecies> awardedSpecies = new List<BugSpecies>();

	[NonSerialized]
	public static List<BugSpecies> sortedSpecies = new List<BugSpecies>();

	/// <summary>
	/// Paired by index with hiddenGuiBugs: entry i of each list describes the same bug, so the two
	/// lists must always be changed together.
	/// </summary>
	[NonSerialized]
	public static List<BugSpecies> hiddenSpecies = new List<BugSpecies>();

	[NonSerialized]
	public static List<GameObject> hiddenGuiBugs = new List<GameObject>();

	/// <summary>
	/// The five column lists hold the caught species as the GUI grid columns; each new catch goes
	/// to the shortest one.
	/// </summary>
	[NonSerialized]
	public static List<BugSpecies> caughtColumn_1 = new List<BugSpecies>();

	[NonSerialized]
	public static List<BugSpecies> caughtColumn_2 = new List<BugSpecies>();

	[NonSerialized]
	public static List<BugSpecies> caughtColumn_3 = new List<BugSpecies>();

	[NonSerialized]
	public static List<BugSpecies> caughtColumn_4 = new List<BugSpecies>();

	[NonSerialized]
	public static List<BugSpecies> caughtColumn_5 = new List<BugSpecies>();

	/// <summary>
	/// Saved form of each column: one int per species, built by CaughtToInt and decoded by
	/// DefineCaughtSpecies.
	/// </summary>
	[NonSerialized]
	public static UnityScript.Lang.Array caughtColumn_1_Ints = new UnityScript.Lang.Array();

	[NonSerialized]
	public static UnityScript.Lang.Array caughtColumn_2_Ints = new UnityScript.Lang.Array();

	[NonSerialized]
	public static UnityScript.Lang.Array caughtColumn_3_Ints = new UnityScript.Lang.Array();

	[NonSerialized]
	public static UnityScript.Lang.Array caughtColumn_4_Ints = new UnityScript.Lang.Array();

	[NonSerialized]
	public static UnityScript.Lang.Array caughtColumn_5_Ints = new UnityScript.Lang.Array();

	/// <summary>
	/// Holds the five column lists in order (index 0 is column 1); filled by DefineCaughtSpecies
	/// and searched by AddToSmallestColumn.
	/// </summary>
	[NonSerialized]
	public static List<List<BugSpecies>> caughtColumns = new List<List<BugSpecies>>();

	[NonSerialized]
	public static List<GameObject> visibleGuiBugs = new List<GameObject>();

	/// <summary>
	/// Selects which monster's m1_ to m4_ settings SetLoadedMonster applies; values outside 1–4
	/// match no branch there.
	/// </summary>
	[NonSerialized]
	public static int loadedMonster = 1;

	/// <summary>
	/// One float per Stat value; Awake fills it with Stat.NumberOfElements zeros before LoadStats
	/// overwrites them from prefs.
	/// </summary>
	[NonSerialized]
	public static List<float> stats = new List<float>();

	public bool testingFPS = false;

	/// <summary>
	/// Lowest FPS sampled during CheckQuality; resetting it to 10000 makes the first real sample
	/// replace it.
	/// </summary>
	[NonSerialized]
	public static float minAccumFps = 10000;

	/// <summary>
	/// Default handed to SecuredPlayerPrefs.GetIntArray when a column has no saved array.
	/// </summary>
	public int[] dummyArray;

	/// <summary>
	/// Each monster has one block of inspector settings with the same layout (iris colour, eye and
	/// teeth states, flight animations, speeds, jumps, bug colours, rewards, laugh animations);
	/// SetLoadedMonster copies one block out according to loadedMonster.
	/// </summary>
	public Color monster_1_Iris;

	public EyeState m1_leftEyeState;

	public EyeState m1_rightEyeState;

	public TeethState m1_teethState;

	public AnimationClip[] m1_flyingAnims;

	public float m1_bugFlyingSpeedAndroid;

	public float m1_bugFlyingSpeedIos;

	public int m1_polypBugsJumps;

	public BugColors m1_bugColors;

	public int m1_greatReward;

	public int m1_awesomeReward;

	/// <summary>
	/// SetLoadedMonster reads indices 0 to 3 here, so each laugh array needs at least four clips.
	/// </summary>
	public AnimationClip[] m1_laughingAnimations;

	public Color monster_2_Iris;

	public EyeState m2_leftEyeState;

	public EyeState m2_rightEyeState;

	public TeethState m2_teethState;

	public AnimationClip[] m2_flyingAnims;

	public float m2_bugFlyingSpeedAndroid;

	public float m2_bugFlyingSpeedIos;

	public int m2_polypBugsJumps;

	public BugColors m2_bugColors;

	public int m2_greatReward;

	public int m2_awesomeReward;

	public AnimationClip[] m2_laughingAnimations;

	public Color monster_3_Iris;

	public EyeState m3_leftEyeState;

	public EyeState m3_rightEyeState;

	public TeethState m3_teethState;

	public AnimationClip[] m3_flyingAnims;

	public float m3_bugFlyingSpeedAndroid;

	public float m3_bugFlyingSpeedIos;

	public int m3_polypBugsJumps;

	public BugColors m3_bugColors;

	public int m3_greatReward;

	public int m3_awesomeReward;

	public AnimationClip[] m3_laughingAnimations;

	public Color monster_4_Iris;

	public EyeState m4_leftEyeState;

	public EyeState m4_rightEyeState;

	public TeethState m4_teethState;

	public AnimationClip[] m4_flyingAnims;

	public float m4_bugFlyingSpeedAndroid;

	public float m4_bugFlyingSpeedIos;

	public int m4_polypBugsJumps;

	public BugColors m4_bugColors;

	public int m4_greatReward;

	public int m4_awesomeReward;

	public AnimationClip[] m4_laughingAnimations;

	/// <summary>
	/// Sliders and labels used by SetGlintStrength, SetGlintSize and SetGrowth to tune the eye
	/// material and scene scale at run time.
	/// </summary>
	public UISlider gStrSlider;

	public UILabel gStrLbl;

	public UISlider gSzSlider;

	public UILabel gSzLbl;

	public UISlider growthSzSlider;

	/// <summary>
	/// Alternative textures that SetNm1 to SetNm5 put into the eye material's _BumpMap2 slot.
	/// </summary>
	public Texture2D nm1;

	public Texture2D nm2;

	public Texture2D nm3;

	public Texture2D nm4;

	public Texture2D nm5;

	[NonSerialized]
	public static Stat stat;

	[NonSerialized]
	public static GameObject thisObj;

	[NonSerialized]
	public static Transform bugsLookAt;

	/// <summary>
	/// These materials are replaced by SetQuality with the low or high versions from Resources, and
	/// SetLoadedMonster then applies them to the scene.
	/// </summary>
	public Material monsterMtl;

	public Material monsterEyelidsMtl;

	public Material monsterEyeMtl;

	public UnityEngine.Light mainLight;

	public UnityEngine.Light supportLight;

	public Material trunkMtl;

	public Material bkgndMtl;

	/// <summary>
	/// 1 forces Low and 2 forces High in SetQuality, overriding the saved setting; any other value
	/// leaves it alone.
	/// </summary>
	public int testingQualityLevel = 0;

	/// <summary>
	/// Inspector prices for monsters 2–4; SetMonsterLocks sets a price to 0 when its unlocked stat
	/// is 1 and copies the results into the static prices.
	/// </summary>
	public int monster_2_priceLoc;

	public int monster_3_priceLoc;

	public int monster_4_priceLoc;

	[NonSerialized]
	public static int monster_2_price;

	[NonSerialized]
	public static int monster_3_price;

	[NonSerialized]
	public static int monster_4_price;

	private bool doIosMediumQuality;

	public UIProgressBar qualityProgressBar;

	/// <summary>
	/// One LaughingAnimation per laugh size, created in the constructor and reused:
	/// SetLoadedMonster overwrites their fields and hands the same instances to MonsterController.
	/// </summary>
	private LaughingAnimation laugh_S;

	private LaughingAnimation laugh_M;

	private LaughingAnimation laugh_L;

	private LaughingAnimation laugh_XL;

	/// <summary>
	/// For serialized fields Unity overwrites these values with the saved inspector values after
	/// construction; the four laugh objects are private and keep what is set here.
	/// </summary>
	public UberManager()
	{
		testingSpecies = new List<BugSpecies>();
		musicVolume = 0.8f;
		storageLimit = 400;
		debugSortedSpecies = new List<BugSpecies>();
		debugCaughtSpecies = new List<BugSpecies>();
		debugHiddenSpecies = new List<BugSpecies>();
		debugCaughtColumn_1 = new List<BugSpecies>();
		debugCaughtColumn_2 = new List<BugSpecies>();
		debugCaughtColumn_3 = new List<BugSpecies>();
		debugCaughtColumn_4 = new List<BugSpecies>();
		debugCaughtColumn_5 = new List<BugSpecies>();
		debugVisibleGuiBugs = new List<GameObject>();
		laugh_S = new LaughingAnimation(null, null, 1);
		laugh_M = new LaughingAnimation(null, null, 1);
		laugh_L = new LaughingAnimation(null, null, 1);
		laugh_XL = new LaughingAnimation(null, null, 1);
	}

	/// <summary>
	/// Runs before Start, so other components' Start methods can already use the loaded stats and
	/// caught columns.
	/// </summary>
	public virtual void Awake()
	{
		// Keeps this object, and coroutines running on it such as CheckQuality, alive when
		// Application.LoadLevel switches scenes.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		thisObj = base.gameObject;
		// The prefs key is set before LoadStats so the first SecuredPlayerPrefs reads below
		// already use it.
		SecuredPlayerPrefs.SetSecretKey("YOUR_SECRET_KEY");
		// LoadStats only walks as many entries as stats already holds, so the list has to be sized
		// here first.
		for (int i = 0; i < (int)Stat.NumberOfElements; i = checked(i + 1))
		{
			stats.Add(0);
		}
		LoadStats();
	}

	/// <summary>
	/// Order matters: stats are adjusted and saved before SetQuality, which reads the
	/// GUI_Control.quality that SetStatsAfterLoad has just set.
	/// </summary>
	public virtual void Start()
	{
		maxMusicVolume = musicVolume;
		doIosMediumQuality = false;
		SetStatsAfterLoad();
		// Saving straight away keeps the incremented start-up count and the app version even if
		// the session ends early.
		SaveStats();
		SetQuality();
		// Test path: turns on the FPS counter and starts its counting coroutine without running
		// the full CheckQuality sequence.
		if (testingFPS)
		{
			((FPS_Counter)base.gameObject.GetComponent(typeof(FPS_Counter))).enabled = true;
			qualityCheck = true;
			StartCoroutine_Auto(((FPS_Counter)base.gameObject.GetComponent(typeof(FPS_Counter))).StartCounting());
		}
		// Only caughtSpecies is replaced; the column lists keep what DefineCaughtSpecies loaded.
		if (testingGuiBugs)
		{
			caughtSpecies.Clear();
			BugSpecies bugSpecies = default(BugSpecies);
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(testingSpecies);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is BugSpecies))
				{
					current = RuntimeServices.Coerce(current, typeof(BugSpecies));
				}
				bugSpecies = (BugSpecies)current;
				caughtSpecies.Add(bugSpecies);
				UnityRuntimeServices.Update(enumerator, bugSpecies);
			}
		}
		// Assigning a List shares the same object, so these inspector fields show changes to the
		// static lists as they happen.
		debugCaughtSpecies = caughtSpecies;
		debugSortedSpecies = sortedSpecies;
		debugHiddenSpecies = hiddenSpecies;
		debugCaughtColumn_1 = caughtColumn_1;
		debugCaughtColumn_2 = caughtColumn_2;
		debugCaughtColumn_3 = caughtColumn_3;
		debugCaughtColumn_4 = caughtColumn_4;
		debugCaughtColumn_5 = caughtColumn_5;
		debugVisibleGuiBugs = visibleGuiBugs;
		// Statics.storageLimit is set after UpdateStorageLabels, so the labels are drawn before it
		// is updated.
		UpdateStorageLabels();
		Statics.storageLimit = storageLimit;
	}

	/// <summary>
	/// Reads each stat under its enum name, then the five packed column arrays, then rebuilds the
	/// species lists from them.
	/// </summary>
	public virtual void LoadStats()
	{
		// stats[i] is paired with the i-th name Enum.GetNames returns, and SaveStats uses the same
		// pairing, so the two stay consistent.
		string[] names = Enum.GetNames(typeof(Stat));
		checked
		{
			int i = 0;
			int count = stats.Count;
			while (i < count)
			{
				stats[i] = SecuredPlayerPrefs.GetFloat(names[i], 0);
				i++;
			}
			// The returned value is cast to a UnityScript Array, which is what the packed-column
			// fields hold and what DefineCaughtSpecies reads.
			caughtColumn_1_Ints = (UnityScript.Lang.Array)SecuredPlayerPrefs.GetIntArray("caughtColumn_1_Ints", dummyArray);
			caughtColumn_2_Ints = (UnityScript.Lang.Array)SecuredPlayerPrefs.GetIntArray("caughtColumn_2_Ints", dummyArray);
			caughtColumn_3_Ints = (UnityScript.Lang.Array)SecuredPlayerPrefs.GetIntArray("caughtColumn_3_Ints", dummyArray);
			caughtColumn_4_Ints = (UnityScript.Lang.Array)SecuredPlayerPrefs.GetIntArray("caughtColumn_4_Ints", dummyArray);
			caughtColumn_5_Ints = (UnityScript.Lang.Array)SecuredPlayerPrefs.GetIntArray("caughtColumn_5_Ints", dummyArray);
			// Runs during Awake, so the caught columns exist before Start and before any BugCaught
			// call.
			DefineCaughtSpecies();
		}
	}

	/// <summary>
	/// Applied once per launch after loading: it records the current version, counts the start-up,
	/// grants coins on the first start-up and maps the saved quality code to a label.
	/// </summary>
	public virtual void SetStatsAfterLoad()
	{
		Debug.Log("App Version Played Before: " + stats[(int)Stat.appVersionPlayed]);
		stats[(int)Stat.appVersionPlayed] = appVersion;
		stats[(int)Stat.numberOfStartups] = stats[(int)Stat.numberOfStartups] + 1;
		// The count was just incremented, so it equals 1 only on the very first launch with empty
		// prefs, which then starts with 100 coins.
		if (stats[(int)Stat.numberOfStartups] == 1)
		{
			stats[(int)Stat.coins] = 100;
		}
		SetMonsterLocks();
		// Quality code 0 means no choice has been made yet ("Undefined"), 1 means Low and 2 means
		// High; any other value leaves GUI_Control.quality as it was.
		if (!(stats[(int)Stat.quality] == 0))
		{
			if (stats[(int)Stat.quality] == 1)
			{
				GUI_Control.quality = "Low";
			}
			else if (stats[(int)Stat.quality] == 2)
			{
				GUI_Control.quality = "High";
			}
		}
		else
		{
			GUI_Control.quality = "Undefined";
		}
		if (!(stats[(int)Stat.quality] == 0))
		{
			if (stats[(int)Stat.quality] == 1)
			{
				GUI_Control.quality = "Low";
			}
			else if (stats[(int)Stat.quality] == 2)
			{
				GUI_Control.quality = "High";
			}
		}
		else
		{
			GUI_Control.quality = "Undefined";
		}
	}

	/// <summary>
	/// "Medium" is stored as High (code 2) but also sets doIosMediumQuality; any other string
	/// changes nothing.
	/// </summary>
	public virtual void SetIosQuality(string iosQuality)
	{
		if (iosQuality == "Low")
		{
			stats[(int)Stat.quality] = 1;
			GUI_Control.quality = "Low";
		}
		else if (iosQuality == "High")
		{
			stats[(int)Stat.quality] = 2;
			GUI_Control.quality = "High";
		}
		else if (iosQuality == "Medium")
		{
			stats[(int)Stat.quality] = 2;
			GUI_Control.quality = "High";
			doIosMediumQuality = true;
		}
	}

	/// <summary>
	/// Coroutine that times the device for about ten seconds of frame time: it samples the FPS
	/// minimum, saves Low or High, applies it and loads scene 2 with the chosen monster.
	/// </summary>
	public virtual IEnumerator CheckQuality()
	{
		// Input is disabled by lowering these counters; the matching increments at the end give it
		// back, so the coroutine must run to completion to restore control.
		Statics.canControl = checked(Statics.canControl - 1);
		Statics.GUI_Controllable = checked(Statics.GUI_Controllable - 1);
		qualityCheck = true;
		((FPS_Counter)base.gameObject.GetComponent(typeof(FPS_Counter))).enabled = true;
		StartCoroutine_Auto(((FPS_Counter)base.gameObject.GetComponent(typeof(FPS_Counter))).StartCounting());
		// Puts the current monster on screen so the FPS sample is taken with the real scene load.
		SetLoadedMonster();
		minAccumFps = 10000;
		float timer = 0;
		// The first 6 seconds are the measurement. Samples are ignored for the first 3 seconds,
		// then the lowest FPS_Counter.fpsMin seen is kept. The bar is timer / 10, so it reaches
		// about 0.6 here and 1.0 after the last phase.
		while (timer <= 6)
		{
			timer += Time.deltaTime;
			qualityProgressBar.value = timer / 10;
			if (!(timer <= 3) && !(FPS_Counter.fpsMin >= minAccumFps))
			{
				minAccumFps = FPS_Counter.fpsMin;
			}
			yield return null;
		}
		// A minimum below 30 FPS selects Low (code 1); 30 or more selects High (code 2). For
		// example, a dip to 24 during seconds 3–6 saves Low even if the average was higher.
		if (!(minAccumFps >= 30))
		{
			stats[(int)Stat.quality] = 1;
			SecuredPlayerPrefs.SetFloat("quality", stats[(int)Stat.quality]);
			GUI_Control.quality = "Low";
		}
		else
		{
			stats[(int)Stat.quality] = 2;
			SecuredPlayerPrefs.SetFloat("quality", stats[(int)Stat.quality]);
			GUI_Control.quality = "High";
		}
		SecuredPlayerPrefs.Save();
		// The counter stays on only when testingFPS asked for it.
		if (!testingFPS)
		{
			((FPS_Counter)base.gameObject.GetComponent(typeof(FPS_Counter))).enabled = false;
		}
		if (Camera.main)
		{
			Camera.main.enabled = false;
		}
		// Seconds 6 to 8 only move the bar, with the main camera disabled, before the materials
		// are swapped.
		while (timer <= 8)
		{
			timer += Time.deltaTime;
			qualityProgressBar.value = timer / 10;
			yield return null;
		}
		// Applies the newly saved quality: the quality level, the materials, and the light
		// shadows.
		SetQuality();
		while (timer <= 10)
		{
			timer += Time.deltaTime;
			qualityProgressBar.value = timer / 10;
			yield return null;
		}
		// _Lights is detached so it becomes a root object before the level change.
		GameObject.Find("_Lights").transform.parent = null;
		((InputController)GameObject.Find("UI Root").GetComponent(typeof(InputController))).BreakInput();
		// The coroutine continues after the load because this object was kept by
		// DontDestroyOnLoad; the two-second wait gives the new scene time to appear before its
		// objects are looked up by name.
		Application.LoadLevel(2);
		yield return new WaitForSeconds(2);
		SetLoadedMonster();
		Statics.canControl = checked(Statics.canControl + 1);
		Statics.GUI_Controllable = checked(Statics.GUI_Controllable + 1);
	}

	/// <summary>
	/// GUI_Control.quality decides the branch: only "Low" takes the low path, while "High" and
	/// "Undefined" both take the high path. Call this before SetLoadedMonster, which applies the
	/// materials it loads.
	/// </summary>
	public virtual void SetQuality()
	{
		if (testingQualityLevel == 1)
		{
			GUI_Control.quality = "Low";
		}
		else if (testingQualityLevel == 2)
		{
			GUI_Control.quality = "High";
		}
		// Low uses a narrower dilation range and a smaller factor: 0 to 1.8 scaled by 0.62,
		// against 0.5 to 2.9 scaled by 1 otherwise.
		if (GUI_Control.quality == "Low")
		{
			AutoDilate.clampDilationMin = 0;
			AutoDilate.clampDilationMax = 1.8f;
			AutoDilate.adjustFactor = 0.62f;
		}
		else
		{
			AutoDilate.clampDilationMin = 0.5f;
			AutoDilate.clampDilationMax = 2.9f;
			AutoDilate.adjustFactor = 1f;
		}
		if (!(GUI_Control.quality == "Undefined") && !(GUI_Control.quality == "High"))
		{
			// The second argument also applies the expensive quality changes; with Low both lights
			// are on but cast no shadows.
			QualitySettings.SetQualityLevel(6, true);
			monsterMtl = (Material)Resources.Load("MonsterMat_Low");
			monsterEyelidsMtl = (Material)Resources.Load("EyeLidMat_Low");
			monsterEyeMtl = (Material)Resources.Load("EyeMat_Lowest");
			trunkMtl = (Material)Resources.Load("Trunk_Low");
			supportLight.gameObject.SetActive(true);
			mainLight.gameObject.SetActive(true);
			supportLight.shadows = LightShadows.None;
			mainLight.shadows = LightShadows.None;
		}
		else
		{
			// On the high path the main light casts hard shadows and the support light casts none.
			QualitySettings.SetQualityLevel(7, true);
			monsterMtl = (Material)Resources.Load("MonsterMat_High");
			monsterEyelidsMtl = (Material)Resources.Load("EyeLidMat_High");
			monsterEyeMtl = (Material)Resources.Load("EyeMat_Medium");
			trunkMtl = (Material)Resources.Load("Trunk_High");
			supportLight.gameObject.SetActive(true);
			mainLight.gameObject.SetActive(true);
			supportLight.shadows = LightShadows.None;
			mainLight.shadows = LightShadows.Hard;
			mainLight.shadowBias = 0.15f;
		}
	}

	/// <summary>
	/// Needs a "UI Root" object with a GUI_Control component at call time; the price fields are
	/// left unchanged unless a monster's unlocked stat is exactly 1.
	/// </summary>
	public virtual void SetMonsterLocks()
	{
		checked
		{
			if (stats[(int)Stat.monster_2_unlocked] == 1)
			{
				monster_2_priceLoc = 0;
			}
			if (stats[(int)Stat.monster_3_unlocked] == 1)
			{
				monster_3_priceLoc = 0;
			}
			if (stats[(int)Stat.monster_4_unlocked] == 1)
			{
				monster_4_priceLoc = 0;
			}
			monster_2_price = monster_2_priceLoc;
			monster_3_price = monster_3_priceLoc;
			monster_4_price = monster_4_priceLoc;
			((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).SetMonsterLocks(monster_2_priceLoc, monster_3_priceLoc, monster_4_priceLoc);
		}
	}

	/// <summary>
	/// Expects the scene objects "__MonsterController", "__Gameplay", "Trunk", "Quad_Background"
	/// and "UI Root". If loadedMonster is not 1–4, the iris colour stays at its default and
	/// bugColors stays null, so the colour checks at the end throw.
	/// </summary>
	public virtual void SetLoadedMonster()
	{
		MonsterController monsterController = (MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController));
		HideAndSeek hideAndSeek = (HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek));
		AutoDilate.light = mainLight;
		Color color = default(Color);
		if (loadedMonster == 1)
		{
			color = monster_1_Iris;
		}
		else if (loadedMonster == 2)
		{
			color = monster_2_Iris;
		}
		else if (loadedMonster == 3)
		{
			color = monster_3_Iris;
		}
		else if (loadedMonster == 4)
		{
			color = monster_4_Iris;
		}
		// The iris colour is set on the eye material before it is handed to the monster, so the
		// new eyes appear already tinted.
		monsterEyeMtl.SetColor("_Color", color);
		StartCoroutine_Auto(monsterController.SetMonsterMtl(monsterMtl));
		monsterController.SetMonsterEyelidMtl(monsterEyelidsMtl);
		monsterController.SetMonsterEyeMtl(monsterEyeMtl);
		GameObject.Find("Trunk").renderer.material = trunkMtl;
		bkgndMtl = (Material)Resources.Load("Background");
		GameObject.Find("Quad_Background").renderer.material = bkgndMtl;
		int hDresLimit = ((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).HDresLimit;
		// A screen at least HDresLimit pixels tall always gets the high textures; below that, only
		// the Low quality label switches to the low textures.
		if (Screen.height >= hDresLimit)
		{
			trunkMtl.mainTexture = Resources.Load("trunk_clr_High") as Texture2D;
			bkgndMtl.mainTexture = Resources.Load("Background_Game_High") as Texture2D;
		}
		else if (GUI_Control.quality == "Low")
		{
			trunkMtl.mainTexture = Resources.Load("trunk_clr_Low") as Texture2D;
			bkgndMtl.mainTexture = Resources.Load("Background_Game_Low") as Texture2D;
		}
		else
		{
			trunkMtl.mainTexture = Resources.Load("trunk_clr_High") as Texture2D;
			bkgndMtl.mainTexture = Resources.Load("Background_Game_High") as Texture2D;
		}
		// Both lists are cleared so a repeat call, for example after a quality change, replaces
		// the previous monster's entries instead of adding to them.
		Statics.bugMaterials.Clear();
		hideAndSeek.bugPathAnimations.Clear();
		BugColors bugColors = null;
		AnimationClip animationClip = null;
		if (loadedMonster == 1)
		{
			bugColors = m1_bugColors;
			StartCoroutine_Auto(monsterController.SetMonsterEyeStates(m1_leftEyeState, m1_rightEyeState));
			monsterController.SetMonsterTeeth(m1_teethState);
			// The Android speed field is used in every branch.
			hideAndSeek.bugFlyingSpeed = m1_bugFlyingSpeedAndroid;
			hideAndSeek.polypBugsJumps = m1_polypBugsJumps;
			IEnumerator enumerator = m1_flyingAnims.GetEnumerator();
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is AnimationClip))
				{
					current = RuntimeServices.Coerce(current, typeof(AnimationClip));
				}
				animationClip = (AnimationClip)current;
				hideAndSeek.bugPathAnimations.Add(animationClip);
			}
			Statics.greatReward = m1_greatReward;
			Statics.awesomeReward = m1_awesomeReward;
			// monsterAudioDef is a suffix that differs per monster; the first monster uses the
			// empty string.
			Statics.monsterAudioDef = string.Empty;
			laugh_S.laughAnim = m1_laughingAnimations[0];
			laugh_S.laughAudio = (Resources.Load("Laugh/Neeko/-14248_neeko_short_laughter_Edit") as AudioClip);
			laugh_S.laughPitch = 1.22f;
			laugh_M.laughAnim = m1_laughingAnimations[1];
			laugh_M.laughAudio = (Resources.Load("Laugh/Neeko/-14247_neeko_mid_short_laughter_Edit") as AudioClip);
			laugh_M.laughPitch = 1.18f;
			laugh_L.laughAnim = m1_laughingAnimations[2];
			laugh_L.laughAudio = (Resources.Load("Laugh/Neeko/-14246_neeko_mid_laughter_Edit") as AudioClip);
			laugh_L.laughPitch = 1.18f;
			laugh_XL.laughAnim = m1_laughingAnimations[3];
			laugh_XL.laughAudio = (Resources.Load("Laugh/Neeko/14235_cartoon_long_hilarious_boy_laughter_Edit") as AudioClip);
			laugh_XL.laughPitch = 1.15f;
		}
		else if (loadedMonster == 2)
		{
			bugColors = m2_bugColors;
			StartCoroutine_Auto(monsterController.SetMonsterEyeStates(m2_leftEyeState, m2_rightEyeState));
			monsterController.SetMonsterTeeth(m2_teethState);
			hideAndSeek.bugFlyingSpeed = m2_bugFlyingSpeedAndroid;
			hideAndSeek.polypBugsJumps = m2_polypBugsJumps;
			IEnumerator enumerator2 = m2_flyingAnims.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				object current2 = enumerator2.Current;
				if (!(current2 is AnimationClip))
				{
					current2 = RuntimeServices.Coerce(current2, typeof(AnimationClip));
				}
				animationClip = (AnimationClip)current2;
				hideAndSeek.bugPathAnimations.Add(animationClip);
			}
			Statics.greatReward = m2_greatReward;
			Statics.awesomeReward = m2_awesomeReward;
			Statics.monsterAudioDef = "_Little";
			laugh_S.laughAnim = m2_laughingAnimations[0];
			laugh_S.laughAudio = (Resources.Load("Laugh/Little/14153_cartoon_little_short_laughter_Edit") as AudioClip);
			laugh_S.laughPitch = 1;
			laugh_M.laughAnim = m2_laughingAnimations[1];
			laugh_M.laughAudio = (Resources.Load("Laugh/Little/14154_cartoon_little_mid_short_laughter_Edit") as AudioClip);
			laugh_M.laughPitch = 1;
			laugh_L.laughAnim = m2_laughingAnimations[2];
			laugh_L.laughAudio = (Resources.Load("Laugh/Little/14155_cartoon_little_mid_laughter_Edit") as AudioClip);
			laugh_L.laughPitch = 1;
			laugh_XL.laughAnim = m2_laughingAnimations[3];
			laugh_XL.laughAudio = (Resources.Load("Laugh/Little/14152_cartoon_little_spasmatic_laughter_Edit_2") as AudioClip);
			laugh_XL.laughPitch = 1;
		}
		else if (loadedMonster == 3)
		{
			bugColors = m3_bugColors;
			StartCoroutine_Auto(monsterController.SetMonsterEyeStates(m3_leftEyeState, m3_rightEyeState));
			monsterController.SetMonsterTeeth(m3_teethState);
			hideAndSeek.bugFlyingSpeed = m3_bugFlyingSpeedAndroid;
			hideAndSeek.polypBugsJumps = m3_polypBugsJumps;
			IEnumerator enumerator3 = m3_flyingAnims.GetEnumerator();
			while (enumerator3.MoveNext())
			{
				object current3 = enumerator3.Current;
				if (!(current3 is AnimationClip))
				{
					current3 = RuntimeServices.Coerce(current3, typeof(AnimationClip));
				}
				animationClip = (AnimationClip)current3;
				hideAndSeek.bugPathAnimations.Add(animationClip);
			}
			Statics.greatReward = m3_greatReward;
			Statics.awesomeReward = m3_awesomeReward;
			Statics.monsterAudioDef = "_Goofy";
			laugh_S.laughAnim = m3_laughingAnimations[0];
			laugh_S.laughAudio = (Resources.Load("Laugh/Goofy/14151_cartoon_goofy_short_laughter_Edit") as AudioClip);
			laugh_S.laughPitch = 1;
			laugh_M.laughAnim = m3_laughingAnimations[1];
			laugh_M.laughAudio = (Resources.Load("Laugh/Goofy/-14202_cartoon_goofy_creature_mid_short_laughter_Edit") as AudioClip);
			laugh_M.laughPitch = 1;
			laugh_L.laughAnim = m3_laughingAnimations[2];
			laugh_L.laughAudio = (Resources.Load("Laugh/Goofy/-14203_cartoon_goofy_creature_mid_laughter_Edit") as AudioClip);
			laugh_L.laughPitch = 1;
			laugh_XL.laughAnim = m3_laughingAnimations[3];
			laugh_XL.laughAudio = (Resources.Load("Laugh/Goofy/14150_cartoon_goofy_spasmatic_laughter_Edit") as AudioClip);
			laugh_XL.laughPitch = 1;
		}
		else if (loadedMonster == 4)
		{
			bugColors = m4_bugColors;
			StartCoroutine_Auto(monsterController.SetMonsterEyeStates(m4_leftEyeState, m4_rightEyeState));
			monsterController.SetMonsterTeeth(m4_teethState);
			hideAndSeek.bugFlyingSpeed = m4_bugFlyingSpeedAndroid;
			hideAndSeek.polypBugsJumps = m4_polypBugsJumps;
			IEnumerator enumerator4 = m4_flyingAnims.GetEnumerator();
			while (enumerator4.MoveNext())
			{
				object current4 = enumerator4.Current;
				if (!(current4 is AnimationClip))
				{
					current4 = RuntimeServices.Coerce(current4, typeof(AnimationClip));
				}
				animationClip = (AnimationClip)current4;
				hideAndSeek.bugPathAnimations.Add(animationClip);
			}
			Statics.greatReward = m4_greatReward;
			Statics.awesomeReward = m4_awesomeReward;
			Statics.monsterAudioDef = "_Angry";
			laugh_S.laughAnim = m4_laughingAnimations[0];
			laugh_S.laughAudio = (Resources.Load("Laugh/Angry/-14208_cartoon_angry_creature_short_laughter_Edit_2") as AudioClip);
			laugh_S.laughPitch = 1;
			laugh_M.laughAnim = m4_laughingAnimations[1];
			laugh_M.laughAudio = (Resources.Load("Laugh/Angry/-14209_cartoon_angry_creature_mid_short_laughter_Edit") as AudioClip);
			laugh_M.laughPitch = 1;
			laugh_L.laughAnim = m4_laughingAnimations[2];
			laugh_L.laughAudio = (Resources.Load("Laugh/Angry/-14210_cartoon_angry_creature_mid_laughter_Edit") as AudioClip);
			laugh_L.laughPitch = 1;
			laugh_XL.laughAnim = m4_laughingAnimations[3];
			laugh_XL.laughAudio = (Resources.Load("Laugh/Angry/14149_cartoon_angry_spasmatic_laughter_Edit_2") as AudioClip);
			laugh_XL.laughPitch = 1;
		}
		// The same four LaughingAnimation objects are reassigned on each call, so
		// MonsterController keeps references whose contents change with the monster.
		monsterController.laugh_S = laugh_S;
		monsterController.laugh_M = laugh_M;
		monsterController.laugh_L = laugh_L;
		monsterController.laugh_XL = laugh_XL;
		// Material codes 1–5 follow the same colour order as AddToTotalBugs: 1 orange, 2 purple, 3
		// blue, 4 red, 5 green.
		checked
		{
			if (bugColors.orange)
			{
				Statics.bugMaterials.Add(1);
			}
			if (bugColors.purple)
			{
				Statics.bugMaterials.Add(2);
			}
			if (bugColors.blue)
			{
				Statics.bugMaterials.Add(3);
			}
			if (bugColors.red)
			{
				Statics.bugMaterials.Add(4);
			}
			if (bugColors.green)
			{
				Statics.bugMaterials.Add(5);
			}
		}
	}

	/// <summary>
	/// Precondition: the species must still be in hiddenSpecies, because IndexOf returns -1
	/// otherwise and hiddenGuiBugs[-1] throws. The index is read before Remove so the matching GUI
	/// bug can be taken from the paired list.
	/// </summary>
	public static void BugCaught(BugSpecies caughtSpecie)
	{
		AddToTotalBugs(caughtSpecie);
		int index = hiddenSpecies.IndexOf(caughtSpecie);
		hiddenSpecies.Remove(caughtSpecie);
		((Bug)hiddenGuiBugs[index].GetComponent(typeof(Bug))).Iconize(boost: true);
		hiddenGuiBugs.RemoveAt(index);
		// A catch is added both to the flat list and to the shortest column; an escape or
		// rejection changes neither.
		caughtSpecies.Add(caughtSpecie);
		AddToSmallestColumn(caughtSpecie);
		UpdateStorageLabels();
		caughtInPlaythrough = checked(caughtInPlaythrough + 1);
		// Once the last hidden species has been dealt with, the hunt ends as finished and the
		// playthrough count goes to the UI; otherwise only this round ends.
		if (hiddenSpecies.Count == 0)
		{
			((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).BugHuntEnded(success: true, finished: true);
			GameObject.Find("UI Root").SendMessage("FinishPlay", caughtInPlaythrough);
		}
		else
		{
			((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).BugHuntEnded(success: true, finished: false);
		}
	}

	/// <summary>
	/// Same steps as BugCaught, with the same preconditions, except that the species is not added
	/// to the totals, the flat list or a column, yet it still counts toward caughtInPlaythrough and
	/// reports success.
	/// </summary>
	public static void BugRejected(BugSpecies caughtSpecie)
	{
		int index = hiddenSpecies.IndexOf(caughtSpecie);
		hiddenSpecies.Remove(caughtSpecie);
		((Bug)hiddenGuiBugs[index].GetComponent(typeof(Bug))).Iconize(boost: true);
		hiddenGuiBugs.RemoveAt(index);
		UpdateStorageLabels();
		caughtInPlaythrough = checked(caughtInPlaythrough + 1);
		if (hiddenSpecies.Count == 0)
		{
			((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).BugHuntEnded(success: true, finished: true);
			GameObject.Find("UI Root").SendMessage("FinishPlay", caughtInPlaythrough);
		}
		else
		{
			((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).BugHuntEnded(success: true, finished: false);
		}
	}

	/// <summary>
	/// An escape iconizes without boost, does not increase caughtInPlaythrough and reports the hunt
	/// as unsuccessful.
	/// </summary>
	public static void BugEscaped(BugSpecies escapedSpecie)
	{
		int index = hiddenSpecies.IndexOf(escapedSpecie);
		hiddenSpecies.Remove(escapedSpecie);
		((Bug)hiddenGuiBugs[index].GetComponent(typeof(Bug))).Iconize(boost: false);
		hiddenGuiBugs.RemoveAt(index);
		if (hiddenSpecies.Count == 0)
		{
			((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).BugHuntEnded(success: false, finished: true);
			GameObject.Find("UI Root").SendMessage("FinishPlay", caughtInPlaythrough);
		}
		else
		{
			((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).BugHuntEnded(success: false, finished: false);
		}
	}

	/// <summary>
	/// Rebuilds each column's int list from scratch, keeping the column order and the order within
	/// each column, so DefineCaughtSpecies restores the same grid.
	/// </summary>
	public static void CaughtToInt()
	{
		caughtColumn_1_Ints.Clear();
		caughtColumn_2_Ints.Clear();
		caughtColumn_3_Ints.Clear();
		caughtColumn_4_Ints.Clear();
		caughtColumn_5_Ints.Clear();
		BugSpecies bugSpecies = default(BugSpecies);
		int packedBug1 = default(int);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(caughtColumn_1);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is BugSpecies))
			{
				current = RuntimeServices.Coerce(current, typeof(BugSpecies));
			}
			bugSpecies = (BugSpecies)current;
			checked
			{
				// Packs the three traits as decimal digits: eyes 2, nose 3, colour 4 give 234. The
				// round trip is exact only while nose and colour stay within 0–9.
				packedBug1 = bugSpecies.eyes * 100 + bugSpecies.nose * 10 + bugSpecies.color;
				UnityRuntimeServices.Update(enumerator, bugSpecies);
				caughtColumn_1_Ints.Add(packedBug1);
			}
		}
		BugSpecies bugSpecies2 = default(BugSpecies);
		int packedBug2 = default(int);
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(caughtColumn_2);
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			if (!(current2 is BugSpecies))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(BugSpecies));
			}
			bugSpecies2 = (BugSpecies)current2;
			checked
			{
				packedBug2 = bugSpecies2.eyes * 100 + bugSpecies2.nose * 10 + bugSpecies2.color;
				UnityRuntimeServices.Update(enumerator2, bugSpecies2);
				caughtColumn_2_Ints.Add(packedBug2);
			}
		}
		BugSpecies bugSpecies3 = default(BugSpecies);
		int packedBug3 = default(int);
		IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(caughtColumn_3);
		while (enumerator3.MoveNext())
		{
			object current3 = enumerator3.Current;
			if (!(current3 is BugSpecies))
			{
				current3 = RuntimeServices.Coerce(current3, typeof(BugSpecies));
			}
			bugSpecies3 = (BugSpecies)current3;
			checked
			{
				packedBug3 = bugSpecies3.eyes * 100 + bugSpecies3.nose * 10 + bugSpecies3.color;
				UnityRuntimeServices.Update(enumerator3, bugSpecies3);
				caughtColumn_3_Ints.Add(packedBug3);
			}
		}
		BugSpecies bugSpecies4 = default(BugSpecies);
		int packedBug4 = default(int);
		IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(caughtColumn_4);
		while (enumerator4.MoveNext())
		{
			object current4 = enumerator4.Current;
			if (!(current4 is BugSpecies))
			{
				current4 = RuntimeServices.Coerce(current4, typeof(BugSpecies));
			}
			bugSpecies4 = (BugSpecies)current4;
			checked
			{
				packedBug4 = bugSpecies4.eyes * 100 + bugSpecies4.nose * 10 + bugSpecies4.color;
				UnityRuntimeServices.Update(enumerator4, bugSpecies4);
				caughtColumn_4_Ints.Add(packedBug4);
			}
		}
		BugSpecies bugSpecies5 = default(BugSpecies);
		int packedBug5 = default(int);
		IEnumerator enumerator5 = UnityRuntimeServices.GetEnumerator(caughtColumn_5);
		while (enumerator5.MoveNext())
		{
			object current5 = enumerator5.Current;
			if (!(current5 is BugSpecies))
			{
				current5 = RuntimeServices.Coerce(current5, typeof(BugSpecies));
			}
			bugSpecies5 = (BugSpecies)current5;
			checked
			{
				packedBug5 = bugSpecies5.eyes * 100 + bugSpecies5.nose * 10 + bugSpecies5.color;
				UnityRuntimeServices.Update(enumerator5, bugSpecies5);
				caughtColumn_5_Ints.Add(packedBug5);
			}
		}
	}

	/// <summary>
	/// Writes every stat under its enum name, repacks and writes the five columns, then calls Save
	/// once so all changes are stored together.
	/// </summary>
	public static void SaveStats()
	{
		checked
		{
			string[] names = Enum.GetNames(typeof(Stat));
			int i = 0;
			int count = stats.Count;
			while (i < count)
			{
				SecuredPlayerPrefs.SetFloat(names[i], stats[i]);
				i++;
			}
			CaughtToInt();
			SecuredPlayerPrefs.SetIntArray("caughtColumn_1_Ints", (int[])caughtColumn_1_Ints.ToBuiltin(typeof(int)));
			SecuredPlayerPrefs.SetIntArray("caughtColumn_2_Ints", (int[])caughtColumn_2_Ints.ToBuiltin(typeof(int)));
			SecuredPlayerPrefs.SetIntArray("caughtColumn_3_Ints", (int[])caughtColumn_3_Ints.ToBuiltin(typeof(int)));
			SecuredPlayerPrefs.SetIntArray("caughtColumn_4_Ints", (int[])caughtColumn_4_Ints.ToBuiltin(typeof(int)));
			SecuredPlayerPrefs.SetIntArray("caughtColumn_5_Ints", (int[])caughtColumn_5_Ints.ToBuiltin(typeof(int)));
			SecuredPlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Only caughtSpecies is cleared first; the column lists and caughtColumns are appended to, so
	/// the columns are expected to be empty when this runs.
	/// </summary>
	public static void DefineCaughtSpecies()
	{
		checked
		{
			caughtSpecies.Clear();
			int row = 0;
			int eyes = 0;
			int nose = 0;
			int color = 0;
			// Tutorial bugs are seeded only when all five saved columns are empty and the
			// placedTutorialBugs stat is still 0; seeding sets that stat, so it is not repeated
			// once saved.
			if (caughtColumn_1_Ints.length == 0 && caughtColumn_2_Ints.length == 0 && caughtColumn_3_Ints.length == 0 && caughtColumn_4_Ints.length == 0 && caughtColumn_5_Ints.length == 0 && stats[(int)Stat.placedTutorialBugs] == 0)
			{
				AddTutorialBugs();
			}
			row = 0;
			while (row < caughtColumn_1_Ints.length)
			{
				int packedBug = RuntimeServices.UnboxInt32(caughtColumn_1_Ints[row]);
				// Decodes by integer division: for 234, 234 / 100 = 2 eyes, (234 - 200) / 10 = 3
				// nose, and 234 - 200 - 30 = 4 colour.
				eyes = (int)Mathf.Floor(packedBug / 100);
				nose = (int)Mathf.Floor((packedBug - eyes * 100) / 10);
				color = packedBug - eyes * 100 - nose * 10;
				// Each species receives the row index, then the column's zero-based position (0
				// here, up to 4 for column 5), then the row again.
				BugSpecies bugSpecies = new BugSpecies(eyes, nose, color, row, 0, row, hiddenInGUI: false);
				caughtColumn_1.Add(bugSpecies);
				caughtSpecies.Add(bugSpecies);
				row++;
			}
			row = 0;
			while (row < caughtColumn_2_Ints.length)
			{
				int packedBug = RuntimeServices.UnboxInt32(caughtColumn_2_Ints[row]);
				eyes = (int)Mathf.Floor(packedBug / 100);
				nose = (int)Mathf.Floor((packedBug - eyes * 100) / 10);
				color = packedBug - eyes * 100 - nose * 10;
				BugSpecies bugSpecies2 = new BugSpecies(eyes, nose, color, row, 1, row, hiddenInGUI: false);
				caughtColumn_2.Add(bugSpecies2);
				caughtSpecies.Add(bugSpecies2);
				row++;
			}
			row = 0;
			while (row < caughtColumn_3_Ints.length)
			{
				int packedBug = RuntimeServices.UnboxInt32(caughtColumn_3_Ints[row]);
				eyes = (int)Mathf.Floor(packedBug / 100);
				nose = (int)Mathf.Floor((packedBug - eyes * 100) / 10);
				color = packedBug - eyes * 100 - nose * 10;
				BugSpecies bugSpecies3 = new BugSpecies(eyes, nose, color, row, 2, row, hiddenInGUI: false);
				caughtColumn_3.Add(bugSpecies3);
				caughtSpecies.Add(bugSpecies3);
				row++;
			}
			row = 0;
			while (row < caughtColumn_4_Ints.length)
			{
				int packedBug = RuntimeServices.UnboxInt32(caughtColumn_4_Ints[row]);
				eyes = (int)Mathf.Floor(packedBug / 100);
				nose = (int)Mathf.Floor((packedBug - eyes * 100) / 10);
				color = packedBug - eyes * 100 - nose * 10;
				BugSpecies bugSpecies4 = new BugSpecies(eyes, nose, color, row, 3, row, hiddenInGUI: false);
				caughtColumn_4.Add(bugSpecies4);
				caughtSpecies.Add(bugSpecies4);
				row++;
			}
			row = 0;
			while (row < caughtColumn_5_Ints.length)
			{
				int packedBug = RuntimeServices.UnboxInt32(caughtColumn_5_Ints[row]);
				eyes = (int)Mathf.Floor(packedBug / 100);
				nose = (int)Mathf.Floor((packedBug - eyes * 100) / 10);
				color = packedBug - eyes * 100 - nose * 10;
				BugSpecies bugSpecies5 = new BugSpecies(eyes, nose, color, row, 4, row, hiddenInGUI: false);
				caughtColumn_5.Add(bugSpecies5);
				caughtSpecies.Add(bugSpecies5);
				row++;
			}
			// The columns are registered in order, so caughtColumns[k] is column k + 1, the order
			// AddToSmallestColumn walks.
			caughtColumns.Add(caughtColumn_1);
			caughtColumns.Add(caughtColumn_2);
			caughtColumns.Add(caughtColumn_3);
			caughtColumns.Add(caughtColumn_4);
			caughtColumns.Add(caughtColumn_5);
		}
	}

	/// <summary>
	/// Walks the columns from last to first and overwrites the choice on every match, so the result
	/// is the first column with the lowest count. With counts 3,2,2,3,2 the minimum is 2, the
	/// matches are indices 4, 2 and 1, and column 2 wins. If caughtColumns is empty, the species
	/// only reaches the local list.
	/// </summary>
	public static void AddToSmallestColumn(BugSpecies addedSpecie)
	{
		List<BugSpecies> smallestColumn = new List<BugSpecies>();
		int minCount = Mathf.Min(caughtColumn_1.Count, caughtColumn_2.Count, caughtColumn_3.Count, caughtColumn_4.Count, caughtColumn_5.Count);
		for (int columnIndex = checked(caughtColumns.Count - 1); columnIndex >= 0; columnIndex = checked(columnIndex + -1))
		{
			if (caughtColumns[columnIndex].Count == minCount)
			{
				smallestColumn = caughtColumns[columnIndex];
			}
		}
		smallestColumn.Add(addedSpecie);
	}

	/// <summary>
	/// Height of the tallest column, i.e. the number of rows the grid needs.
	/// </summary>
	public static int FindLargestColumnSize()
	{
		return Mathf.Max(caughtColumn_1.Count, caughtColumn_2.Count, caughtColumn_3.Count, caughtColumn_4.Count, caughtColumn_5.Count);
	}

	/// <summary>
	/// Collected species are gathered first and removed in a second pass, because removing from a
	/// List while enumerating it throws InvalidOperationException. Only the flat list is changed;
	/// the column lists keep those entries.
	/// </summary>
	public static void RemoveCollected()
	{
		List<BugSpecies> collectedBugs = new List<BugSpecies>();
		BugSpecies bugSpecies = default(BugSpecies);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(caughtSpecies);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is BugSpecies))
			{
				current = RuntimeServices.Coerce(current, typeof(BugSpecies));
			}
			bugSpecies = (BugSpecies)current;
			if (bugSpecies.collected)
			{
				collectedBugs.Add(bugSpecies);
				UnityRuntimeServices.Update(enumerator, bugSpecies);
			}
		}
		BugSpecies bugSpecie = default(BugSpecies);
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(collectedBugs);
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			if (!(current2 is BugSpecies))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(BugSpecies));
			}
			bugSpecie = (BugSpecies)current2;
			caughtSpecies.Remove(bugSpecie);
			UnityRuntimeServices.Update(enumerator2, bugSpecie);
		}
	}

	/// <summary>
	/// Stores each species' position in caughtSpecies; it must run again after any add or remove,
	/// because the stored indices do not follow later changes to the list. Null entries are
	/// skipped.
	/// </summary>
	public static void IndexCaughtSpecies()
	{
		checked
		{
			for (int i = 0; i < caughtSpecies.Count; i++)
			{
				if (caughtSpecies[i] != null)
				{
					caughtSpecies[i].caughtIndex = i;
				}
			}
		}
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Erases all secured prefs and quits; in the editor Application.Quit does nothing, so the
	/// in-memory stats remain until the next run.
	/// </summary>
	public virtual void DeleteSavedGame()
	{
		SecuredPlayerPrefs.DeleteAll();
		Debug.Log("Deleted GameSaved Data");
		Application.Quit();
	}

	/// <summary>
	/// Toggles High and Low and saves the choice; "Undefined" and "Low" both become High.
	/// SetLoadedMonster runs afterwards because SetQuality only loads the new materials into fields
	/// and does not apply them.
	/// </summary>
	public virtual void ArbitraryInGameQuality()
	{
		if (GUI_Control.quality == "High")
		{
			stats[(int)Stat.quality] = 1;
			SecuredPlayerPrefs.SetFloat("quality", stats[(int)Stat.quality]);
			GUI_Control.quality = "Low";
		}
		else
		{
			stats[(int)Stat.quality] = 2;
			SecuredPlayerPrefs.SetFloat("quality", stats[(int)Stat.quality]);
			GUI_Control.quality = "High";
		}
		SecuredPlayerPrefs.Save();
		SetQuality();
		SetLoadedMonster();
	}

	/// <summary>
	/// Same toggle and save as ArbitraryInGameQuality, without reapplying materials to the monster
	/// or the scene.
	/// </summary>
	public virtual void ArbitraryQuality()
	{
		if (GUI_Control.quality == "High")
		{
			stats[(int)Stat.quality] = 1;
			SecuredPlayerPrefs.SetFloat("quality", stats[(int)Stat.quality]);
			GUI_Control.quality = "Low";
		}
		else
		{
			stats[(int)Stat.quality] = 2;
			SecuredPlayerPrefs.SetFloat("quality", stats[(int)Stat.quality]);
			GUI_Control.quality = "High";
		}
		SecuredPlayerPrefs.Save();
		SetQuality();
	}

	/// <summary>
	/// Static shortcut used by the catch handlers; it needs a "UI Root" object with a GUI_Control
	/// component.
	/// </summary>
	public static void UpdateStorageLabels()
	{
		((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).UpdateStorageLabels();
	}

	/// <summary>
	/// GetComponentsInChildren includes the root's own Transform, so the given object and all its
	/// children get the layer.
	/// </summary>
	public static void SetLayerRecursively(GameObject go, int layerNumber)
	{
		checked
		{
			Component[] componentsInChildren = go.GetComponentsInChildren(typeof(Transform));
			int i = 0;
			int length = componentsInChildren.Length;
			while (i < length)
			{
				((Transform)componentsInChildren[i]).gameObject.layer = layerNumber;
				i++;
			}
		}
	}

	/// <summary>
	/// The music stat uses 0 for on and -1 for off; SetMusicAndSfx treats any value other than 0 as
	/// off.
	/// </summary>
	public static void TurnMusic(bool on)
	{
		checked
		{
			if (on)
			{
				stats[(int)Stat.musicOn] = 0;
				((AudioSource)GameObject.Find("MusicManager").GetComponent(typeof(AudioSource))).Play();
			}
			else
			{
				stats[(int)Stat.musicOn] = -1;
				((AudioSource)GameObject.Find("MusicManager").GetComponent(typeof(AudioSource))).Stop();
			}
		}
	}

	public static void TurnSfx(bool on)
	{
		// SFX are muted first and the returned sfxMuted decides the follow-up call, so the final state
		// follows `on`.
		bool sfxMuted = SoundManager.MuteSFX(aval: true);
		checked
		{
			if (on)
			{
				// The sfx stat follows the music convention: 0 for on, -1 for off.
				stats[(int)Stat.sfxOn] = 0;
				if (sfxMuted)
				{
					SoundManager.MuteSFX(aval: false);
				}
			}
			else
			{
				stats[(int)Stat.sfxOn] = -1;
				if (!sfxMuted)
				{
					SoundManager.MuteSFX(aval: true);
				}
			}
		}
	}

	/// <summary>
	/// Applies the saved music and sound-effect settings; with fresh prefs both stats are 0, so
	/// both start on.
	/// </summary>
	public static void SetMusicAndSfx()
	{
		checked
		{
			if (stats[(int)Stat.musicOn] == 0)
			{
				TurnMusic(on: true);
			}
			else
			{
				TurnMusic(on: false);
			}
			if (stats[(int)Stat.sfxOn] == 0)
			{
				TurnSfx(on: true);
			}
			else
			{
				TurnSfx(on: false);
			}
		}
	}

	/// <summary>
	/// Debug tuning: the slider fraction is scaled by 100, so 0.35 sets _SpecStr to 35. The label
	/// still updates when the eye material is missing.
	/// </summary>
	public virtual void SetGlintStrength()
	{
		checked
		{
			float specStrength = gStrSlider.value * 100;
			if (monsterEyeMtl)
			{
				monsterEyeMtl.SetFloat("_SpecStr", specStrength);
			}
			gStrLbl.text = "G Strength: " + specStrength.ToString();
		}
	}

	/// <summary>
	/// Scales the slider by 150, so 0.4 sets _SpecPower to 60.
	/// </summary>
	public virtual void SetGlintSize()
	{
		checked
		{
			float specPower = gSzSlider.value * 150;
			if (monsterEyeMtl)
			{
				monsterEyeMtl.SetFloat("_SpecPower", specPower);
			}
			gSzLbl.text = "G Size: " + specPower.ToString();
		}
	}

	/// <summary>
	/// The growth value g shrinks the scene around the monster: the background scale is 30 + 10(1 -
	/// g), and the trunk is 0.22 + 0.1(1 - g) wide and 1.75 + 0.8(1 - g) tall. At g = 0.5 this
	/// gives 35, 0.27 and 2.15. Each object that is not found is skipped.
	/// </summary>
	public virtual void SetGrowth()
	{
		float value = growthSzSlider.value;
		checked
		{
			float backgroundScale = 30 + 10 * (1 - value);
			GameObject background = GameObject.Find("Quad_Background");
			if (background)
			{
				background.transform.localScale = Vector3.one * backgroundScale;
			}
			float trunkWidth = 0.22f + 0.1f * (1 - value);
			float trunkHeight = 1.75f + 0.8f * (1 - value);
			GameObject trunk = GameObject.Find("Trunk");
			if (trunk)
			{
				trunk.transform.localScale = new Vector3(trunkWidth, trunkHeight, trunkWidth);
			}
			GameObject monsterControllerObject = GameObject.Find("__MonsterController");
			if (monsterControllerObject)
			{
				((MonsterController)monsterControllerObject.GetComponent(typeof(MonsterController))).SetGrowth(value);
			}
		}
	}

	/// <summary>
	/// Each SetNm method puts one of the five textures into the eye material's _BumpMap2 slot, and
	/// does nothing while monsterEyeMtl is unset.
	/// </summary>
	public virtual void SetNm1()
	{
		if (monsterEyeMtl)
		{
			monsterEyeMtl.SetTexture("_BumpMap2", nm1);
		}
	}

	public virtual void SetNm2()
	{
		if (monsterEyeMtl)
		{
			monsterEyeMtl.SetTexture("_BumpMap2", nm2);
		}
	}

	public virtual void SetNm3()
	{
		if (monsterEyeMtl)
		{
			monsterEyeMtl.SetTexture("_BumpMap2", nm3);
		}
	}

	public virtual void SetNm4()
	{
		if (monsterEyeMtl)
		{
			monsterEyeMtl.SetTexture("_BumpMap2", nm4);
		}
	}

	public virtual void SetNm5()
	{
		if (monsterEyeMtl)
		{
			monsterEyeMtl.SetTexture("_BumpMap2", nm5);
		}
	}

	/// <summary>
	/// Seeds 15 starter species, three per column, with eyes and nose 1 and colours 1–3, and counts
	/// each one in the hunt totals. Setting placedTutorialBugs keeps DefineCaughtSpecies from
	/// seeding again once the stats are saved.
	/// </summary>
	public static void AddTutorialBugs()
	{
		checked
		{
			BugSpecies bugSpecies = new BugSpecies(1, 1, 1, 0, 0, 0, hiddenInGUI: false);
			caughtColumn_1.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 1, 0, 1, 0, hiddenInGUI: false);
			caughtColumn_2.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 1, 0, 2, 0, hiddenInGUI: false);
			caughtColumn_3.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 1, 0, 3, 0, hiddenInGUI: false);
			caughtColumn_4.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 1, 0, 4, 0, hiddenInGUI: false);
			caughtColumn_5.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 2, 1, 0, 1, hiddenInGUI: false);
			caughtColumn_1.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 3, 1, 1, 1, hiddenInGUI: false);
			caughtColumn_2.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 2, 1, 2, 1, hiddenInGUI: false);
			caughtColumn_3.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 3, 2, 3, 1, hiddenInGUI: false);
			caughtColumn_4.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 1, 1, 4, 1, hiddenInGUI: false);
			caughtColumn_5.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 2, 2, 0, 2, hiddenInGUI: false);
			caughtColumn_1.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 3, 1, 1, 2, hiddenInGUI: false);
			caughtColumn_2.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 2, 1, 2, 2, hiddenInGUI: false);
			caughtColumn_3.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 3, 2, 3, 2, hiddenInGUI: false);
			caughtColumn_4.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			bugSpecies = new BugSpecies(1, 1, 1, 1, 4, 2, hiddenInGUI: false);
			caughtColumn_5.Add(bugSpecies);
			caughtSpecies.Add(bugSpecies);
			AddToTotalBugs(bugSpecies);
			stats[(int)Stat.placedTutorialBugs] = 1;
		}
	}

	/// <summary>
	/// Adds 25 / 5 = 5 identical species to each column, 25 in all, without counting them in the
	/// totals. The storage check happens once before adding, so the total can go past the limit by
	/// up to 24.
	/// </summary>
	public virtual void AddTestingBugs()
	{
		checked
		{
			int testingBugCount = 25;
			if (caughtSpecies.Count < Statics.storageLimit)
			{
				BugSpecies item = null;
				int i = 0;
				while (i < Mathf.Round(testingBugCount / 5))
				{
					item = new BugSpecies(1, 1, 1, 0, 0, 0, hiddenInGUI: false);
					caughtColumn_1.Add(item);
					caughtSpecies.Add(item);
					i++;
				}
				i = 0;
				while (i < Mathf.Round(testingBugCount / 5))
				{
					item = new BugSpecies(1, 1, 1, 0, 0, 0, hiddenInGUI: false);
					caughtColumn_2.Add(item);
					caughtSpecies.Add(item);
					i++;
				}
				i = 0;
				while (i < Mathf.Round(testingBugCount / 5))
				{
					item = new BugSpecies(1, 1, 1, 0, 0, 0, hiddenInGUI: false);
					caughtColumn_3.Add(item);
					caughtSpecies.Add(item);
					i++;
				}
				i = 0;
				while (i < Mathf.Round(testingBugCount / 5))
				{
					item = new BugSpecies(1, 1, 1, 0, 0, 0, hiddenInGUI: false);
					caughtColumn_4.Add(item);
					caughtSpecies.Add(item);
					i++;
				}
				i = 0;
				while (i < Mathf.Round(testingBugCount / 5))
				{
					item = new BugSpecies(1, 1, 1, 0, 0, 0, hiddenInGUI: false);
					caughtColumn_5.Add(item);
					caughtSpecies.Add(item);
					i++;
				}
				UpdateStorageLabels();
			}
		}
	}

	/// <summary>
	/// Every species adds to the overall total; colour codes 1–5 also add to one per-colour total,
	/// and any other code counts only in the overall total.
	/// </summary>
	public static void AddToTotalBugs(BugSpecies totalBugSpecie)
	{
		checked
		{
			stats[(int)Stat.totalBugsHunted] = stats[(int)Stat.totalBugsHunted] + 1;
			if (totalBugSpecie.color == 1)
			{
				stats[(int)Stat.totalOrangeBugsHunted] = stats[(int)Stat.totalOrangeBugsHunted] + 1;
			}
			if (totalBugSpecie.color == 2)
			{
				stats[(int)Stat.totalPurpleBugsHunted] = stats[(int)Stat.totalPurpleBugsHunted] + 1;
			}
			if (totalBugSpecie.color == 3)
			{
				stats[(int)Stat.totalBlueBugsHunted] = stats[(int)Stat.totalBlueBugsHunted] + 1;
			}
			if (totalBugSpecie.color == 4)
			{
				stats[(int)Stat.totalRedBugsHunted] = stats[(int)Stat.totalRedBugsHunted] + 1;
			}
			if (totalBugSpecie.color == 5)
			{
				stats[(int)Stat.totalGreenBugsHunted] = stats[(int)Stat.totalGreenBugsHunted] + 1;
			}
		}
	}
}
