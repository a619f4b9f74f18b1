/*
 * Runs the game's menu GUI. It switches between menu containers with tweened transitions and keeps
 * a back-stack of visited containers. It also drives the in-game tutorial overlays, the
 * end-of-round award animation, and the storage grid where caught bugs are laid out, collected and
 * turned into coins. Most actions are entry points reached by name through GuiEvent or button
 * commands; they run as coroutines that lower the shared counters Statics.GUI_Controllable and
 * Statics.canControl while busy and raise them again when done. SwitchContainers alone updates
 * currentContainerIndex and menuIndexSequence, and the storage grid state (columns, guiBugs,
 * guiBugCells, guiBugCoins, coinRows) is filled by SetGuiBugs, kept in step with UberManager's
 * caught lists by CollectBugs, MoveBugs and ClearUnusedCells, and emptied by DeleteGuiBugs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
[Serializable]
public class GUI_Control : MonoBehaviour
{
	/// <summary>
	/// SetAtlas compares Screen.height to this value. A height equal to or above it loads the HD
	/// atlas prefabs and shows rateBtnHD; a lower height loads the SD ones and shows rateBtnSD. For
	/// example, with 1080 set here, a 1080-pixel screen gets HD and a 720-pixel screen gets SD.
	/// </summary>
	public int HDresLimit;

	/// <summary>
	/// SetAtlas points this atlas's replacement at the loaded full atlas, so widgets that reference
	/// it draw from whichever resolution was chosen; referenceCompressedAtlas gets the same
	/// treatment with the compressed prefab.
	/// </summary>
	public UIAtlas referenceAtlas;

	public UIAtlas referenceCompressedAtlas;

	public UIPlayTween dimmer;

	/// <summary>
	/// Indexed by Containers values cast to int. SwitchContainers reads each entry's TweenPosition
	/// duration, GUI_Container settings and UIPlayTween, so every container needs all three
	/// components.
	/// </summary>
	public List<GameObject> menuContainers;

	/// <summary>
	/// Back-stack of visited container indices. Awake seeds it with MainMenu, a forward
	/// SwitchContainers appends the new index and a backward one removes the last. After a switch
	/// the last entry therefore equals currentContainerIndex and Count - 2 is the container to
	/// return to, which needs at least two entries.
	/// </summary>
	public List<int> menuIndexSequence;

	/// <summary>
	/// Changes only at the end of SwitchContainers, after the transition wait, so while a
	/// transition runs it still names the outgoing container.
	/// </summary>
	public int currentContainerIndex;

	public GameObject backgroundContainer;

	public UILabel rusrLabel;

	public GUI_ButtonEvent rusrYes;

	public GUI_ButtonEvent rusrNo;

	[NonSerialized]
	public static string language = "English";

	[NonSerialized]
	public static string quality = "Undefined";

	/// <summary>
	/// When true, StartGame stays in the current scene and waits three seconds instead of calling
	/// Application.LoadLevel(2), Home skips LoadLevel(1), and MonsterReady neither runs its own
	/// setup nor touches GUI_Controllable.
	/// </summary>
	public bool testingUI;

	[NonSerialized]
	public static GameObject self;

	public GameObject storageIcon;

	public ParticleSystem storageParticles;

	public GameObject noCoinsSprt;

	public GameObject noCoinsLbl;

	public GameObject noCoinsDimmer;

	/// <summary>
	/// Copied into the static nGuiCam in Start, which SetGuiPlaygroundSize and the static
	/// point-conversion helpers read.
	/// </summary>
	public Camera nGuiCam_;

	[NonSerialized]
	public static Camera nGuiCam;

	private HideAndSeek hideAndSeek;

	/// <summary>
	/// Storage-grid layout: SetGuiBugs takes guiBugRowOffset times the playground width as a margin
	/// per side and splits the remaining row into guiBugsInRow square cells, scaling each bug to
	/// guiBugRelativeSize of a cell. With a width of 10, offset 0.1 and 3 per row, the row is 10 -
	/// 2 = 8 wide and a cell about 2.67.
	/// </summary>
	public int guiBugsInRow;

	public float guiBugRelativeSize;

	public float guiBugRowOffset;

	/// <summary>
	/// The same three values for the single row of indicator bugs built by SetHiddenGuiBugs. With a
	/// width of 10, offset 0.1 and 20 per row, a cell is 8 / 20 = 0.4 wide.
	/// </summary>
	public int hiddenBugsInRow;

	public float hiddenBugRelativeSize;

	public float hiddenBugRowOffset;

	public Transform hiddenBugsHolder;

	public GameObject bugNumberLabel;

	private List<GameObject> guiBugLabels;

	/// <summary>
	/// Set to true by FadeGuiBugs and DeleteGuiBugs and to false at the start of SetGuiBugs. The
	/// layout coroutines test it to skip their remaining rows and to cut their per-bug waits short.
	/// </summary>
	private bool cancelBugSorting;

	[NonSerialized]
	public static Vector2 guiPlaygroundSize;

	[NonSerialized]
	public static Vector3 pgBottomLeft;

	[NonSerialized]
	public static Vector3 pgBottomRight;

	[NonSerialized]
	public static Vector3 pgTopLeft;

	[NonSerialized]
	public static Vector3 pgTopRight;

	public GUI_CoinGainEffect coinGainEffect;

	public UIPlayTween failedLabelTwn;

	public UIPlayTween greatLabelTwn;

	public UIPlayTween awesomeLabelTwn;

	public Transform greatBugSpawner;

	public Transform awesomeBugSpawner;

	public Transform storageAtFinished;

	/// <summary>
	/// FinishPlay activates every one of these before showing Finished; Back deactivates them when
	/// leaving Storage for Finished.
	/// </summary>
	public GameObject[] finishButtons;

	public Transform finishedPanel;

	public float awardedBugRelativeSize;

	public GameObject bugRejecterIngame;

	/// <summary>
	/// Pool of rejecter animations used by RejectAwardedBug. Element 0 is taken when none is idle,
	/// so the array must not be empty.
	/// </summary>
	public GameObject[] bugRejectersFinished;

	public Transform guiBugsLookAt;

	public Transform guiBugsHolder;

	/// <summary>
	/// World y of guiBugsHolder, captured in Storage after the scroll view is reset. SetGuiBugs
	/// adds the holder's movement since then to every new cell, so cells created after the user has
	/// scrolled still line up with earlier ones.
	/// </summary>
	private float bugsHolderOriginalPos;

	public GameObject bugScrollView;

	public UIScrollBar bugScrollBar;

	public GameObject noComboLbl;

	/// <summary>
	/// Storage resets both limits to fixed local heights, SetGuiBugs moves bugsLimitBottom down to
	/// the lowest cell it creates, and StorageCleared reads their gap as the column height before
	/// lifting bugsLimitBottom to 10 below bugsLimitTop.
	/// </summary>
	public Transform bugsLimitTop;

	public Transform bugsLimitBottom;

	/// <summary>
	/// Sets the speed of the upward scroll at the end of StorageCleared, where the scroll value
	/// drops by storageClearingSpeed / columnHeight per unscaled second.
	/// </summary>
	public float storageClearingSpeed = 2f;

	public GameObject bugCell;

	public GameObject bugTransformer;

	public GameObject bugCoin;

	/// <summary>
	/// Coin visibility is driven through this material's alpha rather than per object. It is 0
	/// while SetGuiBugs lays out the grid, 0.25 when layout ends, 0 again in FadeGuiBugCoins, and
	/// raised to 1 in StorageCleared before the coins swap to realCoinMtl. A change affects every
	/// renderer using the material.
	/// </summary>
	public Material bugCoinMtl;

	public Material realCoinMtl;

	/// <summary>
	/// Coins credited for each coin object when StorageCleared pays out the rows.
	/// </summary>
	public int bugCoinValue = 100;

	public UILabel clearanceCoinsLbl;

	public GameObject clearLabel;

	public AudioClip defaultMusic;

	public AudioClip discoMusic;

	public GameObject discoStuff;

	/// <summary>
	/// Parallel bookkeeping for the storage grid. guiBugs holds only bug objects, guiBugCells every
	/// cell not yet removed by ClearUnusedCells, and guiBugCoins every coin created, including ones
	/// later destroyed.
	/// </summary>
	public List<GameObject> guiBugs;

	public List<GameObject> guiBugCells;

	public List<GameObject> guiBugCoins;

	public List<GameObject> hiddenBugCells;

	/// <summary>
	/// coinRows[r] holds the coins of row r in column order; StorageCleared pays out and removes
	/// whole rows.
	/// </summary>
	public List<CoinRow> coinRows;

	/// <summary>
	/// columns[c].bugCells and columns[c].bugs stay the same length, with entry r belonging to row
	/// r. bugs holds null for a slot whose bug is gone until ClearUnusedCells trims both lists.
	/// </summary>
	public List<Column> columns;

	[NonSerialized]
	public static Material bugCaughtMtl;

	[NonSerialized]
	public static Material bugEscapedMtl;

	public UILabel storageLblAtFinished;

	public UILabel storageLblAtMainMenu;

	public UILabel storageLblAtInGame;

	public UILabel coinLabel;

	[NonSerialized]
	public static UILabel coinLabelStatic;

	public GameObject monster_2_priceGo;

	public GameObject monster_3_priceGo;

	public GameObject monster_4_priceGo;

	public GameObject monster_2_UnlockedImg;

	public GameObject monster_3_UnlockedImg;

	public GameObject monster_4_UnlockedImg;

	public GUI_QualitySwitch qualitySwitch;

	public GameObject tutorialLbl;

	public GUI_AllTutorials tutorialSwitch;

	public GameObject tutorialHand;

	public GUI_TutorialCircle bugTutHand;

	public GameObject storageBugTut;

	public GameObject storageTutHand;

	/// <summary>
	/// Set true at the end of StorageCleared and cleared by Storage, Back and Home. Together with
	/// Stat.totalClearedTimes, it decides in Back (on landing at MainMenu) and in Home whether to
	/// show the rating prompt.
	/// </summary>
	private bool justCleared;

	public GameObject rateBtnSD;

	public GameObject rateBtnHD;

	/// <summary>
	/// Repeats the field initialisers. For the public serialized fields, values saved in the
	/// Inspector replace these when Unity deserializes the component.
	/// </summary>
	public GUI_Control()
	{
		this.menuContainers = new List<GameObject>();
		this.menuIndexSequence = new List<int>();
		this.currentContainerIndex = (int)Containers.MainMenu;
		this.guiBugsInRow = 3;
		this.guiBugRelativeSize = 0.8f;
		this.guiBugRowOffset = 0.1f;
		this.hiddenBugsInRow = 20;
		this.hiddenBugRelativeSize = 0.8f;
		this.hiddenBugRowOffset = 0.1f;
		this.guiBugLabels = new List<GameObject>();
		this.storageClearingSpeed = 2f;
		this.bugCoinValue = 100;
		this.guiBugs = new List<GameObject>();
		this.guiBugCells = new List<GameObject>();
		this.guiBugCoins = new List<GameObject>();
		this.hiddenBugCells = new List<GameObject>();
		this.coinRows = new List<CoinRow>();
		this.columns = new List<Column>();
	}

	/// <summary>
	/// Runs before Start. DontDestroyOnLoad keeps this GUI alive through the Application.LoadLevel
	/// calls in StartGame and Home. finishedGuiSetup stays false until Start completes, and
	/// SetAtlas picks the atlas resolution before any UI is drawn.
	/// </summary>
	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		Statics.finishedGuiSetup = false;
		this.currentContainerIndex = (int)Containers.MainMenu;
		// Seeds the back-stack, so the first forward switch leaves MainMenu at Count - 2.
		this.menuIndexSequence.Add((int)Containers.MainMenu);
		this.SetAtlas();
	}

	/// <summary>
	/// Runs as a coroutine and holds GUI_Controllable down for its whole length, so Escape is
	/// ignored during setup. The static references are published before SetGuiPlaygroundSize
	/// because it reads nGuiCam.
	/// </summary>
	public virtual IEnumerator Start()
	{
		Statics.GUI_Controllable--;
		GUI_Control.self = this.gameObject;
		GUI_Control.nGuiCam = this.nGuiCam_;
		GUI_Control.coinLabelStatic = this.coinLabel;
		// GameObject.Find returns only active objects, so "Focuser" must exist and be active here
		// or this line throws.
		GameObject.Find("Focuser").SetActive(false);
		this.SetGuiPlaygroundSize();
		yield return null;
		if (GUI_Control.quality == "Undefined")
		{
			this.qualitySwitch.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(1);
		this.dimmer.Play(true);
		UberManager.SetMusicAndSfx();
		// Opens the starting container directly without SwitchContainers. MainMenu was already
		// pushed onto menuIndexSequence in Awake.
		this.menuContainers[this.currentContainerIndex].SetActive(true);
		UIPlayTween firstTweener = (UIPlayTween)this.menuContainers[this.currentContainerIndex].GetComponent(typeof(UIPlayTween));
		// The first container's opening tween plays only when no rating prompt has been shown yet.
		if (!Statics.promptedRating)
		{
			firstTweener.enabled = true;
			firstTweener.tweenGroup = 5;
			firstTweener.includeChildren = true;
			firstTweener.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
			firstTweener.Play(true);
		}
		GUI_Control.bugCaughtMtl = (Material)Resources.Load("BugCaughtIndicator");
		GUI_Control.bugEscapedMtl = (Material)Resources.Load("BugEscapedIndicator");
		this.DeactivateTutorialAtStart();
		Statics.GUI_Controllable++;
		Statics.finishedGuiSetup = true;
	}

	/// <summary>
	/// Projects the four screen corners through the GUI camera and takes the spans. For example, if
	/// the bottom-left maps to (-1.78, -1, 0) and the top-right to (1.78, 1, 0), guiPlaygroundSize
	/// becomes (3.56, 2). The grid layouts in SetGuiBugs and SetHiddenGuiBugs read these results.
	/// </summary>
	public virtual void SetGuiPlaygroundSize()
	{
		float x = Screen.width;
		float y = Screen.height;
		GUI_Control.pgBottomLeft = GUI_Control.nGuiCam.ScreenToWorldPoint(Vector3.zero);
		GUI_Control.pgBottomRight = GUI_Control.nGuiCam.ScreenToWorldPoint(new Vector3(x, 0, 0));
		GUI_Control.pgTopLeft = GUI_Control.nGuiCam.ScreenToWorldPoint(new Vector3(0, y, 0));
		GUI_Control.pgTopRight = GUI_Control.nGuiCam.ScreenToWorldPoint(new Vector3(x, y, 0));
		GUI_Control.guiPlaygroundSize.x = GUI_Control.pgTopRight.x - GUI_Control.pgBottomLeft.x;
		GUI_Control.guiPlaygroundSize.y = GUI_Control.pgTopRight.y - GUI_Control.pgBottomLeft.y;
	}

	/// <summary>
	/// Escape is acted on only when Statics.GUI_Controllable is exactly zero, so any coroutine
	/// still between its decrement and increment blocks it. Input is broken off before Back runs.
	/// </summary>
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Statics.GUI_Controllable == 0)
			{
				((InputController)this.gameObject.GetComponent(typeof(InputController))).BreakInput();
				this.StartCoroutine_Auto(this.Back());
			}
		}
	}

	/// <summary>
	/// Shows Loading and waits for the transition to end. In testingUI mode it fakes a three-second
	/// load and does the InGame setup itself. Otherwise it breaks input and loads scene index 2;
	/// MonsterReady's non-testing branch holds the same InGame switch and bug setup.
	/// </summary>
	public virtual IEnumerator StartGame()
	{
		// NeverSleep keeps the screen awake during play. SystemSetting in Pause and Back sets it
		// back to the system timeout.
		UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Statics.GUI_Controllable--;
		yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.Loading, 1));
		if (this.testingUI)
		{
			yield return new WaitForSeconds(3);
			yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.InGame, 1));
			((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetLoadedMonster();
			((HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek))).SetBugs();
			this.StartCoroutine_Auto(this.SetHiddenGuiBugs());
		}
		else
		{
			((InputController)this.gameObject.GetComponent(typeof(InputController))).BreakInput();
			Application.LoadLevel(2);
		}
		Statics.GUI_Controllable++;
	}

	/// <summary>
	/// Chooses between the quality check and direct play, arranges the tutorial overlay from three
	/// stats flags, then points bug look-at targets at the main camera and resets the round's
	/// caught count.
	/// </summary>
	public virtual IEnumerator MonsterReady()
	{
		this.hideAndSeek = (HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek));
		if (!this.testingUI)
		{
			Statics.GUI_Controllable--;
		}
		// With quality still "Undefined", it shows QualityCheck and starts
		// UberManager.CheckQuality without waiting for either. RemoveQualityMenu holds the InGame
		// switch and hidden-bug setup for this path, without SetLoadedMonster and SetBugs.
		if (!this.testingUI && GUI_Control.quality == "Undefined")
		{
			this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.QualityCheck, 1));
			this.StartCoroutine_Auto(((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).CheckQuality());
		}
		else if (!this.testingUI)
		{
			((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetLoadedMonster();
			this.hideAndSeek.SetBugs();
			yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.InGame, 1));
			this.StartCoroutine_Auto(this.SetHiddenGuiBugs());
		}
		// On the very first round the tutorial button's parent stays hidden, because
		// SetHiddenGuiBugs starts the scripted tutorial instead. If the scripted tutorial was seen
		// but the regular one was not, the panel stays hidden now and ForceTutorial opens it after
		// half a second. Otherwise the button shows, with the hand hint until the player has
		// clicked the tutorial once.
		if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
		{
			this.tutorialHand.transform.parent.gameObject.SetActive(false);
		}
		else if (UberManager.stats[(int)Stat.everSeenTutorial] == 0)
		{
			this.tutorialHand.transform.parent.gameObject.SetActive(false);
			this.StartCoroutine_Auto(this.ForceTutorial());
		}
		else
		{
			this.tutorialHand.transform.parent.gameObject.SetActive(true);
			this.DeactivateTutorialAtStart();
			if (UberManager.stats[(int)Stat.everClickedTutorial] == 0)
			{
				this.tutorialHand.SetActive(true);
			}
			else
			{
				this.tutorialHand.SetActive(false);
			}
		}
		this.hideAndSeek.storageIcon = this.storageIcon;
		if (UnityEngine.Camera.main)
		{
			UnityEngine.Camera.main.enabled = true;
		}
		// Bugs face the main camera during play. Storage and the award flow repoint bugsLookAt at
		// guiBugsLookAt, and DeleteGuiBugs sets it back.
		UberManager.bugsLookAt = UnityEngine.Camera.main.transform;
		// Reset each round; FinishPlay receives the round's count as its argument.
		UberManager.caughtInPlaythrough = 0;
		if (!this.testingUI)
		{
			Statics.GUI_Controllable++;
		}
	}

	public virtual IEnumerator RemoveQualityMenu()
	{
		yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.InGame, 1));
		this.StartCoroutine_Auto(this.SetHiddenGuiBugs());
	}

	public virtual void Settings()
	{
		this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.Settings, 1));
	}

	public virtual void Monsters()
	{
		this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.Monsters, 1));
	}

	/// <summary>
	/// canControl stays decremented while paused, and Back from Pause, Restart and Home each add it
	/// back. Time is frozen only after the switch has finished; Back and Home restore timeScale to
	/// 1.
	/// </summary>
	public virtual IEnumerator Pause()
	{
		UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Statics.canControl--;
		yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.Pause, 1));
		UnityEngine.Time.timeScale = 0;
		SoundManager.Pause();
	}

	/// <summary>
	/// Opens the storage grid. Before the scripted tutorial has been seen, it only sends
	/// "CheckBackLater" to whichever storage labels are visible and stops.
	/// </summary>
	public virtual IEnumerator Storage()
	{
		this.justCleared = false;
		if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
		{
			if (this.storageLblAtFinished.gameObject.activeInHierarchy)
			{
				this.storageLblAtFinished.gameObject.SendMessage("CheckBackLater");
			}
			if (this.storageLblAtMainMenu.gameObject.activeInHierarchy)
			{
				this.storageLblAtMainMenu.gameObject.SendMessage("CheckBackLater");
			}
			if (this.storageLblAtInGame.gameObject.activeInHierarchy)
			{
				this.storageLblAtInGame.gameObject.SendMessage("CheckBackLater");
			}
			yield break;
		}
		UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
		this.storageBugTut.SetActive(false);
		this.noComboLbl.SetActive(false);
		// Coming from Finished, stopAwardBugsAnim halts the award coroutines, which test it every
		// frame, and the two yields give them frames to do so. The canControl++ balances the
		// decrement that FinishPlay leaves in place.
		if (this.currentContainerIndex == (int)Containers.Finished)
		{
			Statics.stopAwardBugsAnim = true;
			yield return null;
			yield return null;
			Statics.canControl++;
			if (Statics.scriptedTutorialActive)
			{
				this.storageTutHand.SetActive(false);
				Statics.scriptedTutorialActive = false;
			}
		}
		((GUI_Background)this.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).ToStorageBackground();
		yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.Storage, 1));
		Statics.stopFullAnimation = true;
		Statics.atBugsMenu = true;
		((UIScrollView)this.bugScrollView.GetComponent(typeof(UIScrollView))).ResetPosition();
		// The limits go back to fixed local heights before layout, which then only moves the
		// bottom one down.
		Vector3 topPos = this.bugsLimitTop.transform.localPosition;
		topPos.y = 259;
		this.bugsLimitTop.transform.localPosition = topPos;
		Vector3 bottomPos = this.bugsLimitBottom.transform.localPosition;
		bottomPos.y = -310.21f;
		this.bugsLimitBottom.transform.localPosition = bottomPos;
		this.bugsHolderOriginalPos = this.guiBugsHolder.position.y;
		// The main camera is switched off while storage is shown; FadeGuiBugs switches it back on
		// when leaving.
		if (UnityEngine.Camera.main)
		{
			UnityEngine.Camera.main.enabled = false;
		}
		((InputController)this.gameObject.GetComponent(typeof(InputController))).scrollCollider.enabled = false;
		((InputController)this.gameObject.GetComponent(typeof(InputController))).scrollCollider.enabled = true;
		yield return this.StartCoroutine_Auto(this.SetGuiBugs());
		// The storage tutorial stays up until the first collection, where CollectBugs hides it and
		// sets Stat.everSeenStorageTutorial.
		if (UberManager.stats[(int)Stat.everSeenStorageTutorial] == 0)
		{
			this.storageBugTut.SetActive(true);
			Statics.bugTutActive = true;
		}
		// If no two neighbouring bugs share a colour, ShowNoCombo appears, which holds canControl
		// down until HideNoCombo.
		if (0 < this.guiBugs.Count)
		{
			bool combinationPossible = this.CheckCombinations();
			if (!combinationPossible)
			{
				this.ShowNoCombo();
			}
		}
	}

	/// <summary>
	/// Leaves any screen for the main menu. It stops animations, undoes pause and tutorial state,
	/// saves stats, reloads scene 1 and switches to MainMenu. The canControl++ balances the
	/// decrement left by Pause, by FinishPlay, or by Back leaving Storage.
	/// </summary>
	public virtual IEnumerator Home()
	{
		Statics.stopFullAnimation = true;
		// The one-frame drop of GUI_Controllable blocks Escape for that frame.
		Statics.GUI_Controllable--;
		yield return null;
		Statics.GUI_Controllable++;
		UnityEngine.Time.timeScale = 1;
		if (this.currentContainerIndex == (int)Containers.Finished)
		{
			Statics.stopAwardBugsAnim = true;
		}
		GameObject.Find("_Lights").transform.parent = null;
		this.noCoinsSprt.SetActive(false);
		this.noCoinsDimmer.SetActive(false);
		this.SwitchGuiViewToNone();
		((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).ResetTutorialIcons();
		if (Statics.scriptedTutorialActive)
		{
			this.storageTutHand.SetActive(false);
			Statics.scriptedTutorialActive = false;
		}
		// Stats are saved before the scene reload.
		UberManager.SaveStats();
		Statics.canControl++;
		this.DeleteHiddenGuiBugs();
		if (!this.testingUI)
		{
			Application.LoadLevel(1);
		}
		UberManager.UpdateStorageLabels();
		// MainMenu is entered with direction 1, so it is pushed onto menuIndexSequence rather than
		// popped back to.
		yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.MainMenu, 1));
		if (null != typeof(SoundManager))
		{
			SoundManager.UnPause();
		}
		if (GUI_Control.quality == "Undefined")
		{
			this.qualitySwitch.gameObject.SetActive(false);
		}
		else
		{
			this.qualitySwitch.gameObject.SetActive(true);
		}
		// The rating prompt appears only after a storage clear during this visit, when the rounded
		// total of clears is at least 2 and UniRate reports no rating for this version. The very
		// first clear, with a total of 1, never triggers it.
		if (this.justCleared && !(Mathf.Round(UberManager.stats[(int)Stat.totalClearedTimes]) <= 1) && !UniRate.Instance.ratedThisVersion)
		{
			UniRate.Instance.PromptIfNetworkAvailable();
		}
		this.justCleared = false;
	}

	/// <summary>
	/// Ends a round. Both counters go down; GUI_Controllable comes back up once the result is
	/// shown, but canControl stays down for Storage, Home or Restart to restore.
	/// </summary>
	public virtual IEnumerator FinishPlay(int caughtInPlaythrough)
	{
		Statics.canControl--;
		Statics.GUI_Controllable--;
		yield return this.StartCoroutine_Auto(((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).PlayFinishAnimation());
		Statics.stopAwardBugsAnim = false;
		UberManager.awardedSpecies.Clear();
		this.storageTutHand.SetActive(false);
		this.failedLabelTwn.gameObject.SetActive(false);
		this.greatLabelTwn.gameObject.SetActive(false);
		this.awesomeLabelTwn.gameObject.SetActive(false);
		int i = 0;
		GameObject[] buttons = this.finishButtons;
		for (int count = buttons.Length; i < count; i++)
		{
			buttons[i].SetActive(true);
		}
		yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.Finished, 1));
		this.tutorialLbl.SetActive(false);
		// Captured before the flag may be set to 1 further down, so the animation step below still
		// knows this was the first round.
		bool firstRound = UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0;
		// Label tiers: 0 caught fails; 1 to 9 after the first round is great; 10 or more, or any
		// non-zero count in the first round, is awesome.
		if (0 == caughtInPlaythrough)
		{
			this.failedLabelTwn.Play(true);
			SoundManager.PlaySFX(SoundManager.Load("Fail"), 0.9f, 0.9f);
		}
		else if (caughtInPlaythrough < 10 && UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 1)
		{
			this.greatLabelTwn.Play(true);
			((UILabel)this.greatLabelTwn.transform.Find("Lbl_BonusMultiplier").gameObject.GetComponent(typeof(UILabel))).text = "+" + Statics.greatReward.ToString();
			SoundManager.PlaySFX(SoundManager.Load("Good luck instant"), 0.9f, 1);
		}
		else if (10 <= caughtInPlaythrough || UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
		{
			this.awesomeLabelTwn.Play(true);
			((UILabel)this.awesomeLabelTwn.transform.Find("Lbl_BonusMultiplier").gameObject.GetComponent(typeof(UILabel))).text = "+" + Statics.awesomeReward.ToString();
			SoundManager.PlaySFX(SoundManager.Load("Victory"), 0.9f, 1);
		}
		this.DeleteHiddenGuiBugs();
		// The award tiers use the same tests without the zero check. In the first round even 0
		// caught reaches the scripted award: the fail label shows, then the test here fails on the
		// flag and the next one passes on it. After the first round, 0 caught awards greatReward.
		if (caughtInPlaythrough < 10 && UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 1)
		{
			this.AwardBonusSpecies(Statics.greatReward);
		}
		else if (10 <= caughtInPlaythrough || UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
		{
			if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
			{
				UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
				this.AwardScriptedBonusSpecies();
			}
			else
			{
				this.AwardBonusSpecies(Statics.awesomeReward);
			}
		}
		Statics.GUI_Controllable++;
		float timer = 1.5f;
		// Waits up to 1.5 unscaled seconds before animating, ending early if stopAwardBugsAnim or
		// stopWhiles is set.
		while (!(timer < 0) && (!Statics.stopAwardBugsAnim && !Statics.stopWhiles))
		{
			timer -= RealTime.deltaTime;
			yield return null;
		}
		if (!Statics.stopAwardBugsAnim)
		{
			if (caughtInPlaythrough < 10 && !firstRound)
			{
				yield return this.StartCoroutine_Auto(this.AnimateAwardedBugs(this.greatBugSpawner));
			}
			else if (10 <= caughtInPlaythrough || firstRound)
			{
				// The flag was already set above, so the first round is told by firstRound.
				UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
				yield return this.StartCoroutine_Auto(this.AnimateAwardedBugs(this.awesomeBugSpawner));
			}
			if (Statics.scriptedTutorialActive)
			{
				this.storageTutHand.SetActive(true);
			}
		}
		// When the animation was cut short, species still waiting in awardedSpecies go straight
		// into storage.
		if (Statics.stopAwardBugsAnim)
		{
			this.AddRemainingAwardedSpecies();
		}
		UberManager.SaveStats();
	}

	/// <summary>
	/// Adds bugsQuantity random species, counting 1 to bugsQuantity inclusive, so 0 or less adds
	/// none. They join awardedSpecies for the animation and the totals via AddToTotalBugs.
	/// caughtSpecies gets them only in MoveAwardedBug or AddRemainingAwardedSpecies.
	/// </summary>
	public virtual void AwardBonusSpecies(int bugsQuantity)
	{
		UberManager.bugsLookAt = this.guiBugsLookAt;
		for (int i = 1; i <= bugsQuantity; i++)
		{
			BugSpecies randBugSpec = BugsManager.CreateRandomBugSpecies();
			UberManager.awardedSpecies.Add(randBugSpec);
			UberManager.AddToTotalBugs(randBugSpec);
		}
	}

	/// <summary>
	/// Spawns one bug per non-null awarded species at the spawner, offset by -1 on z, and waits for
	/// each to fade in. It then starts MoveAwardedBug without waiting, so earlier bugs fly while
	/// later ones appear.
	/// </summary>
	public virtual IEnumerator AnimateAwardedBugs(Transform spawner)
	{
		GameObject awardedBug = default(GameObject);
		if (!Statics.stopAwardBugsAnim)
		{
			UberManager.bugsLookAt = this.guiBugsLookAt;
			float timer = 0.25f;
			Statics.canControl--;
			// Awarded species are walked by index because MoveAwardedBug later clears entries by
			// that same index.
			for (int bugNo = 0; bugNo < UberManager.awardedSpecies.Count; bugNo++)
			{
				if (!Statics.stopAwardBugsAnim)
				{
					if (!RuntimeServices.EqualityOperator(UberManager.awardedSpecies[bugNo], null))
					{
						awardedBug = BugsManager.CreateBug(spawner.position - new Vector3(0, 0, 1), UberManager.awardedSpecies[bugNo]);
						UberManager.SetLayerRecursively(awardedBug, (int)Layers.GuiBugs);
						awardedBug.transform.parent = this.finishedPanel;
						awardedBug.transform.localScale = Vector3.one * this.awardedBugRelativeSize;
						Bug awardedBugClass = (Bug)awardedBug.GetComponent(typeof(Bug));
						awardedBugClass.WingsVisible(true);
						awardedBugClass.ConnectActivate(false);
						awardedBugClass.SetParticles(0.2f);
						awardedBugClass.SetAsGuiBug();
						awardedBugClass.Requeue(5000);
						float randomPitch = UnityEngine.Random.Range(1f, 1.4f);
						SoundManager.PlaySFX(SoundManager.Load("008610236-created-creature-small-b-yippi"), 1, randomPitch);
						awardedBugClass.AwardedBugParticles();
						yield return this.StartCoroutine_Auto(awardedBugClass.Fade(1, 5f, false));
					}
					if (awardedBug)
					{
						this.StartCoroutine_Auto(this.MoveAwardedBug(awardedBug, bugNo));
					}
				}
			}
			Statics.canControl++;
		}
	}

	/// <summary>
	/// Flies the bug to the storage icon on the Finished screen while shrinking it to half scale.
	/// lerp grows by 2.3 per unscaled second, so the flight takes about 1 / 2.3 ≈ 0.43 s.
	/// </summary>
	public virtual IEnumerator MoveAwardedBug(GameObject awardedBug, int awardedIndex)
	{
		Vector3 initialScale = Vector3.zero;
		Statics.canControl--;
		if (!Statics.stopAwardBugsAnim)
		{
			Vector3 initialPos = awardedBug.transform.position;
			initialScale = awardedBug.transform.localScale;
			Vector3 toPos = new Vector3(this.storageAtFinished.position.x, this.storageAtFinished.position.y, awardedBug.transform.position.z);
			Vector3 toScale = awardedBug.transform.localScale / 2;
			float lerp = 0;
			while (!(1 < lerp) && (!Statics.stopWhiles && !Statics.stopAwardBugsAnim))
			{
				lerp += RealTime.deltaTime * 2.3f;
				awardedBug.transform.position = Vector3.Slerp(initialPos, toPos, lerp);
				awardedBug.transform.localScale = Vector3.Slerp(initialScale, toScale, lerp);
				yield return null;
			}
		}
		if (!Statics.stopWhiles && !Statics.stopAwardBugsAnim)
		{
			float randomPitch = 1;
			// With room in storage, the entry in awardedSpecies is nulled so
			// AddRemainingAwardedSpecies skips it, and the species goes into caughtSpecies and the
			// smallest column. For example, with storageLimit 50 a bug arriving at 49 caught is
			// stored and one arriving at 50 is rejected.
			if (UberManager.caughtSpecies.Count < Statics.storageLimit)
			{
				if (!RuntimeServices.EqualityOperator(UberManager.awardedSpecies[awardedIndex], null))
				{
					UberManager.awardedSpecies[awardedIndex] = null;
					UberManager.caughtSpecies.Add(((Bug)awardedBug.GetComponent(typeof(Bug))).mySpeciesDef);
					UberManager.AddToSmallestColumn(((Bug)awardedBug.GetComponent(typeof(Bug))).mySpeciesDef);
					UberManager.UpdateStorageLabels();
				}
				UnityEngine.Object.Destroy(awardedBug);
				this.ShakeStorage();
				randomPitch = UnityEngine.Random.Range(0.85f, 1.15f);
				SoundManager.PlaySFX(SoundManager.Load("popup_close_15_storage"), 1, randomPitch);
			}
			else
			{
				// A rejected bug is shrunk to 80% of its starting scale and handed to
				// RejectAwardedBug, and its species stays in awardedSpecies.
				awardedBug.transform.localScale = initialScale * 0.8f;
				this.StartCoroutine_Auto(this.RejectAwardedBug(awardedBug));
				SoundManager.PlaySFX(SoundManager.Load("poing_03"), 1, randomPitch);
			}
		}
		// If stopAwardBugsAnim cut the flight short, the bug is destroyed here; its species stays
		// non-null, so AddRemainingAwardedSpecies can store it.
		if (awardedBug && Statics.stopAwardBugsAnim)
		{
			UnityEngine.Object.Destroy(awardedBug);
		}
		Statics.canControl++;
	}

	/// <summary>
	/// Plays a rejecter animation, keeps the bug pinned to the rejecter while it plays, then
	/// destroys the bug.
	/// </summary>
	public virtual IEnumerator RejectAwardedBug(GameObject rejectedBug)
	{
		Statics.canControl--;
		this.ShakeRejectStorage();
		GameObject bugRejecterFinished = this.bugRejectersFinished[0];
		int i = 0;
		GameObject[] rejecters = this.bugRejectersFinished;
		// Takes the last rejecter in the array whose animation is idle. If every one is playing,
		// the first is started again.
		for (int count = rejecters.Length; i < count; i++)
		{
			if (!rejecters[i].animation.isPlaying)
			{
				bugRejecterFinished = rejecters[i];
			}
		}
		Animation bugRejecterAnim = (Animation)bugRejecterFinished.GetComponent(typeof(Animation));
		// Stop and Rewind before Play restart the clip from its beginning even if the chosen
		// rejecter was still playing.
		bugRejecterAnim.Stop();
		bugRejecterAnim.Rewind();
		bugRejecterAnim.Play();
		// Only x and y follow the rejecter; the bug keeps its own z.
		while (bugRejecterAnim.isPlaying && !Statics.stopAwardBugsAnim)
		{
			Vector3 bugPosX = rejectedBug.transform.position;
			bugPosX.x = bugRejecterFinished.transform.position.x;
			rejectedBug.transform.position = bugPosX;
			Vector3 bugPosY = rejectedBug.transform.position;
			bugPosY.y = bugRejecterFinished.transform.position.y;
			rejectedBug.transform.position = bugPosY;
			yield return null;
		}
		bugRejecterAnim.Stop();
		bugRejecterAnim.Rewind();
		if (rejectedBug)
		{
			UnityEngine.Object.Destroy(rejectedBug);
		}
		Statics.canControl++;
	}

	/// <summary>
	/// Stores undelivered awarded species while storage has room, nulling each one it stores.
	/// Entries past the limit stay non-null and are left in place.
	/// </summary>
	public virtual void AddRemainingAwardedSpecies()
	{
		for (int i = 0; i < UberManager.awardedSpecies.Count; i++)
		{
			if (!RuntimeServices.EqualityOperator(UberManager.awardedSpecies[i], null) && UberManager.caughtSpecies.Count < Statics.storageLimit)
			{
				UberManager.caughtSpecies.Add(UberManager.awardedSpecies[i]);
				UberManager.AddToSmallestColumn(UberManager.awardedSpecies[i]);
				UberManager.UpdateStorageLabels();
				UberManager.awardedSpecies[i] = null;
			}
		}
	}

	/// <summary>
	/// Starts a new round straight from Pause or Finished. The canControl++ balances the decrement
	/// from Pause or FinishPlay, while StartGame carries on as a coroutine.
	/// </summary>
	public virtual void Restart()
	{
		if (this.currentContainerIndex == (int)Containers.Finished)
		{
			Statics.stopAwardBugsAnim = true;
		}
		GameObject.Find("_Lights").transform.parent = null;
		if (Statics.scriptedTutorialActive)
		{
			this.storageTutHand.SetActive(false);
			Statics.scriptedTutorialActive = false;
		}
		UnityEngine.Time.timeScale = 1;
		SoundManager.UnPause();
		this.StartCoroutine_Auto(this.StartGame());
		Statics.canControl++;
		this.SwitchGuiViewToNone();
		((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).ResetTutorialIcons();
	}

	/// <summary>
	/// Handles Escape and the "Back" command according to the current container. Storage and Pause
	/// return to the previous stack entry, InGame pauses, and MainMenu asks to quit. Finished goes
	/// Home, Rate cancels the prompt, Loading and QualityCheck ignore it, and any other container
	/// steps back and hides the no-coins popup.
	/// </summary>
	public virtual IEnumerator Back()
	{
		if (this.currentContainerIndex == (int)Containers.Storage)
		{
			// Emptying visibleGuiBugs ends GuiBugsBehaviour's loop. HideNoCombo hands back the
			// canControl it held before this path takes its own.
			UberManager.visibleGuiBugs.Clear();
			this.HideNoCombo();
			Statics.canControl--;
			Statics.GUI_Controllable--;
			this.FadeGuiBugs();
			this.FadeGuiBugCoins();
			if (Statics.playingBugsDiscoDance)
			{
				this.StopBugsDiscoDance();
			}
			// The screen may sleep again unless the player is heading back into play.
			if (this.menuIndexSequence[this.menuIndexSequence.Count - 2] != (int)Containers.InGame)
			{
				UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;
			}
			// Returning to Finished continues to Home after the cleanup. canControl is not
			// restored on this path; Home's canControl++ does that.
			if (this.menuIndexSequence[this.menuIndexSequence.Count - 2] == (int)Containers.Finished)
			{
				this.failedLabelTwn.gameObject.SetActive(false);
				this.greatLabelTwn.gameObject.SetActive(false);
				this.awesomeLabelTwn.gameObject.SetActive(false);
				int i = 0;
				GameObject[] buttons = this.finishButtons;
				for (int count = buttons.Length; i < count; i++)
				{
					buttons[i].SetActive(false);
				}
				yield return this.StartCoroutine_Auto(this.SwitchContainers(this.menuIndexSequence[this.menuIndexSequence.Count - 2], -1));
				((GUI_Background)this.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).ToMainBackground();
				this.DeleteGuiBugs();
				UberManager.RemoveCollected();
				Statics.atBugsMenu = false;
				UberManager.SaveStats();
				UberManager.UpdateStorageLabels();
				Statics.GUI_Controllable++;
				this.StartCoroutine_Auto(this.Home());
				yield break;
			}
			// DeleteGuiBugs runs before UberManager.RemoveCollected, then stats are saved and the
			// storage labels refreshed.
			yield return this.StartCoroutine_Auto(this.SwitchContainers(this.menuIndexSequence[this.menuIndexSequence.Count - 2], -1));
			((GUI_Background)this.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).ToMainBackground();
			this.DeleteGuiBugs();
			UberManager.RemoveCollected();
			Statics.atBugsMenu = false;
			UberManager.SaveStats();
			UberManager.UpdateStorageLabels();
			Statics.canControl++;
			Statics.GUI_Controllable++;
			// After the pop, the last stack entry is where the player landed. The rating prompt is
			// offered only on arrival at MainMenu, under the same conditions as in Home.
			if (this.menuIndexSequence[this.menuIndexSequence.Count - 1] == (int)Containers.MainMenu && this.justCleared && !(Mathf.Round(UberManager.stats[(int)Stat.totalClearedTimes]) <= 1) && !UniRate.Instance.ratedThisVersion)
			{
				UniRate.Instance.PromptIfNetworkAvailable();
			}
			this.justCleared = false;
		}
		else if (this.currentContainerIndex == (int)Containers.InGame)
		{
			this.StartCoroutine_Auto(this.Pause());
		}
		else if (this.currentContainerIndex == (int)Containers.MainMenu)
		{
			// The yes button is wired to QuitApp and the no button to Back.
			this.SetRusr(GUI_LabelReader.labels[(int)LabelText.QuitGame], "QuitApp", "Back");
		}
		else if (this.currentContainerIndex == (int)Containers.Pause)
		{
			// Resuming from Pause: sleep is blocked again and time restarted before switching to
			// the previous container, and canControl++ balances Pause.
			UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
			UnityEngine.Time.timeScale = 1;
			yield return this.StartCoroutine_Auto(this.SwitchContainers(this.menuIndexSequence[this.menuIndexSequence.Count - 2], -1));
			if (null != typeof(SoundManager))
			{
				SoundManager.UnPause();
			}
			Statics.canControl++;
		}
		else if (this.currentContainerIndex == (int)Containers.Finished)
		{
			this.justCleared = false;
			this.StartCoroutine_Auto(this.Home());
		}
		else if (this.currentContainerIndex == (int)Containers.Loading)
		{
		}
		else if (this.currentContainerIndex == (int)Containers.QualityCheck)
		{
		}
		else if (this.currentContainerIndex == (int)Containers.Rate)
		{
			this.CancelRate();
		}
		else
		{
			this.StartCoroutine_Auto(this.SwitchContainers(this.menuIndexSequence[this.menuIndexSequence.Count - 2], -1));
			this.HideNoCoins();
		}
	}

	public virtual void QuitApp()
	{
		Application.Quit();
	}

	/// <summary>
	/// Shows the rSUR container with this text. rusrCommand and backCommand are method names of
	/// this class, such as QuitApp, BuyMonster_2 or Back, stored on the yes and no buttons.
	/// </summary>
	public virtual void SetRusr(string rusrText, string rusrCommand, string backCommand)
	{
		this.rusrLabel.text = rusrText;
		this.rusrYes.@event = rusrCommand;
		this.rusrNo.@event = backCommand;
		this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.rSUR, 1));
	}

	/// <summary>
	/// Panel 1 of the InGame container is the one Tutorial and ForceTutorial toggle. This closes it
	/// and resets the tutorial switch to its main view.
	/// </summary>
	public virtual void DeactivateTutorialAtStart()
	{
		((GUI_Container)this.menuContainers[(int)Containers.InGame].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(false);
		Statics.tutorialActive = false;
		this.tutorialSwitch.DeactivateAll();
		this.tutorialSwitch.SwitchTut(this.tutorialSwitch.tutMain);
	}

	/// <summary>
	/// Opens the tutorial panel after half a second and records Stat.everSeenTutorial, so
	/// MonsterReady does not force it again.
	/// </summary>
	public virtual IEnumerator ForceTutorial()
	{
		Statics.canControl--;
		yield return new WaitForSeconds(0.5f);
		((GUI_Container)this.menuContainers[(int)Containers.InGame].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);
		UberManager.stats[(int)Stat.everSeenTutorial] = 1;
		Statics.tutorialActive = true;
		this.SwitchGuiViewToMain();
		Statics.canControl++;
	}

	/// <summary>
	/// Toggles the tutorial panel. Opening it records Stat.everClickedTutorial, which stops
	/// MonsterReady showing the hand hint; closing it hides the hand at once.
	/// </summary>
	public virtual void Tutorial()
	{
		if (!Statics.tutorialActive)
		{
			((GUI_Container)this.menuContainers[(int)Containers.InGame].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);
			UberManager.stats[(int)Stat.everClickedTutorial] = 1;
			Statics.tutorialActive = true;
		}
		else
		{
			((GUI_Container)this.menuContainers[(int)Containers.InGame].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(false);
			this.tutorialHand.SetActive(false);
			Statics.tutorialActive = false;
		}
	}

	public virtual void SwitchGuiViewToScriptedTutorial_Arm()
	{
		((GUI_Container)this.menuContainers[(int)Containers.InGame].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);
		this.tutorialSwitch.SwitchTut(this.tutorialSwitch.tutScriptedArm);
	}

	public virtual void SwitchGuiViewToScriptedHead()
	{
		((GUI_Container)this.menuContainers[(int)Containers.InGame].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);
		this.tutorialSwitch.SwitchTut(this.tutorialSwitch.tutScriptedHead);
	}

	public virtual void SwitchGuiViewToScriptedPolyps()
	{
		((GUI_Container)this.menuContainers[(int)Containers.InGame].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);
		this.tutorialSwitch.SwitchTut(this.tutorialSwitch.tutScriptedPolyps);
	}

	/// <summary>
	/// This and the other regular view switches are ignored while the scripted tutorial runs, so
	/// the scripted steps stay on screen.
	/// </summary>
	public virtual void SwitchGuiViewToMouth()
	{
		if (!Statics.scriptedTutorialActive)
		{
			this.tutorialSwitch.SwitchTut(this.tutorialSwitch.tutMouth);
		}
	}

	/// <summary>
	/// During the scripted tutorial, the main view shows the arm step until the armpit bug is
	/// found. It then shows the head step, with TutorialManager.HeadBugJumps, until the head bug is
	/// found.
	/// </summary>
	public virtual void SwitchGuiViewToMain()
	{
		if (!Statics.scriptedTutorialActive)
		{
			this.tutorialSwitch.SwitchTut(this.tutorialSwitch.tutMain);
		}
		if (!Statics.foundArmpitTutBug && Statics.scriptedTutorialActive)
		{
			this.SwitchGuiViewToScriptedTutorial_Arm();
		}
		if (Statics.foundArmpitTutBug && !Statics.foundHeadTutBug && Statics.scriptedTutorialActive)
		{
			this.SwitchGuiViewToScriptedHead();
			this.StartCoroutine_Auto(((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).HeadBugJumps());
		}
	}

	/// <summary>
	/// Outside the scripted tutorial this shows the head view. Inside it, once the armpit bug is
	/// hunted and before the head bug is found, it shows the polyps step.
	/// </summary>
	public virtual void SwitchGuiViewToHead()
	{
		if (!Statics.scriptedTutorialActive)
		{
			this.tutorialSwitch.SwitchTut(this.tutorialSwitch.tutHead);
		}
		else if (Statics.scriptedTutorialActive && Statics.huntedArmpitTutBug && !Statics.foundHeadTutBug)
		{
			this.SwitchGuiViewToScriptedPolyps();
		}
	}

	public virtual void SwitchGuiViewToFootL()
	{
		if (!Statics.scriptedTutorialActive)
		{
			this.tutorialSwitch.SwitchTut(this.tutorialSwitch.tutFootL);
		}
	}

	public virtual void SwitchGuiViewToFootR()
	{
		if (!Statics.scriptedTutorialActive)
		{
			this.tutorialSwitch.SwitchTut(this.tutorialSwitch.tutFootR);
		}
	}

	public virtual void SwitchGuiViewToEye(int eyeIndex)
	{
		if (!Statics.scriptedTutorialActive)
		{
			this.tutorialSwitch.SwitchTutEye(eyeIndex);
		}
	}

	public virtual void SwitchGuiViewToNone()
	{
		this.tutorialSwitch.SwitchTut(null);
	}

	/// <summary>
	/// The hand follows bugToFollow by being given its transform as myParent.
	/// </summary>
	public virtual void StartBugTut(GameObject bugToFollow)
	{
		this.bugTutHand.myParent = bugToFollow.transform;
		this.tutorialSwitch.SwitchTut(this.tutorialSwitch.tutBug);
	}

	/// <summary>
	/// previousTut is saved before SwitchTut(null) and written back after it. Whatever SwitchTut
	/// does to it, a later ReturnToPreviousTut returns to the view that was up before the bug hint.
	/// </summary>
	public virtual void StopBugTut()
	{
		GameObject manualPrevious = this.tutorialSwitch.previousTut;
		this.bugTutHand.myParent = null;
		this.tutorialSwitch.SwitchTut(null);
		this.tutorialSwitch.previousTut = manualPrevious;
	}

	public virtual void ReturnToPreviousTut()
	{
		this.bugTutHand.myParent = null;
		this.tutorialSwitch.SwitchTut(this.tutorialSwitch.previousTut);
	}

	public virtual void ForcePreviousTutToDefault()
	{
		this.tutorialSwitch.previousTut = this.tutorialSwitch.tutMain;
	}

	/// <summary>
	/// Entry point for string-named GUI actions. The name is sent to the GUI object, and with
	/// DontRequireReceiver a name that no script handles is ignored instead of raising an error.
	/// </summary>
	public static void GuiEvent(string @event)
	{
		GUI_Control.self.SendMessage(@event, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Finds the highest row among gridded species, then the highest column within that row, and
	/// returns the number of cells up to and including that bug in row-major order. With
	/// guiBugsInRow 3, highest row 2 and highest column 1 in it, the result is 2 * 3 + 1 + 1 = 8.
	/// An empty or all-null list returns -1 * 3 + 0 = -3.
	/// </summary>
	public virtual int CountCellsNeededForGridded()
	{
		int highestColumn = -1;
		int highestRow = -1;
		int highestColumnRow = -1;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UberManager.griddedSpecies);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is BugSpecies))
			{
				current = RuntimeServices.Coerce(current, typeof(BugSpecies));
			}
			BugSpecies griddedSpec = (BugSpecies)current;
			if (!RuntimeServices.EqualityOperator(griddedSpec, null))
			{
				if (highestRow < griddedSpec.row)
				{
					highestRow = griddedSpec.row;
					UnityRuntimeServices.Update(enumerator, griddedSpec);
				}
				if (highestColumn < griddedSpec.column)
				{
					highestColumn = griddedSpec.column;
					UnityRuntimeServices.Update(enumerator, griddedSpec);
				}
			}
		}
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(UberManager.griddedSpecies);
		while (enumerator2.MoveNext())
		{
			object current = enumerator2.Current;
			if (!(current is BugSpecies))
			{
				current = RuntimeServices.Coerce(current, typeof(BugSpecies));
			}
			BugSpecies maxRowSpec = (BugSpecies)current;
			if (!RuntimeServices.EqualityOperator(maxRowSpec, null) && maxRowSpec.row == highestRow && highestColumnRow < maxRowSpec.column)
			{
				highestColumnRow = maxRowSpec.column;
				UnityRuntimeServices.Update(enumerator2, maxRowSpec);
			}
		}
		return highestRow * this.guiBugsInRow + (highestColumnRow + 1);
	}

	/// <summary>
	/// Builds the storage grid from UberManager.caughtColumns one cell at a time, waiting a
	/// shrinking interval after each bug so the grid fills in visibly. Both counters stay down
	/// until the grid is complete.
	/// </summary>
	public virtual IEnumerator SetGuiBugs()
	{
		Statics.GUI_Controllable--;
		Statics.canControl--;
		// Coins are hidden through the shared material during layout and shown at 0.25 alpha at
		// the end.
		Color hiddenCoinColor = this.bugCoinMtl.color;
		hiddenCoinColor.a = 0;
		this.bugCoinMtl.color = hiddenCoinColor;
		// Every cell shortens the wait by 0.001 s, clamped at 0. The first cell uses about 0.049
		// s, the 49th about 0.001 s, and from about the 50th on there is no wait. timerWas carries
		// the value between cells because the wait loop runs timer itself down to zero.
		float timer = 0.05f;
		float timerWas = 0.05f;
		this.cancelBugSorting = false;
		UberManager.IndexCaughtSpecies();
		int largestRow = UberManager.FindLargestColumnSize();
		UberManager.bugsLookAt = this.guiBugsLookAt;
		this.columns.Clear();
		int rowIndex = 0;
		int columnIndex = 0;
		float rowOffset = GUI_Control.guiPlaygroundSize.x * this.guiBugRowOffset;
		float guiBugRowWidth = GUI_Control.guiPlaygroundSize.x - rowOffset * 2;
		float quadSizeWorld = guiBugRowWidth / this.guiBugsInRow;
		// Each row moves down one quad before it is built, so row 0 is centred 1.5 quads below the
		// top edge. Each column moves right one quad before its cell, so column 0 is centred half
		// a quad right of the left edge. With 2-unit quads, row 0 sits at top - 3 and column 0 at
		// left + 1.
		Vector3 bugPosition = new Vector3(GUI_Control.pgTopLeft.x - quadSizeWorld / 2, GUI_Control.pgTopLeft.y - quadSizeWorld * 1.5f + quadSizeWorld, 0);
		GameObject thisBugCell = null;
		GameObject thisBugCoin = null;
		GameObject thisBugTransformer = null;
		Vector3 bugRelativePosition = default(Vector3);
		Bug guiBugClass = null;
		rowIndex = 0;
		while (rowIndex < largestRow)
		{
			if (!this.cancelBugSorting)
			{
				bugPosition.x = GUI_Control.pgTopLeft.x - quadSizeWorld / 2;
				bugPosition.y = bugPosition.y - quadSizeWorld;
				columnIndex = 0;
				this.coinRows.Add(new CoinRow(rowIndex, new List<GameObject>()));
				// Column index follows the order of UberManager.caughtColumns.
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UberManager.caughtColumns);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is List<BugSpecies>))
					{
						current = RuntimeServices.Coerce(current, typeof(List<BugSpecies>));
					}
					List<BugSpecies> caughtColumn = (List<BugSpecies>)current;
					timer = timerWas - 0.001f;
					timer = Mathf.Clamp(timer, 0, 10f);
					timerWas = timer;
					bugPosition.x = bugPosition.x + quadSizeWorld;
					bugRelativePosition = bugPosition;
					// Cell heights are shifted by how far guiBugsHolder has moved since Storage
					// recorded bugsHolderOriginalPos.
					bugRelativePosition.y = bugPosition.y + (this.guiBugsHolder.position.y - this.bugsHolderOriginalPos);
					// A Column is created the first time its index is met, so columns ends up with
					// one entry per caught column.
					if (this.columns.Count <= columnIndex)
					{
						this.columns.Add(new Column(columnIndex, new List<GameObject>(), new List<GameObject>()));
					}
					// Every column gets a cell and coin for every row up to largestRow. Where a
					// column is shorter the cell stays empty, and ClearUnusedCells(true) removes
					// it and its coin at the end.
					thisBugCell = (GameObject)UnityEngine.Object.Instantiate(this.bugCell, bugRelativePosition, Quaternion.identity);
					thisBugCoin = (GameObject)UnityEngine.Object.Instantiate(this.bugCoin, bugRelativePosition, Quaternion.identity);
					this.columns[columnIndex].bugCells.Add(thisBugCell);
					this.guiBugCells.Add(thisBugCell);
					thisBugCell.name = thisBugCell.name + (rowIndex.ToString() + ", " + columnIndex.ToString());
					thisBugCoin.name = thisBugCoin.name + (rowIndex.ToString() + ", " + columnIndex.ToString());
					((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myCoords = new Vector2(rowIndex, columnIndex);
					this.coinRows[rowIndex].bugCoins.Add(thisBugCoin);
					thisBugCoin.transform.parent = thisBugCell.transform;
					((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myCoin = thisBugCoin;
					this.guiBugCoins.Add(thisBugCoin);
					GameObject newGuiBug = null;
					if (caughtColumn.Count > rowIndex)
					{
						thisBugTransformer = (GameObject)UnityEngine.Object.Instantiate(this.bugTransformer, thisBugCell.transform.position, Quaternion.identity);
						newGuiBug = BugsManager.CreateBug(thisBugCell.transform.position, caughtColumn[rowIndex]);
						UnityRuntimeServices.Update(enumerator, caughtColumn);
					}
					// A null is added for an empty slot, keeping bugs aligned with bugCells by
					// row.
					this.columns[columnIndex].bugs.Add(newGuiBug);
					if (newGuiBug)
					{
						newGuiBug.transform.localScale = Vector3.one * (quadSizeWorld * this.guiBugRelativeSize);
					}
					// bugsLimitBottom follows the lowest cell centre, so the scroll range covers
					// the whole grid.
					if (!(this.bugsLimitBottom.position.y <= bugRelativePosition.y))
					{
						Vector3 limitPos = this.bugsLimitBottom.position;
						limitPos.y = bugRelativePosition.y;
						this.bugsLimitBottom.position = limitPos;
					}
					if (newGuiBug)
					{
						newGuiBug.name = newGuiBug.name + (rowIndex.ToString() + ", " + columnIndex.ToString());
						this.guiBugs.Add(newGuiBug);
						((SphereCollider)newGuiBug.GetComponent(typeof(SphereCollider))).radius = 0.6f;
						UberManager.SetLayerRecursively(newGuiBug, (int)Layers.GuiBugs);
						// The hierarchy is cell, then transformer, then bug; MoveBug moves the
						// transformer and reparents it to another cell. Empty cells are never
						// parented to guiBugsHolder.
						thisBugCell.transform.parent = this.guiBugsHolder;
						thisBugTransformer.transform.parent = thisBugCell.transform;
						newGuiBug.transform.parent = thisBugTransformer.transform;
						((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myBug = newGuiBug;
						guiBugClass = (Bug)newGuiBug.GetComponent(typeof(Bug));
						guiBugClass.myPlaceInGrid = new Vector2(rowIndex, columnIndex);
						// The species records its grid position, and MoveBug keeps it in step when
						// the bug moves.
						caughtColumn[rowIndex].row = rowIndex;
						UnityRuntimeServices.Update(enumerator, caughtColumn);
						caughtColumn[rowIndex].column = columnIndex;
						UnityRuntimeServices.Update(enumerator, caughtColumn);
						guiBugClass.myTransformer = thisBugTransformer.transform;
						guiBugClass.WingsVisible(false);
						guiBugClass.ConnectActivate(false);
						guiBugClass.SetParticles(0.2f);
						guiBugClass.SetAsGuiBug();
						((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).myBug = newGuiBug;
						((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).visibilator.CheckVisibility();
						((GUI_BugCoin)thisBugCoin.GetComponent(typeof(GUI_BugCoin))).visibilator.CheckVisibility();
						// The fade speed is 0.15 divided by the current wait, so bugs placed with
						// shorter waits fade in faster.
						this.StartCoroutine_Auto(guiBugClass.Fade(1, 0.15f / timer, false));
						while (!(timer <= 0) && (!this.cancelBugSorting && !Statics.stopWhiles))
						{
							timer -= RealTime.deltaTime;
							yield return null;
						}
					}
					columnIndex++;
				}
			}
			// With cancelBugSorting set, the remaining rows are skipped but rowIndex still counts
			// up to largestRow.
			rowIndex++;
		}
		// ClearUnusedCells(true) drops the empty cells and their coins; only then are the
		// scrollbars updated and GuiBugsBehaviour started.
		this.ClearUnusedCells(true);
		((UIScrollView)this.bugScrollView.GetComponent(typeof(UIScrollView))).UpdateScrollbars(true);
		Statics.GUI_Controllable++;
		Statics.canControl++;
		Color shownCoinColor = this.bugCoinMtl.color;
		shownCoinColor.a = 0.25f;
		this.bugCoinMtl.color = shownCoinColor;
		this.StartCoroutine_Auto(this.GuiBugsBehaviour());
	}

	/// <summary>
	/// Builds the single row of indicator bugs for UberManager.hiddenSpecies during play, then on
	/// the first round starts the scripted tutorial.
	/// </summary>
	public virtual IEnumerator SetHiddenGuiBugs()
	{
		Statics.GUI_Controllable--;
		Statics.canControl--;
		this.hiddenBugCells.Clear();
		// The wait starts at 0.07 s for the first bug and shrinks by 0.01 s per bug, reaching 0 at
		// the eighth. The fade speed is 0.64 divided by the wait.
		float timer = 0.08f;
		float timerWas = timer;
		float hiddenRowOffset = GUI_Control.guiPlaygroundSize.x * this.hiddenBugRowOffset;
		float hiddenBugRowWidth = GUI_Control.guiPlaygroundSize.x - hiddenRowOffset * 2;
		float quadSizeWorld = hiddenBugRowWidth / this.hiddenBugsInRow;
		// Bugs run right to left with no wrapping. The first centre is hiddenRowOffset plus half a
		// quad in from the top-right corner, and each later bug sits one quad further left. With a
		// width of 10, offset 0.1 and 20 per row, the first centre is 1.2 left of and 1.2 below
		// the top-right corner.
		Vector3 bugPosition = new Vector3(GUI_Control.pgTopRight.x - hiddenRowOffset + quadSizeWorld / 2, GUI_Control.pgTopRight.y - hiddenRowOffset - quadSizeWorld / 2, 0);
		int i = 0;
		GameObject thisBugCell = null;
		GameObject thisBugTransformer = null;
		Vector3 bugRelativePosition = default(Vector3);
		Bug hiddenBugClass = null;
		i = 0;
		while (i < UberManager.hiddenSpecies.Count)
		{
			timer = timerWas - 0.01f;
			timer = Mathf.Clamp(timer, 0, 10f);
			timerWas = timer;
			bugPosition.x = bugPosition.x - quadSizeWorld;
			bugRelativePosition = bugPosition;
			thisBugCell = (GameObject)UnityEngine.Object.Instantiate(this.bugCell, bugRelativePosition, Quaternion.identity);
			this.hiddenBugCells.Add(thisBugCell);
			thisBugCell.name = thisBugCell.name + ("0, " + i);
			((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myCoords = new Vector2(0, i);
			GameObject hiddenBug = null;
			thisBugTransformer = (GameObject)UnityEngine.Object.Instantiate(this.bugTransformer, thisBugCell.transform.position, Quaternion.identity);
			hiddenBug = BugsManager.CreateBug(thisBugCell.transform.position, UberManager.hiddenSpecies[i]);
			if (hiddenBug)
			{
				hiddenBug.transform.localScale = Vector3.one * (quadSizeWorld * this.hiddenBugRelativeSize);
			}
			if (hiddenBug)
			{
				// Indicator bugs get their sphere collider disabled and their visibility checks
				// turned off.
				UberManager.hiddenGuiBugs.Add(hiddenBug);
				((SphereCollider)hiddenBug.GetComponent(typeof(SphereCollider))).enabled = false;
				UberManager.SetLayerRecursively(hiddenBug, (int)Layers.GuiBugs);
				thisBugCell.transform.parent = this.hiddenBugsHolder;
				thisBugTransformer.transform.parent = thisBugCell.transform;
				hiddenBug.transform.parent = thisBugTransformer.transform;
				((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myBug = hiddenBug;
				hiddenBugClass = (Bug)hiddenBug.GetComponent(typeof(Bug));
				hiddenBugClass.myTransformer = thisBugTransformer.transform;
				hiddenBugClass.WingsVisible(false);
				hiddenBugClass.ConnectActivate(false);
				hiddenBugClass.SetAsGuiBug();
				hiddenBugClass.GuiIndicatorBug(true);
				((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).myBug = hiddenBug;
				((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).visibilator.doVisibility = false;
				this.StartCoroutine_Auto(hiddenBugClass.Fade(1, 0.64f / timer, false));
				while (!(timer <= 0) && (!this.cancelBugSorting && !Statics.stopWhiles))
				{
					timer -= RealTime.deltaTime;
					yield return null;
				}
			}
			i++;
		}
		// ClearUnusedCells acts on the storage columns, not on hiddenBugCells.
		this.ClearUnusedCells(true);
		Statics.GUI_Controllable++;
		Statics.canControl++;
		if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
		{
			this.StartCoroutine_Auto(((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).BeginScriptedTutorial());
			this.tutorialLbl.SetActive(true);
		}
	}

	/// <summary>
	/// Clones the cell two levels above the given bug (bug, transformer, cell) under
	/// hiddenBugsHolder, keeping the original's local scale and position, and returns the cloned
	/// cell.
	/// </summary>
	public virtual GameObject CloneHiddenGuiBug(GameObject bugToClone)
	{
		GameObject copyFrom = bugToClone.transform.parent.parent.gameObject;
		GameObject newBug = NGUITools.AddChild(this.hiddenBugsHolder.gameObject, copyFrom);
		newBug.transform.localScale = copyFrom.transform.localScale;
		newBug.transform.localPosition = copyFrom.transform.localPosition;
		return newBug;
	}

	/// <summary>
	/// Destroying a cell also destroys its transformer and bug children.
	/// </summary>
	public virtual void DeleteHiddenGuiBugs()
	{
		int count = this.hiddenBugCells.Count;
		for (int i = 0; i < count; i++)
		{
			GameObject hiddenCell = this.hiddenBugCells[i];
			if (hiddenCell)
			{
				UnityEngine.Object.Destroy(hiddenCell);
			}
		}
		UberManager.hiddenGuiBugs.Clear();
		this.hiddenBugCells.Clear();
	}

	/// <summary>
	/// Gathers every grid bug's myPlaceInGrid and collects them all in one CollectBugs call; an
	/// empty grid does nothing.
	/// </summary>
	public virtual void SimulateClearStorage()
	{
		List<Vector2> bugsCoordsPass = new List<Vector2>();
		if (0 < this.guiBugs.Count)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.guiBugs);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is GameObject))
				{
					current = RuntimeServices.Coerce(current, typeof(GameObject));
				}
				GameObject guiBug = (GameObject)current;
				bugsCoordsPass.Add(((Bug)guiBug.GetComponent(typeof(Bug))).myPlaceInGrid);
				UnityRuntimeServices.Update(enumerator, guiBug);
			}
			this.CollectBugs(bugsCoordsPass);
		}
	}

	/// <summary>
	/// Each coordinate is (row, column) as stored in myPlaceInGrid, so .y picks the column and .x
	/// the cell in it. For example, (2, 1) takes columns[1].bugCells[2] and removes the species
	/// from caughtColumn_2. Both counters go down here and come back up at the end of MoveBugs.
	/// </summary>
	public virtual void CollectBugs(List<Vector2> bugsCoords)
	{
		Statics.GUI_Controllable--;
		Statics.canControl--;
		int collectedCount = 0;
		float randomPitch = UnityEngine.Random.Range(0.9f, 1.1f);
		SoundManager.PlaySFX(SoundManager.Load("BugSqeak"), 0.8f, randomPitch);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(bugsCoords);
		while (enumerator.MoveNext())
		{
			Vector2 placeToCollect = (Vector2)enumerator.Current;
			GameObject collectedBug = ((GUI_BugCell)this.columns[(int)placeToCollect.y].bugCells[(int)placeToCollect.x].GetComponent(typeof(GUI_BugCell))).myBug;
			UnityRuntimeServices.Update(enumerator, placeToCollect);
			GameObject toRemove = this.columns[(int)placeToCollect.y].bugCells[(int)placeToCollect.x];
			UnityRuntimeServices.Update(enumerator, placeToCollect);
			// Both the bugs slot and the cell's myBug are cleared, so MoveBugs and
			// ClearUnusedCells see the gap.
			this.columns[(int)placeToCollect.y].bugs[(int)placeToCollect.x] = null;
			UnityRuntimeServices.Update(enumerator, placeToCollect);
			((GUI_BugCell)toRemove.GetComponent(typeof(GUI_BugCell))).myBug = null;
			collectedCount++;
			this.StartCoroutine_Auto(this.CollectBug(collectedBug));
			// Column indices 0 to 4 map to caughtColumn_1 to caughtColumn_5.
			if (placeToCollect.y == 0)
			{
				UberManager.caughtColumn_1.Remove(((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef);
			}
			else if (placeToCollect.y == 1)
			{
				UberManager.caughtColumn_2.Remove(((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef);
			}
			else if (placeToCollect.y == 2)
			{
				UberManager.caughtColumn_3.Remove(((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef);
			}
			else if (placeToCollect.y == 3)
			{
				UberManager.caughtColumn_4.Remove(((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef);
			}
			else if (placeToCollect.y == 4)
			{
				UberManager.caughtColumn_5.Remove(((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef);
			}
			// The species is flagged as collected through its caughtIndex in caughtSpecies.
			UberManager.caughtSpecies[((Bug)collectedBug.GetComponent(typeof(Bug))).mySpeciesDef.caughtIndex].collected = true;
		}
		// The coin effect receives the number of bugs collected and ten times that number.
		this.StartCoroutine_Auto(((GUI_CoinGainEffect)UnityEngine.Object.Instantiate(this.coinGainEffect)).DisplayCoinGain(collectedCount, collectedCount * 10));
		this.StartCoroutine_Auto(this.MoveBugs());
		if (Statics.bugTutActive)
		{
			this.storageBugTut.SetActive(false);
			Statics.bugTutActive = false;
			UberManager.stats[(int)Stat.everSeenStorageTutorial] = 1;
		}
	}

	/// <summary>
	/// The transformer is detached first so the bug survives ClearUnusedCells destroying its old
	/// cell while the fade runs. movingBugs keeps MoveBugs waiting until the bug is destroyed.
	/// </summary>
	public virtual IEnumerator CollectBug(GameObject collectedBug)
	{
		Statics.movingBugs++;
		((Bug)collectedBug.GetComponent(typeof(Bug))).myTransformer.transform.parent = null;
		this.guiBugs.Remove(collectedBug);
		yield return this.StartCoroutine_Auto(((Bug)collectedBug.GetComponent(typeof(Bug))).Fade(-1, 4f, true));
		if (UberManager.visibleGuiBugs.Contains(collectedBug))
		{
			UberManager.visibleGuiBugs.Remove(collectedBug);
		}
		UnityEngine.Object.Destroy(((Bug)collectedBug.GetComponent(typeof(Bug))).myTransformer.gameObject);
		UnityEngine.Object.Destroy(collectedBug);
		Statics.movingBugs--;
	}

	/// <summary>
	/// A negative amount spends coins, as BuyMonster_2 to BuyMonster_4 do.
	/// </summary>
	public static void AwardCoins(int coinsGained)
	{
		UberManager.stats[(int)Stat.coins] = UberManager.stats[(int)Stat.coins] + coinsGained;
		GUI_Control.UpdateCoinLabel();
	}

	public static void UpdateCoinLabel()
	{
		// "### ### ##0" groups digits in threes with spaces. A value of 0 comes out as "0".
		GUI_Control.coinLabelStatic.text = UberManager.stats[(int)Stat.coins].ToString("### ### ##0");
		((UIPlayTween)GUI_Control.coinLabelStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
	}

	/// <summary>
	/// Closes gaps in each column by moving bugs up. moveByPlaces counts the empty cells seen so
	/// far from row 0, and each bug below them moves up that many rows. For a column A, empty, B,
	/// empty, C, B moves from row 2 to 1 and C from 4 to 2, leaving the two empty cells as a run at
	/// the end.
	/// </summary>
	public virtual IEnumerator MoveBugs()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.columns);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Column))
			{
				current = RuntimeServices.Coerce(current, typeof(Column));
			}
			Column sortColumn = (Column)current;
			int moveByPlaces = 0;
			int colSortIdx = 0;
			while (colSortIdx < sortColumn.bugCells.Count)
			{
				if (0 < moveByPlaces && ((GUI_BugCell)sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug)
				{
					this.StartCoroutine_Auto(this.MoveBug(((GUI_BugCell)sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug, sortColumn.bugCells[colSortIdx], sortColumn.bugCells[colSortIdx - moveByPlaces]));
					UnityRuntimeServices.Update(enumerator, sortColumn);
					sortColumn.bugs[colSortIdx - moveByPlaces] = ((GUI_BugCell)sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug;
					UnityRuntimeServices.Update(enumerator, sortColumn);
				}
				if (!((GUI_BugCell)sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug)
				{
					moveByPlaces++;
				}
				colSortIdx++;
			}
		}
		// Waits for every CollectBug and MoveBug to finish, then one more frame, before trimming
		// cells.
		while (Statics.movingBugs != 0 && !Statics.stopWhiles)
		{
			yield return null;
		}
		yield return null;
		// Coins of the trimmed cells are kept (deleteCoins false), so StorageCleared can still pay
		// them out.
		this.ClearUnusedCells(false);
		if (0 < this.guiBugs.Count)
		{
			bool combinationPossible = this.CheckCombinations();
			if (!combinationPossible)
			{
				this.ShowNoCombo();
			}
		}
		else if (this.guiBugs.Count == 0)
		{
			// An empty grid triggers the clearance payout.
			this.StartCoroutine_Auto(this.StorageCleared());
		}
		Statics.GUI_Controllable++;
		Statics.canControl++;
	}

	/// <summary>
	/// Returns true at the first bug with a same-coloured neighbour. Storage and MoveBugs call it
	/// after ClearUnusedCells, when the bugs lists hold no nulls; CheckNeighbours dereferences
	/// every entry it reaches.
	/// </summary>
	public virtual bool CheckCombinations()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.columns);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Column))
			{
				current = RuntimeServices.Coerce(current, typeof(Column));
			}
			Column combColumn = (Column)current;
			for (int guiBugIndex = 0; guiBugIndex < combColumn.bugs.Count; guiBugIndex++)
			{
				bool foundACombination = this.CheckNeighbours(combColumn.bugs[guiBugIndex], combColumn.columnNo, guiBugIndex);
				UnityRuntimeServices.Update(enumerator, combColumn);
				if (foundACombination)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks left, right, above and below in that order and compares only mySpeciesDef.color.
	/// Neighbouring columns can be shorter, so left and right are checked against their own
	/// lengths; for example, row 2 has no left neighbour when the left column holds two bugs.
	/// </summary>
	public virtual bool CheckNeighbours(GameObject checkedBug, int columnChecked, int rowChecked)
	{
		bool foundACombination = false;
		BugSpecies checkedColor = ((Bug)checkedBug.GetComponent(typeof(Bug))).mySpeciesDef;
		if (0 < columnChecked && rowChecked < this.columns[columnChecked - 1].bugs.Count && ((Bug)this.columns[columnChecked - 1].bugs[rowChecked].GetComponent(typeof(Bug))).mySpeciesDef.color == checkedColor.color)
		{
			foundACombination = true;
		}
		else if (columnChecked < this.columns.Count - 1 && rowChecked < this.columns[columnChecked + 1].bugs.Count && ((Bug)this.columns[columnChecked + 1].bugs[rowChecked].GetComponent(typeof(Bug))).mySpeciesDef.color == checkedColor.color)
		{
			foundACombination = true;
		}
		else if (0 < rowChecked && ((Bug)this.columns[columnChecked].bugs[rowChecked - 1].GetComponent(typeof(Bug))).mySpeciesDef.color == checkedColor.color)
		{
			foundACombination = true;
		}
		else if (rowChecked < this.columns[columnChecked].bugs.Count - 1 && ((Bug)this.columns[columnChecked].bugs[rowChecked + 1].GetComponent(typeof(Bug))).mySpeciesDef.color == checkedColor.color)
		{
			foundACombination = true;
		}
		return foundACombination;
	}

	/// <summary>
	/// Holds canControl down until HideNoCombo, which gives it back only if the label is still
	/// active.
	/// </summary>
	public virtual void ShowNoCombo()
	{
		Statics.canControl--;
		TweenScale scaleTween = (TweenScale)this.noComboLbl.GetComponent(typeof(TweenScale));
		scaleTween.from = new Vector3(0.1f, 0.1f, 0.1f);
		scaleTween.to = new Vector3(1, 1, 1);
		this.noComboLbl.SetActive(true);
		((UIPlayTween)this.noComboLbl.GetComponent(typeof(UIPlayTween))).Play(true);
	}

	/// <summary>
	/// Unlike ShowNoCombo, this leaves canControl alone.
	/// </summary>
	public virtual void ShowNoCoins()
	{
		TweenScale scaleTween = (TweenScale)this.noCoinsSprt.GetComponent(typeof(TweenScale));
		scaleTween.from = new Vector3(0.1f, 0.1f, 0.1f);
		scaleTween.to = new Vector3(1, 1, 1);
		this.noCoinsDimmer.SetActive(true);
		this.noCoinsSprt.SetActive(true);
		((UIPlayTween)this.noCoinsSprt.GetComponent(typeof(UIPlayTween))).Play(true);
		((UIPlayTween)this.noCoinsDimmer.GetComponent(typeof(UIPlayTween))).Play(true);
	}

	public virtual void HideNoCombo()
	{
		if (this.noComboLbl.activeSelf)
		{
			((UIPlayTween)this.noComboLbl.GetComponent(typeof(UIPlayTween))).Play(false);
			Statics.canControl++;
		}
	}

	public virtual void HideNoCoins()
	{
		if (this.noCoinsSprt.activeSelf)
		{
			((UIPlayTween)this.noCoinsSprt.GetComponent(typeof(UIPlayTween))).Play(false);
			((UIPlayTween)this.noCoinsDimmer.GetComponent(typeof(UIPlayTween))).Play(false);
		}
	}

	/// <summary>
	/// Removes cells whose bug is gone from each column, from guiBugCells and from the column's
	/// bugs list, then destroys them. The bugs list is trimmed with one RemoveRange from the first
	/// empty index. That lines up only when the empty cells form one run at the end of the column,
	/// as they do after layout and after MoveBugs compacts.
	/// </summary>
	public virtual void ClearUnusedCells(bool deleteCoins)
	{
		List<GameObject> markedForClear = new List<GameObject>();
		List<int> bugsToClear = new List<int>();
		List<GameObject> emptyCellsForCoins = new List<GameObject>();
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.columns);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Column))
			{
				current = RuntimeServices.Coerce(current, typeof(Column));
			}
			Column clearColumn = (Column)current;
			markedForClear.Clear();
			bugsToClear.Clear();
			for (int bugCellIndex = 0; bugCellIndex < clearColumn.bugCells.Count; bugCellIndex++)
			{
				// A destroyed bug also tests false here, so cells of destroyed bugs count as
				// empty.
				if (!((GUI_BugCell)clearColumn.bugCells[bugCellIndex].GetComponent(typeof(GUI_BugCell))).myBug)
				{
					emptyCellsForCoins.Add(clearColumn.bugCells[bugCellIndex]);
					UnityRuntimeServices.Update(enumerator, clearColumn);
					bugsToClear.Add(bugCellIndex);
					markedForClear.Add(clearColumn.bugCells[bugCellIndex]);
					UnityRuntimeServices.Update(enumerator, clearColumn);
				}
			}
			IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(markedForClear);
			while (enumerator2.MoveNext())
			{
				object cellObject = enumerator2.Current;
				if (!(cellObject is GameObject))
				{
					cellObject = RuntimeServices.Coerce(cellObject, typeof(GameObject));
				}
				GameObject removeCell = (GameObject)cellObject;
				clearColumn.bugCells.Remove(removeCell);
				UnityRuntimeServices.Update(enumerator, clearColumn);
				UnityRuntimeServices.Update(enumerator2, removeCell);
				this.guiBugCells.Remove(removeCell);
				UnityRuntimeServices.Update(enumerator2, removeCell);
			}
			if (0 < bugsToClear.Count)
			{
				clearColumn.bugs.RemoveRange(bugsToClear[0], bugsToClear.Count);
				UnityRuntimeServices.Update(enumerator, clearColumn);
			}
		}
		IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(emptyCellsForCoins);
		while (enumerator3.MoveNext())
		{
			object current = enumerator3.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			GameObject emptyCell = (GameObject)current;
			GameObject cellCoin = ((GUI_BugCell)emptyCell.GetComponent(typeof(GUI_BugCell))).myCoin;
			UnityRuntimeServices.Update(enumerator3, emptyCell);
			// With deleteCoins false, the coin is reparented to guiBugsHolder so it survives the
			// cell's Destroy and stays in coinRows for payout. With true, it leaves coinRows and
			// is destroyed along with the cell. guiBugCoins still lists it either way, which is
			// why later loops test each coin before use.
			if (!deleteCoins)
			{
				cellCoin.transform.parent = this.guiBugsHolder;
			}
			else
			{
				this.coinRows[(int)((GUI_BugCell)emptyCell.GetComponent(typeof(GUI_BugCell))).myCoords.x].bugCoins.Remove(cellCoin);
				UnityRuntimeServices.Update(enumerator3, emptyCell);
			}
			UnityEngine.Object.Destroy(emptyCell);
			UnityRuntimeServices.Update(enumerator3, emptyCell);
		}
	}

	/// <summary>
	/// StartCoroutine runs this up to its first yield at once, so without the opening yield the
	/// source cell would already read empty when MoveBugs checks it and would be counted as a gap.
	/// The transformer's y then eases toward the target by a growing lerp factor. Once that factor
	/// passes 1, the clamped lerp lands exactly on the target, after about one unscaled second.
	/// </summary>
	public virtual IEnumerator MoveBug(GameObject bugMoved, GameObject moveFromCell, GameObject moveToCell)
	{
		Statics.movingBugs++;
		Statics.GUI_Controllable--;
		Statics.canControl--;
		yield return null;
		((GUI_BugCell)moveFromCell.GetComponent(typeof(GUI_BugCell))).myBug = null;
		Transform movedTransformer = ((Bug)bugMoved.GetComponent(typeof(Bug))).myTransformer;
		float lerp = 0;
		while (!(1 < lerp) && !Statics.stopWhiles)
		{
			lerp += RealTime.deltaTime;
			Vector3 transformerPos = movedTransformer.position;
			transformerPos.y = Mathf.Lerp(movedTransformer.position.y, moveToCell.transform.position.y, lerp);
			movedTransformer.position = transformerPos;
			yield return null;
		}
		// The move ends by reparenting to the target cell and writing the new coordinates to the
		// bug and its caughtSpecies entry. If stopWhiles ends the loop early, the bug still snaps
		// into the target cell's hierarchy.
		movedTransformer.parent = moveToCell.transform;
		Vector2 newCoords = ((GUI_BugCell)moveToCell.GetComponent(typeof(GUI_BugCell))).myCoords;
		((Bug)bugMoved.GetComponent(typeof(Bug))).myPlaceInGrid = newCoords;
		UberManager.caughtSpecies[((Bug)bugMoved.GetComponent(typeof(Bug))).mySpeciesDef.caughtIndex].row = (int)newCoords.x;
		UberManager.caughtSpecies[((Bug)bugMoved.GetComponent(typeof(Bug))).mySpeciesDef.caughtIndex].column = (int)newCoords.y;
		((GUI_BugCell)moveToCell.GetComponent(typeof(GUI_BugCell))).myBug = bugMoved;
		Statics.GUI_Controllable++;
		Statics.canControl++;
		Statics.movingBugs--;
	}

	/// <summary>
	/// Fades every grid bug out without destroying it; DeleteGuiBugs removes them afterwards.
	/// </summary>
	public virtual void FadeGuiBugs()
	{
		this.cancelBugSorting = true;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.guiBugs);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			GameObject disappearBug = (GameObject)current;
			this.StartCoroutine_Auto(((Bug)disappearBug.GetComponent(typeof(Bug))).Fade(-1, 4f, false));
			UnityRuntimeServices.Update(enumerator, disappearBug);
		}
		// The camera is looked up by name because Camera.main only returns enabled cameras, and
		// Storage disabled it.
		if (GameObject.Find("_Camera_Main"))
		{
			((Camera)GameObject.Find("_Camera_Main").GetComponent(typeof(Camera))).enabled = true;
		}
	}

	/// <summary>
	/// Destroying a bug's transformer also destroys the bug under it. Coins may already have been
	/// destroyed by ClearUnusedCells, hence the check before each Destroy.
	/// </summary>
	public virtual void DeleteGuiBugs()
	{
		this.cancelBugSorting = true;
		int count = this.guiBugs.Count;
		for (int i = 0; i < count; i++)
		{
			GameObject guiBug = this.guiBugs[i];
			GameObject guiBugLabel = null;
			GameObject guiBugCell = this.guiBugCells[i];
			if (0 < this.guiBugLabels.Count)
			{
				guiBugLabel = this.guiBugLabels[i];
			}
			if (guiBug)
			{
				UnityEngine.Object.Destroy(((Bug)guiBug.GetComponent(typeof(Bug))).myTransformer.gameObject);
				UnityEngine.Object.Destroy(guiBug);
			}
			if (guiBugLabel)
			{
				UnityEngine.Object.Destroy(guiBugLabel);
			}
			if (guiBugCell)
			{
				UnityEngine.Object.Destroy(guiBugCell);
			}
		}
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.guiBugCoins);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			GameObject coinToDelete = (GameObject)current;
			if (coinToDelete)
			{
				UnityEngine.Object.Destroy(coinToDelete);
				UnityRuntimeServices.Update(enumerator, coinToDelete);
			}
		}
		if (UnityEngine.Camera.main)
		{
			UberManager.bugsLookAt = UnityEngine.Camera.main.transform;
		}
		this.columns.Clear();
		this.guiBugs.Clear();
		this.guiBugCells.Clear();
		this.guiBugLabels.Clear();
		this.guiBugCoins.Clear();
		this.coinRows.Clear();
	}

	public virtual void FadeGuiBugCoins()
	{
		Color coinColor = this.bugCoinMtl.color;
		coinColor.a = 0;
		this.bugCoinMtl.color = coinColor;
	}

	/// <summary>
	/// Pays out a cleared storage. It shows the coins and scrolls to the bottom, then pays the rows
	/// below the camera from the bottom up. It scrolls back up, paying each lowest row that is
	/// below the camera, pays the rows above from the bottom up, and starts the disco dance. Both
	/// counters stay down throughout.
	/// </summary>
	public virtual IEnumerator StorageCleared()
	{
		Statics.canControl--;
		Statics.GUI_Controllable--;
		UberManager.stats[(int)Stat.totalClearedTimes] = UberManager.stats[(int)Stat.totalClearedTimes] + 1;
		int coinsGainedForClearance = 0;
		yield return new WaitForSeconds(0.5f);
		// Alpha rises from its current value at one unit per unscaled second, so from 0.25 it
		// takes about 0.75 s.
		float alphaLerp = this.bugCoinMtl.color.a;
		while (alphaLerp < 1)
		{
			alphaLerp += RealTime.deltaTime;
			Color coinColor = this.bugCoinMtl.color;
			coinColor.a = alphaLerp;
			this.bugCoinMtl.color = coinColor;
			yield return null;
		}
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.guiBugCoins);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			GameObject bugCoinForMtl = (GameObject)current;
			if (bugCoinForMtl)
			{
				((GUI_BugCoin)bugCoinForMtl.GetComponent(typeof(GUI_BugCoin))).ChangeMtl(this.realCoinMtl);
				UnityRuntimeServices.Update(enumerator, bugCoinForMtl);
			}
		}
		SoundManager.PlaySFX(SoundManager.Load("Vinyl record scratch - 5"), 1, 1);
		// Music is stopped when Stat.musicOn is 0, the same test StartBugsDiscoDance uses before
		// playing discoMusic.
		if (UberManager.stats[(int)Stat.musicOn] == 0)
		{
			((AudioSource)GameObject.Find("MusicManager").GetComponent(typeof(AudioSource))).Stop();
		}
		float scrollLerp = this.bugScrollBar.value;
		float usedStorageClearingSpeed = 0.9f;
		// Column height in local units; only grids taller than 600 are scrolled.
		float columnHeight = this.bugsLimitTop.transform.localPosition.y - this.bugsLimitBottom.transform.localPosition.y;
		float scrollStep = 1 / columnHeight;
		if (!(columnHeight <= 600f))
		{
			while (scrollLerp < 1f)
			{
				// The scroll speed starts at 0.9 per second and grows by 0.05 every frame, so the
				// scroll accelerates.
				scrollLerp += RealTime.deltaTime * usedStorageClearingSpeed;
				usedStorageClearingSpeed += 0.05f;
				this.bugScrollBar.value = scrollLerp;
				yield return null;
			}
		}
		float audioPitch = 0.8f;
		// Pitch starts at 0.8 and rises by 0.8 / rowCount per row paid, so over all rows it climbs
		// toward 1.6; with 8 rows each step is 0.1.
		float audioPitchGain = 0.8f / this.coinRows.Count;
		CoinRow coinRow = null;
		List<CoinRow> rowsBelow = new List<CoinRow>();
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.coinRows);
		while (enumerator2.MoveNext())
		{
			object current = enumerator2.Current;
			if (!(current is CoinRow))
			{
				current = RuntimeServices.Coerce(current, typeof(CoinRow));
			}
			coinRow = (CoinRow)current;
			// A row counts as below when its first coin is lower than the GUI camera's y, and as
			// above when it is higher; a row exactly level with it falls in neither list.
			if (!(coinRow.bugCoins[0].transform.position.y >= this.nGuiCam_.transform.position.y))
			{
				rowsBelow.Add(coinRow);
				UnityRuntimeServices.Update(enumerator2, coinRow);
			}
		}
		int rowsBelowCount = rowsBelow.Count;
		// Rows are taken from the last index, the lowest on screen, upward, with 0.15 s between
		// rows and no wait after the last.
		for (int rowBelowNo = rowsBelowCount - 1; 0 <= rowBelowNo; rowBelowNo--)
		{
			CoinRow removedRow = rowsBelow[rowBelowNo];
			this.coinRows.Remove(removedRow);
			SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, audioPitch);
			audioPitch += audioPitchGain;
			IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(removedRow.bugCoins);
			while (enumerator3.MoveNext())
			{
				object current = enumerator3.Current;
				if (!(current is GameObject))
				{
					current = RuntimeServices.Coerce(current, typeof(GameObject));
				}
				GameObject bugCoinForRet = (GameObject)current;
				this.StartCoroutine_Auto(((GUI_BugCoin)bugCoinForRet.GetComponent(typeof(GUI_BugCoin))).Zwinng());
				UnityRuntimeServices.Update(enumerator3, bugCoinForRet);
				coinsGainedForClearance += this.bugCoinValue;
				GUI_Control.AwardCoins(this.bugCoinValue);
			}
			if (0 < rowBelowNo)
			{
				yield return new WaitForSeconds(0.15f);
			}
		}
		if (!(columnHeight <= 600f))
		{
			while (0 < scrollLerp)
			{
				// Scrolls back up at storageClearingSpeed / columnHeight per unscaled second.
				scrollLerp -= RealTime.deltaTime * (this.storageClearingSpeed * scrollStep);
				this.bugScrollBar.value = scrollLerp;
				// The last entry of coinRows is the lowest unpaid row; it is paid as soon as it is
				// below the camera centre.
				if (!(this.coinRows[this.coinRows.Count - 1].bugCoins[0].transform.position.y >= this.nGuiCam_.transform.position.y))
				{
					SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, audioPitch);
					audioPitch += audioPitchGain;
					IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(this.coinRows[this.coinRows.Count - 1].bugCoins);
					while (enumerator4.MoveNext())
					{
						object current = enumerator4.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						GameObject bugCoinForRet = (GameObject)current;
						this.StartCoroutine_Auto(((GUI_BugCoin)bugCoinForRet.GetComponent(typeof(GUI_BugCoin))).Zwinng());
						UnityRuntimeServices.Update(enumerator4, bugCoinForRet);
						coinsGainedForClearance += this.bugCoinValue;
						GUI_Control.AwardCoins(this.bugCoinValue);
					}
					this.coinRows.RemoveAt(this.coinRows.Count - 1);
				}
				yield return null;
			}
		}
		List<CoinRow> rowsAbove = new List<CoinRow>();
		IEnumerator enumerator5 = UnityRuntimeServices.GetEnumerator(this.coinRows);
		while (enumerator5.MoveNext())
		{
			object current = enumerator5.Current;
			if (!(current is CoinRow))
			{
				current = RuntimeServices.Coerce(current, typeof(CoinRow));
			}
			coinRow = (CoinRow)current;
			if (!(coinRow.bugCoins[0].transform.position.y <= this.nGuiCam_.transform.position.y))
			{
				rowsAbove.Add(coinRow);
				UnityRuntimeServices.Update(enumerator5, coinRow);
			}
		}
		int rowsAboveCount = rowsAbove.Count;
		for (int rowAboveNo = rowsAboveCount - 1; 0 <= rowAboveNo; rowAboveNo--)
		{
			CoinRow removedRow = rowsAbove[rowAboveNo];
			this.coinRows.Remove(removedRow);
			SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, audioPitch);
			audioPitch += audioPitchGain;
			IEnumerator enumerator6 = UnityRuntimeServices.GetEnumerator(removedRow.bugCoins);
			while (enumerator6.MoveNext())
			{
				object current = enumerator6.Current;
				if (!(current is GameObject))
				{
					current = RuntimeServices.Coerce(current, typeof(GameObject));
				}
				GameObject bugCoinForRet = (GameObject)current;
				this.StartCoroutine_Auto(((GUI_BugCoin)bugCoinForRet.GetComponent(typeof(GUI_BugCoin))).Zwinng());
				UnityRuntimeServices.Update(enumerator6, bugCoinForRet);
				coinsGainedForClearance += this.bugCoinValue;
				GUI_Control.AwardCoins(this.bugCoinValue);
			}
			// Unlike the rows below, a 0.15 s wait follows every row here, including the last.
			yield return new WaitForSeconds(0.15f);
		}
		// With all rows paid, the bottom limit is lifted to 10 below the top, shrinking the scroll
		// range.
		Vector3 bottomPos = this.bugsLimitBottom.transform.localPosition;
		bottomPos.y = this.bugsLimitTop.transform.localPosition.y - 10;
		this.bugsLimitBottom.transform.localPosition = bottomPos;
		((UIScrollView)this.bugScrollView.GetComponent(typeof(UIScrollView))).UpdateScrollbars(true);
		// With "### ### ###", a total of 0 shows no digits, unlike the "##0" format used for the
		// coin label.
		this.clearanceCoinsLbl.text = coinsGainedForClearance.ToString("### ### ###");
		this.StartBugsDiscoDance();
		// justCleared lets Back or Home offer the rating prompt on the way out.
		this.justCleared = true;
		Statics.canControl++;
		Statics.GUI_Controllable++;
	}

	/// <summary>
	/// Disco music replaces the clip only when Stat.musicOn is 0; the clear label and discoStuff
	/// show either way. StopBugsDiscoDance undoes each step and restores defaultMusic at
	/// UberManager.maxMusicVolume.
	/// </summary>
	public virtual void StartBugsDiscoDance()
	{
		AudioSource musicSource = (AudioSource)GameObject.Find("MusicManager").GetComponent(typeof(AudioSource));
		Statics.playingBugsDiscoDance = true;
		if (UberManager.stats[(int)Stat.musicOn] == 0)
		{
			musicSource.clip = this.discoMusic;
			musicSource.volume = 1f;
			musicSource.Play();
		}
		this.clearLabel.SetActive(true);
		((UIPlayTween)this.clearLabel.GetComponent(typeof(UIPlayTween))).Play(true);
		this.discoStuff.SetActive(true);
	}

	public virtual void StopBugsDiscoDance()
	{
		AudioSource musicSource = (AudioSource)GameObject.Find("MusicManager").GetComponent(typeof(AudioSource));
		if (UberManager.stats[(int)Stat.musicOn] == 0)
		{
			musicSource.Stop();
			musicSource.clip = this.defaultMusic;
			musicSource.volume = UberManager.maxMusicVolume;
			musicSource.Play();
		}
		this.clearLabel.SetActive(false);
		this.discoStuff.SetActive(false);
		Statics.playingBugsDiscoDance = false;
	}

	/// <summary>
	/// Idle animation for the storage grid. While atBugsMenu is set and visible bugs remain, a
	/// random visible bug blinks or looks left, right or both ways. The pause between actions is
	/// (60 - visible count) / 72 unscaled seconds plus one frame: 0.67 s with 12 bugs, and only the
	/// frame with 60 or more.
	/// </summary>
	public virtual IEnumerator GuiBugsBehaviour()
	{
		while (Statics.atBugsMenu && 0 < UberManager.visibleGuiBugs.Count)
		{
			int randomBugIndex = UnityEngine.Random.Range(0, UberManager.visibleGuiBugs.Count);
			int randomAction = NGUITools.RandomRange(0, 4);
			if (UberManager.visibleGuiBugs[randomBugIndex] != null)
			{
				if (randomAction == 0)
				{
					this.StartCoroutine_Auto(((Bug)UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug))).Blink());
				}
				else if (randomAction == 1)
				{
					this.StartCoroutine_Auto(((Bug)UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug))).LookLeft());
				}
				else if (randomAction == 2)
				{
					this.StartCoroutine_Auto(((Bug)UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug))).LookRight());
				}
				else if (randomAction == 3)
				{
					this.StartCoroutine_Auto(((Bug)UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug))).LookLeftRight());
				}
			}
			float timer = (60f - UberManager.visibleGuiBugs.Count) / 72f;
			while (0 < timer)
			{
				timer -= RealTime.deltaTime;
				yield return null;
			}
			yield return null;
		}
	}

	/// <summary>
	/// The only place that changes currentContainerIndex and menuIndexSequence. direction 1 is a
	/// forward move that pushes nextContainerIndex; any other value is a backward move that pops
	/// the last entry. For example, with the stack MainMenu, Storage, Back calls this with MainMenu
	/// and -1 and leaves the stack as MainMenu.
	/// </summary>
	public virtual IEnumerator SwitchContainers(int nextContainerIndex, int direction)
	{
		Statics.GUI_Controllable--;
		Statics.canControl--;
		GameObject currentContainer = this.menuContainers[currentContainerIndex];
		GameObject nextContainer = this.menuContainers[nextContainerIndex];
		nextContainer.SetActive(true);
		nextContainer.transform.localPosition = Vector3.zero;
		// Waits for the outgoing container's TweenPosition duration plus 0.1 s; a 0.5 s tween
		// gives a 0.6 s wait.
		float timer = ((UITweener)currentContainer.GetComponent(typeof(TweenPosition))).duration + 0.1f;
		bool displayBackground = ((GUI_Container)nextContainer.GetComponent(typeof(GUI_Container))).displayBackground;
		// Each container's main UIPlayTween is paired by index with its additionalContainers, so
		// the outgoing and incoming lists may differ in length.
		List<UIPlayTween> currentContTweeners = ((GUI_Container)currentContainer.GetComponent(typeof(GUI_Container))).additionalContainers;
		List<UIPlayTween> nextContTweeners = ((GUI_Container)nextContainer.GetComponent(typeof(GUI_Container))).additionalContainers;
		List<UIPlayTween> currentTweeners = new List<UIPlayTween>();
		List<UIPlayTween> nextTweeners = new List<UIPlayTween>();
		currentTweeners.Add((UIPlayTween)currentContainer.GetComponent(typeof(UIPlayTween)));
		nextTweeners.Add((UIPlayTween)nextContainer.GetComponent(typeof(UIPlayTween)));
		int maxCount = Mathf.Max(currentContTweeners.Count, nextContTweeners.Count);
		int tweenerIdx = 0;
		for (tweenerIdx = 0; tweenerIdx < maxCount; tweenerIdx++)
		{
			if (currentContTweeners.Count > tweenerIdx)
			{
				currentTweeners.Add(currentContTweeners[tweenerIdx]);
			}
			if (nextContTweeners.Count > tweenerIdx)
			{
				nextTweeners.Add(nextContTweeners[tweenerIdx]);
			}
		}
		maxCount = Mathf.Max(currentTweeners.Count, nextTweeners.Count);
		for (tweenerIdx = 0; tweenerIdx < maxCount; tweenerIdx++)
		{
			// Forward moves play the outgoing tweens on group 0 without children and the incoming
			// ones on group 5 with children; backward moves use group 6 with children and group 1
			// without.
			if (direction == 1)
			{
				if (currentTweeners.Count > tweenerIdx)
				{
					currentTweeners[tweenerIdx].tweenGroup = 0;
					currentTweeners[tweenerIdx].includeChildren = false;
					currentTweeners[tweenerIdx].disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
					currentTweeners[tweenerIdx].Play(true);
				}
				if (nextTweeners.Count > tweenerIdx)
				{
					nextTweeners[tweenerIdx].gameObject.SetActive(true);
					nextTweeners[tweenerIdx].gameObject.transform.localPosition = Vector3.zero;
					nextTweeners[tweenerIdx].enabled = true;
					nextTweeners[tweenerIdx].tweenGroup = 5;
					nextTweeners[tweenerIdx].includeChildren = true;
					nextTweeners[tweenerIdx].disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
					nextTweeners[tweenerIdx].Play(true);
				}
			}
			else
			{
				if (currentTweeners.Count > tweenerIdx)
				{
					currentTweeners[tweenerIdx].tweenGroup = 6;
					currentTweeners[tweenerIdx].includeChildren = true;
					currentTweeners[tweenerIdx].disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
					currentTweeners[tweenerIdx].Play(true);
				}
				if (nextTweeners.Count > tweenerIdx)
				{
					nextTweeners[tweenerIdx].gameObject.SetActive(true);
					nextTweeners[tweenerIdx].gameObject.transform.localPosition = Vector3.zero;
					nextTweeners[tweenerIdx].enabled = true;
					nextTweeners[tweenerIdx].tweenGroup = 1;
					nextTweeners[tweenerIdx].includeChildren = false;
					nextTweeners[tweenerIdx].disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
					nextTweeners[tweenerIdx].Play(true);
				}
			}
			// The background tweens in when the next container displays it and it is inactive, and
			// tweens out when the next container does not and it is active.
			if (displayBackground && !this.backgroundContainer.activeSelf)
			{
				((UIPlayTween)this.backgroundContainer.GetComponent(typeof(UIPlayTween))).tweenGroup = 0;
				((UIPlayTween)this.backgroundContainer.GetComponent(typeof(UIPlayTween))).includeChildren = false;
				((UIPlayTween)this.backgroundContainer.GetComponent(typeof(UIPlayTween))).disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
				((UIPlayTween)this.backgroundContainer.GetComponent(typeof(UIPlayTween))).Play(true);
			}
			else if (!displayBackground && this.backgroundContainer.activeSelf)
			{
				((UIPlayTween)this.backgroundContainer.GetComponent(typeof(UIPlayTween))).tweenGroup = 0;
				((UIPlayTween)this.backgroundContainer.GetComponent(typeof(UIPlayTween))).includeChildren = false;
				((UIPlayTween)this.backgroundContainer.GetComponent(typeof(UIPlayTween))).disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
				((UIPlayTween)this.backgroundContainer.GetComponent(typeof(UIPlayTween))).Play(false);
			}
		}
		// RealTime.deltaTime is NGUI's unscaled frame time, so this wait and the other timers in
		// this class keep running when Time.timeScale is 0.
		while (0 < timer)
		{
			timer -= RealTime.deltaTime;
			yield return null;
		}
		// After the wait, each outgoing tweener's object is deactivated, including the additional
		// containers.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(currentTweeners);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is UIPlayTween))
			{
				current = RuntimeServices.Coerce(current, typeof(UIPlayTween));
			}
			UIPlayTween currentContainerDsbl = (UIPlayTween)current;
			if (currentContainerDsbl && currentContainerDsbl.gameObject)
			{
				currentContainerDsbl.gameObject.SetActive(false);
				UnityRuntimeServices.Update(enumerator, currentContainerDsbl);
			}
		}
		if (!displayBackground)
		{
			this.backgroundContainer.SetActive(false);
		}
		this.currentContainerIndex = nextContainerIndex;
		if (direction == 1)
		{
			this.menuIndexSequence.Add(this.currentContainerIndex);
		}
		else
		{
			this.menuIndexSequence.RemoveAt(this.menuIndexSequence.Count - 1);
		}
		Statics.GUI_Controllable++;
		Statics.canControl++;
	}

	/// <summary>
	/// Writes the caught count to all three storage labels and refreshes their limit animations.
	/// </summary>
	public virtual void UpdateStorageLabels()
	{
		this.storageLblAtFinished.text = UberManager.caughtSpecies.Count.ToString();
		this.storageLblAtMainMenu.text = UberManager.caughtSpecies.Count.ToString();
		this.storageLblAtInGame.text = UberManager.caughtSpecies.Count.ToString();
		((GUI_StorageLabel)this.storageLblAtFinished.gameObject.GetComponent(typeof(GUI_StorageLabel))).UpdateLimitAnimations();
		((GUI_StorageLabel)this.storageLblAtMainMenu.gameObject.GetComponent(typeof(GUI_StorageLabel))).UpdateLimitAnimations();
		((GUI_StorageLabel)this.storageLblAtInGame.gameObject.GetComponent(typeof(GUI_StorageLabel))).UpdateLimitAnimations();
	}

	/// <summary>
	/// Prefers the in-game storage icon, which also gets particles, over the one on the Finished
	/// screen. This accepting shake sets the colour tween to group 3; ShakeRejectStorage does the
	/// same with group 1.
	/// </summary>
	public virtual void ShakeStorage()
	{
		UITweener colorTween = null;
		if (this.storageIcon.activeInHierarchy)
		{
			colorTween = (TweenColor)this.storageIcon.GetComponent(typeof(TweenColor));
			colorTween.tweenGroup = 3;
			((UIPlayTween)this.storageIcon.GetComponent(typeof(UIPlayTween))).Play(true);
			this.storageParticles.Play();
		}
		else if (this.storageAtFinished.gameObject.activeInHierarchy)
		{
			colorTween = (TweenColor)this.storageAtFinished.GetComponent(typeof(TweenColor));
			colorTween.tweenGroup = 3;
			((UIPlayTween)this.storageAtFinished.GetComponent(typeof(UIPlayTween))).Play(true);
		}
	}

	public virtual void ShakeRejectStorage()
	{
		UITweener colorTween = null;
		if (this.storageIcon.activeInHierarchy)
		{
			colorTween = (TweenColor)this.storageIcon.GetComponent(typeof(TweenColor));
			colorTween.tweenGroup = 1;
			((UIPlayTween)this.storageIcon.GetComponent(typeof(UIPlayTween))).Play(true);
			this.storageParticles.Play();
		}
		else if (this.storageAtFinished.gameObject.activeInHierarchy)
		{
			colorTween = (TweenColor)this.storageAtFinished.gameObject.GetComponent(typeof(TweenColor));
			colorTween.tweenGroup = 1;
			((UIPlayTween)this.storageAtFinished.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
		}
	}

	/// <summary>
	/// Returns the screen-pixel position of a point in the GUI camera's world space.
	/// </summary>
	public static Vector3 GuiObjectToNgui(Vector3 point)
	{
		return GUI_Control.nGuiCam.WorldToScreenPoint(point);
	}

	/// <summary>
	/// Maps a point in the 3D scene to the GUI camera's world space through screen pixels. The
	/// screen point's z is the depth from the main camera, which ScreenToWorldPoint then uses as
	/// the distance in front of the GUI camera.
	/// </summary>
	public static Vector3 WorldToNgui(Vector3 point)
	{
		Vector3 screenPoint = UnityEngine.Camera.main.WorldToScreenPoint(point);
		return GUI_Control.nGuiCam.ScreenToWorldPoint(screenPoint);
	}

	/// <summary>
	/// The reverse mapping: the GUI point goes to screen pixels and back into the scene at a depth
	/// of the main camera's CameraControl.distance divided by distanceMod. A distance of 10 with
	/// distanceMod 2 gives a point 5 units in front of the camera.
	/// </summary>
	public static Vector3 NguiToWorld(Vector3 point, float distanceMod)
	{
		Vector3 screenPoint = GUI_Control.nGuiCam.WorldToScreenPoint(point);
		screenPoint.z = ((CameraControl)UnityEngine.Camera.main.gameObject.GetComponent(typeof(CameraControl))).distance / distanceMod;
		return UnityEngine.Camera.main.ScreenToWorldPoint(screenPoint);
	}

	/// <summary>
	/// Calls TurnMusic(false) when Stat.musicOn is 0 and TurnMusic(true) otherwise; Sfx does the
	/// same with Stat.sfxOn.
	/// </summary>
	public virtual void Music()
	{
		if (UberManager.stats[(int)Stat.musicOn] == 0)
		{
			UberManager.TurnMusic(false);
		}
		else
		{
			UberManager.TurnMusic(true);
		}
	}

	public virtual void Sfx()
	{
		if (UberManager.stats[(int)Stat.sfxOn] == 0)
		{
			UberManager.TurnSfx(false);
		}
		else
		{
			UberManager.TurnSfx(true);
		}
	}

	/// <summary>
	/// For each monster, a price above 0 shows its price and hides its unlocked image; 0 or less
	/// does the reverse.
	/// </summary>
	public virtual void SetMonsterLocks(int monster_2_price, int monster_3_price, int monster_4_price)
	{
		if (0 < monster_2_price)
		{
			this.monster_2_priceGo.SetActive(true);
			this.monster_2_UnlockedImg.SetActive(false);
		}
		else
		{
			this.monster_2_priceGo.SetActive(false);
			this.monster_2_UnlockedImg.SetActive(true);
		}
		if (0 < monster_3_price)
		{
			this.monster_3_priceGo.SetActive(true);
			this.monster_3_UnlockedImg.SetActive(false);
		}
		else
		{
			this.monster_3_priceGo.SetActive(false);
			this.monster_3_UnlockedImg.SetActive(true);
		}
		if (0 < monster_4_price)
		{
			this.monster_4_priceGo.SetActive(true);
			this.monster_4_UnlockedImg.SetActive(false);
		}
		else
		{
			this.monster_4_priceGo.SetActive(false);
			this.monster_4_UnlockedImg.SetActive(true);
		}
	}

	public virtual void Monster_01()
	{
		UberManager.loadedMonster = 1;
		this.StartCoroutine_Auto(this.StartGame());
	}

	/// <summary>
	/// Three cases: a price of 0 or less starts the game with monster 2; a price no higher than the
	/// coin balance asks for confirmation, wired to BuyMonster_2 and Back; otherwise the no-coins
	/// popup shows the shortfall. With a price of 5000 and 3200 coins, the shortfall 1800 prints as
	/// "1 800" under "### ###".
	/// </summary>
	public virtual void Monster_02()
	{
		if (UberManager.monster_2_price <= 0)
		{
			UberManager.loadedMonster = 2;
			this.StartCoroutine_Auto(this.StartGame());
		}
		else if (!(UberManager.monster_2_price > UberManager.stats[(int)Stat.coins]))
		{
			this.SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + "\n" + UberManager.monster_2_price.ToString("### ###") + "\n" + GUI_LabelReader.labels[(int)LabelText.Coins] + "?", "BuyMonster_2", "Back");
		}
		else if (!(UberManager.monster_2_price <= UberManager.stats[(int)Stat.coins]))
		{
			this.ShowNoCoins();
			this.StartCoroutine_Auto(((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monster_2_price - UberManager.stats[(int)Stat.coins]).ToString("### ###")));
		}
	}

	/// <summary>
	/// Does not check the balance itself; Monster_02 offers it only when the price is within the
	/// balance. Once the price is 0, the closing Monster_02 call takes the free branch and starts
	/// the game.
	/// </summary>
	public virtual void BuyMonster_2()
	{
		GUI_Control.AwardCoins(-UberManager.monster_2_price);
		UberManager.monster_2_price = 0;
		UberManager.stats[(int)Stat.monster_2_unlocked] = 1;
		UberManager.SaveStats();
		this.SetMonsterLocks(UberManager.monster_2_price, UberManager.monster_3_price, UberManager.monster_4_price);
		this.Monster_02();
	}

	/// <summary>
	/// Follows Monster_02 with monster 3's price, stat and buy method; Monster_04 does the same for
	/// monster 4.
	/// </summary>
	public virtual void Monster_03()
	{
		if (UberManager.monster_3_price <= 0)
		{
			UberManager.loadedMonster = 3;
			this.StartCoroutine_Auto(this.StartGame());
		}
		else if (!(UberManager.monster_3_price > UberManager.stats[(int)Stat.coins]))
		{
			this.SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + "\n" + UberManager.monster_3_price.ToString("### ###") + "\n" + GUI_LabelReader.labels[(int)LabelText.Coins] + "?", "BuyMonster_3", "Back");
		}
		else if (!(UberManager.monster_3_price <= UberManager.stats[(int)Stat.coins]))
		{
			this.ShowNoCoins();
			this.StartCoroutine_Auto(((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monster_3_price - UberManager.stats[(int)Stat.coins]).ToString("### ###")));
		}
	}

	public virtual void BuyMonster_3()
	{
		GUI_Control.AwardCoins(-UberManager.monster_3_price);
		UberManager.monster_3_price = 0;
		UberManager.stats[(int)Stat.monster_3_unlocked] = 1;
		UberManager.SaveStats();
		this.SetMonsterLocks(UberManager.monster_2_price, UberManager.monster_3_price, UberManager.monster_4_price);
		this.Monster_03();
	}

	public virtual void Monster_04()
	{
		if (UberManager.monster_4_price <= 0)
		{
			UberManager.loadedMonster = 4;
			this.StartCoroutine_Auto(this.StartGame());
		}
		else if (!(UberManager.monster_4_price > UberManager.stats[(int)Stat.coins]))
		{
			this.SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + "\n" + UberManager.monster_4_price.ToString("### ###") + "\n" + GUI_LabelReader.labels[(int)LabelText.Coins] + "?", "BuyMonster_4", "Back");
		}
		else if (!(UberManager.monster_4_price <= UberManager.stats[(int)Stat.coins]))
		{
			this.ShowNoCoins();
			this.StartCoroutine_Auto(((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monster_4_price - UberManager.stats[(int)Stat.coins]).ToString("### ###")));
		}
	}

	public virtual void BuyMonster_4()
	{
		GUI_Control.AwardCoins(-UberManager.monster_4_price);
		UberManager.monster_4_price = 0;
		UberManager.stats[(int)Stat.monster_4_unlocked] = 1;
		UberManager.SaveStats();
		this.SetMonsterLocks(UberManager.monster_2_price, UberManager.monster_3_price, UberManager.monster_4_price);
		this.Monster_04();
	}

	/// <summary>
	/// Picks HD or SD atlas prefabs from Resources by screen height and shows the matching rate
	/// button. A missing prefab gives null from the as cast, and the GetComponent call below then
	/// throws.
	/// </summary>
	public virtual void SetAtlas()
	{
		int height = Screen.height;
		int width = Screen.width;
		GameObject atlas = null;
		GameObject compAtlas = null;
		if (this.HDresLimit <= height)
		{
			atlas = Resources.Load("Atlas_HD") as GameObject;
			compAtlas = Resources.Load("Atlas_Compressed_HD") as GameObject;
			this.rateBtnSD.SetActive(false);
			this.rateBtnHD.SetActive(true);
		}
		else
		{
			atlas = Resources.Load("Atlas_SD") as GameObject;
			compAtlas = Resources.Load("Atlas_Compressed_SD") as GameObject;
			this.rateBtnSD.SetActive(true);
			this.rateBtnHD.SetActive(false);
		}
		this.referenceAtlas.replacement = (UIAtlas)atlas.GetComponent(typeof(UIAtlas));
		this.referenceCompressedAtlas.replacement = (UIAtlas)compAtlas.GetComponent(typeof(UIAtlas));
	}

	public virtual void QualitySwitch()
	{
		((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).ArbitraryQuality();
		this.qualitySwitch.QualitySwitch();
	}

	/// <summary>
	/// Nm1 to Nm5 each forward to the matching SetNm method on the __UberManager object.
	/// </summary>
	public virtual void Nm1()
	{
		((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm1();
	}

	public virtual void Nm2()
	{
		((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm2();
	}

	public virtual void Nm3()
	{
		((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm3();
	}

	public virtual void Nm4()
	{
		((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm4();
	}

	public virtual void Nm5()
	{
		((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm5();
	}

	/// <summary>
	/// Awards a fixed list of ten species for the first round. Each is added to the totals and to
	/// awardedSpecies in this order, which AnimateAwardedBugs follows. Every call makes a new
	/// BugSpecies, so repeated argument sets are separate objects.
	/// </summary>
	public virtual void AwardScriptedBonusSpecies()
	{
		UberManager.bugsLookAt = this.guiBugsLookAt;
		BugSpecies bs = new BugSpecies(1, 1, 3, 0, 0, 0, false);
		UberManager.AddToTotalBugs(bs);
		UberManager.awardedSpecies.Add(bs);
		bs = new BugSpecies(2, 1, 2, 0, 0, 0, false);
		UberManager.AddToTotalBugs(bs);
		UberManager.awardedSpecies.Add(bs);
		bs = new BugSpecies(2, 1, 3, 0, 0, 0, false);
		UberManager.AddToTotalBugs(bs);
		UberManager.awardedSpecies.Add(bs);
		bs = new BugSpecies(1, 1, 3, 0, 0, 0, false);
		UberManager.AddToTotalBugs(bs);
		UberManager.awardedSpecies.Add(bs);
		bs = new BugSpecies(3, 2, 1, 0, 0, 0, false);
		UberManager.AddToTotalBugs(bs);
		UberManager.awardedSpecies.Add(bs);
		bs = new BugSpecies(1, 2, 3, 0, 0, 0, false);
		UberManager.AddToTotalBugs(bs);
		UberManager.awardedSpecies.Add(bs);
		bs = new BugSpecies(1, 1, 2, 0, 0, 0, false);
		UberManager.AddToTotalBugs(bs);
		UberManager.awardedSpecies.Add(bs);
		bs = new BugSpecies(2, 1, 3, 0, 0, 0, false);
		UberManager.AddToTotalBugs(bs);
		UberManager.awardedSpecies.Add(bs);
		bs = new BugSpecies(1, 1, 3, 0, 0, 0, false);
		UberManager.AddToTotalBugs(bs);
		UberManager.awardedSpecies.Add(bs);
		bs = new BugSpecies(3, 1, 1, 0, 0, 0, false);
		UberManager.AddToTotalBugs(bs);
		UberManager.awardedSpecies.Add(bs);
	}

	public virtual void RateButton()
	{
		UniRate.Instance.PromptIfNetworkAvailable();
	}

	/// <summary>
	/// Opens the Rate container once, and only from containers not excluded here, for example
	/// MainMenu, Settings or Finished. promptedRating is set before the switch, so a second call
	/// during the transition does nothing; CancelRate and ThanksAndRate clear it again.
	/// </summary>
	public virtual IEnumerator PromptedForRating()
	{
		if (!Statics.promptedRating && currentContainerIndex != (int)Containers.Storage && currentContainerIndex != (int)Containers.InGame && currentContainerIndex != (int)Containers.Monsters && currentContainerIndex != (int)Containers.Loading && currentContainerIndex != (int)Containers.QualityCheck && currentContainerIndex != (int)Containers.rSUR && currentContainerIndex != (int)Containers.Pause)
		{
			Statics.promptedRating = true;
			yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.Rate, 1));
		}
	}

	/// <summary>
	/// Tells UniRate through SendMessage, clears promptedRating and steps back to the previous
	/// container.
	/// </summary>
	public virtual void CancelRate()
	{
		UniRate.Instance.SendMessage("UniRateUserWantRemind");
		Statics.promptedRating = false;
		this.StartCoroutine_Auto(this.SwitchContainers(this.menuIndexSequence[this.menuIndexSequence.Count - 2], -1));
	}

	public virtual void DoRate()
	{
		this.StartCoroutine_Auto(this.ThanksAndRate());
	}

	/// <summary>
	/// Shows the thank-you on the Rate panel for two seconds before handing off to UniRate and
	/// stepping back. GUI_Controllable is restored as soon as the switch starts, without waiting
	/// for it to finish.
	/// </summary>
	public virtual IEnumerator ThanksAndRate()
	{
		Statics.GUI_Controllable--;
		SoundManager.PlaySFX(SoundManager.Load("Yeah"), 0.85f, 1f);
		((GUI_RateDialog)((GUI_Container)this.menuContainers[(int)Containers.Rate].GetComponent(typeof(GUI_Container))).myPanels[0].GetComponent(typeof(GUI_RateDialog))).SayThanks();
		yield return new WaitForSeconds(2);
		UniRate.Instance.SendMessage("UniRateUserWantToRate");
		Statics.promptedRating = false;
		this.StartCoroutine_Auto(this.SwitchContainers(this.menuIndexSequence[this.menuIndexSequence.Count - 2], -1));
		Statics.GUI_Controllable++;
	}
}
