/*
 * Fills the UILabel with the localized string at this object's LabelText index. Replace rebuilds
 * that text with a line break and new content at a marker.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class GUI_Label : MonoBehaviour {

	public LabelText label;

	public virtual void Start() {
		((UILabel)gameObject.GetComponent(typeof(UILabel))).text = GUI_LabelReader.labels[((int)label)];
	}

	public virtual IEnumerator Replace(string replaceChar, string replaceWith) {
		
		yield return null;
		
		UILabel labelUI = (UILabel)gameObject.GetComponent(typeof(UILabel));
		labelUI.text = GUI_LabelReader.labels[((int)label)];

		// Cuts off the marker and the character before it. Example: "ab X cd" with marker "X"
		// (index 3) gives "ab" and " cd", and the result is "ab\n" + replaceWith + " cd".
		string firstLine = labelUI.text.Substring(0, labelUI.text.IndexOf(replaceChar)-1);
		string lastLine = labelUI.text.Substring(labelUI.text.IndexOf(replaceChar)+1);
		labelUI.text = (firstLine+"\n")+replaceWith+lastLine;
	}
}
