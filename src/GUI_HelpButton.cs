/*
 * Tints the help button by tutorial state: full alpha when Statics.tutorialActive is on, half
 * alpha when it is off. Update polls the flag each frame and repaints only on a change. CheckColor
 * waits two frames and then repaints whatever the state is. It runs on enable and through
 * UpdateColorOnFinished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class GUI_HelpButton : MonoBehaviour {

	/// <summary>
	/// Last tutorial state that was painted. Update compares against it, so SetColor runs only when
	/// the flag flips.
	/// </summary>
	public bool tutorialStateWas = Statics.tutorialActive;

	public virtual void OnEnable() {
		StartCoroutine(CheckColor());
	}

	public virtual void Update() {
		if(tutorialStateWas != Statics.tutorialActive) {
			if(!Statics.tutorialActive)
				SetColor(new Color(1f,1f,1f,0.5f));
			else
				SetColor(new Color(1f,1f,1f,1f));
			
			tutorialStateWas = Statics.tutorialActive;
		}
	}
				
	/// <summary>
	/// Writes the same color into every UIButtonColor state so hover or press cannot bring back
	/// another tint. It then sets the widget itself and starts the state reset.
	/// </summary>
	public virtual void SetColor(Color toColor) {
		UIButtonColor dcol = (UIButtonColor)gameObject.GetComponent(typeof(UIButtonColor));
		dcol.defaultColor = toColor;
		dcol.hover = toColor;
		dcol.pressed = toColor;
		dcol.disabledColor = toColor;
		
		((UIWidget)gameObject.GetComponent(typeof(UIWidget))).color = toColor;
		StartCoroutine(UpdateColor());
	}

	public virtual IEnumerator UpdateColor() {
		((UIButtonColor)gameObject.GetComponent(typeof(UIButtonColor))).SetState(UIButtonColor.State.Normal, true);
		
		yield return null;
		
		gameObject.SendMessage("OnHover", true);	//fix the stuck target-colored help button bug
	}

	public virtual void UpdateColorOnFinished() {
		StartCoroutine(CheckColor());
	}
	
	/// <summary>
	/// The two-frame wait comes before the repaint. The repaint is unconditional, so it also
	/// corrects a tint that Update missed.
	/// </summary>
	public virtual IEnumerator CheckColor() {
		yield return null;
		yield return null;
		
		tutorialStateWas = Statics.tutorialActive;
		if(!Statics.tutorialActive)
			SetColor(new Color(1f,1f,1f,0.5f));
		else
			SetColor(new Color(1f,1f,1f,1f));
		
		tutorialStateWas = Statics.tutorialActive;
	}
}
