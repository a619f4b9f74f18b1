using UnityEngine;
using System.Collections;

[System.Serializable]
public class Node : MonoBehaviour {
	
	public Eye myEye;
	public Transform myLookAt;
	
	public bool debugging;
	public Material debugMat1;	// at rest
	public Material debugMat2;	// moved
	public Material debugMat3;	// springing back
	
	// Nudge strength in world units per unit, and in degrees per unit
	private const float nudgeDistance = 0.02f;
	
	// rest pose, local to the parent
	private Vector3 originalPos;
	private Quaternion originalRot = Quaternion.identity;
	private bool hasOriginal;
	
	// own displacement from the rest pose: a world offset and a turn about the local z axis
	private Vector3 offset;
	private float turn;
	private bool displaced;
	
	// every move, release or reset takes a new id, so a spring still running from before stops
	private int moveId;
	
	void Awake() {
		if (!hasOriginal) SetOriginalPos();
	}
	
	/// <summary>
	/// Takes the current pose as the rest pose; a node still moved by its own stretch or spring
	/// goes back to its rest pose instead, so a reset never keeps a stretch.
	/// </summary>
	public void SetOriginalPos() {
		moveId++;
		
		if (!hasOriginal || !displaced) {
			originalPos = transform.localPosition;
			originalRot = transform.localRotation;
			hasOriginal = true;
		}
		
		offset = Vector3.zero;
		turn = 0;
		displaced = false;
		ApplyPose();
		
		SetDebugMat(debugMat1);
	}
	
	public void MoveNode(Vector3 force, float influence, float rotation) {
		moveId++;
		
		offset = force * influence;
		turn = rotation;
		displaced = true;
		ApplyPose();
		
		SetDebugMat(debugMat2);
	}
	
	/// <summary>
	/// curve gives the part of the way back to rest (0 to 1, may overshoot) over 1/speed seconds.
	/// </summary>
	public IEnumerator ReleaseStretch(float speed, AnimationCurve curve) {
		IEnumerator spring = SpringBack(++moveId, speed, curve);
		while (spring.MoveNext()) yield return spring.Current;
	}
	
	public IEnumerator Nudge(float strength, float speed, AnimationCurve curve, Vector3 direction) {
		int myId = ++moveId;
		
		// without a direction the node is pushed toward what it looks at
		if (direction == Vector3.zero && myLookAt) direction = (myLookAt.position - WorldRestPos()).normalized;
		
		offset = direction * strength * nudgeDistance;
		turn = strength;
		displaced = true;
		ApplyPose();
		
		IEnumerator spring = SpringBack(myId, speed, curve);
		while (spring.MoveNext()) yield return spring.Current;
	}
	
	public IEnumerator ReleaseEyeStretch(float speed) {
		IEnumerator spring = SpringBack(++moveId, speed, null);
		while (spring.MoveNext()) yield return spring.Current;
		
		if (myEye) myEye.eyeStretched = false;
		Statics.eyeStretched = false;
	}
	
	IEnumerator SpringBack(int myId, float speed, AnimationCurve curve) {
		SetDebugMat(debugMat3);
		
		Vector3 startOffset = offset;
		float startTurn = turn;
		float lerp = 0;
		
		while (speed > 0) {
			lerp += Time.deltaTime * speed;
			if (lerp >= 1) break;
			
			float back = curve != null ? curve.Evaluate(lerp) : lerp * lerp * (3 - 2 * lerp);
			offset = startOffset * (1 - back);
			turn = startTurn * (1 - back);
			ApplyPose();
			
			yield return null;
			if (moveId != myId) yield break;
		}
		
		offset = Vector3.zero;
		turn = 0;
		displaced = false;
		ApplyPose();
		
		SetDebugMat(debugMat1);
	}
	
	Vector3 WorldRestPos() {
		if (transform.parent) return transform.parent.TransformPoint(originalPos);
		return originalPos;
	}
	
	void ApplyPose() {
		transform.localPosition = originalPos;
		transform.localRotation = originalRot * Quaternion.Euler(0, 0, turn);
		
		Vector3 restPos = transform.position;
		transform.position = restPos + offset;
		
		// a polyp turns with its offset so that it keeps facing its look-at target
		if (myLookAt) {
			Vector3 restDir = myLookAt.position - restPos;
			Vector3 dir = myLookAt.position - transform.position;
			if (restDir != Vector3.zero && dir != Vector3.zero) transform.rotation = Quaternion.FromToRotation(restDir, dir) * transform.rotation;
		}
	}
	
	void SetDebugMat(Material mat) {
		if (!debugging || mat == null) return;
		Renderer r = GetComponent<Renderer>();
		if (r) r.material = mat;
	}
}
