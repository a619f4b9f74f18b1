/*
 * Shows one tutorial object at a time. The switch methods hide the current one, remember it as
 * previous and show the requested one, and they do nothing when it is already current.
 */
using UnityEngine;

[System.Serializable]
public class GUI_AllTutorials : MonoBehaviour {

	public GameObject tutMain;
	public GameObject tutMouth;
	public GameObject tutHead;
	public GameObject tutFootL;
	public GameObject tutFootR;
	
	public GameObject[] eyeTuts;
	
	public GameObject tutBug;
	
	public GameObject tutScriptedArm;
	public GameObject tutScriptedHead;
	public GameObject tutScriptedPolyps;
	
	public GameObject currentTut;
	public GameObject previousTut;
	
	public virtual void SwitchTut(GameObject switchTo) {
		// Passing null hides the current tutorial and leaves none shown.
		if (currentTut != switchTo) {
			previousTut = currentTut;
			if (currentTut) currentTut.SetActive(false);
			
			currentTut = switchTo;
			if (currentTut) currentTut.SetActive(true);
		}
	}
	
	/// <summary>
	/// Same switch, with the tutorial taken from eyeTuts by index.
	/// </summary>
	public virtual void SwitchTutEye(int eyeIndex) {
		if (currentTut != eyeTuts[eyeIndex]) {
			previousTut = currentTut;
			if (currentTut) currentTut.SetActive(false);
			
			currentTut = eyeTuts[eyeIndex];
			if (currentTut) currentTut.SetActive(true);
		}
	}
	
	public virtual void DeactivateAll() {
		if (tutMain) tutMain.SetActive(false);
		if (tutMouth) tutMouth.SetActive(false);
		if (tutHead) tutHead.SetActive(false);
		if (tutFootL) tutFootL.SetActive(false);
		if (tutFootR) tutFootR.SetActive(false);
		if (tutScriptedArm) tutScriptedArm.SetActive(false);
		if (tutScriptedHead) tutScriptedHead.SetActive(false);
		if (tutScriptedPolyps) tutScriptedPolyps.SetActive(false);
		if (tutBug) tutBug.SetActive(false);

		// Hides every eye tutorial as well; previousTut is not cleared here.
		if (eyeTuts.Length > 0) {
			for (var x = 0; x < eyeTuts.Length; x++) {
				eyeTuts[x].SetActive(false);
			}
		}
		
		
		currentTut = null;
	}
}
