/*
 * Moves this object each frame to a head aim point derived from the monster's eye target. SetVars
 * must run first, because Update reads the references it finds under "__MonsterController".
 */
using UnityEngine;
using System;

[Serializable]
public class HeadTarget : MonoBehaviour {
	
	Transform eyeTarget;
	Transform tgtStaticFront;
	MonsterController monsterController;

	public virtual void SetVars() {
		monsterController = ((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController)));
		tgtStaticFront = GameObject.Find("__MonsterController").transform.Find("Head-Eye_OffsetTarget");
		eyeTarget = monsterController.eyeTgt;
	}

	public virtual void Update() {
		Vector3 tmpLookVec = eyeTarget.position - tgtStaticFront.position;
		// Halfway from the static front target toward the eye target, with the offset scaled by
		// Statics.mirrorHeadRot.
		Vector3 mirroredPos = (tgtStaticFront.position + (Statics.mirrorHeadRot * tmpLookVec/2f));
		// Reflects the point: x is negated and y is mirrored about the front target's height.
		// Example with mirrorHeadRot 1, front (0,2,0) and eye (4,6,1): mirrored is (2,4,0.5),
		// giving (-2, 0 plus the head offsets, 0.5).
		float dX = mirroredPos.y - tgtStaticFront.position.y;
		float dY = -(mirroredPos.x);
		
		transform.position = new Vector3(dY, tgtStaticFront.position.y - dX + Statics.headTgtOffset * monsterController.headOffsetAmt
			+ monsterController.headDefaultOffset, mirroredPos.z);
	}
}
