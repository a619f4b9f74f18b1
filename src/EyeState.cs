/*
 * Holds an eye pose as a Vector4 of eyelid rotations plus upper and lower follow flags.
 */
using UnityEngine;

[System.Serializable]
public class EyeState {
	public Vector4 eyelidRots;
	public bool upperFollow;
	public bool lowerFollow;
	
	public EyeState (Vector4 eyelidRotsDef, bool upperFollowDef, bool lowerFollowDef) {
		eyelidRots = eyelidRotsDef;
		upperFollow = upperFollowDef;
		lowerFollow = lowerFollowDef;
	}
}
