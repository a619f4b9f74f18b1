/*
 * Draws attention to the storage label once UberManager.caughtSpecies reaches
 * Statics.storageLimit. At or above the limit, OnEnable enables the TweenScale and TweenColor on
 * this object. Below it, both tweens are sampled at factor 0 and disabled, so the label rests in
 * its starting pose. CheckBackLater shows checkBackLtr and plays its UIPlayTween forward.
 */
using UnityEngine;
using System;

[Serializable]
public class GUI_StorageLabel : MonoBehaviour {
	
	public UITweener myTweenScale = null;
	
	public UITweener myTweenColor = null;

	public UISprite btnSprite;
	
	public GameObject checkBackLtr;

	public virtual void CheckBackLater() {
		checkBackLtr.SetActive(true);
		((UIPlayTween)checkBackLtr.GetComponent(typeof(UIPlayTween))).Play(true);
	}

	public virtual void OnEnable() {
		UpdateLimitAnimations();
	}
	
	public virtual void UpdateLimitAnimations() {
		if(UberManager.caughtSpecies.Count < Statics.storageLimit) {
			myTweenScale = (TweenScale)gameObject.GetComponent(typeof(TweenScale));
			myTweenColor = (TweenColor)gameObject.GetComponent(typeof(TweenColor));
			myTweenScale.Sample(0f, true);
			myTweenColor.Sample(0f, true);
			myTweenScale.enabled = false;
			myTweenColor.enabled = false;
			
		}else if(UberManager.caughtSpecies.Count >= Statics.storageLimit) {
			((TweenScale)gameObject.GetComponent(typeof(TweenScale))).enabled = true;
			((TweenColor)gameObject.GetComponent(typeof(TweenColor))).enabled = true;
		}
	}
	
	public virtual void OnDisable() {}
}
