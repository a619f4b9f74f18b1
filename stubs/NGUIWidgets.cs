// Stands in for NGUI's widgets: UIWidget, UILabel, UISprite, UIPanel, UIAtlas, UIButtonColor, UIProgressBar, UISlider, UIScrollBar, UIScrollView, UIDragScrollView.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
}

public class UIPanel : MonoBehaviour
{
	public int depth;
	public Vector4 baseClipRegion;
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	Color mDefaultColor;
	bool mInitDone;
	UIWidget mWidget;
	State mState = State.Normal;
	Color mFrom, mTo;
	float mLerp = 1f;

	public Color defaultColor
	{
		get { if (!mInitDone) OnInit(); return mDefaultColor; }
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			State st = mState;
			mState = State.Disabled;
			SetState(st, false);
		}
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	protected void Start()
	{
		if (!mInitDone) OnInit();
		if (!isEnabled) SetState(State.Disabled, true);
	}

	void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	protected void OnDisable()
	{
		if (mInitDone && tweenTarget != null) {
			SetState(State.Normal, true);
			mLerp = 1f;
		}
	}

	public void OnHover(bool isOver)
	{
		if (!isEnabled) return;
		if (!mInitDone) OnInit();
		if (tweenTarget != null) SetState(isOver ? State.Hover : State.Normal, false);
	}

	public void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		if (!mInitDone) OnInit();
		if (tweenTarget == null) return;
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		if (mState == state) return;
		mState = state;
		UpdateColor(instant);
	}

	public void UpdateColor(bool instant)
	{
		// Only a UIWidget target is recolored, so any other target keeps its color; NGUI's button
		// color can also tint a renderer's material or a Light.
		if (mWidget == null) return;
		mFrom = mWidget.color;
		switch (mState) {
			case State.Hover: mTo = hover; break;
			case State.Pressed: mTo = pressed; break;
			case State.Disabled: mTo = disabledColor; break;
			default: mTo = mDefaultColor; break;
		}
		mLerp = 0f;
		if (instant || duration <= 0f) {
			mLerp = 1f;
			mWidget.color = mTo;
		}
	}

	protected void Update()
	{
		if (mLerp >= 1f || mWidget == null) return;
		mLerp = Mathf.Clamp01(mLerp + RealTime.deltaTime / duration);
		mWidget.color = Color.Lerp(mFrom, mTo, mLerp);
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] protected float mValue = 1f;
	internal UIScrollView mScrollView;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			OnValueChange();
		}
	}

	internal void SetSilently(float v) { mValue = Mathf.Clamp01(v); }

	protected virtual void OnValueChange()
	{
		if (mScrollView != null) mScrollView.SetDragAmount(mValue);
	}
}

public class UISlider : UIProgressBar
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	protected override void OnValueChange()
	{
		base.OnValueChange();
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIScrollBar : UISlider
{
}

// Scrolls vertically: moves its own transform up by value x (content height - clip height); the content's
// height is the spread of the widgets below it.
public class UIScrollView : MonoBehaviour
{
	public UIProgressBar verticalScrollBar;

	Vector3 mStart;
	bool mInit;

	void Init()
	{
		if (mInit) return;
		mInit = true;
		mStart = transform.localPosition;
		if (verticalScrollBar != null) verticalScrollBar.mScrollView = this;
	}

	protected void Awake() { Init(); }

	float Extent()
	{
		float min = float.MaxValue, max = float.MinValue;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) {
			// Uses only each widget's position, not its size; NGUI measures the widgets' full
			// bounds, so widget sizes add nothing to the content height in this stub.
			float y = transform.InverseTransformPoint(w.transform.position).y;
			min = Mathf.Min(min, y);
			max = Mathf.Max(max, y);
		}
		if (min > max) return 0f;
		UIPanel panel = GetComponent<UIPanel>();
		return Mathf.Max(0f, max - min - (panel != null ? panel.baseClipRegion.w : 0f));
	}

	public void SetDragAmount(float y)
	{
		Init();
		transform.localPosition = mStart + new Vector3(0f, Mathf.Clamp01(y) * Extent(), 0f);
	}

	public void ResetPosition()
	{
		Init();
		transform.localPosition = mStart;
		if (verticalScrollBar != null) verticalScrollBar.SetSilently(0f);
	}

	public void UpdateScrollbars(bool recalculateBounds)
	{
		Init();
		if (verticalScrollBar == null) return;
		float extent = Extent();
		verticalScrollBar.SetSilently(extent > 0f ? (transform.localPosition.y - mStart.y) / extent : 0f);
	}
}

/// <summary>
/// Empty in this stub; NGUI's version forwards press, drag and scroll events to a scroll view.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
}
