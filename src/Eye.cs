/*
 * Drives one eye. Each frame it turns the eyeball toward a shared look target plus noise, and
 * builds target eyelid Euler angles that LateUpdate blends into the lid transforms before it
 * clamps the eyeball's pitch and yaw. Eyelid poses come from EyeState values. Update can follow
 * them live from the eyeball pitch, or the coroutines (RotateEyelidsTo, CloseEye, Blink,
 * SetEyelidState) can interpolate them. All of these write the same two target vectors and check
 * the closing, closed, poked and shared flags to decide who writes. Poking closes the eye and lets
 * drags stretch one lid through a Node, which needs Start and SetVars to have run first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Eye : MonoBehaviour {

	/// <summary>
	/// When true, Update copies the default state's lid angles into the targets every frame instead
	/// of following the eyeball pitch.
	/// </summary>
	public bool setStates;
	public bool debugging;	
	
	public float xRotMin;
	public float xRotMax;	
	
	public float yRotMin;
	public float yRotMax;
	
	public Transform eyeball;
	
	public Transform eyelidUp;
	public Transform eyelidDown;
	
	public Transform eyelidStretcherUp;
	public Transform eyelidStretcherDown;
	
	public EyeState defaultState;
	public EyeState openState;
	public EyeState currentState;
	
	public bool eyePoked;
	public bool eyeStretched;
	
	private Node eyelidStretchUpScript;
	private Node eyelidStretchDownScript;
	private Node stretchedLidScript;
	
	public float upperLimiterScale = 0.7f;
	public float lowerLimiterScale = 1f;
	
	public GameObject[] myHidingPlaces;
	
	private GameObject limit_Eyes;
	private GameObject limit_Eyes_Small;
	
	private InputController inputController;
	
	private bool eyeClosing;
	private bool eyeClosed;
	
	/// <summary>
	/// Scale captured in Start; WiggleEye offsets from it and restores it.
	/// </summary>
	private Vector3 initialLocalScale;
	   
      public AnimationCurve eyeWiggleX;
      public AnimationCurve eyeWiggleY;
   
	public GameObject[] eyelidMeshes;
	
	public int myIndex;
	
	/// <summary>
	/// Target Euler angles for each lid, written by Update and the coroutines and applied in
	/// LateUpdate; z is the lid rotation and x its slope.
	/// </summary>
	private Vector3 eyelidUpEulerRot;
	private Vector3 eyelidDownEulerRot;
	
	private Vector3 relativeLimiterPos;
	
	public virtual void Start() {
		// Needs an object named "UI Root" carrying an InputController in the scene, otherwise Find
		// returns null and this line throws.
		inputController = (InputController)GameObject.Find("UI Root").GetComponent(typeof(InputController));
		
		limit_Eyes = inputController.limit_Eyes;
		limit_Eyes_Small = inputController.limit_Eyes_Small;
		
		initialLocalScale = transform.localScale;
	}
	
	public virtual void DefineDefaultState(EyeState toState) {
		// Copies the values into a new EyeState, then gives openState the same upper-lid rotation
		// (x), upper-lid slope (z) and upper follow flag, leaving its lower-lid values and
		// lowerFollow as they were.
		defaultState = new EyeState(toState.eyelidRots, toState.upperFollow, toState.lowerFollow);
		
		openState.eyelidRots.x = defaultState.eyelidRots.x;
		openState.eyelidRots.z = defaultState.eyelidRots.z;
		openState.upperFollow = defaultState.upperFollow;
	}
	
	public virtual void Update() {
		
		Quaternion toLook = new Quaternion();
			
		//save these rotations values because for some reason localEulerAngles always returns z = 0 even though when we check it in the editor its not 0
		eyelidUpEulerRot.y = eyelidUp.localEulerAngles.y;
		eyelidDownEulerRot.y = eyelidDown.localEulerAngles.y;
		
		if (Statics.eyeTgt) toLook = Quaternion.LookRotation(Statics.eyeTgt.position - eyeball.position);
		
		// Mapping of eyelidRots used throughout: x is upper rotation, y lower rotation, z upper
		// slope, w lower slope.
		if (setStates) {
			eyelidUpEulerRot.z = defaultState.eyelidRots.x;
			eyelidUpEulerRot.x = defaultState.eyelidRots.z;

			eyelidDownEulerRot.z = defaultState.eyelidRots.y;
			eyelidDownEulerRot.x = defaultState.eyelidRots.w;	
			
		} else if (Statics.eyeStateFinished && !eyeClosing && !eyeClosed && !Statics.blinking && !Statics.stopWhiles && !eyePoked && !Statics.mouthReleaseSequenceInProgress) {
			
			// Live following runs only when no state move, close, blink, poke or mouth release
			// owns the lids; the upper lid turns opposite to the clamped pitch and the lower lid
			// with it, each plus its state offset. Example: pitch 10 and upper offset 5 give upper
			// z of -5.
			if (currentState.upperFollow) eyelidUpEulerRot.z = (-ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z)) + currentState.eyelidRots.x;
			if (currentState.lowerFollow) eyelidDownEulerRot.z = ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z) + currentState.eyelidRots.y;
			
			
		}
		
		// Adds the shared noise to the target's pitch and yaw, keeping its roll.
		toLook = Quaternion.Euler(toLook.eulerAngles.x + Statics.eyeNoiseRot.x, toLook.eulerAngles.y + Statics.eyeNoiseRot.y, toLook.eulerAngles.z);
		
		float angle = Quaternion.Angle(eyeball.rotation, toLook);		
		
		// Steps by 10 times deltaTime of the remaining angle each frame, an eased approach: with
		// 30 degrees left and deltaTime 0.02 the step is 6 degrees.
		eyeball.rotation = Quaternion.RotateTowards(eyeball.rotation, toLook, angle * Time.deltaTime * 10);
	}
	
	public virtual void LateUpdate() {
		Quaternion upRotToLerp = Quaternion.Euler(eyelidUpEulerRot); 
		Quaternion downRotToLerp = Quaternion.Euler(eyelidDownEulerRot); 
		
		// The weight totalAnimationLerp keeps that share of the lid's existing rotation: 0 snaps
		// to the computed target, 1 leaves the lid as it is.
		eyelidUp.localRotation = Quaternion.Slerp(upRotToLerp, eyelidUp.localRotation, Statics.totalAnimationLerp);
		eyelidDown.localRotation = Quaternion.Slerp(downRotToLerp, eyelidDown.localRotation, Statics.totalAnimationLerp);
		
		// Clamps pitch and then yaw in local space so look-at and noise cannot push the eyeball
		// past the limits; yaw is read only after the pitch has been written back.
		float xAngle = ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z);
		Vector3 angles = eyeball.localEulerAngles;
		angles.x = xAngle;
		
		eyeball.localEulerAngles = angles;
		
		float yAngle = ClampAngle(eyeball.localEulerAngles.y, yRotMin, yRotMax, eyeball.localEulerAngles.z);
		angles = eyeball.localEulerAngles;
		angles.y = yAngle;
		
		eyeball.localEulerAngles = angles;
	}
	
   /// <summary>
   /// Offsets the scale by amount times the two curves over about 1/speed seconds, so speed 3 takes
   /// roughly a third of a second. It then snaps back to the starting scale unless stopWhiles ended
   /// it early.
   /// </summary>
   public virtual IEnumerator WiggleEye(float speed, float amount){
      float lerp = 0;
      
         while(!(lerp >= 1) && !Statics.stopWhiles){
         lerp += Time.deltaTime * speed;
         lerp = Mathf.Clamp(lerp, 0, 1);
         
         Vector3 scale = transform.localScale;
         scale.x = initialLocalScale.x + (amount * eyeWiggleX.Evaluate(lerp));
         scale.y = initialLocalScale.y + (amount * eyeWiggleY.Evaluate(lerp));
         transform.localScale = scale;
         
         yield return null;
      }
      
      if (!Statics.stopWhiles) transform.localScale = initialLocalScale;
      
      yield break;
   }
   
   /// <summary>
   /// Holds an Euler angle within [0, max] below 180 and within [360+min, 360] otherwise, so min is
   /// given as a negative offset. With min -30 and max 20: 40 gives 20, 300 gives 330, and 350
   /// stays 350.
   /// </summary>
   public static float ClampAngle(float angle, float min, float max, float zComponent) {
   	float finalAngle = 0;
	        
        if (angle < -360) angle += 360;
        if (angle > 360) angle -= 360;
        
        if (angle < 180) {
			finalAngle = Mathf.Clamp(angle, 0, max);
		} else {
			finalAngle = Mathf.Clamp(angle, 360 + min, 360);
				
		}
        
        return finalAngle;
       
   }
   
	public virtual IEnumerator SetEyelidState(string toState, float speed) {
		// Clearing the flag holds back Update's lid following and Blink until the chosen move
		// ends; a name other than Default or Open only toggles the flag.
		Statics.eyeStateFinished = false;
		
		switch (toState) {
			case "Default":
				yield return StartCoroutine(RotateEyelidsTo(defaultState, speed));
				break;
			case "Open":
				yield return StartCoroutine(RotateEyelidsTo(openState, speed));
				break;
		}
		
		Statics.eyeStateFinished = true;
		
		yield break;
		
	}
	
	public virtual IEnumerator RotateEyelidsTo(EyeState toState, float speed) {
		
		float lerp = 0;
		
		// Start values are captured once so every frame interpolates from them; LerpAngle clamps
		// lerp values past 1.
		float startingRotUp = eyelidUpEulerRot.z;
		float startingRotDown = eyelidDownEulerRot.z;
		
		float startingSlopeUp = eyelidUpEulerRot.x;
		float startingSlopeDown = eyelidDownEulerRot.x;
		
		// Opening clears eyeClosed, which lets Update's following resume once the move has
		// finished.
		eyeClosed = false;
			
		// Stops early on a poke, stopWhiles or a mouth release; follow targets are recomputed
		// every frame against the current eyeball pitch.
		while(!(lerp >= 1) && !eyePoked && !Statics.stopWhiles && !Statics.mouthReleaseSequenceInProgress) {
			lerp += Time.deltaTime * speed;
			
			//eyelid rots up
			if (toState.upperFollow) eyelidUpEulerRot.z = Mathf.LerpAngle(startingRotUp, (-ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z)) + toState.eyelidRots.x, lerp);
			else eyelidUpEulerRot.z = Mathf.LerpAngle(startingRotUp, toState.eyelidRots.x, lerp);
			
			eyelidUpEulerRot.x = Mathf.LerpAngle(startingSlopeUp, toState.eyelidRots.z, lerp);
			
			//eyelid rots down
			if (toState.lowerFollow) eyelidDownEulerRot.z = Mathf.LerpAngle(startingRotDown, ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z) + toState.eyelidRots.y, lerp);
			else eyelidDownEulerRot.z = Mathf.LerpAngle(startingRotDown, toState.eyelidRots.y, lerp);
			
			eyelidDownEulerRot.x = Mathf.LerpAngle(startingSlopeDown, toState.eyelidRots.w, lerp);
			
			yield return null;
		}
		
		// currentState takes the target even when the loop was cut short, so later reopenings aim
		// at it.
		currentState = toState;
		yield break;
	}
	
public virtual IEnumerator Blink(int numberOfBlinks, float blinkingSpeed) {
		// The flag pauses Update's lid following for the whole run.
		Statics.blinking = true;
		
		for(int blinkNo = 1; blinkNo <= numberOfBlinks; blinkNo++) {

			// Each pass closes the eye while a short wiggle runs alongside, then reopens to
			// currentState at the same speed; a pass is skipped while a state move, mouth release
			// or poke is active.
			if (Statics.eyeStateFinished && !Statics.mouthReleaseSequenceInProgress && !eyePoked) {
				StartCoroutine(WiggleEye(3, 0.2f));
				yield return StartCoroutine(CloseEye(blinkingSpeed));
				
			} if (Statics.eyeStateFinished && !Statics.stopWhiles && !Statics.mouthReleaseSequenceInProgress && !eyePoked) yield return StartCoroutine(RotateEyelidsTo(currentState, blinkingSpeed));
			
		}
		
		Statics.blinking = false;
		
		yield break;
	}
		
	public virtual void MoveEyelids(Vector3 moveEyelidVector, float multiplier, float rotationAmt, Vector2 screenDragVector) {
		// Once the eye is poked and stretched, keeps the limiter centred on the eye in x and y and
		// passes the drag to the chosen lid node; on the first call no node is chosen yet, so
		// nothing moves.
		if (eyePoked && eyeStretched) {
			Vector3 limiterPos = limit_Eyes.transform.position;
			limiterPos.x = transform.position.x;
			limiterPos.y = transform.position.y;
			limit_Eyes.transform.position = limiterPos;
			
			stretchedLidScript.MoveNode(moveEyelidVector, multiplier, rotationAmt);
		}
		
		if (!eyeStretched) {

			
			// An upward drag picks the upper lid and any other drag the lower one; the limiter is
			// scaled and its right axis is turned down or up to match.
			if (screenDragVector.y > 0) {
				stretchedLidScript = eyelidStretchUpScript;
				limit_Eyes.transform.localScale = Vector3.one * upperLimiterScale;
				
				Vector3 limiterPos = limit_Eyes.transform.position;
				limiterPos.x = transform.position.x;
				limiterPos.y = transform.position.y;
				limit_Eyes.transform.position = limiterPos;
					limit_Eyes.transform.right = -Vector3.up;
				
			} else if (screenDragVector.y <= 0) {
				stretchedLidScript = eyelidStretchDownScript;
				limit_Eyes.transform.localScale = Vector3.one * lowerLimiterScale;
				
				Vector3 limiterPos = limit_Eyes.transform.position;
				limiterPos.x = transform.position.x;
				limiterPos.y = transform.position.y;
				limit_Eyes.transform.position = limiterPos;
				
				limit_Eyes.transform.right = Vector3.up;
			}
			
			eyeStretched = true;
		}
	}
		
		public virtual void ReleaseEyeStretch(float speed) {
			if (eyePoked && eyeStretched) {
			
			// Hands the release to the chosen lid node and wiggles the eye; nothing happens unless
			// both flags are set.
			StartCoroutine(stretchedLidScript.ReleaseEyeStretch(speed));
			StartCoroutine(WiggleEye(2, 0.7f));
			}
		}
	
	public virtual void PokeEye(float pokingSpeed) {
		// Pitch varies by up to ten percent for either sound.
		float pitch = Random.Range(0.9f, 1.1f);
		
		// Toggles state: the first poke closes the eye and raises the shared poked count, and the
		// next poke reopens to currentState and lowers the count.
		if (!eyePoked) {
				SoundManager.PlaySFX(SoundManager.Load("Oi" + Statics.monsterAudioDef), 1, pitch);
			
			StartCoroutine(CloseEye(pokingSpeed));
			eyePoked = true;
			Statics.pokedEyes++;
		} else {
			
				var rand = Random.Range(1, 3); // returns 1 or 2
				if (rand == 1) SoundManager.PlaySFX(SoundManager.Load("popup_open_01_unpoke"), 1, pitch);
				else SoundManager.PlaySFX(SoundManager.Load("popup_open_02_unpoke"), 1, pitch);
			
			eyePoked = false;
			StartCoroutine(RotateEyelidsTo(currentState, pokingSpeed));
			Statics.pokedEyes--;
	}
}    
	//closes eye
   public virtual IEnumerator CloseEye(float closeSpeed) {
   		//reset the eyelid nodes
   		
   	  ((Node)eyelidStretcherUp.GetComponent(typeof(Node))).SetOriginalPos();
	  ((Node)eyelidStretcherDown.GetComponent(typeof(Node))).SetOriginalPos();
   
   	
   		// eyeClosing blocks Update's lid following while the lids close.
   		eyeClosing = true;
   		
   		float lerp = 0;
   		
		float startingRotUp = eyelidUpEulerRot.z;
		float startingRotDown = eyelidDownEulerRot.z;
   		      
       float startingSlopeUp = eyelidUpEulerRot.x;
       float startingSlopeDown = eyelidDownEulerRot.x;
   
          while(!(lerp >= 1) && !Statics.stopWhiles){
          
          lerp += Time.deltaTime * closeSpeed;
          
          
          // Closed pose: upper rotation 180, lower rotation 0, and both slopes flat at 0.
          eyelidUpEulerRot.z = Mathf.LerpAngle(startingRotUp, 180, lerp);
          eyelidUpEulerRot.x = Mathf.LerpAngle(startingSlopeUp, 0, lerp);

          eyelidDownEulerRot.z = Mathf.LerpAngle(startingRotDown, 0, lerp);
          eyelidDownEulerRot.x = Mathf.LerpAngle(startingSlopeDown, 0, lerp);

			yield return null;
		}
		eyeClosing = false;
		// eyeClosed stays set, keeping following off, until RotateEyelidsTo opens the eye.
		eyeClosed = true;
		
		yield break;
	}
	
	public virtual void SetVars() {
		// Must run before MoveEyelids or ReleaseEyeStretch, which use these node references; each
		// node also gets this eye as its owner.
		eyelidStretchUpScript = (Node)eyelidStretcherUp.GetComponent(typeof(Node));
		eyelidStretchDownScript = (Node)eyelidStretcherDown.GetComponent(typeof(Node));
		
		eyelidStretchUpScript.myEye = this;
		eyelidStretchDownScript.myEye = this;
	}   
   
	
}
