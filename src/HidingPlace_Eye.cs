/*
 * While the shared Statics.eyeStretched flag is true, this object is placed each frame between the
 * eye and the eyelid node, then shifted by a fixed offset.
 */
using UnityEngine;

[System.Serializable]

public class HidingPlace_Eye : MonoBehaviour {

	public Transform eyelidNode;
	public Transform eye;
	public float bias;
	public Vector3 positionAdjustment;
	
	// Update is called once per frame
	void Update () {
	
		if (Statics.eyeStretched == true) {
			// With bias 0 it sits on the eye, 1 on the eyelid node, 0.5 halfway; Lerp clamps bias
			// to 0..1.
			transform.position = Vector3.Lerp(eye.transform.position, eyelidNode.transform.position, bias);
			// The offset is applied in parent space, after the world-space interpolation.
			transform.localPosition += positionAdjustment;
		}
	
	}
}
