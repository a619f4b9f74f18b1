/*
 * Turns a single pointer (the first touch, or the left mouse button in DoClicks) into grab, drag,
 * release, camera-rotation and menu bug-chaining actions, driven by raycasts against layer masks
 * built in SetVars. Update forwards touch phases to a down/held/release trio only while
 * Statics.inputEnabled is set and Statics.canControl is zero. The in-game trio uses the main
 * camera and the storage trio uses nguiCam. OnClickDown records the picked object, its start
 * positions and a limiter collider. OnClickHeld reads those to clamp node drags inside the
 * limiter, animate nodes or rotate the camera, and OnClickRelease hands off to MonsterController
 * and clears the state. The shared RaycastHit field, clickSequenceInProgress and several Statics
 * flags carry state between these calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class InputController : MonoBehaviour
{
	
	/// <summary>
	/// Object picked on press. It stays set for the whole sequence unless a branch nulls it (bug
	/// tap, swipe-to-rotate) so that later held and release steps do nothing with it.
	/// </summary>
	public GameObject clickedObj;
	
	/// <summary>
	/// Reset to 0 on every successful pick and in ResetVars; no other shown code reads it.
	/// </summary>
	public float touchDistance;
	
	public GameObject localInputPlane;

	
	/// <summary>
	/// Screen-space distance in pixels from the press point that must be exceeded before a hold
	/// counts as dragging.
	/// </summary>
	public float swipeScreenLimit;
	
	/// <summary>
	/// Scales the drag distance into extra depth: the drag target's z is lowered by deltaZ times
	/// this value.
	/// </summary>
	public float toFrontModifier;
	
	public GameObject limit_Mouth;
	
	public GameObject limit_Eyes;
	
	public GameObject limit_Eyes_Small;
	
	public GameObject limit_Polyps;
	
	public GameObject limit_Toes;
	
	/// <summary>
	/// While true, held and release events are dropped; only a new press (or InputReady) clears it.
	/// </summary>
	private bool ignoreInputHoldAndRelease = true;
	
	private MonsterController monsterController;
	
	/// <summary>
	/// Union of every in-game pickable layer, used for presses outside bug hunts.
	/// </summary>
	private int rCastMask;
	
	private int inputMask;
	
	private int bugMask;
	
	private int guiBugMask;
	
	private int localInputMask;
	
	private bool clickedAtGUI;
	
	/// <summary>
	/// Shared across methods: every Physics.Raycast here overwrites it, and the tongue and
	/// mouth-closer drag branches read its point without casting again, so they use whatever the
	/// last cast stored.
	/// </summary>
	private RaycastHit hit;
	
	private Vector2 clickStartPos;
	
	private Vector3 clickedOffset;
	
	private bool dragging;
	
	/// <summary>
	/// Press positions in world XY; initialClickedObjPos is the reference from which drag depth
	/// (deltaZ) is measured.
	/// </summary>
	private Vector2 initialHit;
	
	private Vector2 initialClickedObjPos;
	
	/// <summary>
	/// Index of the grabbed node within the MonsterController list that matches its layer (lips,
	/// eyes, polyps or toes). It is -1 if not found.
	/// </summary>
	private int clickedIndex;
	
	/// <summary>
	/// World position of the node at press time; for eyes it is replaced by the limiter position
	/// while dragging.
	/// </summary>
	private Vector3 originalNodePos;
	
	/// <summary>
	/// Pointer position from the previous held event, giving per-event movement for animation and
	/// camera rotation.
	/// </summary>
	private Vector2 screenHeldLastTimeAt;
	
	/// <summary>
	/// Limiter collider chosen on press; its collider is enabled so drag casts can hit it, and
	/// release disables all of them.
	/// </summary>
	private GameObject limiter;
	
	private Vector3 clickedObjInitPos;
	
	/// <summary>
	/// True from a press until release or until Update sees input disabled; held and release logic
	/// is skipped without it.
	/// </summary>
	private bool clickSequenceInProgress;

	public Camera nguiCam;
	public GameObject gameplayObj;
	/// <summary>
	/// Tail of the current menu bug chain; new bugs must be grid neighbours of it.
	/// </summary>
	private Bug lastConnectedBug;
	/// <summary>
	/// Menu bug chain in connection order; the last entry matches lastConnectedBug.
	/// </summary>
	public List<GameObject> connectedBugs = new List<GameObject>();

	public UIDragScrollView scrollCollider;
	public ParticleSystem fingerParticles;

	/// <summary>
	/// Placeholder value until SetVars replaces it with the InputBlocker and Belly layers.
	/// </summary>
	private int bellyMask = 1;

    // Use this for initialization
    public virtual void Start() 
	{	
		// SetVars decrements Statics.canControl through ResetVars and InputReady increments it
		// again, so startup leaves the counter where it was while filling fields and masks first.
		SetVars();
		InputReady();
	}
	
	public virtual void ResetVars() 
	{	
		// Decrements without a matching increment. If the counter was 0 it becomes -1, and Update
		// stops dispatching input until something brings it back to 0.
		Statics.canControl--;
		clickedObj = null;
		touchDistance = 0;
		dragging = false;
	}

    public virtual void SetVars() 
	{	
		// Also performs the canControl decrement, so SetVars must be paired with InputReady.
		ResetVars();
		
		// Scene objects are found by name; any missing one stays null and later dereferences of it
		// fail.
		gameplayObj = GameObject.Find("__Gameplay");
		
		localInputPlane = GameObject.Find("LocalInputPlane");
		
		GameObject monsterObj = GameObject.Find("__MonsterController");
		if(monsterObj)
			monsterController = (MonsterController)monsterObj.GetComponent(typeof(MonsterController));
		
		limit_Mouth = GameObject.Find("Limit_Mouth");
		limit_Eyes = GameObject.Find("Limit_Eyes_L");
		limit_Eyes_Small = GameObject.Find("Limit_Eyes_S");
		limit_Polyps = GameObject.Find("Limit_Polyps");
		limit_Toes = GameObject.Find("Limit_Toes");
		
		// Each mask is one bit per layer index, so, for example, layer 9 gives 1 << 9 = 512. The
		// unions below are ORs of these bits.
		int mouthMask = 1 << (int)Layers.Mouth;
		int eyeMask	= 1 << (int)Layers.Eyes;
		int podestMask = 1 << (int)Layers.Podest;
		int feetReturnerMask = 1 << (int)Layers.FeetReturner;
		int animNodeMask = 1 << (int)Layers.AnimNode;
		int headMask = 1 << (int)Layers.Head;
		int polypsMask = 1 << (int)Layers.Polyps;
		int inputBlockerMask = 1 << (int)Layers.InputBlocker;
		int footSearchMask = 1 << (int)Layers.FootSearch;
		int mouthCloserMask = 1 << (int)Layers.MouthCloser;
		int toesMask = 1 << (int)Layers.Toes;
		int bellyLayerMask = 1 << (int)Layers.Belly;

		// InputBlocker is included so a blocker in front of the belly stops the belly from being
		// reached by the ray.
		bellyMask = inputBlockerMask | bellyLayerMask;
		
		bugMask = 1 << (int)Layers.Bugs;
		guiBugMask = 1 << (int)Layers.GuiBugs;
		
		rCastMask = mouthMask | eyeMask | podestMask | feetReturnerMask | 
			animNodeMask | headMask | polypsMask | inputBlockerMask | footSearchMask | mouthCloserMask | toesMask | bellyMask;
		
		inputMask = 1 << (int)Layers.InputPln;
		localInputMask = 1 << (int)Layers.LocalInput;
		
		clickedObj = null;
		touchDistance = 0;
	}
	
	public virtual void InputReady() 
	{	
		// Counterpart of the decrement in ResetVars; canControl must return to exactly 0 for
		// Update to process input.
		Statics.canControl++;
		ignoreInputHoldAndRelease = false;
	}
	
	public virtual void BreakInput() 
	{	
		// Set before the synthetic release so any further held or release events from the same
		// physical press are ignored until a new press arrives.
		ignoreInputHoldAndRelease = true;
		
		// Ends the current sequence at the current mouse position through the matching release
		// handler; the release handlers themselves do not check ignoreInputHoldAndRelease.
		if(!Statics.atBugsMenu)
			OnClickRelease(Input.mousePosition);
		else
			OnClickReleaseStorage(Input.mousePosition);
	}
	
	public virtual void OnApplicationPause(bool paused) 
	{
		if(paused)
		{
			// Releasing on pause keeps grabs, limiters and chains from staying active across the
			// pause.
			BreakInput();
		}
	}

    // Update is called once per frame
    public virtual void Update() 
    {
        // The else branch runs whenever this condition is false. It abandons any active sequence
        // without calling a release handler, so MonsterController gets no ReleaseNode and limiter
        // colliders keep their state.
        if (Statics.inputEnabled && Statics.canControl == 0)
            DoTouches();
        else if (!Statics.inputEnabled || Statics.canControl != 0)
            if (clickedObj != null)
            {
                clickedObj = null;
                clickSequenceInProgress = false;
                connectedBugs.Clear();
            }
            else if (!Statics.inputEnabled || Statics.canControl != 0)
            {
                clickSequenceInProgress = false;
                connectedBugs.Clear();
            }
    }
	
	public virtual void DoClicks() 
	{
        // Mouse counterpart of DoTouches with the same routing rules: a press over a GUI widget
        // outside the bugs menu only sets clickedAtGUI, which suppresses in-game hold handling
        // until release.
        if (Input.GetMouseButtonDown (0))
        {
            if (!Statics.atBugsMenu && UICamera.hoveredObject == null)
                OnClickDown(Input.mousePosition);
            else if (Statics.atBugsMenu)
                OnClickDownStorage(Input.mousePosition);
            else if (!Statics.atBugsMenu && UICamera.hoveredObject != null)
                clickedAtGUI = true;
        }
        else if (Input.GetMouseButton (0) && !ignoreInputHoldAndRelease)
        {
            if (!Statics.atBugsMenu && !clickedAtGUI)
                OnClickHeld(Input.mousePosition);
            else if (Statics.atBugsMenu)
                OnClickHeldStorage(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp (0) && !ignoreInputHoldAndRelease)
        {
            if (!Statics.atBugsMenu)
                OnClickRelease(Input.mousePosition);
            else
                OnClickReleaseStorage(Input.mousePosition);
        }
	}
	
    public virtual void DoTouches()
    {
        // Only the first touch is read; extra fingers are ignored.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            UnityEngine.TouchPhase phase = touch.phase;
            if (phase == UnityEngine.TouchPhase.Began)
            {
                // UICamera.hoveredObject being non-null means the touch started over a GUI widget,
                // so the world press is skipped outside the bugs menu.
                if (!Statics.atBugsMenu && UICamera.hoveredObject == null)
                    OnClickDown(touch.position);
                else if (Statics.atBugsMenu)
                    OnClickDownStorage(touch.position);
                else if (!Statics.atBugsMenu && UICamera.hoveredObject != null)
                    clickedAtGUI = true;
            }
            else if (phase == UnityEngine.TouchPhase.Stationary)
            {
                // Stationary and Moved are handled the same way, so a motionless finger still
                // reaches OnClickHeld every frame.
                if (!ignoreInputHoldAndRelease)
                    if (!Statics.atBugsMenu && !clickedAtGUI)
                        OnClickHeld(touch.position);
                    else if (Statics.atBugsMenu)
                        OnClickHeldStorage(touch.position);
            }
            else if (phase == UnityEngine.TouchPhase.Moved)
            {
                if (!ignoreInputHoldAndRelease)
                    if (!Statics.atBugsMenu && !clickedAtGUI)
                        OnClickHeld(touch.position);
                    else if (Statics.atBugsMenu)
                        OnClickHeldStorage(touch.position);
            }
            else if (phase == UnityEngine.TouchPhase.Ended || phase == UnityEngine.TouchPhase.Canceled)
            {
                // Canceled is treated as a normal release so the grab is always finished.
                if (!ignoreInputHoldAndRelease)
                    if (!Statics.atBugsMenu)
                        OnClickRelease(touch.position);
                    else
                        OnClickReleaseStorage(touch.position);
            }
            else
            {
            }
        }
    }
	
	// ------------------------------------
	// INGAME INPUT
	
	public virtual void OnClickDown(Vector2 clickedAt) 
	{	
		// Clears any earlier BreakInput so this press's held and release events are processed.
		ignoreInputHoldAndRelease = false;
		
		if (!Camera.main)
			return;
		
		clickSequenceInProgress = true;
		
		screenHeldLastTimeAt = clickedAt;
		dragging = false;
		clickedObj = null;
		clickStartPos = clickedAt;
		Statics.dragTriggered = false;
		
		Vector3 limiterDirection = new Vector3();
		Vector3 vector = new Vector3();
		
		Ray ray;
		
		int raycastMask;
		
		ray = Camera.main.ScreenPointToRay(clickedAt);
		
		// During a bug hunt only the Bugs layer is pickable; otherwise any layer in rCastMask.
		// Casts stop at 100 units.
		if(Statics.bugHunt ==0)
			raycastMask=rCastMask;
		else
			raycastMask=bugMask;
		
		if(Physics.Raycast (ray, out hit, 100, raycastMask))
		{
			touchDistance = 0;
			clickedObj = hit.collider.gameObject;
		}

        // Returns before monsterController.Clicked, so the cancelling tap is not reported as a
        // click. BreakInput's synthetic release then runs with clickedObj already null.
        if (Statics.playingLaughAnimation && clickedObj != null && clickedObj.layer == (int)Layers.AnimNode)// clicking an animated node during the laugh animation cancels the laugh.
        {
            Statics.stopFullAnimation = true;
            clickedObj = null;
            BreakInput();
            Statics.pauseBehaviours = false;
            return;
        }

		// Reports every pick before the layer-specific handling below.
		if(clickedObj != null)		
			monsterController.Clicked(clickedObj);
		
		if(Statics.playingLaughAnimation)
		{
			if(clickedObj != null)
			{
				if(clickedObj.layer == (int)Layers.Eyes)     			// Eye		
					Statics.stopFullAnimation = true;
				else if(clickedObj.layer == (int)Layers.Mouth) 				// Mouth	
					Statics.stopFullAnimation = true;
				else if(clickedObj.layer == (int)Layers.FootSearch || clickedObj.layer == (int)Layers.Head)			// FeetReturnerClickableScene Head 	
					Statics.stopFullAnimation = true;
			}
		}
				
		if(clickedObj != null)
		{
			// Moves the gameplay object to the picked object's depth while its collider is active,
			// so later casts and limiter placement work at that z.
			if(gameplayObj.collider.enabled)
			{
				gameplayObj.transform.position = gameplayObj.transform.position.WithZ(clickedObj.transform.position.z);
				
			}
			
			if(clickedObj.layer == (int)Layers.Mouth) // Mouth
			{
				clickedObjInitPos = clickedObj.transform.position;
				
				limit_Mouth.collider.enabled = true;
					limiter = limit_Mouth;
				
				// Limiter is centred on the node in XY at the gameplay depth; WithX/WithY/WithZ
				// return modified copies, so each result must be assigned back to position.
				limit_Mouth.transform.position = limit_Mouth.transform.position.WithX(clickedObj.transform.position.x);
				limit_Mouth.transform.position = limit_Mouth.transform.position.WithY(clickedObj.transform.position.y);
				limit_Mouth.transform.position = limit_Mouth.transform.position.WithZ(gameplayObj.transform.position.z);
				
                // Direction from gameplay centre to node, flattened to XY. The limiter's right
                // axis points the opposite way, toward the centre; a node at (2,0) with centre at
                // (0,0) gives right = (-1,0,0).
                vector = clickedObj.transform.position - gameplayObj.transform.position;
                limiterDirection = new Vector3(vector.x, vector.y, 0);
				
				limit_Mouth.transform.right = -limiterDirection.normalized;
				
				Statics.clickedNode = true;
				
				// The node's own position is kept as the base for DragNode during the hold.
				clickedIndex = monsterController.lipsNodes.IndexOf(clickedObj.transform);
				originalNodePos = clickedObj.transform.position;
			}
			else if(clickedObj.layer == (int)Layers.Eyes) // Eye
			{
				if(gameplayObj.collider.enabled)
				{
					// Eye drags use a fixed gameplay depth instead of the node's depth.
					gameplayObj.transform.position = gameplayObj.transform.position.WithZ(-1.68f);
				}
				
				clickedObjInitPos = clickedObj.transform.position;

                limit_Eyes.collider.enabled = true;
					limiter = limit_Eyes;
				
				limit_Eyes.transform.position = limit_Eyes.transform.position.WithX(clickedObj.transform.position.x);
				// Eye limiter sits 1.5 units above the eye and is aligned with the gameplay
				// object's up axis.
				limit_Eyes.transform.position = limit_Eyes.transform.position.WithY((clickedObj.transform.position.y + 1.5f));
				limit_Eyes.transform.position = limit_Eyes.transform.position.WithZ(gameplayObj.transform.position.z);
				
				limit_Eyes.transform.right = gameplayObj.transform.up;
								
				Statics.clickedNode = true;
				
				clickedIndex = monsterController.eyeScripts.IndexOf((Eye)clickedObj.GetComponent(typeof(Eye)));
				originalNodePos = clickedObj.transform.position;
			}
			else if(clickedObj.layer == (int)Layers.Polyps || clickedObj.layer == (int)Layers.Toes) // Polyps, Toes
			{
				// The local input plane is moved onto the node; OnClickHeld falls back to it when
				// a cast misses the input plane.
				localInputPlane.transform.position = clickedObj.transform.position;
				
				clickedObjInitPos = clickedObj.transform.position;
                
				if(clickedObj.layer == (int)Layers.Polyps)				// Polyp
					limiter = limit_Polyps;
				else if(clickedObj.layer == (int)Layers.Toes) 		// Toes
					limiter = limit_Toes;
				
				limiter.collider.enabled = true;
				
				limiter.transform.position = limiter.transform.position.WithX(clickedObj.transform.position.x);
				limiter.transform.position = limiter.transform.position.WithY(clickedObj.transform.position.y);
				limiter.transform.position = limiter.transform.position.WithZ(clickedObj.transform.position.z);
				
				// The limiter first copies the plane's orientation; polyps then get an extra
				// in-plane twist below.
				limiter.transform.rotation = localInputPlane.transform.rotation;
				
				if(clickedObj.layer == (int)Layers.Polyps)		// Polyp
				{
					// The polyp's backward axis projected onto the plane gives the direction its
					// limiter should face. The signed angle from the plane's up to it (sign taken
					// from cross.y) becomes a rotation about local z.
					limiterDirection = ProjectVectorOnPlane(localInputPlane.transform.forward, -clickedObj.transform.forward);
					
					var deltaAngle = Vector3.Angle(localInputPlane.transform.up, limiterDirection);
					
					Vector3 cross = Vector3.Cross(localInputPlane.transform.up, limiterDirection);
					
					Quaternion deltaRotation = new Quaternion();
					
					if(cross.y >= 0){
						deltaRotation = Quaternion.Euler(0,0,-deltaAngle);
					} else {
						deltaRotation = Quaternion.Euler(0,0,deltaAngle);
					}
					
					limiter.transform.rotation = limiter.transform.rotation * deltaRotation;
				}
				
				Statics.clickedNode = true;
				
				// IndexOf returns -1 when the transform is not in the list, and DragNode then
				// receives -1.
				if(clickedObj.layer == (int)Layers.Polyps)				// Polyps
					clickedIndex = monsterController.polyps.IndexOf(clickedObj.transform);
				else if(clickedObj.layer == (int)Layers.Toes)			// Toes
					clickedIndex = monsterController.toes.IndexOf(clickedObj.transform);
				
				originalNodePos = clickedObj.transform.position;
			}
            else if (clickedObj.layer == (int)Layers.Bugs)	// hider clicked
            {
                HideAndSeek hideAndSeek = (HideAndSeek)gameplayObj.GetComponent(typeof(HideAndSeek));
                hideAndSeek.BugTapped(clickedObj);
                // Cleared so a tapped bug is not dragged or released.
                clickedObj = null;
            }
			else if(clickedObj.layer == (int)Layers.Podest || clickedObj.layer == (int)Layers.FeetReturner)	// Head or FeetReturnerClickableScene
			{
				// Pressing the head podest or feet returner starts camera rotation; horizontal
				// movement drives it in OnClickHeld.
				Statics.rotateCam = true;
			}
			else if (clickedObj.layer == (int)Layers.AnimNode)	// AnimNode
			{
				Statics.animatingNode = true;
			}
			else if (clickedObj.layer == (int)Layers.Belly)	// Laughable - head laughing
            {
                if (!Statics.playingLaughAnimation)
                {
                    monsterController.DoLaugh();
                }
			}
			
			
			// Re-cast with the same ray to record the press point and the node's XY position,
			// skipped when rotating the camera. The hide-and-seek tap already nulled clickedObj,
			// so it skips this too.
			if(clickedObj && Physics.Raycast (ray, out hit, 100, raycastMask) && !Statics.rotateCam)
			{
				
				initialHit = new Vector2(hit.point.x, hit.point.y);
				initialClickedObjPos = new Vector2(clickedObj.transform.position.x, clickedObj.transform.position.y);
				
				// Depth is dropped so the offset is purely in screen-aligned XY.
				clickedOffset = hit.point - clickedObj.transform.position;
				clickedOffset.z = 0;
			}
			
		}
		
	}
	
	public virtual void OnClickHeld(Vector2 holdAt) 
	{	
		if(clickSequenceInProgress)
		{
			// deltaMoved is movement since the previous held event; vector is the total since the
			// press.
			Vector2 deltaMoved = holdAt - screenHeldLastTimeAt;
			screenHeldLastTimeAt = holdAt;
			
			Vector2 vector = holdAt - clickStartPos;
			float deltaDis = vector.magnitude;
			
			// Dragging switches on once per sequence, on the first event beyond swipeScreenLimit.
			// A mostly horizontal start can then turn the grab into camera rotation through
			// CheckHorizontalSwipe.
			if(deltaDis > swipeScreenLimit && !dragging)
			{	
				dragging = true;
				
				if(clickedObj != null && clickedObj.layer != (int)Layers.Belly)
				{	CheckHorizontalSwipe(Mathf.Abs(vector.y));	}
			}
			
			// Node drag clamped by a limiter at the gameplay depth (mouth, eyes and other nodes
			// while the gameplay collider is enabled).
			if(clickedObj != null && Statics.clickedNode && gameplayObj.collider.enabled)
			{
				Ray ray = Camera.main.ScreenPointToRay(holdAt);
				
				if(Physics.Raycast(ray, out hit, 100, inputMask) && dragging)
				{
					// deltaZ is the XY distance from the node's press position to the pointer hit
					// and is used as a depth push. For example, node at (0,0) and hit at (0.3,0.4)
					// give deltaZ = 0.5.
					float deltaZ = (initialClickedObjPos - new Vector2(hit.point.x, hit.point.y)).magnitude;
					hit.point = hit.point.WithZ(gameplayObj.transform.position.z);
					
					// A hit on a "Limit"-tagged collider means the pointer is still inside the
					// limiter, so the hit point is used directly.
					if(hit.collider.gameObject.tag == "Limit")
					{
						if(clickedObj.layer == (int)Layers.Mouth) // updates gameplay z when mouth
						{
							// The mouth pulls the gameplay object and limiter back from the node's
							// original depth by deltaZ, so further drags read deeper.
							gameplayObj.transform.position = gameplayObj.transform.position.WithZ(originalNodePos.z - deltaZ);
							
							limiter.transform.position = limiter.transform.position.WithZ(originalNodePos.z - deltaZ);

							hit.point = hit.point.WithZ(gameplayObj.transform.position.z);
						}
						else if(clickedObj.layer == (int)Layers.Eyes) // updates poi z when eyes
						{
							limiter.transform.position = limiter.transform.position.WithZ(gameplayObj.transform.position.z);							
							originalNodePos = limiter.transform.position;
						}
						
						// The target is pushed toward the camera side by deltaZ·toFrontModifier.
						// With deltaZ 0.5 and modifier 2, z drops by 1.
						monsterController.DragNode(clickedObj, clickedIndex, originalNodePos, hit.point - new Vector3(0,0,deltaZ*toFrontModifier), deltaZ, vector);
					}
					else
					{		
						Vector3 limiterCenter = new Vector3();
						Vector3 direction = new Vector3();
						
						// The pointer is outside the limiter. A ray from the hit point back toward
						// the limiter centre finds the limiter surface, which clamps the target
						// onto that boundary.
						limiterCenter = new Vector3(limiter.transform.position.x, limiter.transform.position.y, gameplayObj.transform.position.z);
						
						direction = hit.point - limiterCenter;
						
						ray = new Ray(hit.point - new Vector3(0,0,0), -direction);
						
						if(Physics.Raycast(ray, out hit, 100, inputMask))
						{
							hit.point = hit.point.WithZ(gameplayObj.transform.position.z);
							
							deltaZ = (initialClickedObjPos - new Vector2(hit.point.x, hit.point.y)).magnitude;
							
							if(clickedObj.layer == (int)Layers.Mouth) // updates gameplay z when mouth
							{
								gameplayObj.transform.position = gameplayObj.transform.position.WithZ(originalNodePos.z - deltaZ);
								
								limiter.transform.position = limiter.transform.position.WithZ(originalNodePos.z - deltaZ);
							}
							else if(clickedObj.layer == (int)Layers.Eyes) // updates poi z when eyes
							{
								limiter.transform.position = limiter.transform.position.WithZ(gameplayObj.transform.position.z);
								originalNodePos = limiter.transform.position;
							}
							
							monsterController.DragNode(clickedObj, clickedIndex, originalNodePos, hit.point - new Vector3(0,0,deltaZ*toFrontModifier), deltaZ, vector);
						}
					}
				}
			}
			else if(clickedObj != null && Statics.clickedNode && !gameplayObj.collider.enabled)
			{
				// Node drag without the gameplay collider: the input plane is used directly, with
				// the local plane as a fallback that is then clamped toward the limiter.
				Ray ray = Camera.main.ScreenPointToRay(holdAt);
				
				if(dragging)
				{
					float deltaZ = 0;
					
					if(Physics.Raycast(ray, out hit, 100, inputMask))
					{
						deltaZ = (initialClickedObjPos - new Vector2(hit.point.x, hit.point.y)).magnitude;
						
						monsterController.DragNode(clickedObj, clickedIndex, originalNodePos, hit.point, deltaZ, vector);
					}
					else if(Physics.Raycast(ray, out hit, 100, localInputMask))
					{
						deltaZ = (initialClickedObjPos - new Vector2(hit.point.x, hit.point.y)).magnitude;
						
						Vector3 limiterCenter = new Vector3();
						Vector3 direction = new Vector3();
						
						limiterCenter = new Vector3(limiter.transform.position.x, limiter.transform.position.y, limiter.transform.position.z);
						
						direction = hit.point - limiterCenter;
						
						// Casting from the local-plane hit toward the limiter centre lands on the
						// limiter's edge.
						ray = new Ray(hit.point, -direction);
						
						if(Physics.Raycast(ray, out hit, 100, inputMask)) 
						{
							deltaZ = (initialClickedObjPos - new Vector2(hit.point.x, hit.point.y)).magnitude;
							monsterController.DragNode(clickedObj, clickedIndex, originalNodePos, hit.point, deltaZ, vector);
						}
					}
				}	
			}			
			
			else if(clickedObj != null && dragging && Statics.animatingNode) {
				// Tongue: dragging up (screen y grows upward) animates it, while dragging down
				// re-grabs the nearest lip node and ends the animation mode.
				if(clickedObj.tag == "Tongue") {
					if(vector.y >= 0) {
						// Movement is scaled by screen width, so 10 pixels up on a 1000-pixel-wide
						// screen gives 0.01.
						monsterController.AnimateNode((AnimatedNode)clickedObj.GetComponent(typeof(AnimatedNode)),(1f/Screen.width)*1f*deltaMoved.y);
					} else {
						// Uses the stored hit point from the last cast, not the current pointer
						// position.
						DragClosestLipsNode(hit.point);
						Statics.animatingNode = false;
					}
				}else {
					monsterController.AnimateNode((AnimatedNode)clickedObj.GetComponent(typeof(AnimatedNode)),(1f/Screen.width)*1f*deltaMoved.y);	
				}
			}	
			// comando de mouth fechar lips, pra nao precisar clicar nela.
			else if(clickedObj != null && dragging && clickedObj.layer == (int)Layers.MouthCloser)
			{
				DragClosestLipsNode(hit.point);
			}
            // comando para dar trigger de animações no corpo
			else if(clickedObj != null && dragging && clickedObj.layer == (int)Layers.Belly && !Statics.playingLaughAnimation)
			{
				monsterController.DoLaugh();
			}
            //Comando de rotate da camera
			else if(Statics.rotateCam)
			{
				// Horizontal movement since the last event, normalised by screen width, drives
				// rotation. CamInputHorizontal is reset to 0 on release.
				Statics.CamInputHorizontal = (1f/Screen.width)*1f*deltaMoved.x;
				Statics.camAtDefaultPos = false;				
			}

            else if (Statics.bugHunt == 0)
            {
                // With nothing grabbed or only an input blocker, each held event re-tries the
                // belly through OnClickCheckBelly.
                if ((clickedObj == null) || (clickedObj != null && clickedObj.layer == (int)Layers.InputBlocker))
                {
                    OnClickCheckBelly(holdAt);
                }
            }
		}
        else if (Statics.bugHunt == 0)
        {
            // A hold with no active sequence starts one on the belly.
            OnClickCheckBelly(holdAt);
        }
	}

    /// <summary>
    /// Works like OnClickDown restricted to bellyMask. It restarts the sequence (start position,
    /// dragging, clickedObj) at this point, so held calls that land here keep resetting the swipe
    /// origin.
    /// </summary>
    public virtual void OnClickCheckBelly(Vector2 clickedAt)
    {
        ignoreInputHoldAndRelease = false;
		
		if (!Camera.main)
			return;
		
		clickSequenceInProgress = true;
		
		screenHeldLastTimeAt = clickedAt;
		dragging = false;
		clickedObj = null;
		clickStartPos = clickedAt;
		Statics.dragTriggered = false;
		
		Ray ray;
		
		ray = Camera.main.ScreenPointToRay(clickedAt);
		
		// A hit on the InputBlocker layer is also reported to Clicked but does not trigger a
		// laugh.
		if(Physics.Raycast (ray, out hit, 100, bellyMask))
		{
			touchDistance = 0;
			clickedObj = hit.collider.gameObject;
			monsterController.Clicked(clickedObj);
		}
				
		if(clickedObj != null)
		{
			if(gameplayObj.collider.enabled)
			{
				gameplayObj.transform.position = gameplayObj.transform.position.WithZ(clickedObj.transform.position.z);
			}
			
			if (clickedObj.layer == (int)Layers.Belly)	// Laughable - head laughing
            {
                if (!Statics.playingLaughAnimation)
                {
                    monsterController.DoLaugh();
                }
			}
			
		}
    }

	
	public virtual void OnClickRelease(Vector2 releasedAt) 
	{	
		Statics.draggingBug = false;
		clickedAtGUI = false;
		
		if(clickSequenceInProgress)
		{
			// Release distance as a fraction of screen width: 300 pixels on a 1200-pixel screen
			// gives 0.25.
			float deltaDis = (releasedAt - clickStartPos).magnitude/(Screen.width*1f);
			
			// Camera reset
			if(Statics.rotateCam)
			{
				Statics.rotateCam = false;
				Statics.CamInputHorizontal = 0;
				
				// A finished camera rotation completes whichever rotation tutorial step the
				// tutorial panel is showing.
				if(Statics.tutorialActive)
				{
					GUI_AllTutorials gui = (GUI_AllTutorials)GameObject.Find("Panel_Tutorial").GetComponent(typeof(GUI_AllTutorials));
					if(gui.currentTut == gui.tutMain)
						((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneTrunkTut();
					else if(gui.currentTut == gui.tutFootL)
						((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneFootTrunkLTut();
					else if(gui.currentTut == gui.tutFootR)
						((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneFootTrunkRTut();
					else if(gui.currentTut == gui.tutHead)
						((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneHeadRotTut();
				}
			}
			
			// Every limiter collider is disabled, not only the active one, so none remains
			// pickable after a node release.
			if(clickedObj != null && Statics.clickedNode)
			{	
				monsterController.ReleaseNode(clickedObj, dragging, deltaDis);
				
				limit_Mouth.collider.enabled = false;
				limit_Eyes.collider.enabled = false;		
				limit_Eyes_Small.collider.enabled = false;
				limit_Polyps.collider.enabled = false;				
				limit_Toes.collider.enabled = false;
				
				Statics.clickedNode = false;
			}
			
			if(clickedObj != null && Statics.animatingNode)
			{	
				monsterController.ReleaseNode(clickedObj, dragging, deltaDis);
			}
			//nao use touchdistance para diferenciar o drag, use dragging que eh powerapp.
			if(clickedObj != null && clickedObj.layer == (int)Layers.Head) 
			{	StartCoroutine(monsterController.GoToHeadSearch());}
			else if(clickedObj != null && !dragging && clickedObj.layer == (int)Layers.Podest && Statics.headSearchMode) 			// HEAD
			{
				if(Statics.canExitPolyps == 0)
					StartCoroutine(monsterController.GoToDefaultSearch(true));
			}
			else if(clickedObj != null && !dragging && clickedObj.layer == (int)Layers.FeetReturner && Statics.feetSearchMode) 	// SCENE FEET
			{	StartCoroutine(monsterController.GoToDefaultSearch(true));	}
			else if(clickedObj != null && clickedObj.layer == (int)Layers.FootSearch)		// RETURNER FEET
			{	
				// The foot-search collider toggles: it enters foot search for that foot, or
				// returns to default when already in foot mode.
				if(!Statics.feetSearchMode)
					StartCoroutine(monsterController.GoToFootSearch((FootInfo)clickedObj.GetComponent(typeof(FootInfo))));
				else
					StartCoroutine(monsterController.GoToDefaultSearch(true));
			}
			else if(clickedObj != null && clickedObj.layer == (int)Layers.MouthCloser)		// Lips Collider
			{
				monsterController.ReleaseNode(clickedObj, dragging, deltaDis);
			}
			
			// Gameplay depth returns to 0 after every sequence, undoing depth changes made during
			// the press and hold.
			gameplayObj.transform.position = gameplayObj.transform.position.WithZ(0);
			dragging = false;
		}
		
		clickSequenceInProgress = false;
	}
	
	
	// ------------------------------------
	// MENU INPUT
	
	public virtual void OnClickDownStorage(Vector2 clickedAt) 
	{	
		// Menu press: picks a GUI bug through the NGUI camera, and only starts a chain when none
		// is in progress.
		ignoreInputHoldAndRelease = false;
		
		clickSequenceInProgress = true;
		
		screenHeldLastTimeAt = clickedAt;
		dragging = false;
		clickedObj = null;
		clickStartPos = clickedAt;
		Statics.dragTriggered = false;
		
		Ray ray;
		int raycastMask;
		
		ray = nguiCam.ScreenPointToRay(clickedAt);
		raycastMask = guiBugMask;
		
		if(Physics.Raycast (ray, out hit, 100, raycastMask))
		{
			touchDistance = 0;
			clickedObj = hit.collider.gameObject;
		}
		
		if(clickedObj != null)
		{
			if(clickedObj.layer == (int)Layers.GuiBugs && connectedBugs.Count == 0)
			{
				// While draggingBug is set the scroll view's collider is disabled so the drag does
				// not scroll the grid; both release paths re-enable it.
				Statics.draggingBug = true; 
				scrollCollider.enabled = false;
				
				clickedObjInitPos = clickedObj.transform.position;
			
				((Bug)clickedObj.GetComponent(typeof(Bug))).ConnectActivate(true);
				lastConnectedBug = ((Bug)clickedObj.GetComponent(typeof(Bug)));

				connectedBugs.Add(clickedObj);
				
                // Finger particles are placed at the press point on the near clip plane, keeping
                // their own z.
                Vector3 worldPoint = nguiCam.ScreenToWorldPoint(new Vector3(clickedAt.x, clickedAt.y, nguiCam.nearClipPlane));
				fingerParticles.transform.position = new Vector3(worldPoint.x, worldPoint.y,fingerParticles.transform.position.z);
			}
			
			if(clickedObj && Physics.Raycast (ray, out hit, 100, raycastMask) && !Statics.rotateCam)
			{
				initialHit = new Vector2(hit.point.x, hit.point.y);
				initialClickedObjPos = new Vector2(clickedObj.transform.position.x, clickedObj.transform.position.y);
				
				clickedOffset = hit.point - clickedObj.transform.position;
				clickedOffset.z = 0;
			}			
		}
	}	
	
	public virtual void OnClickHeldStorage(Vector2 heldAt) 
	{	
		// Chain growth only happens after a press that started on a bug.
		if(clickSequenceInProgress && Statics.draggingBug)
		{
			if(!fingerParticles.enableEmission)
				fingerParticles.enableEmission = true;
			
            Vector3 worldPoint = nguiCam.ScreenToWorldPoint(new Vector3(heldAt.x, heldAt.y, nguiCam.nearClipPlane));
			fingerParticles.transform.position = new Vector3(worldPoint.x, worldPoint.y,fingerParticles.transform.position.z);
			
			Ray ray = nguiCam.ScreenPointToRay(heldAt);
			
			if(Physics.Raycast(ray, out hit, 100, guiBugMask))
			{
				// Re-hitting the tail bug does nothing; only a different bug can extend or shorten
				// the chain.
				if(hit.collider.gameObject != lastConnectedBug.gameObject)
				{
					Bug hitBug = (Bug)hit.collider.gameObject.GetComponent(typeof(Bug));
					bool bugIsNeighbour = CheckNeighbourhood(hitBug, lastConnectedBug);
					
					if(!hitBug.connectActivated)
					{
						// A new bug joins only if it has the same tag as the first bug and is
						// grid-adjacent to the tail.
						if(hit.collider.gameObject.tag == clickedObj.tag)
						{
							if(bugIsNeighbour)
							{	
								hitBug.ConnectActivate(true);
								lastConnectedBug = hitBug;
								connectedBugs.Add(hit.collider.gameObject);
							}
						}
					}
					else
					{
						// Hitting an already-connected bug only backtracks when it is the one
						// before the tail. The tail is deactivated and removed, and that earlier
						// bug becomes the tail again.
						if(connectedBugs.Count > 1)	// voltando
						{
							if(hit.collider.gameObject == connectedBugs[connectedBugs.Count - 2])
							{
								lastConnectedBug.ConnectActivate(false);
								connectedBugs.RemoveAt(connectedBugs.Count - 1);	// remove the last one
								lastConnectedBug = hitBug;
							}
						}
					}
				}
			}			
		}
	}
	
	public virtual void OnClickReleaseStorage(Vector2 releasedAt) 
	{	
		if(clickSequenceInProgress)
		{
			Statics.draggingBug = false; 
			clickedAtGUI = false;
			
			fingerParticles.enableEmission = false;
			
			List<Vector2> placesAtConnected = new List<Vector2>();
			
			// Chains of two or more bugs pass their grid positions, in connection order, to
			// GUI_Control on this same GameObject.
			if(connectedBugs.Count > 1)
			{
				foreach(GameObject item in connectedBugs)
				{
					Bug bugScript = (Bug)item.GetComponent(typeof(Bug));
					
					placesAtConnected.Add(bugScript.myPlaceInGrid);
				}
				
				GUI_Control guiControl = (GUI_Control)this.gameObject.GetComponent(typeof(GUI_Control));
				
				guiControl.CollectBugs(placesAtConnected);
				
				scrollCollider.enabled = true;;
			}
			else if(connectedBugs.Count == 1)
			{
				// A single-bug chain is cancelled by deactivating that bug.
				Bug bugScript = (Bug)connectedBugs[0].GetComponent(typeof(Bug));
				bugScript.ConnectActivate(false);
				scrollCollider.enabled = true;;
			}
			
			connectedBugs.Clear();
		}
		
		clickSequenceInProgress = false;
	}
	
	/// <summary>
	/// True only for 4-neighbour adjacency, with coordinates truncated to int. (2,3) and (3,3) are
	/// neighbours, while (2,3) and (3,4) (diagonal) and identical cells are not.
	/// </summary>
	public virtual bool CheckNeighbourhood(Bug firstBug, Bug secondBug)
	{
		bool result = false;
		
		int firstX = (int)firstBug.myPlaceInGrid.x;
		int firstY = (int)firstBug.myPlaceInGrid.y;
		
		int secondX = (int)secondBug.myPlaceInGrid.x;
		int secondY = (int)secondBug.myPlaceInGrid.y;		

		if(((firstX == secondX + 1) || (firstX == secondX - 1)) && (firstY == secondY))
			result = true;
		else if(((firstY == secondY + 1) || (firstY == secondY - 1)) && (firstX == secondX))
			result = true;	
		
		
		return result;
	}

	/// <summary>
	/// Converts the current grab into camera rotation when the swipe started nearly horizontal. It
	/// is skipped during bug hunts, with the mouth open, and for tongue, polyp or toe grabs.
	/// </summary>
	public virtual void CheckHorizontalSwipe(float verticalMovement)
	{
		if(Statics.bugHunt > 0)		//if user is trying to sort bugs
			return;
		
		if(!Statics.mouthClosed)		// Can rotate only when is mouth close.
			return;
		
		if(clickedObj && clickedObj.tag == "Tongue")		// Low Lip Rotation
			return;
		
		if(clickedObj)
		{
			if(clickedObj.layer == (int)Layers.Polyps || clickedObj.layer == (int)Layers.Toes)	// Polyp and Toes
				return;
		}
		
		// The threshold is in screen pixels of vertical movement since the press. A swipe with |y|
		// = 3 becomes rotation; one with 12 keeps the grab.
		if(verticalMovement < 5)
		{
			Statics.animatingNode = false;
			Statics.clickedNode = false;
			clickedObj = null;
			Statics.rotateCam = true;
		}
	}
	
	public virtual void DragClosestLipsNode(Vector3 hitPoint)
	{
		Transform clickedTransform = null;
		// Only lip nodes whose squared XY distance is below 10000 (closer than 100 units) can be
		// chosen.
		float smallestDistance = 10000;
		
		// Gets closest lips node
		foreach(Transform item in monsterController.lipsNodes)
		{
			float distance = (new Vector2(hitPoint.x, hitPoint.y) - new Vector2(item.position.x, item.position.y)).sqrMagnitude;
			
			
			if(distance < smallestDistance)
			{
				smallestDistance = distance;
				clickedTransform = item;
			}
		}
		
		// Fakes the ray cast for the OnClickDown method
		Vector3 v = Camera.main.WorldToScreenPoint(clickedTransform.position);
		
		OnClickDown(new Vector2(v.x, v.y));
	}
	
	/// <summary>
	/// Removes the component along planeNormal and assumes planeNormal is unit length. Normal
	/// (0,0,1) and vector (1,2,3) give (1,2,0).
	/// </summary>
	public virtual Vector3 ProjectVectorOnPlane(Vector3 planeNormal, Vector3 vector) 
	{	return vector - Vector3.Dot(vector, planeNormal) * planeNormal;	}
	
	public virtual void Main() {}
}

internal static class InputVectorExtensions
{
	/// <summary>
	/// Vector3 is a struct, so these return an altered copy. Callers must assign the result back,
	/// as in transform.position = transform.position.WithZ(z).
	/// </summary>
	public static Vector3 WithX(this Vector3 v, float x)
	{
		v.x = x;
		return v;
	}

	public static Vector3 WithY(this Vector3 v, float y)
	{
		v.y = y;
		return v;
	}

	public static Vector3 WithZ(this Vector3 v, float z)
	{
		v.z = z;
		return v;
	}
}
