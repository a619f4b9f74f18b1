/*
 * Sets up and hands off a tutorial hand animation over the storage grid. On enable, this object's
 * TweenPosition gets endpoints from GUI_Control.guiBugs on "UI Root", converted into this object's
 * parent space. Only x and y are written, so z keeps the tween's own values. SwitchHands activates
 * whichever other hand is assigned, rewinds and plays its tween, and then deactivates this object.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityScript.Lang;

[Serializable]
public class GUI_StorageTut : MonoBehaviour {

	public GameObject verticalHand;
	
	public GameObject horizontalHand;

	public virtual void OnEnable() {
		// Needs an object named "UI Root" with GUI_Control. Its guiBugs must reach index 4, or
		// index 14 when horizontalHand is set.
		GUI_Control scr = (GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control));
		
		// With verticalHand assigned, the path runs along x from guiBugs[0] to guiBugs[4] while y
		// stays at guiBugs[0].
		if(verticalHand) {
			Vector3 tmpStorePos = transform.parent.InverseTransformPoint(scr.guiBugs[0].transform.position);		// guiBugs-array uses the column order the storage pages are sorted
			Vector3 tmpStorePos2 = transform.parent.InverseTransformPoint(scr.guiBugs[4].transform.position);
			
			((TweenPosition)gameObject.GetComponent(typeof(TweenPosition))).from.x = tmpStorePos.x;
			((TweenPosition)gameObject.GetComponent(typeof(TweenPosition))).from.y = tmpStorePos.y;
			((TweenPosition)gameObject.GetComponent(typeof(TweenPosition))).to.x = tmpStorePos2.x;
			((TweenPosition)gameObject.GetComponent(typeof(TweenPosition))).to.y = tmpStorePos.y;
		}
		
		// With horizontalHand assigned, x stays at guiBugs[4] and y runs from guiBugs[4] to
		// guiBugs[14]. If both fields are set, this branch overwrites the first.
		if(horizontalHand) {
			Vector3 tmpStorePos = transform.parent.InverseTransformPoint(scr.guiBugs[4].transform.position);
			Vector3 tmpStorePos2 = transform.parent.InverseTransformPoint(scr.guiBugs[14].transform.position);		// guiBugs-array uses the column order the storage pages are sorted
			
			((TweenPosition)gameObject.GetComponent(typeof(TweenPosition))).from.x = tmpStorePos.x;
			((TweenPosition)gameObject.GetComponent(typeof(TweenPosition))).from.y = tmpStorePos.y;
			((TweenPosition)gameObject.GetComponent(typeof(TweenPosition))).to.x = tmpStorePos.x;
			((TweenPosition)gameObject.GetComponent(typeof(TweenPosition))).to.y = tmpStorePos2.y;
		}
	}
	
	/// <summary>
	/// If both hands are assigned, both are activated and played.
	/// </summary>
	public virtual void SwitchHands() {
		if(verticalHand) {
			verticalHand.SetActive(true);
			((TweenPosition)verticalHand.GetComponent(typeof(TweenPosition))).ResetToBeginning();
			((TweenPosition)verticalHand.GetComponent(typeof(TweenPosition))).Play(true);
			gameObject.SetActive(false);
		}
		
		if(horizontalHand) {
			horizontalHand.SetActive(true);
			((TweenPosition)horizontalHand.GetComponent(typeof(TweenPosition))).ResetToBeginning();
			((TweenPosition)horizontalHand.GetComponent(typeof(TweenPosition))).Play(true);
			gameObject.SetActive(false);
		}
	}
}
