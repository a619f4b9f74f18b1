/*
 * Orbits the camera around target at a fixed distance, keeping yaw in x and pitch in y. LateUpdate
 * rebuilds the transform from those values whenever manual rotation, an on-demand move or a return
 * to default is active. When manual rotation carries the camera past the X position of
 * camReactionLimit, the monster is switched to its camera-rotate behaviour. Start must run before
 * the static bounds check, because it copies camReactionLimit into the static field that check
 * reads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraControl : MonoBehaviour {
		
	public Transform target;
	
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public int yMinLimit = -20;
	public int yMaxLimit = 80;
	public float xMinLimit = -360;
	public float xMaxLimit = 360;
	public float x;
	public float y;
	
	public float xDefault;
	public float yDefault;
	
	private MonsterBehaviour monsterBehaviourScript;
	
	public Transform camReactionLimit;
	[System.NonSerialized]
	public static Transform camReactionLimitStatic;
	
	public void Start () {
		camReactionLimitStatic = camReactionLimit;
		
		Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        
        xDefault = x;
        yDefault = y;
	
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		// Places the camera distance units behind target along the rotated forward axis; with
		// identity rotation and distance 10, it sits at target minus 10 on Z.
		Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
		
		transform.rotation = rotation;
		transform.position = position;
		
		monsterBehaviourScript = GameObject.Find("__MonsterController").GetComponent(typeof(MonsterBehaviour)) as MonsterBehaviour;
	}
	
	public IEnumerator RotateCamToDefault () {
		MonsterController monsterControllerScript = GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController)) as MonsterController;
		AnimationCurve smoothCurve = monsterControllerScript.smoothCurve;
		
		float initialX = x;
		float targetX = xDefault;
		
		Statics.canControl--;
		Statics.rotateCamToDefault = true;
		
		// Picks xDefault or xDefault±360, whichever lies within half a turn, so the end value
		// stays numerically near x. With xDefault 0 and x 200, the target is 360. If x equals
		// xDefault, or x is a full turn or more away, no branch matches and targetX stays xDefault.
		if (x > xDefault && x <= xDefault + 180)
			targetX = xDefault; 
		else if (x <= xDefault - 180 && x > xDefault - 360)
			targetX = xDefault - 360;
		else if (x < xDefault && x >= xDefault - 180)
			targetX = xDefault;
		else if (x >= xDefault + 180 && x < xDefault + 360)
			targetX = xDefault + 360;
		
	
		float lerp = 0;
		
		while(lerp <= 1 && !Statics.stopWhiles) {
			// Time is not scaled by any speed, so the return takes about one second; the Statics
			// flags are restored only if stopWhiles did not end the loop.
			lerp += Time.deltaTime;
			float lerpCurve = smoothCurve.Evaluate(lerp);
			
			x = Mathf.LerpAngle(initialX, targetX, lerpCurve);
			
			yield return null;
		}
		
		if (!Statics.stopWhiles) {
			Statics.canControl++;
			Statics.rotateCamToDefault = false;
			Statics.camAtDefaultPos = true;	
		}
		
	}
	
	public void LateUpdate () {
		
		if (Statics.rotateCam || Statics.rotateCamOnDemand || Statics.rotateCamToDefault) {
		
			if (Statics.rotateCam)
      			x += Statics.CamInputHorizontal * xSpeed * 0.02f;
			
			x = ClampAngle(x, xMinLimit, xMaxLimit);
 
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			
			transform.rotation = rotation;
			transform.position = position;
		}	

		// The camera counts as out of bounds when the absolute value of its world X exceeds that
		// of the limit transform; the behaviour is set only when it is not already current, and
		// the GUI returns to its main view.
		if (Statics.rotateCam)
			if (!(Mathf.Abs(this.transform.position.x) <= Mathf.Abs(camReactionLimit.position.x)) && !Statics.headSearchMode && !Statics.rotateCamOnDemand && monsterBehaviourScript.currentBehaviour != monsterBehaviourScript.camRotateBehaviour.name) {
				monsterBehaviourScript.SetBehaviour(monsterBehaviourScript.camRotateBehaviour.name);
				
				GUI_Control guiControl = GameObject.Find("UI Root").GetComponent(typeof(GUI_Control)) as GUI_Control;
				guiControl.SwitchGuiViewToMain();
			}
				
	}
	
	public void CheckIfShouldLookAtCam () {
		if (!(Mathf.Abs(this.transform.position.x) <= Mathf.Abs(camReactionLimit.position.x)) && !Statics.headSearchMode && !Statics.rotateCamOnDemand && monsterBehaviourScript.currentBehaviour != monsterBehaviourScript.camRotateBehaviour.name)
			monsterBehaviourScript.SetBehaviour(monsterBehaviourScript.camRotateBehaviour.name);
	}
	
	public static bool CheckIfCamOutOfBounds () {
		bool result = false;
		
		if (!(Mathf.Abs(Camera.main.transform.position.x) <= Mathf.Abs(camReactionLimitStatic.position.x)))
			result = true;
		
		return result;
	}

	/// <summary>
	/// Wraps by at most one turn and then clamps: -400 becomes -40, while 800 becomes 440 and then
	/// clamps to 360 under the default limits.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		
 		if (angle > 360)
			angle -= 360;
		
		return Mathf.Clamp (angle, min, max);
		}
}
