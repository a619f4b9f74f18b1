/*
 * On click it acts only while Statics.GUI_Controllable is zero: it plays an attached UIPlayTween
 * if there is one, then sends the event name to GUI_Control.GuiEvent.
 */
using UnityEngine;

[System.Serializable]
public class GUI_ButtonEvent : MonoBehaviour {

	public string @event;

	public virtual void OnClick() {
		if (Statics.GUI_Controllable == 0) {
			if (gameObject.GetComponent<UIPlayTween>()) GetComponent<UIPlayTween>().Play(true);
		GUI_Control.GuiEvent(@event);
		}
	}
	
	public virtual void OnClickTweenFinished() {
	}
}
