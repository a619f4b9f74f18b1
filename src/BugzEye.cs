/*
 * Poses a bug eye by setting only the local X rotation of its two eyelid objects to fixed angle
 * pairs, leaving their Y and Z rotations as they were.
 */
using UnityEngine;

[System.Serializable]
public class BugzEye : MonoBehaviour {
	public GameObject eyeball;
	public GameObject eyelidTop;
	public GameObject eyelidBottom;
	
	public void Start () {
		// Start applies the same pose as DefaultEye: top lid at 10 degrees, bottom lid at -50.
		int topVal = 10;
		int bottomVal = -50;
		
		Vector3 topRots = eyelidTop.transform.localEulerAngles;
		topRots.x = topVal;
		eyelidTop.transform.localEulerAngles = topRots;
		
		Vector3 bottomRots = eyelidBottom.transform.localEulerAngles;
		bottomRots.x = bottomVal;
		eyelidBottom.transform.localEulerAngles = bottomRots;
	}
	
	public void OpenEye () {
		// This is the widest pair, 80 and -80, while CloseEye sets both lids to 0.
		int topVal = 80;
		int bottomVal = -80;
		
		Vector3 topRots = eyelidTop.transform.localEulerAngles;
		topRots.x = topVal;
		eyelidTop.transform.localEulerAngles = topRots;
		
		Vector3 bottomRots = eyelidBottom.transform.localEulerAngles;
		bottomRots.x = bottomVal;
		eyelidBottom.transform.localEulerAngles = bottomRots;
	}
	
	public void CloseEye () {
		int topVal = 0;
		int bottomVal = 0;
		
		Vector3 topRots = eyelidTop.transform.localEulerAngles;
		topRots.x = topVal;
		eyelidTop.transform.localEulerAngles = topRots;
		
		Vector3 bottomRots = eyelidBottom.transform.localEulerAngles;
		bottomRots.x = bottomVal;
		eyelidBottom.transform.localEulerAngles = bottomRots;
	}
	
	/// <summary>
	/// Restores the pose Start gives, so callers can return here from OpenEye or CloseEye.
	/// </summary>
	public void DefaultEye () {
		int topVal = 10;
		int bottomVal = -50;
		
		Vector3 topRots = eyelidTop.transform.localEulerAngles;
		topRots.x = topVal;
		eyelidTop.transform.localEulerAngles = topRots;
		
		Vector3 bottomRots = eyelidBottom.transform.localEulerAngles;
		bottomRots.x = bottomVal;
		eyelidBottom.transform.localEulerAngles = bottomRots;
	}
}
