/*
 * Dims a sound or music toggle button to half alpha when its UberManager stat equals -1, and shows
 * full alpha otherwise. Update watches sfxOn when sfx is set, or else musicOn when music is set.
 * It repaints only when the value differs from the one stored last frame. SetColor gives every
 * button state the same color, and UpdateColor forces the Normal state and sends OnHover true one
 * frame later. CheckColor waits two frames and repaints unconditionally. It is started through
 * UpdateColorOnFinished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class GUI_SoundButtons : MonoBehaviour {

	public bool sfx;

	public bool music;

	/// <summary>
	/// Last sfxOn value seen, truncated to int. Update compares it with the current stat to detect
	/// a toggle.
	/// </summary>
	public int sfxStateWas;

	public int musicStateWas;

	public virtual void Start() {}
	
	public virtual void Update() {
		// If both flags are set, only sfx is tracked. Music is checked only when sfx is false.
		if(sfx) {
			if(sfxStateWas != UberManager.stats[((int)Stat.sfxOn)]) {
				if(UberManager.stats[((int)Stat.sfxOn)] == -1f)
					SetColor( new Color(1f,1f,1f,0.5f) );
				else
					SetColor( new Color(1f,1f,1f,1f) );
			}
			
			// Stored every frame, not only on a change, so the next frame compares against the
			// newest value.
			sfxStateWas = (int)UberManager.stats[((int)Stat.sfxOn)];
		
		}else if(music) {
			if(musicStateWas != UberManager.stats[((int)Stat.musicOn)]) {
				if(UberManager.stats[((int)Stat.musicOn)] == -1f)
					SetColor( new Color(1f,1f,1f,0.5f) );
				else
					SetColor( new Color(1f,1f,1f,1f) );
			}
			
			musicStateWas = (int)UberManager.stats[((int)Stat.musicOn)];
		}
	}
				
	public virtual void SetColor(Color toColor) {
		UIButtonColor dcol = ((UIButtonColor)gameObject.GetComponent(typeof(UIButtonColor)));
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
		gameObject.SendMessage("OnHover", true);
	}

	public virtual void UpdateColorOnFinished() {
		StartCoroutine(CheckColor());
	}

	public virtual IEnumerator CheckColor() {
		yield return null;
		yield return null;
		// Both snapshots are refreshed, including the stat this button does not track.
		sfxStateWas = (int)UberManager.stats[((int)Stat.sfxOn)];
		musicStateWas = (int)UberManager.stats[((int)Stat.musicOn)];
		
		if(sfx) {
			if(UberManager.stats[((int)Stat.sfxOn)] == -1)
				SetColor( new Color(1f,1f,1f,0.5f) );
			else
				SetColor( new Color(1f,1f,1f,1f) );
			
			sfxStateWas = (int)UberManager.stats[((int)Stat.sfxOn)];
		
		}else if(music) {
			if(UberManager.stats[((int)Stat.musicOn)] == -1)
				SetColor( new Color(1f,1f,1f,0.5f) );
			else
				SetColor( new Color(1f,1f,1f,1f) );
			
			musicStateWas = (int)UberManager.stats[((int)Stat.musicOn)];
		}
	}
}
