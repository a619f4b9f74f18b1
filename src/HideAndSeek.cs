/*
 * Runs a round's bugs from hiding to their end. SetBugs destroys the last round's bugs, hides new
 * ones in the monster's hiding places and lists each species in UberManager.hiddenSpecies. Update
 * then reads the Statics search flags each frame and empties any hiding place whose body part is
 * being worked; a found bug flies a path clip, after hops if it came from a polyp. BugTapped sends
 * a tapped bug to storage or the rejecter, and BugFlight lets an untapped one escape; the first to
 * remove it from flyingBugs wins. Both endings run BeforeHuntEnded, the UberManager report and
 * AfterHuntEnded, in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class HideAndSeek : MonoBehaviour {
	
	/// <summary>
	/// This is the path clip's playback speed, and zero or less plays at 1; a 4 s clip at speed 2
	/// flies for 2 s.
	/// </summary>
	public float bugFlyingSpeed = 1;
	/// <summary>
	/// Number of hops a bug found in a polyp place makes before it flies; 0 lets it fly at once.
	/// </summary>
	public int polypBugsJumps;
	/// <summary>
	/// One clip is picked at random per flight; with none, or a null pick, the flight lasts
	/// defaultFlightTime.
	/// </summary>
	public List<AnimationClip> bugPathAnimations = new List<AnimationClip>();
	
	public List<GameObject> eyeHidingPlaces = new List<GameObject>();
	public List<GameObject> polypHidingPlaces = new List<GameObject>();
	public List<GameObject> feetHidingPlaces = new List<GameObject>();
	/// <summary>
	/// Read as the places being searched while Statics.animNodeSearch is on; this class never fills
	/// it.
	/// </summary>
	public List<GameObject> activeAnimPlaces = new List<GameObject>();
	
	public GameObject storageIcon;
	/// <summary>
	/// Looked up by the object name __MonsterController while unset. It may stay null, and each use
	/// here checks it.
	/// </summary>
	public MonsterController monsterController;
	
	// The scripted round's head bug; TutorialManager makes it hop among the polyps.
	[System.NonSerialized]
	public GameObject headTutBug;
	
	private GameObject armpitTutBug;
	/// <summary>
	/// Hiding places of the ArmL and ArmR nodes, a subset of animPlaces; SetBugs rebuilds both.
	/// </summary>
	private List<GameObject> armpitPlaces = new List<GameObject>();
	private List<GameObject> animPlaces = new List<GameObject>();
	private List<GameObject> roundBugs = new List<GameObject>();
	private List<GameObject> bugPaths = new List<GameObject>();
	/// <summary>
	/// Bugs in flight and tappable. Whichever of BugTapped and BugFlight removes a bug first
	/// decides how it ends.
	/// </summary>
	private List<GameObject> flyingBugs = new List<GameObject>();
	/// <summary>
	/// Set when the hunt guide was started, so AfterHuntEnded knows there is a guide to stop or
	/// hand back.
	/// </summary>
	private bool bugTutShown;
	private GUI_Control guiControl;
	
	// Used only when no path clip is assigned.
	private float defaultFlightTime = 5;
	/// <summary>
	/// Lerp gain per second, so a hop takes about 1/3 s at 3.
	/// </summary>
	private float hopSpeed = 3;
	private float hopHeight = 0.6f;
	
	//----------------------------------HIDING----------------------------------------
	
	/// <summary>
	/// Hides the round's bugs. The species go to UberManager.hiddenSpecies in the order the
	/// hidden-bug row shows them; the bugs stay unseen in their places until searched.
	/// </summary>
	public virtual void SetBugs() {
		// ClearBugs runs while animPlaces still holds last round's places, so those are emptied
		// before the list is rebuilt.
		ClearBugs();
		// The row is rebuilt from hiddenSpecies, so the previous round's row goes with it.
		GuiControl().DeleteHiddenGuiBugs();
		UberManager.hiddenSpecies.Clear();
		
		Statics.bugHunt = 0;
		Statics.bugJumping = false;
		Statics.foundArmpitTutBug = false;
		Statics.huntedArmpitTutBug = false;
		Statics.foundHeadTutBug = false;
		
		animPlaces.Clear();
		armpitPlaces.Clear();
		// Places come from every AnimatedNode in the scene, skipping null and repeated ones.
		foreach (Object o in Object.FindObjectsOfType(typeof(AnimatedNode))) {
			AnimatedNode aNode = (AnimatedNode)o;
			foreach (GameObject place in aNode.myHidingPlaces) {
				if (!place || animPlaces.Contains(place))
					continue;
				animPlaces.Add(place);
				if (aNode.actionName == "ArmL" || aNode.actionName == "ArmR")
					armpitPlaces.Add(place);
			}
		}
		
		if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0) {
			// First round: one bug in an armpit, then one in a head polyp.
			List<GameObject> armPlaces = armpitPlaces.Count > 0 ? armpitPlaces : animPlaces;
			if (armPlaces.Count > 0)
				armpitTutBug = HideBug(armPlaces[Random.Range(0, armPlaces.Count)]);
			if (polypHidingPlaces.Count > 0)
				headTutBug = HideBug(polypHidingPlaces[Random.Range(0, polypHidingPlaces.Count)]);
		} else {
			List<GameObject> places = new List<GameObject>();
			AddPlaces(places, eyeHidingPlaces);
			AddPlaces(places, polypHidingPlaces);
			AddPlaces(places, feetHidingPlaces);
			AddPlaces(places, animPlaces);
			
			// Fisher-Yates shuffle; Random.Range's int upper bound is exclusive, so j runs from 0
			// to i.
			for (int i = places.Count - 1; i > 0; i--) {
				int j = Random.Range(0, i + 1);
				GameObject swap = places[i];
				places[i] = places[j];
				places[j] = swap;
			}
			
			// Between half and all of the places get a bug, never more than the row holds.
			int maxBugs = Mathf.Min(places.Count, GuiControl().hiddenBugsInRow);
			// For example, maxBugs 7 gives Range(4, 8), so 4 to 7 bugs; maxBugs 1 gives exactly 1,
			// and 0 gives none.
			int bugsCount = Random.Range((maxBugs + 1) / 2, maxBugs + 1);
			for (int i = 0; i < bugsCount; i++)
				HideBug(places[i]);
		}
	}
	
	/// <summary>
	/// Skips null and already listed places, so a place named in two lists is counted once.
	/// </summary>
	private void AddPlaces(List<GameObject> toList, IEnumerable<GameObject> places) {
		foreach (GameObject place in places) {
			if (place && !toList.Contains(place))
				toList.Add(place);
		}
	}
	
	private GameObject HideBug(GameObject place) {
		BugSpecies species = BugsManager.CreateRandomBugSpecies();
		// The species is listed before the bug is made, so names run Bug_1, Bug_2 and so on.
		UberManager.hiddenSpecies.Add(species);
		
		GameObject newBug = BugsManager.CreateBug(place.transform.position, species);
		newBug.name = "Bug_" + UberManager.hiddenSpecies.Count.ToString();
		
		Bug bug = (Bug)newBug.GetComponent(typeof(Bug));
		bug.SetParticles(newBug.transform.localScale.x);
		bug.SetAsGameBug();
		// Hidden bugs stay unseen and, with the collider off, cannot be tapped until found.
		bug.WingsVisible(false);
		bug.GlowVisible(false);
		bug.Visibility(false);
		
		UberManager.SetLayerRecursively(newBug, (int)Layers.Bugs);
		EnableBugCollider(newBug, false);
		
		PlaceBug(newBug, place);
		roundBugs.Add(newBug);
		return newBug;
	}
	
	private void PlaceBug(GameObject bugObj, GameObject place) {
		HidingPlace hidingPlace = (HidingPlace)place.GetComponent(typeof(HidingPlace));
		if (!hidingPlace)
			hidingPlace = (HidingPlace)place.AddComponent(typeof(HidingPlace));
		hidingPlace.myBug = bugObj;
		
		// Parenting at zero local position keeps the bug on the body part as it moves.
		bugObj.transform.parent = place.transform;
		bugObj.transform.localPosition = Vector3.zero;
		((Bug)bugObj.GetComponent(typeof(Bug))).hiddenAt = place.name;
	}
	
	/// <summary>
	/// Clears the slot only if it still names this bug, so a bug placed there since is left alone;
	/// a bug with no parent is skipped.
	/// </summary>
	private void UnplaceBug(GameObject bugObj) {
		Transform place = bugObj.transform.parent;
		if (!place)
			return;
		HidingPlace hidingPlace = (HidingPlace)place.GetComponent(typeof(HidingPlace));
		if (hidingPlace && hidingPlace.myBug == bugObj)
			hidingPlace.myBug = null;
	}
	
	private void ClearBugs() {
		foreach (GameObject b in roundBugs)
			if (b) Destroy(b);
		foreach (GameObject p in bugPaths)
			if (p) Destroy(p);
		roundBugs.Clear();
		bugPaths.Clear();
		flyingBugs.Clear();
		armpitTutBug = null;
		headTutBug = null;
		bugTutShown = false;
		
		List<GameObject> places = new List<GameObject>();
		AddPlaces(places, eyeHidingPlaces);
		AddPlaces(places, polypHidingPlaces);
		AddPlaces(places, feetHidingPlaces);
		AddPlaces(places, animPlaces);
		foreach (GameObject place in places) {
			HidingPlace hidingPlace = (HidingPlace)place.GetComponent(typeof(HidingPlace));
			if (hidingPlace)
				hidingPlace.myBug = null;
		}
	}
	
	//----------------------------------SEEKING----------------------------------------
	
	/// <summary>
	/// A place is searched while its body part is worked: a stretched eyelid, a polyp dragged in
	/// head search, a toe stretched in foot search, an arm or the tongue raised past the search
	/// point. Nothing calls in; the search flags are read here each frame.
	/// </summary>
	public virtual void Update() {
		if (Statics.bugJumping)
			return;
		
		MonsterController monster = MonsterCtrl();
		
		if (Statics.eyeStretched && monster) {
			foreach (Eye eye in monster.eyeScripts) {
				if (eye && eye.eyeStretched && eye.myHidingPlaces != null)
					SearchPlaces(eye.myHidingPlaces);
			}
		}
		
		GameObject stretched = Statics.nodeStretched;
		
		// Only polyp places whose direct parent is the dragged polyp are searched.
		if (Statics.headSearchMode && Statics.dragging && stretched && stretched.layer == (int)Layers.Polyps) {
			List<GameObject> polypPlaces = new List<GameObject>();
			foreach (GameObject place in polypHidingPlaces) {
				if (place && place.transform.parent == stretched.transform)
					polypPlaces.Add(place);
			}
			SearchPlaces(polypPlaces);
		}
		
		if (Statics.feetSearchMode && Statics.toeStretched && stretched && stretched.layer == (int)Layers.Toes) {
			FootInfo foot = FootOfToe(stretched.transform);
			if (foot)
				SearchPlaces(foot.myHidingPlaces);
		}
		
		if (Statics.animNodeSearch && activeAnimPlaces != null) {
			// The armpit bug is moved first, so the raised arm finds it in this same pass.
			if (Statics.scriptedTutorialActive)
				BringArmpitBugTo(activeAnimPlaces);
			SearchPlaces(activeAnimPlaces);
		}
	}
	
	/// <summary>
	/// Prefers the monster foot whose colliders include the toe, then the nearest FootInfo up the
	/// toe's parents, and returns null if neither exists.
	/// </summary>
	private FootInfo FootOfToe(Transform toe) {
		MonsterController monster = MonsterCtrl();
		if (monster) {
			foreach (Transform foot in monster.feet) {
				FootInfo footInfo = (FootInfo)foot.GetComponent(typeof(FootInfo));
				if (footInfo && footInfo.myColliders.Contains(toe))
					return footInfo;
			}
		}
		for (Transform t = toe; t; t = t.parent) {
			FootInfo footInfo = (FootInfo)t.GetComponent(typeof(FootInfo));
			if (footInfo)
				return footInfo;
		}
		return null;
	}
	
	/// <summary>
	/// In the scripted round the armpit bug waits in whichever armpit is raised first, so the arm
	/// guide leads to it.
	/// </summary>
	private void BringArmpitBugTo(List<GameObject> places) {
		if (!armpitTutBug || Statics.foundArmpitTutBug)
			return;
		
		// Returns if the bug already sits in an active armpit place; otherwise the first empty
		// active armpit place takes it.
		GameObject toPlace = null;
		foreach (GameObject place in places) {
			if (!place || !armpitPlaces.Contains(place))
				continue;
			HidingPlace hidingPlace = (HidingPlace)place.GetComponent(typeof(HidingPlace));
			if (hidingPlace && hidingPlace.myBug == armpitTutBug)
				return;
			if (!toPlace && !(hidingPlace && hidingPlace.myBug))
				toPlace = place;
		}
		
		if (toPlace) {
			UnplaceBug(armpitTutBug);
			PlaceBug(armpitTutBug, toPlace);
		}
	}
	
	private void SearchPlaces(IEnumerable<GameObject> places) {
		// Iterates a copy, because changing a List during foreach throws and each search calls out
		// to the GUI and the monster.
		foreach (GameObject place in new List<GameObject>(places)) {
			if (place)
				SearchPlace(place);
		}
	}
	
	private void SearchPlace(GameObject place) {
		HidingPlace hidingPlace = (HidingPlace)place.GetComponent(typeof(HidingPlace));
		if (!hidingPlace || !hidingPlace.myBug)
			return;
		
		GameObject bugObj = hidingPlace.myBug;
		// The slot is emptied first, so a place searched every frame gives up its bug only once.
		hidingPlace.myBug = null;
		
		if (bugObj == armpitTutBug)
			Statics.foundArmpitTutBug = true;
		if (bugObj == headTutBug)
			Statics.foundHeadTutBug = true;
		
		// Polyp bugs hop first when polypBugsJumps is above 0; all others fly at once.
		if (polypHidingPlaces.Contains(place) && polypBugsJumps > 0)
			StartCoroutine(PolypBugJumps(bugObj));
		else
			BugFound(bugObj);
	}
	
	public virtual IEnumerator PolypBugJumps(GameObject bugObj) {
		Statics.bugJumping = true;
		((Bug)bugObj.GetComponent(typeof(Bug))).Visibility(true);
		
		for (int jump = 0; jump < polypBugsJumps && bugObj; jump++) {
			IEnumerator hop = HopToPolyp(bugObj, false);
			while (hop.MoveNext())
				yield return hop.Current;
			
			// Pauses about 0.15 s between hops, and stopWhiles cuts the pause short. Two jumps
			// take about 2 × (0.33 + 0.15) s.
			float rest = 0.15f;
			while (rest > 0 && !Statics.stopWhiles) {
				rest -= Time.deltaTime;
				yield return null;
			}
		}
		
		Statics.bugJumping = false;
		if (bugObj)
			BugFound(bugObj);
	}
	
	/// <summary>
	/// Hops the bug in an arc to a free polyp place. Landing hidden puts it back in hiding there.
	/// </summary>
	public virtual IEnumerator HopToPolyp(GameObject bugObj, bool hideOnLanding) {
		List<GameObject> freePlaces = new List<GameObject>();
		foreach (GameObject place in polypHidingPlaces) {
			// The bug's own place and occupied places are not targets; with none left the hop is
			// skipped and the bug stays put.
			if (!place || place.transform == bugObj.transform.parent)
				continue;
			HidingPlace hidingPlace = (HidingPlace)place.GetComponent(typeof(HidingPlace));
			if (!(hidingPlace && hidingPlace.myBug))
				freePlaces.Add(place);
		}
		if (freePlaces.Count == 0)
			yield break;
		
		GameObject toPlace = freePlaces[Random.Range(0, freePlaces.Count)];
		Bug bug = (Bug)bugObj.GetComponent(typeof(Bug));
		
		UnplaceBug(bugObj);
		bugObj.transform.parent = null;
		bug.Visibility(true);
		
		int rand = Random.Range(1, 3);
		SoundManager.PlaySFX(SoundManager.Load("small-cartoon-whimp_" + rand.ToString()), 0.3f, Random.Range(0.85f, 1.1f));
		
		Vector3 fromPos = bugObj.transform.position;
		float lerp = 0;
		while (lerp < 1 && bugObj && toPlace && !Statics.stopWhiles) {
			// The lift is 4 × 0.5 × 0.5 × 0.6 = 0.6 at l = 0.5 and 0 at both ends, so the arc
			// starts and lands on the straight line.
			lerp += Time.deltaTime * hopSpeed;
			lerp = Mathf.Clamp(lerp, 0, 1);
			// A parabola on top of the straight line, highest halfway.
			bugObj.transform.position = Vector3.Lerp(fromPos, toPlace.transform.position, lerp) + Vector3.up * (4 * lerp * (1 - lerp) * hopHeight);
			yield return null;
		}
		
		if (!bugObj || !toPlace)
			yield break;
		
		if (hideOnLanding) {
			bug.Visibility(false);
			PlaceBug(bugObj, toPlace);
		} else {
			bugObj.transform.parent = toPlace.transform;
			bugObj.transform.localPosition = Vector3.zero;
			bug.hiddenAt = toPlace.name;
		}
	}
	
	//----------------------------------HUNTING----------------------------------------
	
	private void BugFound(GameObject bugObj) {
		Bug bug = (Bug)bugObj.GetComponent(typeof(Bug));
		
		UnplaceBug(bugObj);
		bug.Visibility(true);
		bug.Fly();
		// The collider makes the bug tappable, and the newest found bug becomes the current one.
		EnableBugCollider(bugObj, true);
		
		flyingBugs.Add(bugObj);
		Statics.bugHunt++;
		Statics.currentFlyingBug = bugObj.transform;
		
		// The hand is switched to before the hunt starts, so the hunt can set the guide to return to.
		if (Statics.tutorialActive || Statics.scriptedTutorialActive) {
			GuiControl().StartBugTut(bugObj);
			bugTutShown = true;
		}
		
		MonsterController monster = MonsterCtrl();
		if (monster)
			monster.BugHuntStarted();
		
		StartCoroutine(BugFlight(bugObj));
	}
	
	/// <summary>
	/// The bug flies one of the path clips, sped up by bugFlyingSpeed; untapped by the clip's end
	/// it escapes.
	/// </summary>
	public virtual IEnumerator BugFlight(GameObject bugObj) {
		Bug bug = (Bug)bugObj.GetComponent(typeof(Bug));
		
		// The path object starts at the bug and carries it; the clip moves the path, and the bug
		// follows.
		GameObject bugPath = new GameObject("BugPath");
		bugPaths.Add(bugPath);
		bugPath.transform.position = bugObj.transform.position;
		bugObj.transform.parent = bugPath.transform;
		
		float flightTime = defaultFlightTime;
		if (bugPathAnimations.Count > 0) {
			AnimationClip pathClip = bugPathAnimations[Random.Range(0, bugPathAnimations.Count)];
			if (pathClip) {
				float speed = bugFlyingSpeed > 0 ? bugFlyingSpeed : 1;
				Animation pathAnimation = (Animation)bugPath.AddComponent(typeof(Animation));
				pathAnimation.AddClip(pathClip, pathClip.name);
				pathAnimation[pathClip.name].speed = speed;
				pathAnimation.Play(pathClip.name);
				flightTime = pathClip.length / speed;
			}
		}
		
		// Ends when time runs out, when the bug is destroyed, or when BugTapped removes it from
		// flyingBugs.
		while (flightTime > 0 && bugObj && flyingBugs.Contains(bugObj)) {
			flightTime -= Time.deltaTime;
			yield return null;
		}
		
		// A tapped bug is left to BugToStorage, which destroys the path.
		if (!bugObj || !flyingBugs.Contains(bugObj))
			yield break;
		
		// Escaped
		flyingBugs.Remove(bugObj);
		EnableBugCollider(bugObj, false);
		Statics.bugHunt--;
		SoundManager.StopSFXObject(bugObj);
		bug.myFlyingParticle.Stop();
		
		bool armpitBug = bugObj == armpitTutBug;
		if (armpitBug)
			Statics.huntedArmpitTutBug = true;
		
		BeforeHuntEnded();
		UberManager.BugEscaped(bug.mySpeciesDef);
		AfterHuntEnded(armpitBug);
		
		yield return StartCoroutine(bug.Fade(-1, 2, false));
		if (bugPath)
			Destroy(bugPath);
	}
	
	/// <summary>
	/// A tap on a flying bug catches it: into storage, or rejected when storage is full.
	/// </summary>
	public virtual void BugTapped(GameObject tappedObj) {
		GameObject bugObj = null;
		// A tap may hit a child collider, so the search climbs to the object holding Bug.
		for (Transform t = tappedObj.transform; t; t = t.parent) {
			if (t.GetComponent(typeof(Bug))) {
				bugObj = t.gameObject;
				break;
			}
		}
		// Bugs no longer flying, whether caught or escaped, are ignored, so a second tap counts
		// for nothing.
		if (!bugObj || !flyingBugs.Contains(bugObj))
			return;
		
		Bug bug = (Bug)bugObj.GetComponent(typeof(Bug));
		
		flyingBugs.Remove(bugObj);
		bug.caught = true;
		EnableBugCollider(bugObj, false);
		Statics.bugHunt--;
		bug.Hunted();
		
		Transform bugPath = bugObj.transform.parent;
		if (bugPath) {
			Animation pathAnimation = (Animation)bugPath.GetComponent(typeof(Animation));
			if (pathAnimation)
				pathAnimation.Stop();
		}
		
		bool armpitBug = bugObj == armpitTutBug;
		if (armpitBug)
			Statics.huntedArmpitTutBug = true;
		
		// Checked before BugCaught on the count without this bug: with storageLimit 5 and 5
		// caught, it is rejected.
		bool rejected = UberManager.caughtSpecies.Count >= Statics.storageLimit;
		
		BeforeHuntEnded();
		if (!rejected)
			UberManager.BugCaught(bug.mySpeciesDef);
		else
			UberManager.BugRejected(bug.mySpeciesDef);
		AfterHuntEnded(armpitBug);
		
		StartCoroutine(BugToStorage(bugObj, rejected));
	}
	
	/// <summary>
	/// With no bug left flying, idle behaviours may resume, as they do when a raised node is let go.
	/// </summary>
	private void BeforeHuntEnded() {
		if (Statics.bugHunt < 0)
			Statics.bugHunt = 0;
		
		if (flyingBugs.Count == 0 && Statics.mouthClosed && !Statics.animatingNode && Statics.pokedEyes == 0 && !Statics.headSearchMode && !Statics.feetSearchMode && !Statics.scriptedTutorialActive)
			Statics.pauseBehaviours = false;
	}
	
	private void AfterHuntEnded(bool armpitBug) {
		GUI_Control gui = GuiControl();
		
		if (flyingBugs.Count > 0) {
			// The longest-flying remaining bug, first in the list, takes over the hunt and the
			// guide.
			GameObject nextBug = flyingBugs[0];
			Statics.currentFlyingBug = nextBug.transform;
			if (bugTutShown)
				gui.StartBugTut(nextBug);
			MonsterController monster = MonsterCtrl();
			if (monster)
				monster.BugHuntStarted();
			return;
		}
		
		bool roundGoesOn = UberManager.hiddenSpecies.Count > 0;
		
		if (bugTutShown) {
			bugTutShown = false;
			// The guide stops at round end and after the scripted armpit bug; otherwise it returns
			// to the previous guide.
			if (!roundGoesOn || (armpitBug && Statics.scriptedTutorialActive))
				gui.StopBugTut();
			else
				gui.ReturnToPreviousTut();
		}
		
		// The scripted round goes on to the head bug.
		if (armpitBug && Statics.scriptedTutorialActive && roundGoesOn)
			gui.SwitchGuiViewToMain();
	}
	
	public virtual IEnumerator BugToStorage(GameObject bugObj, bool rejected) {
		GUI_Control gui = GuiControl();
		Camera cam = Camera.main;
		Transform bugPath = bugObj.transform.parent;
		
		if (storageIcon && cam && GUI_Control.nGuiCam) {
			Vector3 initialPos = bugObj.transform.position;
			Vector3 initialScale = bugObj.transform.localScale;
			float lerp = 0;
			while (lerp < 1 && bugObj && !Statics.stopWhiles) {
				// At 2.3 per second the flight takes about 0.43 s. The target is recomputed each
				// frame so it follows the icon, while the bug shrinks to half size.
				lerp += Time.deltaTime * 2.3f;
				lerp = Mathf.Clamp(lerp, 0, 1);
				bugObj.transform.position = Vector3.Lerp(initialPos, GuiToWorld(storageIcon.transform.position, initialPos, cam), lerp);
				bugObj.transform.localScale = Vector3.Lerp(initialScale, initialScale / 2, lerp);
				yield return null;
			}
		}
		
		if (!rejected) {
			gui.ShakeStorage();
			SoundManager.PlaySFX(SoundManager.Load("popup_close_15_storage"), 1, Random.Range(0.85f, 1.15f));
		} else {
			gui.ShakeRejectStorage();
			SoundManager.PlaySFX(SoundManager.Load("poing_03"), 1, 1);
			
			GameObject rejecter = gui.bugRejecterIngame;
			// The rejecter replays from its start, and the bug is pinned to it at its own depth
			// until the clip ends.
			Animation rejecterAnim = rejecter ? (Animation)rejecter.GetComponent(typeof(Animation)) : null;
			if (rejecterAnim) {
				rejecterAnim.Stop();
				rejecterAnim.Rewind();
				rejecterAnim.Play();
				// The bug rides the rejecter while its animation carries it away.
				while (rejecterAnim.isPlaying && bugObj && cam && !Statics.stopWhiles) {
					bugObj.transform.position = GuiToWorld(rejecter.transform.position, bugObj.transform.position, cam);
					yield return null;
				}
				rejecterAnim.Stop();
				rejecterAnim.Rewind();
			}
		}
		
		// Destroying the path removes its child bug too; a bug without a parent is destroyed
		// alone.
		if (bugPath)
			Destroy(bugPath.gameObject);
		else if (bugObj)
			Destroy(bugObj);
	}
	
	//----------------------------------HELPERS----------------------------------------
	
	/// <summary>
	/// The world point, at the depth of nearPoint, that the main camera shows where the GUI camera
	/// shows guiPoint.
	/// </summary>
	private Vector3 GuiToWorld(Vector3 guiPoint, Vector3 nearPoint, Camera cam) {
		Vector3 screenPoint = GUI_Control.GuiObjectToNgui(guiPoint);
		// ScreenToWorldPoint takes z as distance along the camera's forward axis, so this
		// projection keeps the bug at its current depth.
		float depth = Vector3.Dot(nearPoint - cam.transform.position, cam.transform.forward);
		return cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, depth));
	}
	
	private void EnableBugCollider(GameObject bugObj, bool enable) {
		Collider bugCollider = (Collider)bugObj.GetComponent(typeof(Collider));
		if (bugCollider)
			bugCollider.enabled = enable;
	}
	
	private GUI_Control GuiControl() {
		// Needs an object named UI Root; the first lookup is cached.
		if (!guiControl)
			guiControl = (GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control));
		return guiControl;
	}
	
	private MonsterController MonsterCtrl() {
		if (!monsterController) {
			GameObject monsterObj = GameObject.Find("__MonsterController");
			if (monsterObj)
				monsterController = (MonsterController)monsterObj.GetComponent(typeof(MonsterController));
		}
		return monsterController;
	}
}
