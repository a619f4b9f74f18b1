/*
 * Moves this camera target onto another target over time while easing the CameraControl's
 * distance, pitch and yaw toward the values on that target's StaticCamTarget. For the duration it
 * lowers Statics.canControl and raises rotateCamOnDemand, then sets the final camera pose
 * directly.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CamTarget : MonoBehaviour {
	public CameraControl cam;
	
	public IEnumerator MoveOnDemand(Transform moveTo, AnimationCurve curve, bool toDefaultPos) {
		
		Statics.canControl--;
		Statics.rotateCamOnDemand = true;
		Statics.camAtDefaultPos = false;
		
		float initialDistance = cam.distance;
		
		Vector3 initialPos = this.transform.position;
		// Pitch comes from Euler X and yaw from Euler Y, matching cam.y and cam.x.
		float initialRotY = cam.transform.eulerAngles.x;
		float initialRotX = cam.transform.eulerAngles.y;
		
		StaticCamTarget camTgtInfo = moveTo.gameObject.GetComponent(typeof(StaticCamTarget)) as StaticCamTarget;
		
		float toDistance = camTgtInfo.camDistance;
		float speed = camTgtInfo.speed;
		float toYrot = camTgtInfo.verticalRotation;
		float toXrot = camTgtInfo.horizontalRotation;
		
		float xMin = camTgtInfo.xMinLimit;
		float xMax = camTgtInfo.xMaxLimit;
		
		if (camTgtInfo.initialLimiting) {
			cam.xMinLimit = xMin;
			cam.xMaxLimit = xMax;
		}
		
		float lerp = 0;
		
		if (toDefaultPos)
			StartCoroutine(cam.RotateCamToDefault());
		
      	// Maps yaw above 180 into the negative range, so 270 becomes -90 and the plain Lerp and
      	// the X limits below work on a signed angle.
      	if (!(initialRotX <= 180))
			initialRotX = 0 - (360 - initialRotX);
		
		while(lerp <= 1 && !Statics.stopWhiles) {
			// The move takes about 1/speed seconds; with speed 0 the loop ends only when
			// Statics.stopWhiles is set.
			lerp += Time.deltaTime * speed;
			float curveLerp = curve.Evaluate(lerp);
			
			cam.distance = Mathf.Lerp(initialDistance, toDistance, curveLerp);
			cam.y = Mathf.LerpAngle(initialRotY, toYrot, curveLerp);
			if (camTgtInfo.doHorizontalRotation)
				cam.x = CameraControl.ClampAngle(Mathf.Lerp(initialRotX, toXrot, curveLerp), cam.xMinLimit, cam.xMaxLimit);
			
			this.transform.position = Vector3.Slerp(initialPos, moveTo.position, curveLerp);
			
			yield return null;
		}
		
		// If stopWhiles ended the loop, this block is skipped, so canControl and rotateCamOnDemand
		// keep the values set at the start.
		if (!Statics.stopWhiles) {
			
		if (!camTgtInfo.initialLimiting) {
			cam.xMinLimit = xMin;
			cam.xMaxLimit = xMax;
		}
		
		cam.x = CameraControl.ClampAngle(cam.x, xMin, xMax);
 		Quaternion rotation = Quaternion.Euler(cam.y, cam.x, 0);
		Vector3 position = rotation * new Vector3(0.0f, 0.0f, -toDistance) + moveTo.position;
		
		cam.transform.rotation = rotation;
		cam.transform.position = position;
		
		Statics.rotateCamOnDemand = false;
		Statics.canControl++;
		}
	}
}
