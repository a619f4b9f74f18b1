// Stands in for NGUI's tweening: AnimationOrTween, UITweener, TweenPosition/TweenScale/TweenColor, UIPlayTween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
	public enum EnableCondition { DoNothing = 0, EnableThenPlay, IgnoreDisabledState }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public int tweenGroup = 0;
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted;
	float mStartTime;
	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;
	internal Action mFinishedOnce;

	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration) {
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	public AnimationOrTween.Direction direction { get { return amountPerDelta < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; } }

	protected virtual void Start() { Update(); }

	protected void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? RealTime.time : Time.time;
		if (!mStarted) {
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop) {
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) {
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			} else if (mFactor < 0f) {
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			Action once = mFinishedOnce;
			mFinishedOnce = null;
			if (once != null) once();
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		} else {
			Sample(mFactor, false);
		}
	}

	protected void OnDisable() { mStarted = false; }

	/// <summary>
	/// Passes the clamped factor straight to OnUpdate, so every tween here is linear; NGUI's
	/// tweener first runs the factor through its easing method and animation curve.
	/// </summary>
	public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update();
	}

	public void PlayForward() { Play(true); }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void Toggle()
	{
		if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
		else mAmountPerDelta = Mathf.Abs(amountPerDelta);
		enabled = true;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color value
	{
		// Only a UIWidget on the same object is read and written, and without one the getter gives
		// white; NGUI's TweenColor can also drive a renderer's material or a Light.
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }
}

/// <summary>
/// Plays only when Play is called: there is no trigger field and no OnClick, OnHover or OnPress
/// handler, unlike NGUI's UIPlayTween, which starts on those events.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
	public bool resetOnPlay = false;
	public bool resetIfDisabled = false;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
	public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
	public bool includeChildren = false;
	public GameObject eventReceiver;
	public string callWhenFinished;

	UITweener[] mTweens;
	int mActive;

	protected void Awake() { if (tweenTarget == null) tweenTarget = gameObject; }

	protected void Update()
	{
		if (disableWhenFinished == AnimationOrTween.DisableCondition.DoNotDisable || mTweens == null) return;
		bool isFinished = true;
		bool properDirection = true;
		foreach (UITweener tw in mTweens) {
			if (tw == null || tw.tweenGroup != tweenGroup) continue;
			if (tw.enabled) {
				isFinished = false;
				break;
			}
			if ((int)tw.direction != (int)disableWhenFinished) properDirection = false;
		}
		if (isFinished) {
			if (properDirection) NGUITools.SetActive(tweenTarget, false);
			mTweens = null;
		}
	}

	public void Play(bool forward)
	{
		mActive = 0;
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;
		if (!go.activeInHierarchy) {
			if (ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay) return;
			NGUITools.SetActive(go, true);
		}
		mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		if (mTweens.Length == 0) {
			if (disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable) NGUITools.SetActive(go, false);
			return;
		}
		if (playDirection == AnimationOrTween.Direction.Reverse) forward = !forward;
		foreach (UITweener tw in mTweens) {
			if (tw.tweenGroup != tweenGroup) continue;
			mActive++;
			tw.mFinishedOnce = OnFinished;
			if (playDirection == AnimationOrTween.Direction.Toggle) {
				tw.Toggle();
			} else {
				if (resetOnPlay || (resetIfDisabled && !tw.enabled)) tw.ResetToBeginning();
				tw.Play(forward);
			}
		}
	}

	void OnFinished()
	{
		if (--mActive == 0 && eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}
}
