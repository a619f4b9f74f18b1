/*
 * Sets the UILabel to the localized High or Low text matching GUI_Control.quality, on Start and on
 * every enable. Any other quality string leaves the label unchanged.
 */
using UnityEngine;
using System;

[Serializable]
public class GUI_QualitySwitch : MonoBehaviour {

	public virtual void Start() {
		QualitySwitch();
	}

	public virtual void OnEnable() {
		QualitySwitch();
	}

	public virtual void QualitySwitch() {
		if(GUI_Control.quality == "High") {
			((UILabel)gameObject.GetComponent(typeof(UILabel)))
				.text = GUI_LabelReader.labels[((int)LabelText.High)];
		}else if(GUI_Control.quality == "Low") {
			((UILabel)gameObject.GetComponent(typeof(UILabel))).
				text = GUI_LabelReader.labels[((int)LabelText.Low)];
		}
	}
}
