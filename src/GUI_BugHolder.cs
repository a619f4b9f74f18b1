/*
 * Makes this object follow the scroll view's world position every frame.
 */
using UnityEngine;

[System.Serializable]
public class GUI_BugHolder : MonoBehaviour {
	
	public Transform myScrollView;
	
	public virtual void Update() {
		transform.position = myScrollView.position;
	}
}
