/*
 * Pairs a bug object with the visibility component that toggles it.
 */
using UnityEngine;

[System.Serializable]
public class GUI_BugTransformer : MonoBehaviour {

	public GameObject myBug;
	
	public GUI_BugVisibility visibilator;
}
