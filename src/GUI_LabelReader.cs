using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityScript.Lang;

[Serializable]
public class GUI_LabelReader : MonoBehaviour {

	[NonSerialized]
	public static List<string> labels = new List<string>();
	
	public virtual void Awake () {
		ReadLabels();
	}
	
	/// <summary>
	/// The list is cleared and refilled, so indices match LabelText on every run. Needs a Resources
	/// text asset named "L_" plus the language.
	/// </summary>
	public virtual void ReadLabels() {
		
		labels.Clear();
		TextAsset txtAsset = (TextAsset)Resources.Load("L_"+GUI_Control.language);
		// Splits on '\n' only, so a file with CRLF endings leaves '\r' at the end of each label.
		List<string> lines = txtAsset.text.Split(new char[]{'\n'}).ToList();
		
		string line;
		IEnumerator iterator0 = UnityRuntimeServices.GetEnumerator(lines);
		while (iterator0.MoveNext()) {
			line = (string)Convert.ChangeType(iterator0.Current, typeof(string));
			labels.Add(line);
			UnityRuntimeServices.Update(iterator0, line);
		}
	}
}
