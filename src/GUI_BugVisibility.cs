/*
 * Shows the linked bug and lists it in UberManager.visibleGuiBugs while this renderer is on
 * screen, and hides and unlists it otherwise; doVisibility gates only the two camera callbacks.
 */
using UnityEngine;

[System.Serializable]
public class GUI_BugVisibility : MonoBehaviour {

	public GUI_BugTransformer myTransformer;
	
	public bool doVisibility = true;
	
	public virtual void  OnBecameVisible () {
		if (myTransformer.myBug && doVisibility) {
			myTransformer.myBug.SetActive(true);	
			UberManager.visibleGuiBugs.Add(myTransformer.myBug);
		}
	}
	
	public virtual void OnBecameInvisible() {
		if (myTransformer.myBug && doVisibility) {
			myTransformer.myBug.SetActive(false);
			UberManager.visibleGuiBugs.Remove(myTransformer.myBug);
		}
	}
	
	/// <summary>
	/// Resyncs from renderer.isVisible regardless of doVisibility, checking Contains so the list
	/// gets no duplicate entry and no removal of an absent one.
	/// </summary>
	public virtual void CheckVisibility() {
		if(myTransformer.myBug) {
			if (renderer.isVisible) {
				myTransformer.myBug.SetActive(true);
				if (!UberManager.visibleGuiBugs.Contains(myTransformer.myBug)) UberManager.visibleGuiBugs.Add(myTransformer.myBug);
			} else {
				myTransformer.myBug.SetActive(false);
				if (UberManager.visibleGuiBugs.Contains(myTransformer.myBug)) UberManager.visibleGuiBugs.Remove(myTransformer.myBug);
			}
		}
	}
}
