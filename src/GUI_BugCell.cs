/*
 * Holds a bug object, a coin object and a two-value coordinate for one cell.
 */
using UnityEngine;

[System.Serializable]
public class GUI_BugCell : MonoBehaviour {

	public GameObject myBug;
	public GameObject myCoin;
	
	public Vector2 myCoords;
}
