/*
 * Shows and hides the tutorial's circles and icons, and runs the guided first-round tutorial. Each
 * Done method hides the marker for the step just completed by deactivating its object.
 * ResetTutorialIcons turns all the listed markers back on. For eyes and toes, the touched object
 * is first matched to a side. BeginScriptedTutorial and HeadBugJumps are coroutines that read and
 * write Statics flags, so whether and when they stop depends on other scripts setting those flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TutorialManager : MonoBehaviour {
	
	// Circles follow their parents (GUI_TutorialCircle); both are registered from the circles' OnEnable.
	public Transform mouthCircleParent;
	public Transform headCircleParent;
	public Transform bellyCircleParent;
	public Transform armLCircleParent;
	public Transform armRCircleParent;
	public Transform eyeLCircleParent;
	public Transform eyeRCircleParent;
	public Transform footLCircleParent;
	public Transform footRCircleParent;
	/// <summary>
	/// These two toe parents also decide a toe's side when no foot claims the toe (see IsLeftToe).
	/// </summary>
	public Transform toeRCircleParent;
	public Transform toeLCircleParent;
	public Transform fatRCircleParent;
	public Transform fatLCircleParent;
	public Transform polypRCircleParent;
	public Transform polypCCircleParent;
	
	public GameObject mouthCircle;
	public GameObject headCircle;
	public GameObject bellyCircle;
	public GameObject armLCircle;
	public GameObject armRCircle;
	public GameObject eyeLCircle;
	public GameObject eyeRCircle;
	public GameObject footLCircle;
	public GameObject footRCircle;
	public GameObject toeRCircle;
	public GameObject toeLCircle;
	public GameObject fatRCircle;
	public GameObject fatLCircle;
	public GameObject polypRCircle;
	public GameObject polypCCircle;
	
	public GameObject tongueIcon;
	public GameObject trunkIcon;
	public GameObject mouthStretchIcon;
	public GameObject mouthCloseIcon;
	public GameObject trunkFootLIcon;
	public GameObject trunkFootRIcon;
	public GameObject headRotIcon;
	public GameObject polypIcon;
	public GameObject eyeLStretchIcon;
	public GameObject eyeRStretchIcon;
	
	public GameObject inputBlocker;
	
	/// <summary>
	/// Lets only one HeadBugJumps loop run at a time. It is set when the loop starts and cleared
	/// when the loop ends, provided this component still exists.
	/// </summary>
	private bool headBugJumping;
	
	//----------------------------------STEPS----------------------------------------
	
	public virtual void DoneTrunkTut() {
		Hide(trunkIcon);
	}
	
	public virtual void DoneFootTrunkLTut() {
		Hide(trunkFootLIcon);
	}
	
	public virtual void DoneFootTrunkRTut() {
		Hide(trunkFootRIcon);
	}
	
	public virtual void DoneHeadRotTut() {
		Hide(headRotIcon);
	}
	
	public virtual void DoneFootLTut() {
		Hide(footLCircle);
	}
	
	public virtual void DoneFootRTut() {
		Hide(footRCircle);
	}
	
	public virtual void DoneHeadTut() {
		Hide(headCircle);
	}
	
	/// <summary>
	/// Finishing an arm step also hides that side's fat circle; no other method here hides the fat
	/// circles.
	/// </summary>
	public virtual void DoneArmLTut() {
		Hide(armLCircle);
		Hide(fatLCircle);
	}
	
	public virtual void DoneArmRTut() {
		Hide(armRCircle);
		Hide(fatRCircle);
	}
	
	public virtual void DoneTongueTut() {
		Hide(tongueIcon);
	}
	
	public virtual void DoneMouthStretchTut() {
		Hide(mouthStretchIcon);
	}
	
	/// <summary>
	/// Any toe not judged left, including a null one, hides the right circle.
	/// </summary>
	public virtual void DoneToesTut(GameObject toe) {
		if (IsLeftToe(toe))
			Hide(toeLCircle);
		else
			Hide(toeRCircle);
	}
	
	/// <summary>
	/// All three polyp markers are hidden by the same step.
	/// </summary>
	public virtual void DonePolypTut() {
		Hide(polypIcon);
		Hide(polypCCircle);
		Hide(polypRCircle);
	}
	
	/// <summary>
	/// A null eye counts as right, so the right icon is hidden.
	/// </summary>
	public virtual void DoneEyeStretchTut(GameObject eye) {
		if (IsLeftEye(eye))
			Hide(eyeLStretchIcon);
		else
			Hide(eyeRStretchIcon);
	}
	
	public virtual void DoneMouthTut() {
		Hide(mouthCircle);
	}
	
	public virtual void DoneMouthCloseTut() {
		Hide(mouthCloseIcon);
	}
	
	/// <summary>
	/// As with the stretch step, a null or unmatched eye hides the right circle.
	/// </summary>
	public virtual void DoneEyeTut(GameObject eye) {
		if (IsLeftEye(eye))
			Hide(eyeLCircle);
		else
			Hide(eyeRCircle);
	}
	
	public virtual void DoneLaughTut() {
		Hide(bellyCircle);
	}
	
	/// <summary>
	/// The list is written out by hand, so any new marker field has to be added here too, or a
	/// reset will leave it hidden.
	/// </summary>
	public virtual void ResetTutorialIcons() {
		GameObject[] all = {
			mouthCircle, headCircle, bellyCircle, armLCircle, armRCircle, eyeLCircle, eyeRCircle,
			footLCircle, footRCircle, toeRCircle, toeLCircle, fatRCircle, fatLCircle, polypRCircle, polypCCircle,
			tongueIcon, trunkIcon, mouthStretchIcon, mouthCloseIcon, trunkFootLIcon, trunkFootRIcon,
			headRotIcon, polypIcon, eyeLStretchIcon, eyeRStretchIcon
		};
		foreach (GameObject g in all) {
			if (g)
				g.SetActive(true);
		}
	}
	
	/// <summary>
	/// Unassigned or destroyed references are skipped through Unity's bool conversion. Hiding a
	/// marker that is already hidden changes nothing, so a Done method may safely run more than
	/// once.
	/// </summary>
	private void Hide(GameObject circleOrIcon) {
		if (circleOrIcon)
			circleOrIcon.SetActive(false);
	}
	
	/// <summary>
	/// The eye whose circle parent is it (or inside it) is that side's; otherwise eye 0 is the
	/// right one, as the monster's eye states are set.
	/// </summary>
	private bool IsLeftEye(GameObject eye) {
		if (!eye)
			return false;
		// IsChildOf is true when the left circle parent is the eye itself or lies anywhere below
		// it. In that case the eye is left, and the right parent is never checked.
		if (eyeLCircleParent && (eyeLCircleParent == eye.transform || eyeLCircleParent.IsChildOf(eye.transform)))
			return true;
		if (eyeRCircleParent && (eyeRCircleParent == eye.transform || eyeRCircleParent.IsChildOf(eye.transform)))
			return false;
		// This runs only when neither circle parent lies inside the eye. Then only myIndex 1 gives
		// left; a missing Eye component or any other index gives right.
		Eye eyeScript = (Eye)eye.GetComponent(typeof(Eye));
		return eyeScript && eyeScript.myIndex == 1;
	}
	
	private bool IsLeftToe(GameObject toe) {
		if (!toe)
			return false;
		// Looks the monster up by object name on every call. If no object has that name, the
		// distance test below decides instead.
		GameObject monsterObj = GameObject.Find("__MonsterController");
		if (monsterObj) {
			MonsterController monster = (MonsterController)monsterObj.GetComponent(typeof(MonsterController));
			// The first foot whose FootInfo lists this toe's transform among its colliders gives
			// the side, and only "L" counts as left.
			foreach (Transform foot in monster.feet) {
				FootInfo footInfo = (FootInfo)foot.GetComponent(typeof(FootInfo));
				if (footInfo && footInfo.myColliders.Contains(toe.transform))
					return footInfo.side == "L";
			}
		}
		// Otherwise the nearer toe circle's side.
		if (toeLCircleParent && toeRCircleParent)
			return (toe.transform.position - toeLCircleParent.position).sqrMagnitude < (toe.transform.position - toeRCircleParent.position).sqrMagnitude;
		// Without both toe circle parents, a toe that no foot claimed counts as right.
		return false;
	}
	
	//----------------------------------SCRIPTED TUTORIAL----------------------------------------
	
	/// <summary>
	/// The first round's guided tutorial: the arm guide first; once the armpit bug is found and
	/// hunted GUI_Control's scripted views lead on to the head bug.
	/// </summary>
	public virtual IEnumerator BeginScriptedTutorial() {
		// Set first, so that anything clearing it during the wait below cancels the arm guide.
		Statics.scriptedTutorialActive = true;
		// Needs an object named "UI Root" that carries a GUI_Control; Find gives null otherwise,
		// and the call after it then fails.
		GUI_Control guiControl = (GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control));
		
		// Paired with the increment after the wait. Both must always run, or canControl stays one
		// lower.
		Statics.canControl--;
		yield return new WaitForSeconds(0.5f);
		
		if (Statics.scriptedTutorialActive && !Statics.foundArmpitTutBug)
			guiControl.SwitchGuiViewToScriptedTutorial_Arm();
		Statics.canControl++;
	}
	
	/// <summary>
	/// Every few seconds the head tutorial bug hops to another polyp and hides there again, until
	/// it is found.
	/// </summary>
	public virtual IEnumerator HeadBugJumps() {
		// A second call made while a loop is already running returns at once.
		if (headBugJumping)
			yield break;
		headBugJumping = true;
		
		HideAndSeek hideAndSeek = (HideAndSeek)GetComponent(typeof(HideAndSeek));
		
		// Comparing this to false is Unity's destroyed check. The loop ends once the component is
		// destroyed, HideAndSeek or its head bug is gone, the bug is found, the tutorial ends or
		// stopWhiles is set.
		while (this && hideAndSeek && hideAndSeek.headTutBug && !Statics.foundHeadTutBug && Statics.scriptedTutorialActive && !Statics.stopWhiles) {
			// Each wait is a fresh random 1.5 to 3 seconds counted down by frame time, so it can
			// overshoot. For example, 0.02 s left and a 0.05 s frame ends the wait at -0.03.
			float timer = Random.Range(1.5f, 3.0f);
			while (timer > 0 && this && !Statics.foundHeadTutBug && !Statics.stopWhiles) {
				timer -= Time.deltaTime;
				yield return null;
			}
			
			// Checks again after the wait, since the bug may have been found or the tutorial ended
			// meanwhile.
			if (!this || !hideAndSeek || !hideAndSeek.headTutBug || Statics.foundHeadTutBug || !Statics.scriptedTutorialActive)
				break;
			
			// It stays put while a polyp is dragged or another bug is out.
			if (!Statics.dragging && !Statics.bugJumping && Statics.bugHunt == 0) {
				// The hop runs inside this coroutine, so the next wait starts only after the hop
				// has finished.
				IEnumerator hop = hideAndSeek.HopToPolyp(hideAndSeek.headTutBug, true);
				while (hop.MoveNext())
					yield return hop.Current;
			}
		}
		
		// Skipped when the component has been destroyed.
		if (this)
			headBugJumping = false;
	}
}
