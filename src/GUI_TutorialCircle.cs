/*
 * Keeps a tutorial circle or icon over a monster body part and registers it with the
 * TutorialManager on "__Gameplay". On enable, tutParent picks which manager field receives this
 * object. For circle kinds it also picks the Transform to follow. Each frame with a parent, Update
 * projects the parent's world position through Camera.main and back through the NGUI camera. It
 * then shows or hides the widget by comparing the parent's horizontal distance from the camera
 * with the camera's distance to the input blocker.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class GUI_TutorialCircle : MonoBehaviour {

	public TutParent tutParent;
	
	public Transform myParent;

	public Transform inputBlocker;

	/// <summary>
	/// Tracks whether the widget shows visibleColor, so Update rewrites the color only when the
	/// threshold is crossed.
	/// </summary>
	public bool visible = true;

	/// <summary>
	/// When false, distance never hides the widget, though Update can still mark it visible again.
	/// </summary>
	public bool dependentOnCamDistance = true;

	public Color visibleColor = new Color(1f, 1f, 1f, 0.6f);

	public virtual void Start() {
		((UIWidget)gameObject.GetComponent(typeof(UIWidget))).color = visibleColor;
	}
	
	/// <summary>
	/// Restores visibleColor on every enable, whatever the visible flag holds.
	/// </summary>
	public virtual void OnEnable() {
		((UIWidget)gameObject.GetComponent(typeof(UIWidget))).color = visibleColor;
		
		GameObject __GameplayGO = GameObject.Find("__Gameplay");
		
		// Without "__Gameplay", nothing is registered, and myParent and inputBlocker keep their
		// previous values.
		if(__GameplayGO) {

			TutorialManager scr = (TutorialManager)__GameplayGO.GetComponent(typeof(TutorialManager));
			
			// Circle kinds set both the Transform to follow and the manager field. The icon kinds
			// after Polyp_C set only the field, so myParent keeps whatever it held.
			if(tutParent == TutParent.Mouth) {
				myParent = scr.mouthCircleParent;
				scr.mouthCircle = gameObject;
			} else if(tutParent == TutParent.Head) {
				myParent = scr.headCircleParent;
				scr.headCircle = gameObject;
			} else if(tutParent == TutParent.Belly) {
				myParent = scr.bellyCircleParent;
				scr.bellyCircle = gameObject;
			} else if(tutParent == TutParent.Arm_L) {
				myParent = scr.armLCircleParent;
				scr.armLCircle = gameObject;
			} else if(tutParent == TutParent.Arm_R) {
				myParent = scr.armRCircleParent;
				scr.armRCircle = gameObject;
			} else if(tutParent == TutParent.Eye_L) {
				myParent = scr.eyeLCircleParent;
				scr.eyeLCircle = gameObject;
			} else if(tutParent == TutParent.Eye_R) {
				myParent = scr.eyeRCircleParent;
				scr.eyeRCircle = gameObject;
			} else if(tutParent == TutParent.Foot_L) {
				myParent = scr.footLCircleParent;
				scr.footLCircle = gameObject;
			} else if(tutParent == TutParent.Foot_R) {
				myParent = scr.footRCircleParent;
				scr.footRCircle = gameObject;
			} else if(tutParent == TutParent.Toe_R) {
				myParent = scr.toeRCircleParent;
				scr.toeRCircle = gameObject;
			} else if(tutParent == TutParent.Toe_L) {
				myParent = scr.toeLCircleParent;
				scr.toeLCircle = gameObject;
			} else if(tutParent == TutParent.Fat_R) {
				myParent = scr.fatRCircleParent;
				scr.fatRCircle = gameObject;
			} else if(tutParent == TutParent.Fat_L) {
				myParent = scr.fatLCircleParent;
				scr.fatLCircle = gameObject;
			} else if(tutParent == TutParent.Polyp_R) {
				myParent = scr.polypRCircleParent;
				scr.polypRCircle = gameObject;
			} else if(tutParent == TutParent.Polyp_C) {
				myParent = scr.polypCCircleParent;
				scr.polypCCircle = gameObject;
			} 
			else if(tutParent == TutParent.Tongue) scr.tongueIcon = gameObject;
			else if(tutParent == TutParent.Trunk) scr.trunkIcon = gameObject;
			else if(tutParent == TutParent.MouthStretch) scr.mouthStretchIcon = gameObject;
			else if(tutParent == TutParent.MouthCloser) scr.mouthCloseIcon = gameObject;
			else if(tutParent == TutParent.TrunkFootL) scr.trunkFootLIcon = gameObject;
			else if(tutParent == TutParent.TrunkFootR) scr.trunkFootRIcon = gameObject;
			else if(tutParent == TutParent.HeadRot) scr.headRotIcon = gameObject;
			else if(tutParent == TutParent.Polyp) scr.polypIcon = gameObject;
			else if(tutParent == TutParent.EyeLStretch) scr.eyeLStretchIcon = gameObject;
			else if(tutParent == TutParent.EyeRStretch) scr.eyeRStretchIcon = gameObject;
			
			// Set for every tutParent value. Update uses it as the distance reference, so the
			// manager's inputBlocker must exist.
			inputBlocker = scr.inputBlocker.transform;
		}
	}

	public virtual void Update() {
		if(myParent) {
			
			// Screen position of the followed body part as seen by the main 3D camera.
			Vector3 tmpVec = Camera.main.WorldToScreenPoint(myParent.position);
			// Converted back to world space through the NGUI camera at its near clip plane. Only x
			// and y are taken, so the widget keeps its own depth.
			Vector3 screenToWorld = GUI_Control.nGuiCam.ScreenToWorldPoint(new Vector3(tmpVec.x, tmpVec.y, GUI_Control.nGuiCam.nearClipPlane));
			
			transform.position = new Vector3(screenToWorld.x, screenToWorld.y, transform.position.z);
			
			// The threshold is the squared camera-to-blocker distance plus 30. Both sides are
			// squared, so no square root is needed.
			float camRange = (Camera.main.transform.position - inputBlocker.position).sqrMagnitude + 30;
			// Horizontal distance only, because the camera point is lowered to the parent's
			// height. Example: camera (0,5,0) and parent (3,1,4) give 3²+4² = 25.
			float distParentCam = (new Vector3(Camera.main.transform.position.x, myParent.position.y, Camera.main.transform.position.z) - myParent.position).sqrMagnitude;
		
			// Hides when the distance exceeds the threshold and shows again when it is strictly
			// below. Example: blocker distance² 10 gives a threshold of 40, so 25 shows and 50
			// hides. At an exact tie, neither branch fires.
			if(visible && !(camRange >= distParentCam) && dependentOnCamDistance) {
				visible = false;
				((UIWidget)gameObject.GetComponent(typeof(UIWidget))).color = new Color(1f, 1f, 1f, 0f);
			} else if(!visible && !(camRange <= distParentCam)) {
				visible = true;
				((UIWidget)gameObject.GetComponent(typeof(UIWidget))).color = visibleColor;
			}
		}
	}
}
