/*
 * Drives an interactive creature in Unity: it builds touch colliders and Node helpers on the lips,
 * eyelids, polyps and toes, turns input callbacks (Clicked, DragNode, ReleaseNode) into stretches,
 * pokes, mouth open/close and nudges, and runs coroutines for eye, head and jaw targeting, idle
 * behaviours, laughs and full-body clips. Most coordination goes through static flags on Statics.
 * A retargeting coroutine cancels its predecessor by raising a stop flag, yielding one frame and
 * lowering it again, and Statics.stopWhiles ends every loop at once. Statics.canControl is
 * decremented when a locked sequence begins and incremented when it ends; Reset's decrement is
 * paired with the increment in MonsterReady. Start calls Reset, which runs setup and the startup
 * clips, and MonsterReady hands control to input once the eyelids settle. LateUpdate blends the
 * code-driven head and jaw against any playing full animation using Statics.totalAnimationLerp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable] public class MonsterController : MonoBehaviour
{
	/// <summary>
	/// Static readiness flag shared with other scripts: Reset lowers it and MonsterReady raises it
	/// after the startup clips and eyelid states finish.
	/// </summary>
	[System.NonSerialized]
	static public bool monsterReady = false;
	
	public GameObject monster;
	
	public Transform belly;
	
	public GameObject[] monsterMeshesForMainMtl;
	/// <summary>
	/// Filled in SetupEyes from every Eye's eyelidMeshes, so SetMonsterEyelidMtl only reaches
	/// meshes once SetupEyes has run.
	/// </summary>
	List<GameObject>	monsterEyelidMeshes = new List<GameObject>();
	
	private SkinnedMeshRenderer monsterSkinRenderer;
	
	private Animation monsterAnimation;
	
	private InputController inputController;
	
	private HideAndSeek hideAndSeek;
	
	public GameObject[] teeth;
	
	public AnimationClip[] startupAnimations;
	public AnimationClip mouthOpenAnimation;
	public AnimationClip mouthCloseAnimation;
	public AnimationClip tongueIn_OutAnimation;
	
	/// <summary>
	/// LateUpdate reads this transform's local y and multiplies it by 100 to get the weight of
	/// blend shape 0, e.g. y = 0.35 gives weight 35.
	/// </summary>
	public Transform morpher_U;
	
	public float mouthOpenSpeed = 1.0f;
	
	/// <summary>
	/// Number of neighbouring lip nodes on each side of a dragged node that DragNode also moves,
	/// with weights taken from lipsCurve.
	/// </summary>
	public int lipsInfluence = 5;
	public AnimationCurve lipsCurve;
	public float mouthSpringSpeed = 1;
	public AnimationCurve mouthSpringCurve;
	public float mouthNodeRotAmt = 1.0f;
	
	public Transform head;
	
	public MeshCollider[] headSwipers;
	
	public Transform 	headTgt;
	public Transform	headTgtToFollow;
	
	public Transform	head_eye_tgt;
	public Transform	headEyeOffsetTgt;
	/// <summary>
	/// When set, Update copies its position into headEyeOffsetTgt every frame; ChangeHeadOffsetTgt
	/// clears it while gliding and sets it again on arrival.
	/// </summary>
	private Transform	headOffsetTgtToFollow;
	/// <summary>
	/// Velocity state kept across frames for Vector3.SmoothDamp in ChangeHeadOffsetTgt; all offset
	/// glides share it.
	/// </summary>
	private Vector3		headOffsetTgtVelocity;
	private Vector3		headTgtVelocity;
	
	public float headDefaultOffset;
	public float headOffsetAmt;
	
	/// <summary>
	/// Up vector passed to Quaternion.LookRotation for the head in LateUpdate; only its y part is
	/// steered, by Update and SetHeadEyeFollowDirection.
	/// </summary>
	public Vector3	headUp = Vector3.left;
	public float	headSwingInfluence = 1;
	
	public float headBobSpeed = 0;
	public float headBobintensity = 1;
	public AnimationCurve headBobCurve;
	
	/// <summary>
	/// Rest values captured in Reset; HeadBob scales from them and writes them back when it
	/// finishes, so they must be captured before any bob runs.
	/// </summary>
	float initialHeadOffset;
	float initialHeadSwing;
	float initialBellyPos;

	public Transform jaw;
	public Transform jawAnim;
	public Transform jawHeadClosed;
	public Transform jawHeadNormal;
	public Transform jawDriver;
	
	public Transform lipsParent;
	public Transform upperLipsParent;
	public Transform lowerLipsParent;
	/// <summary>
	/// Each lipsAutomatic entry is a direct child of lipsParent carrying an added AutoLips;
	/// lipsNodes holds the grandchild under it that receives the collider and Node.
	/// </summary>
	public List<Transform> lipsAutomatic 	= new List<Transform>();
	public List<Transform> lipsNodes 		= new List<Transform>();
	public List<Node> lipsNodeScripts 		= new List<Node>();
	List<Transform> upperLips 				= new List<Transform>();
	List<Transform> lowerLips 				= new List<Transform>();
	public AnimationCurve autoLipsCurve;
	Vector3 jawTgtVelocity;
	public Transform jawTgtFollow;
	
	/// <summary>
	/// Cached lipsNodes count used by DragNode to wrap neighbour indices around the closed lip
	/// loop.
	/// </summary>
	private int lipNodesCount;
	
	/// <summary>
	/// Drag distance from the previous DragNode call; comparing with it decides whether the stretch
	/// sound plays or pauses. Clicked resets it to 0.
	/// </summary>
	float lastDragDistance;
	
	public BoxCollider mouthCloser;
	public BoxCollider mouthOpener;
	
	public Transform eyesParent;
	public Material monsterEyeMtl;

	public Transform eyeTgt;
	
	public Transform staticTargetFront;
	
	public Transform playerHeadTarget;
	
	public Transform playerEyesTarget;
	
	public Transform[] browseEyeTgts;
	public Transform[] browseHeadTgts;
	public Transform fingerEyeTgt;
	
	/// <summary>
	/// Update draws an integer from 0 to eyeBlinkRandomMax+2 each eligible frame and blinks only on
	/// 1 or 2; with 97 that is 100 outcomes, about a 2% chance per frame.
	/// </summary>
	public int eyeBlinkRandomMax;
	public float blinkingSpeed;
	
	public float eyelidNodeRotAmt;
	public float eyeSpringSpeed;
	
	public List<Eye> eyeScripts = new List<Eye>();
	public List<Transform> eyes = new List<Transform>();
	public List<Transform> eyeballs = new List<Transform>();
	public List<Transform> eyeNodes = new List<Transform>();
	public List<Node> eyeNodeScripts = new List<Node>();
	
	private int eyeNodesCount;
	
	Transform eyeball;
	
	public AnimationCurve eyeWiggleX;
	public AnimationCurve eyeWiggleY;
	
	public Vector2 eyeNoiseRotMin;
	public Vector2 eyeNoiseRotMax;
	
	Vector3 	eyeTgtVelocity;
	
	public List<Transform> handColliders = new List<Transform>();
    public List<Transform> mouthCavityColliders = new List<Transform>();
	
	/// <summary>
	/// Normalized time of an animated-node clip past which AnimateNode starts the node's search
	/// reaction and below which the reaction is cleared.
	/// </summary>
	public float animNodeBeginSearch = 0.5f;

    public List<Transform> feet = new List<Transform>();
    public List<Transform> toes = new List<Transform>();
	public List<Node> toeNodeScripts = new List<Node>();
	public AnimationCurve toeSpringCurve;
	public float toeSpringSpeed = 1;
	public float toeNodeRotAmt = 1.0f;
	
	public MeshCollider feetReturner;
	public BoxCollider[] feetTrunkReturners;
	
	public DynamicBone dynamicPolyp;
	private Vector3 defaultPolypForce;
	public List<Transform> polypParents = new List<Transform>();
	public List<Transform> polyps = new List<Transform>();
	public List<Node> polypNodeScripts = new List<Node>();
	public float polypSpringSpeed = 1;
	
	public CamTarget camTarget;
	public Transform[] staticCamTargets;
	
	/// <summary>
	/// Transform the eye target sticks to in Update; set by SetupEyes and at the end of a completed
	/// ChangeEyeTarget, cleared when a new one starts.
	/// </summary>
	private Transform eyeTgtFollow;
	/// <summary>
	/// Set when a click pokes an eye so that the release of that same tap does not poke it a second
	/// time; ReleaseNode clears it.
	/// </summary>
	private bool ignoreEyeRelease = false;
	
	private MonsterAudio monsterAudio;
	
	private MonsterBehaviour monsterBehaviour;
	
	private GUI_Control guiControl;
	
	public AnimationClip finishAnimation;
	
	/// <summary>
	/// Seconds left in which another DoLaugh escalates to a bigger laugh; DoLaugh sets it to 3 and
	/// CountDownLaughTimer lowers it only while no laugh animation plays.
	/// </summary>
	private float laughTimer = 0;
	
	public AnimationCurve smoothCurve;
	public AnimationCurve linearCurve;
	public AnimationCurve hopCurve;
	
	/// <summary>
	/// Upper bound for the random draw in BugHuntEnded; a successful hunt plays the small laugh
	/// only when the draw is 0, so 3 gives a one-in-three chance.
	/// </summary>
	public int randomBugHuntLaugh = 3;
	
	public bool realtimeAdjustment = false;
	
	public bool playIdle;
	
	public bool debuggingMouth;
	public bool debuggingControl;
	public bool debuggingBehaviourPlay;
	public Material debugMat1;
	public Material debugMat2;
	public Material debugMat3;
	
	private GameObject debugControlSphere;
	/// <summary>
	/// Last canControl value shown by the debug sphere, so Update changes its material only when
	/// the counter changes.
	/// </summary>
	private int canControlLastTime;
	private GameObject debugBhvSphere;
	private bool pauseBehavioursLastTime;
	
//-----------------------------------MAIN-------------------------------------------------	
	
	public void Start ()
	{
		// Looked up before Reset because Reset activates or hides these spheres depending on the
		// debug flags.
		debugControlSphere 	= GameObject.Find("DebugCntrlSphere");
		debugBhvSphere 		= GameObject.Find("DebugBhvSphere");
		
		Reset();
	}
	
//----------------------------------INITIALIZATION----------------------------------------	

	public IEnumerator SetMonsterMtl(Material toMaterial)
	{
		// Resolution is "High" unless the quality setting is "Low" and the screen is shorter than
		// the UI's HD limit; only that combination loads the "Low" texture.
		string textureRes = "High";
		
		int hdResLimit 	= GameObject.Find("UI Root").GetComponent<GUI_Control>().HDresLimit;
		
		if(Screen.height >= hdResLimit) 	textureRes = "High"; else textureRes = "Low";
		if(GUI_Control.quality != "Low")	textureRes = "High";
		
		// The monster number is zero-padded to two digits, so monster 3 at low resolution loads
		// the resource "monster_03_clr_Low".
		string loadedMonster 	= UberManager.loadedMonster.ToString("00");
		string loadingTexture = "monster_"+loadedMonster+"_clr_"+textureRes;
		toMaterial.mainTexture = (Texture) Resources.Load(loadingTexture);
		
		foreach(GameObject m in monsterMeshesForMainMtl) m.renderer.material = toMaterial;
		
		// The dynamic bone is switched off for a frame while its stiffness, gravity and the head
		// placement change, then re-enabled and SetupParticles rebuilds it with the new values.
		dynamicPolyp.enabled = false;
		yield return null;
		
		// Each monster number sets its own polyp physics, head x position and
		// Statics.headLocalOffset; LateUpdate later adds that offset to head and jaw while a full
		// animation plays. Numbers outside 1 to 4 leave these untouched.
		if(UberManager.loadedMonster == 1)
		{
			dynamicPolyp.m_Stiffness = 0.5f;
			dynamicPolyp.m_Gravity = new Vector3(0, -0.5f, 0);
			
			// The head's x is written first and its y in a separate step afterwards, so the z
			// component is carried through unchanged.
			head.localPosition 	 		= new Vector3(-3.77643f, head.localPosition.y, head.localPosition.z);	// Head position
			Statics.headLocalOffset 	= Vector3.zero;				// Head local pos relative to head target
			head.localPosition			= new Vector3(head.localPosition.x, 0, head.localPosition.z);
		}
		else if(UberManager.loadedMonster == 2)
		{
			dynamicPolyp.m_Stiffness = 0.25f;
			dynamicPolyp.m_Gravity = new Vector3(0, 2.0f, -0.5f);
			
			head.localPosition 	 		= new Vector3(-3.0f, head.localPosition.y, head.localPosition.z);		// Head position
			Statics.headLocalOffset 	= new Vector3(0.77643f ,-0.2f, 0);	// Head local pos relative to head target
			head.localPosition			= new Vector3(head.localPosition.x, -0.2f, head.localPosition.z);
		}
		else if(UberManager.loadedMonster == 3)
		{
			dynamicPolyp.m_Stiffness = 0.25f;
			dynamicPolyp.m_Gravity = new Vector3(0.13f, -0.25f, 0);
			
			head.localPosition 	 		= new Vector3(-4.5f, head.localPosition.y, head.localPosition.z);		// Head position
			Statics.headLocalOffset 	= new Vector3(-0.72357f, 0, 0);	// Head local pos relative to head target
			head.localPosition			= new Vector3(head.localPosition.x, 0, head.localPosition.z);
		}
		else if(UberManager.loadedMonster == 4)
		{
			dynamicPolyp.m_Stiffness = 0.25f;
			dynamicPolyp.m_Gravity = new Vector3(0, 0.5f, 0.5f);
			
			head.localPosition 	 		= new Vector3(-3.77643f, head.localPosition.y, head.localPosition.z);	// Head position
			Statics.headLocalOffset 	= Vector3.zero;				// Head local pos relative to head target
			head.localPosition			= new Vector3(head.localPosition.x, 0, head.localPosition.z);
		}
		yield return null;
		dynamicPolyp.enabled = true;
		
		dynamicPolyp.SetupParticles();
		// Stored as the resting polyp gravity after the per-monster settings are in place.
		defaultPolypForce = dynamicPolyp.m_Gravity;
	}
	/// <summary>
	/// Uses the same resolution rule as SetMonsterMtl with an "eyelid_" resource prefix, and relies
	/// on SetupEyes having filled monsterEyelidMeshes.
	/// </summary>
	public void SetMonsterEyelidMtl(Material toMaterial)
	{
		string textureRes = "High";
		
		int hdResLimit 	= GameObject.Find("UI Root").GetComponent<GUI_Control>().HDresLimit;
		
		if(Screen.height >= hdResLimit) 	textureRes = "High"; else textureRes = "Low";
		if(GUI_Control.quality != "Low")	textureRes = "High";
		
		string loadedMonster 	= UberManager.loadedMonster.ToString("00");
		string loadingTexture = "eyelid_"+loadedMonster+"_clr_"+textureRes;
		toMaterial.mainTexture = (Texture) Resources.Load(loadingTexture);
		
		foreach(GameObject m in monsterEyelidMeshes) m.renderer.material = toMaterial;
	}
	/// <summary>
	/// Stores the material, starts its _Dilation at 1.6 and hands it to AutoDilate's static field,
	/// so pupil dilation from DilatePupil acts on this same material instance.
	/// </summary>
	public void SetMonsterEyeMtl(Material toMaterial)
	{
		monsterEyeMtl = toMaterial;
		monsterEyeMtl.SetFloat("_Dilation", 1.6f);
		AutoDilate.monsterEyeMtl = toMaterial;
		
		foreach(Transform e in eyeballs) e.gameObject.renderer.material = monsterEyeMtl;
	}
	/// <summary>
	/// Waits one frame before applying the states; slot 0 receives the right-eye state and slot 1
	/// the left, and the speed of 200 makes the lids snap to the new default almost at once.
	/// </summary>
	public IEnumerator SetMonsterEyeStates(EyeState m_leftEyeState, EyeState m_rightEyeState)
	{
		yield return null;
		eyeScripts[0].DefineDefaultState(m_rightEyeState);
		eyeScripts[1].DefineDefaultState(m_leftEyeState);
		
		StartCoroutine(eyeScripts[0].SetEyelidState("Default", 200.0f));
		StartCoroutine(eyeScripts[1].SetEyelidState("Default", 200.0f));
	}
	/// <summary>
	/// All teeth are hidden first so that only the flags set in the state end up visible; slots 0
	/// to 3 are upper, 4 to 7 lower, and the fangs flag shows both 8 and 9, so the array needs at
	/// least ten entries.
	/// </summary>
	public void SetMonsterTeeth(TeethState m_teethState)
	{
		foreach(GameObject t in teeth) t.SetActive(false);
		
		if(m_teethState.upper_1) teeth[0].SetActive(true);
		if(m_teethState.upper_2) teeth[1].SetActive(true);
		if(m_teethState.upper_3) teeth[2].SetActive(true);
		if(m_teethState.upper_4) teeth[3].SetActive(true);
		if(m_teethState.lower_1) teeth[4].SetActive(true);
		if(m_teethState.lower_2) teeth[5].SetActive(true);
		if(m_teethState.lower_3) teeth[6].SetActive(true);
		if(m_teethState.lower_4) teeth[7].SetActive(true);
		if(m_teethState.fangs)	 teeth[8].SetActive(true);
		if(m_teethState.fangs)	 teeth[9].SetActive(true);
	}
	
	/// <summary>
	/// Full re-initialisation. GetVars must run before the setups because SetupEyes and SetupPolyps
	/// add to hideAndSeek's lists, and the canControl decrement here stays in place until
	/// MonsterReady increments it after the startup clips.
	/// </summary>
	public void Reset()
	{
		Statics.canControl--;
		
		// Published before anything else so other scripts reading Statics.eyeTgt during setup see
		// this object's target.
		Statics.eyeTgt 					= eyeTgt;
		
		GetVars();
		
		SetupMouth();
		SetupEyes();
		SetupJaw();
		SetupPolyps();
		SetupFeet();
		
		inputController.SetVars();
		
		monsterReady 						= false;
		Statics.dragTriggered 				= false;
		Statics.dragging 					= false;
		Statics.stopEyeTgting 				= true;
		Statics.stopHeadOffsetTgting 		= true;
		Statics.stopJawTgting 				= true;
		Statics.eyesBrowsing 				= false;
		Statics.playingBehaviours 			= false;
		Statics.pokedEyes					= 0;
		Statics.headIndependent 			= false;
		Statics.rotateCam 					= false;
		Statics.rotateCamOnDemand 			= false;
		Statics.rotateCamToDefault 			= false;
		Statics.headFollowEyes 				= true;
		Statics.stopHeadStraighteningUp 	= true;
		Statics.stopHeadTgting				= true;
		Statics.stopHeadSwingChange			= true;
		Statics.stopDilatingPupils 			= true;
		Statics.animatingNode 				= false;
		Statics.clickedNode 				= false;
		Statics.tongueIn					= false;
		Statics.stopAnimatingTongue			= true;
		
		Statics.headSearchMode				= false;
		Statics.feetSearchMode				= false;
		Statics.bugHunt						= 0;
		Statics.animNodeSearch				= false;
		Statics.animNodeBeganSearch			= false;
		Statics.bugJumping					= false;
		Statics.retargetingHeadY			= false;
		
		Statics.stopFullAnimation			= true;
		
		// Rest values are captured here, before any HeadBob can run, because HeadBob scales from
		// and restores these numbers.
		initialHeadOffset 		= headOffsetAmt;
		initialHeadSwing 		= headSwingInfluence;
		initialBellyPos			= belly.localPosition.x;
		
		ignoreEyeRelease 		= false;
		
		head.collider.enabled = true;
		foreach(MeshCollider s in headSwipers) s.enabled = false;
		
		feetReturner.enabled 	= false;
		foreach(BoxCollider f in feetTrunkReturners) f.enabled = false;
		
		mouthCloser.enabled = false;
		mouthOpener.enabled = true;
		
		EnableHandsColliders(true);
		EnableEyesColliders(true);
		EnableLipsColliders(true);
		EnablePolypColliders(false);
		EnableMouthCavityColliders(false);
		EnableFeetColliders(false);
		
		// Called after the collider states are set so HeadTarget picks up its references once
		// setup is in place.
		head_eye_tgt.GetComponent<HeadTarget>().SetVars();
		
		// Blend modes and layers are applied before stopping everything and starting the startup
		// clips, which finish by calling MonsterReady.
		SetAnimations();
		monsterAnimation.Stop();
		StartCoroutine(SetStartupAnimations());
		
		// RandomBehaviour, started just below, uses this reference, so it has to be fetched first.
		monsterBehaviour = (MonsterBehaviour) gameObject.GetComponent(typeof(MonsterBehaviour));
		if(playIdle) StartCoroutine(RandomBehaviour(5));
		StartCoroutine(EyeNoise());
		
		if(debuggingControl)
		{
			debugControlSphere.SetActive(true);
			// Deliberately one below the current value so Update sees a difference on the next
			// frame and paints the sphere.
			canControlLastTime = Statics.canControl-1;
		}
		else debugControlSphere.SetActive(false);
		
		if(debuggingBehaviourPlay)
		{
			debugBhvSphere.SetActive(true);
			pauseBehavioursLastTime = Statics.pauseBehaviours;
			
			// Material 2 means behaviours run freely and material 3 means they are paused, the
			// same coding Update uses afterwards.
			if(!Statics.pauseBehaviours) debugBhvSphere.renderer.material = debugMat2; else debugBhvSphere.renderer.material = debugMat3;
		}
		else debugBhvSphere.SetActive(false);
	}
	/// <summary>
	/// Caches component references; the UI Root and __Gameplay objects are looked up by name and
	/// must exist in the scene.
	/// </summary>
	public void GetVars()
	{
		monsterSkinRenderer = (SkinnedMeshRenderer) monsterMeshesForMainMtl[0].GetComponent(typeof(SkinnedMeshRenderer));
		monsterAnimation 	= (Animation) monster.GetComponent(typeof(Animation));
		
		inputController 	= (InputController) GameObject.Find("UI Root").GetComponent(typeof(InputController));
		
		hideAndSeek			= (HideAndSeek) GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek));
		
		monsterAudio		= gameObject.GetComponent<MonsterAudio>();
		
		guiControl			= (GUI_Control) GameObject.Find("UI Root").GetComponent(typeof(GUI_Control));
	}
	
//----------------------------------SEARCH CONTROL----------------------------------------	
	
	public IEnumerator GoToFootSearch(FootInfo footInfo)
	{
		Statics.canControl--;
		
		OpenPokedEyes();
		Statics.pauseBehaviours = true;
		monsterBehaviour.SetBehaviour("FootSearchBhv");
		guiControl.SwitchGuiViewToNone();
		yield return StartCoroutine(camTarget.MoveOnDemand(footInfo.myCamStaticTarget, smoothCurve, false));
		
		// The side string selects the UI view and tutorial step; any value other than "L" or "R"
		// shows no foot view.
		if(footInfo.side == "L")
		{
			guiControl.SwitchGuiViewToFootL();
			if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneFootLTut();
		}
		else if(footInfo.side == "R") 
		{
			guiControl.SwitchGuiViewToFootR();
			if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneFootRTut();
		}
	
		if(!Statics.stopWhiles)
		{
			head.collider.enabled = false;
			foreach(MeshCollider s in headSwipers) s.enabled = false;
			
			feetReturner.enabled = true;
			foreach(BoxCollider f in feetTrunkReturners) f.enabled = true;
			
			Statics.canControl++;
			
			Statics.feetSearchMode = true;
			
			// Whole-foot colliders go off and IsolateColliders leaves just this foot's toe
			// colliders and the local input plane active.
			EnableFeet(false);
			
			IsolateColliders(footInfo.myColliders, true);
		}
		
		laughTimer = 0;
	}
	/// <summary>
	/// Same sequence for the head and its polyps. The guard refuses only while the scripted
	/// tutorial runs and the armpit bug has not yet been hunted; laughTimer is reset in either
	/// case.
	/// </summary>
	public IEnumerator GoToHeadSearch()
	{
		// Scripted tutorial won't allow it unless bug is hunted.
		if(!(Statics.scriptedTutorialActive && !Statics.huntedArmpitTutBug))
		{
			Statics.canControl--;
			
			OpenPokedEyes();
			Statics.pauseBehaviours = true;
			monsterBehaviour.SetBehaviour("HeadSearchBhv");
			guiControl.SwitchGuiViewToNone();
			yield return StartCoroutine(camTarget.MoveOnDemand(staticCamTargets[1], smoothCurve, false));
			
			if(!Statics.stopWhiles)
			{
				// The polyp physics is turned off so that drags on individual polyp nodes are not
				// fought by the dynamic bone.
				dynamicPolyp.enabled = false;
				
				head.collider.enabled = false;
				foreach(MeshCollider s in headSwipers) s.enabled = true;
				
				Statics.canControl++;
				
				Statics.headSearchMode = true;
				
				IsolateColliders(polyps, true);
			
				guiControl.SwitchGuiViewToHead();
			}
			
			if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneHeadTut();
		}
		
		laughTimer = 0;
	}
	/// <summary>
	/// Moves the polyp gravity from its current value to toForce along smoothCurve; with speed 2
	/// the blend takes about half a second. Leaving early on stopWhiles leaves the gravity
	/// part-way.
	/// </summary>
	public IEnumerator ChangePolypForces(Vector3 toForce, float speed)
	{
		Vector3 initialForce = dynamicPolyp.m_Gravity;
		
		float lerp = 0;
		while (lerp <= 1 && !Statics.stopWhiles)
		{
			lerp += Time.deltaTime * speed;

			float curveLerp				= smoothCurve.Evaluate(lerp);
			dynamicPolyp.m_Gravity 		= Vector3.Slerp(initialForce, toForce, curveLerp);
			
			yield return null;
		}
	}
	/// <summary>
	/// Restores the default view: unpauses behaviours, moves the camera home, then turns the polyp
	/// physics, head collider and the default collider set back on and returns to the main UI.
	/// </summary>
	public IEnumerator GoToDefaultSearch(bool checkIfShouldLookAtCam)
	{
		Statics.canControl--;
		
		Statics.pauseBehaviours	= false;
		guiControl.SwitchGuiViewToNone();
		monsterBehaviour.SetBehaviour("DefaultBhv");
		yield return StartCoroutine(camTarget.MoveOnDemand(staticCamTargets[0], smoothCurve, false));
		
		if(!Statics.stopWhiles)
		{
			dynamicPolyp.enabled = true;
			
			head.collider.enabled = true;
			foreach(MeshCollider s in headSwipers) s.enabled = false;
			
			feetReturner.enabled = false;
			foreach(BoxCollider f in feetTrunkReturners) f.enabled = false;
			
			Statics.canControl++;
			
			Statics.headSearchMode = false;
			Statics.feetSearchMode = false;
			
			EnableHandsColliders(true);
			EnableEyesColliders(true);
			EnableLipsColliders(true);
			EnablePolypColliders(false);
			EnableMouthCavityColliders(false);
			EnableFeetColliders(false);
			EnableBellyCollider(true);
			
			EnableFeet(true);
			
			guiControl.SwitchGuiViewToMain();
			
			if(checkIfShouldLookAtCam) Camera.main.gameObject.GetComponent<CameraControl>().CheckIfShouldLookAtCam();
		}
	}
	/// <summary>
	/// Moves the camera only when Statics.camAtDefaultPos says it is elsewhere; the final true is
	/// passed to MoveOnDemand.
	/// </summary>
	public IEnumerator SetCamToDefault()
	{
		if(!Statics.camAtDefaultPos) yield return StartCoroutine(camTarget.MoveOnDemand(staticCamTargets[0], smoothCurve, true));
	}
	
//--------------------------------------ANIM NODES----------------------------------------	

	public IEnumerator NudgeAnimatedNode(AnimatedNode aNode, float nudgeTime)
	{
		Statics.canControl--;
		
		float timer = nudgeTime;
		while(!Statics.animatingNode && timer > 0)
		{
			timer -= Time.deltaTime;
			// With nudgeTime 0.26 the first frame passes about 0.055, which at 60 fps moves the
			// clip by roughly 0.055 × 100 / 60 ≈ 0.09 of its length.
			AnimateNode(aNode, 0.005f + ((timer/nudgeTime)*0.05f));
			yield return null;
		}
		
		timer = 0.2f;
		while(!Statics.animatingNode && timer > 0)
		{
			timer -= Time.deltaTime;
			yield return null;
		}
		
		Statics.canControl++;
		
		if(!Statics.animatingNode) StartCoroutine(ReleaseAnimatedNode(aNode));
	}
	/// <summary>
	/// Scrubs an animated node's clip by the vertical swipe. The first call of a grab stops the
	/// dance, pauses behaviours and records the node's raise targets; crossing animNodeBeginSearch
	/// upward fires the node's reaction once, and dropping back below clears it.
	/// </summary>
	public void AnimateNode(AnimatedNode aNode, float screenSwipeY)
	{
		if(!Statics.animNodeBeganSearch)
		{
			openDanceTimer = 0;
			
			StartCoroutine(gameObject.GetComponent<MonsterDance>().StopDance());
		
			Statics.pauseBehaviours 		= true;
			Statics.animNodeBeganSearch 	= true;
			
			Statics.aNodeTargetsChanged		= false;
			if(aNode.myTargetEye)
			{
				// aNodeTargetsChanged is raised only when the eye target differs, but the two
				// assignments that follow run whenever the node has a target eye.
				if(Statics.raisingTarget_Eye != aNode.myTargetEye) Statics.aNodeTargetsChanged = true;
					Statics.raisingTarget_Eye	= aNode.myTargetEye;
					Statics.raisingTarget_Head	= aNode.myTargetHead;
			}
		}
		
		if(!monsterAnimation.IsPlaying(aNode.myAnimation.name)) monsterAnimation.Play(aNode.myAnimation.name);
		
		// normalizedTime moves by deltaTime × swipe × 100 and is then clamped to 0..1, so the clip
		// cannot wrap past either end.
		monsterAnimation[aNode.myAnimation.name].normalizedTime += Time.deltaTime * screenSwipeY * 100.0f;
		
		monsterAnimation[aNode.myAnimation.name].normalizedTime = Mathf.Clamp(monsterAnimation[aNode.myAnimation.name].normalizedTime, 0, 1);	
		
		if(!Statics.animNodeSearch && monsterAnimation[aNode.myAnimation.name].normalizedTime > animNodeBeginSearch)
		{
			float randomPitchT 	  	= Random.Range(0.9f, 1.1f);
			AudioClip myAudio 		= SoundManager.Load("Eee"+Statics.monsterAudioDef);
			SoundManager.PlaySFX(myAudio, 1.0f, randomPitchT);
			
			// If the node's behaviour is already current, only the eyes are re-aimed at the raise
			// target instead of restarting the behaviour.
			if(aNode.behaviourName != string.Empty) 
			{
				if(monsterBehaviour.currentBehaviour != aNode.behaviourName) 		monsterBehaviour.SetBehaviour(aNode.behaviourName);
				else if(monsterBehaviour.currentBehaviour == aNode.behaviourName)	SetEyesTo(Statics.raisingTarget_Eye);
				
				if(Statics.tutorialActive && aNode.behaviourName == "ArmSearchBhv") guiControl.SwitchGuiViewToMain();
				if(!Statics.foundArmpitTutBug && Statics.scriptedTutorialActive && aNode.behaviourName == "ArmSearchBhv") guiControl.SwitchGuiViewToNone();
			}
			
			// Switches the hide-and-seek game to this node's hiding places while its clip is
			// raised.
			hideAndSeek.activeAnimPlaces = aNode.myHidingPlaces;
			
			Statics.animNodeSearch = true;
			
			if(Statics.tutorialActive)
			{
				if(aNode.actionName == "ArmL") 		GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneArmLTut();
				else if(aNode.actionName == "ArmR") GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneArmRTut();
				else if(aNode.actionName == "Tongue")GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneTongueTut();
			}
			
			if(aNode.actionName == "ArmL" || aNode.actionName == "ArmR") EnableBellyCollider(true);
		}
		else if(Statics.animNodeSearch && monsterAnimation[aNode.myAnimation.name].normalizedTime <= animNodeBeginSearch) Statics.animNodeSearch = false;
	}
	/// <summary>
	/// Returns a released animated node to rest. The speed is 5 when the clip was past halfway and
	/// 2.5 otherwise; past 0.9 with a backwards clip available, that clip is played forward
	/// instead.
	/// </summary>
	public IEnumerator ReleaseAnimatedNode(AnimatedNode aNode)
	{
		if(aNode)
		{
			Statics.canControl--;
			
			if(!Statics.waitingForOpenDance) StartCoroutine(WaitForOpenDance());
			float randomPitchT 			= Random.Range(0.8f, 1.2f);
			int randomTap 				= Random.Range(1, 10);

			float animationTimeWas 	= monsterAnimation[aNode.myAnimation.name].normalizedTime;
		
			float speed 			= 5;
			string backAnimation 	= null;
			
			if(animationTimeWas > 0.5f && !Statics.stopWhiles) speed = 5.0f; else speed = 2.5f;
			
			float animTime 			= animationTimeWas;
				  backAnimation 	= aNode.myAnimation.name;
				  
			// The backwards clip starts at 1 minus the old time and rises, since the speed is
			// negated before being subtracted; from 0.95 it starts at 0.05 and reaches 1 in about
			// 0.19 s at speed 5.
			if(animationTimeWas > 0.9f && aNode.myBackwardsAnimation != null)
			{
				backAnimation 		= aNode.myBackwardsAnimation.name;
				speed 				= -speed;
				animTime 			= 1.0f - animationTimeWas;
				
				monsterAnimation.Stop(aNode.myAnimation.name);
				monsterAnimation.Play(backAnimation);
				
				while (animTime < 1 && !Statics.stopWhiles)
				{
					animTime -= Time.deltaTime * speed;
					
					animTime = Mathf.Clamp(animTime, 0, 1);
				
					monsterAnimation[backAnimation].normalizedTime = animTime;
					
					if(Statics.animNodeSearch && animTime <= animNodeBeginSearch) Statics.animNodeSearch = false;
					
					yield return null;
				}
				
				// Picks one of nine tap sounds, "Tup_01" to "Tup_09", since the integer draw runs
				// from 1 to 9.
				AudioClip tap 		= SoundManager.Load("Tup_0"+randomTap.ToString());
				SoundManager.PlaySFX(tap, 0.75f, randomPitchT);
			}
			else
			{
				while (animTime > 0 && !Statics.stopWhiles)
				{
					animTime -= Time.deltaTime * speed;
					
					animTime = Mathf.Clamp(animTime, 0, 1);
				
					monsterAnimation[backAnimation].normalizedTime = animTime;
					
					if(Statics.animNodeSearch && animTime <= animNodeBeginSearch) Statics.animNodeSearch = false;
					
					yield return null;
				}
				
				AudioClip tap 		= SoundManager.Load("Tup_0"+randomTap.ToString());
				SoundManager.PlaySFX(tap, 0.75f, randomPitchT);
				
				// A release from past halfway adds a small rebound: up to 0.1 at 2 per second,
				// back to 0 at 3 per second, followed by a second, quieter tap.
				if(animationTimeWas > 0.5f && !Statics.stopWhiles)
				{
					while (animTime <= 0.1f && !Statics.stopWhiles)
					{
						animTime += Time.deltaTime * 2;

						monsterAnimation[backAnimation].normalizedTime = animTime;
						
						yield return null;
					}
					
					while (animTime > 0 && !Statics.stopWhiles)
					{
						animTime -= Time.deltaTime * 3;
						
						animTime = Mathf.Clamp(animTime, 0, 1);
					
						monsterAnimation[backAnimation].normalizedTime = animTime;
						
						yield return null;
					}
				}
				
				randomPitchT 		= Random.Range(0.8f, 1.2f);
				randomTap 			= Random.Range(1, 10);
	
				tap 		= SoundManager.Load("Tup_0"+randomTap.ToString());
				SoundManager.PlaySFX(tap, 0.38f, randomPitchT);
			}
			
			monsterAnimation.Stop(backAnimation);
			
			// Behaviours resume only when the mouth is closed and no bug hunt is running, since
			// both of those keep their own pause.
			if(Statics.mouthClosed && Statics.bugHunt == 0) Statics.pauseBehaviours = false;
			Statics.animatingNode = false;
			Statics.animNodeBeganSearch	= false;
			Statics.canControl++;
			
			if(aNode.behaviourName != string.Empty && !Statics.foundArmpitTutBug && Statics.scriptedTutorialActive)
			{
				if(aNode.behaviourName == "ArmSearchBhv") guiControl.SwitchGuiViewToScriptedTutorial_Arm();
			}
		}
	}
	
	/// <summary>
	/// Every 0.2 to 1.1 s picks a new random eye rotation offset within the min/max ranges; while
	/// eye noise is paused the countdown is held at 1 s, so after unpausing at least a second
	/// passes.
	/// </summary>
	public IEnumerator EyeNoise()
	{
		while (!Statics.stopWhiles)
		{
			float timer = Random.Range(0.2f, 1.1f);
			while (timer >= 0)
			{
				if(!Statics.pauseEyeNoise) timer -= Time.deltaTime; else timer = 1.0f;
				yield return null;
			}
			
			Statics.eyeNoiseRot = new Vector3(Random.Range(eyeNoiseRotMin.x, eyeNoiseRotMax.x), Random.Range(eyeNoiseRotMin.y, eyeNoiseRotMax.y), 0);
			yield return null;
		}
	}
	
	/// <summary>
	/// Idle behaviour loop. The initial delay restarts while the camera rotates, then it waits for
	/// an unpaused, closed mouth and repeatedly picks a random idle behaviour, waiting 5 to 16 s
	/// between picks.
	/// </summary>
	public IEnumerator RandomBehaviour(float initialDelay)
	{
		Statics.playingBehaviours 	= true;
		Statics.pauseBehaviours 	= false;
		
		float timer = initialDelay;
		while (timer > 0 && Statics.playingBehaviours && !Statics.stopWhiles)
		{
			while (Statics.rotateCam && Statics.playingBehaviours && !Statics.stopWhiles)
			{
				timer = initialDelay;
				yield return null;
			}
			
			timer -= Time.deltaTime;
			yield return null;
		}
		
		int bhvsCount = monsterBehaviour.idleBehaviours.Count;
		
		while ((Statics.pauseBehaviours || !Statics.mouthClosed) && !Statics.stopWhiles) yield return null;
		
		while (Statics.playingBehaviours && !Statics.stopWhiles)
		{
			int randomBhvrNo 	= Random.Range(0, bhvsCount);
			string randomBhvr 	= monsterBehaviour.idleBehaviours[randomBhvrNo].name.ToString();
			
			if(!Statics.pauseBehaviours && Statics.mouthClosed) monsterBehaviour.SetBehaviour(randomBhvr);
			
			float randomWait 	= Random.Range(5.0f, 16.0f);
				  timer 		= randomWait;
			while (timer > 0 && Statics.playingBehaviours && !Statics.stopWhiles)
			{
				while (Statics.rotateCam && Statics.playingBehaviours && !Statics.stopWhiles)
				{
					timer = randomWait;
					yield return null;
				}
				
				// The wait counts down only while behaviours are unpaused and the mouth is closed;
				// otherwise it is held at 1 s, so there is a one-second grace after any
				// interruption.
				if(!Statics.pauseBehaviours && Statics.mouthClosed) timer -= Time.deltaTime; else timer = 1.0f;
				yield return null;
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Per-frame bookkeeping: refreshes the debug spheres when their flags change, copies followed
	/// targets into the eye, head-offset and head targets, rolls for a random blink and steers
	/// headUp.y.
	/// </summary>
	public void Update()
	{
		if(debuggingControl && Statics.canControl != canControlLastTime)
		{
			if(Statics.canControl == 0) debugControlSphere.renderer.material = debugMat2; else debugControlSphere.renderer.material = debugMat3;
			canControlLastTime = Statics.canControl;
		}
		
		if(debuggingBehaviourPlay && Statics.pauseBehaviours != pauseBehavioursLastTime)
		{
			if(!Statics.pauseBehaviours) debugBhvSphere.renderer.material = debugMat2; else debugBhvSphere.renderer.material = debugMat3;
			pauseBehavioursLastTime = Statics.pauseBehaviours;
		}
		
		if(eyeTgtFollow != null) eyeTgt.position = eyeTgtFollow.position;
		if(headOffsetTgtToFollow != null) headEyeOffsetTgt.position = headOffsetTgtToFollow.position;
		
		// Random blinks are suppressed while a blink or eyelid state change is running, during the
		// mouth-release sequence, and when doBlinking is off.
		if(!Statics.blinking && Statics.eyeStateFinished && !Statics.mouthReleaseSequenceInProgress && Statics.doBlinking)
		{
			int randomBlink = Random.Range(0, eyeBlinkRandomMax+3);
			
			if(randomBlink == 1) Blink(1);
			else if(randomBlink == 2) Blink(2);
		}
		
		
		if(headTgtToFollow != null) headTgt.position = headTgtToFollow.position;
		
		// headUp.y moves toward minus the eye target's x times headSwingInfluence at 4 units per
		// second, so an eye target at x = 2 with influence 1 takes it from 0 to -2 in half a
		// second; SetHeadEyeFollowDirection owns it while retargetingHeadY is set.
		if(Statics.headFollowEyes && !Statics.retargetingHeadY) headUp.y = Mathf.MoveTowards(headUp.y, -eyeTgt.position.x*headSwingInfluence, Time.deltaTime*4); 
			else if(!Statics.retargetingHeadY && headUp.y != 0) 	headUp.y = Mathf.MoveTowards(headUp.y, 0, Time.deltaTime*2);
	}
	/// <summary>
	/// Runs after the Animation component so code-driven poses are applied on top of the sampled
	/// frame.
	/// </summary>
	public void LateUpdate() 
	{
		Quaternion toQuaternion 							= Quaternion.LookRotation(headTgt.position - head.position, headUp);
		
		// totalAnimationLerp of 0 gives the fully code-driven look rotation, and 1 keeps the
		// rotation the full-body clip just produced.
		head.rotation 										= Quaternion.Slerp(toQuaternion, head.rotation, Statics.totalAnimationLerp);
		
		// While a full animation plays, the head and jaw x are shifted by Statics.headLocalOffset
		// whenever the head is not already at its expected local position.
		if(Statics.playingFullAnimation && head.localPosition != new Vector3(-3.77643f, 0, 0) + Statics.headLocalOffset) 
		{
			head.localPosition 	= head.localPosition + Statics.headLocalOffset;
			jaw.localPosition 	= new Vector3(jaw.localPosition.x + Statics.headLocalOffset.x, jaw.localPosition.y, jaw.localPosition.z);
		}

		if(jawTgtFollow != null)
		{
			// Copying the followed transform into the driver before the blend below keeps the jaw
			// from snapping into a node-open pose.
			jawDriver.position = jawTgtFollow.position; // Before Vector3.Slerp to fix jaw snapping into node open.
			jawDriver.rotation = jawTgtFollow.rotation; // Before Vector3.Slerp to fix jaw snapping into node open.
		}

		jaw.position 		= Vector3.Slerp(jawDriver.position, jaw.position, Statics.totalAnimationLerp);
		jaw.rotation 		= Quaternion.Slerp(jawDriver.rotation, jaw.rotation, Statics.totalAnimationLerp);
		
		// Near-zero morpher values are treated as zero, and the blend shape is written back to 0
		// only if it still holds a positive weight.
		if(Mathf.Abs(morpher_U.localPosition.y) > 0.001f) 
		{
			 monsterSkinRenderer.SetBlendShapeWeight(0, morpher_U.localPosition.y * 100);
		}
		else if(monsterSkinRenderer.GetBlendShapeWeight(0) > 0) monsterSkinRenderer.SetBlendShapeWeight(0, 0);
	}
	
//--------------------------------------BUG HUNT----------------------------------------
	
	public void BugHuntStarted()
	{
		StartCoroutine(DilatePupil(0.5f, 5.0f));
		
		if(Statics.feetSearchMode || Statics.headSearchMode || Statics.eyeStretched)
		{
			if(Mathf.Abs(Camera.main.transform.position.x) < 5.0f && (Statics.headSearchMode || Statics.eyeStretched))
			StartCoroutine(ChangeEyeTarget(Statics.currentFlyingBug, 0.2f, 2.0f));
		}
		else
		{
			Statics.pauseBehaviours = true;
			
			// Within 11 units of centre the hunt behaviour depends on the mouth state; farther out
			// the camera-rotate behaviour is used and the eyes are sent to the bug directly.
			if(Mathf.Abs(Camera.main.transform.position.x) < 11)
			{
				if(Statics.mouthClosed) 
				{
					monsterBehaviour.SetBehaviour("BugHuntBhv");
					if(!Statics.scriptedTutorialActive) guiControl.ForcePreviousTutToDefault();
				}
				else 						monsterBehaviour.SetBehaviour("BugHuntMopenBhv");
			}
			else
			{
				monsterBehaviour.SetBehaviour("CamRotateBhv");
				StartCoroutine(ChangeEyeTarget(Statics.currentFlyingBug, 0.2f, 2.0f));
			}
		}
	}
	/// <summary>
	/// Undilates the pupils and, outside the search modes, points the bug reference back at the
	/// front target; a success with behaviours free and the round not finished smiles and may
	/// laugh, a miss only re-centres the eyes.
	/// </summary>
	public void BugHuntEnded(bool success, bool finished)
	{
		StartCoroutine(DilatePupil(0, 5.0f));
		
		if(!Statics.feetSearchMode && !Statics.headSearchMode && !Statics.eyeStretched)
		{
			Statics.currentFlyingBug = staticTargetFront;
			if(Statics.mouthClosed) 	
			{
				if(success && !Statics.pauseBehaviours && !finished) 
				{
					monsterBehaviour.SetBehaviour("SmileBhv");
					int randLaugh 			= Random.Range(0, randomBugHuntLaugh);
					if(randLaugh == 0)
					{
						// The laugh is replayed with its own pitch shifted by a random amount
						// between -0.1 and +0.15.
						float randomPitchT 	= Random.Range(-0.1f, 0.15f);
						StartCoroutine(PlayLaugh(laugh_S, laugh_S.laughPitch+randomPitchT));
					}
				}
				else if(!success && !Statics.pauseBehaviours && !finished) SetEyesToFront();
			}
			else						monsterBehaviour.SetBehaviour("MouthSearchBhv");
		}
		else if(Statics.headSearchMode) SetEyesTo(playerEyesTarget);
	}

	
//----------------------------------BEHAVIOURS----------------------------------------

	public void SetMouthToNormal()
	{
		if(!Statics.mouthClosed) StartCoroutine(CloseMouth());
		StartCoroutine(ChangeJawTarget(jawHeadNormal, 2.0f));
	}
	public void SetMouthToClosed()
	{
		if(!Statics.mouthClosed) StartCoroutine(CloseMouth());
		StartCoroutine(ChangeJawTarget(jawHeadClosed, 2.0f));
	}
	public void SetMouthToOpen()
	{
		if(Statics.mouthClosed) StartCoroutine(OpenMouth());
		StartCoroutine(ChangeJawTarget(jawAnim, 5.0f));
	}
	
	/// <summary>
	/// Reopens any poked eyes, ends browsing and glides the eyes to the front target.
	/// </summary>
	public void SetEyesToFront()
	{
		OpenPokedEyes();
		StopEyeBrowse();
		StartCoroutine(ChangeEyeTarget(staticTargetFront, 0.2f, 2.0f));
	}	
	/// <summary>
	/// Like SetEyesToFront but leaves poked eyes as they are.
	/// </summary>
	public void SetEyesToPoked()
	{
		StopEyeBrowse();
		StartCoroutine(ChangeEyeTarget(staticTargetFront, 0.2f, 2.0f));
	}	
	public void SetEyesToBrowse()
	{	
		// DoEyeBrowse sets eyesBrowsing during its first synchronous step, so a second call in the
		// same frame does not start a second browse loop.
		if(!Statics.eyesBrowsing)
		{
			OpenPokedEyes();
			StartCoroutine(ChangeEyeTarget(staticTargetFront, 0.2f, 2.0f));
			
			StartCoroutine("DoEyeBrowse");
			Statics.browseAways = 0;
		}
	}	
	public void SetEyesTo(Transform toTarget)
	{
		OpenPokedEyes();
		StopEyeBrowse();
		StartCoroutine(ChangeEyeTarget(toTarget, 0.2f, 2.0f));
	}	
	/// <summary>
	/// Eye-browse loop: after 2 s it glances at up to two random side targets, then returns to
	/// target 0 with the current face and waits an extra 2 s. Each wait is 0.4 to 2 s on top of
	/// that extra time.
	/// </summary>
	public IEnumerator DoEyeBrowse()
	{	
		Statics.eyesBrowsing 	= true;
		
		float additionalWait 	= 0;
		int browseTgtsCount 	= browseEyeTgts.Length;
		int browseHeadTgtsCount = browseHeadTgts.Length;
		
		float timer = 2;
		while (timer > 0 && Statics.eyesBrowsing && !Statics.stopWhiles)
		{
			timer -= Time.deltaTime;
			yield return null;
		}
		
		while (Statics.eyesBrowsing && !Statics.stopWhiles)
		{	
			if(Statics.browseAways < 2)
			{
				// The index is drawn from 1 to the target count minus one, so each glance here
				// counts toward browseAways.
				int randomTgt 	= Random.Range(1, browseTgtsCount);
				if(randomTgt != 0) Statics.browseAways++;	
				
				monsterBehaviour.SetFace(Statics.browsingFace, false);
				StartCoroutine(ChangeEyeTarget(browseEyeTgts[randomTgt], 0.2f, 2.0f));	

				// The head offset reuses the eye's index unless the head is independent, in which
				// case it draws its own from the head targets; with fewer head than eye targets
				// the shared index must still be in range.
				if(Statics.headIndependent) randomTgt = Random.Range(1, browseHeadTgtsCount);
				StartCoroutine(ChangeHeadOffsetTgt(browseHeadTgts[randomTgt], 0.2f));	
				
				additionalWait = 0;
			}
			else
			{
				monsterBehaviour.SetFace(Statics.currentFace, true);
				StartCoroutine(ChangeEyeTarget(browseEyeTgts[0], 0.2f, 2.0f));	
				Statics.browseAways = 0;
				
				if(Statics.headIndependent)
				{
					int randomTgt 	= Random.Range(0, browseHeadTgtsCount);
					StartCoroutine(ChangeHeadOffsetTgt(browseHeadTgts[randomTgt], 0.2f));	
				}
					else StartCoroutine(ChangeHeadOffsetTgt(browseHeadTgts[0], 0.2f));	
					
				additionalWait = 2;
			}
			
			float randomWait		= Random.Range(0.4f, 2.0f);
				  timer 			= randomWait+additionalWait;
			while (timer > 0 && Statics.eyesBrowsing && !Statics.stopWhiles)
			{
				timer -= Time.deltaTime;
				yield return null;
			}

			yield return null;
		}
	}
	/// <summary>
	/// Clearing the flag ends every DoEyeBrowse wait and loop on its next check.
	/// </summary>
	public void StopEyeBrowse()
	{	
		if(Statics.eyesBrowsing) Statics.eyesBrowsing = false;
	}
	/// <summary>
	/// The four head-direction setters differ only in the mirror value (-1 or 1) and whether the
	/// head turns independently of the eyes; each aims the head at the eye-driven target with the
	/// offset at head target 0.
	/// </summary>
	public void SetHeadDirectionStraight()
	{	
		StartCoroutine(SetHeadEyeFollowDirection(-1.0f));
		
		Statics.headIndependent = false;
		StartCoroutine(ChangeHeadDirectTarget(head_eye_tgt, 0.2f));
		StartCoroutine(ChangeHeadOffsetTgt(browseHeadTgts[0], 0.2f));
	}
	public void SetHeadDirectionAway()
	{	
		StartCoroutine(SetHeadEyeFollowDirection(1.0f));

		Statics.headIndependent = false;
		StartCoroutine(ChangeHeadDirectTarget(head_eye_tgt, 0.2f));
		StartCoroutine(ChangeHeadOffsetTgt(browseHeadTgts[0], 0.2f));
	}
	public void SetHeadDirIndependentStraight()
	{	
		StartCoroutine(SetHeadEyeFollowDirection(-1.0f));

		Statics.headIndependent = true;
		StartCoroutine(ChangeHeadDirectTarget(head_eye_tgt, 0.2f));
		StartCoroutine(ChangeHeadOffsetTgt(browseHeadTgts[0], 0.2f));
	}
	public void SetHeadDirIndependentAway()
	{	
		StartCoroutine(SetHeadEyeFollowDirection(1.0f));

		Statics.headIndependent = true;
		StartCoroutine(ChangeHeadDirectTarget(head_eye_tgt, 0.2f));
		StartCoroutine(ChangeHeadOffsetTgt(browseHeadTgts[0], 0.2f));
	}
	/// <summary>
	/// Same as the independent-straight setter but with the head offset sent to the given target.
	/// </summary>
	public void SetHeadDirTo(Transform toTarget)
	{	
		StartCoroutine(SetHeadEyeFollowDirection(-1.0f));

		Statics.headIndependent = true;
		StartCoroutine(ChangeHeadDirectTarget(head_eye_tgt, 0.2f));
		StartCoroutine(ChangeHeadOffsetTgt(toTarget, 0.2f));
	}
	/// <summary>
	/// Turning off headFollowEyes stops Update's headUp steering, and raising stopHeadDirTgting
	/// ends any running SetHeadEyeFollowDirection before the head is pointed at the target.
	/// </summary>
	public void SetHeadDirectTo(Transform toTarget)
	{
		Statics.headFollowEyes 	= false;
		Statics.stopHeadDirTgting	= true;
		StraightenHeadUp();
		StartCoroutine(ChangeHeadDirectTarget(toTarget, 0.2f));
	}
	/// <summary>
	/// Cancels any running head glide with the flag-and-yield pattern, then slerps the head target
	/// toward toTarget with t rising by 0.8 per second. Because each step starts from the current
	/// position the approach speeds up; after about 1.25 s the target is followed directly.
	/// </summary>
	public IEnumerator ChangeHeadDirectTarget(Transform toTarget, float time)
	{
		Statics.stopHeadTgting 	= true;
		yield return null;
		
		headTgtToFollow			= null;
		
		Statics.stopHeadTgting 	= false;
		
		float lerp 				= 0;
		while (lerp <= 1 && !Statics.stopHeadTgting && !Statics.stopWhiles) 
		{
			lerp += Time.deltaTime * 0.8f;
			headTgt.position = Vector3.Slerp(headTgt.position, toTarget.position, lerp); 
			yield return null;
		}
		
		if(!Statics.stopHeadTgting && lerp >= 1 && !Statics.stopWhiles) headTgtToFollow	= toTarget;
	}
	/// <summary>
	/// Blends headSwingInfluence toward swingTo with the same cancel pattern and an accelerating t
	/// that rises by 0.8 per second.
	/// </summary>
	public IEnumerator SetHeadSwingTo(float swingTo)
	{
		Statics.stopHeadSwingChange = true;
		yield return null;
		
		Statics.stopHeadSwingChange = false;
		
		float lerp = 0;
		while (lerp <= 1 && !Statics.stopHeadSwingChange && !Statics.stopWhiles) 
		{
			lerp += Time.deltaTime * 0.8f;
			headSwingInfluence = Mathf.Lerp(headSwingInfluence, swingTo, lerp); 
			yield return null;
		}
	}
	public void StraightenHeadUp()
	{
	}
	/// <summary>
	/// Blends Statics.mirrorHeadRot toward the given direction and headUp.y toward the
	/// eye-following value while retargetingHeadY keeps Update off headUp. Following is re-enabled
	/// only if no other call cancelled it.
	/// </summary>
	public IEnumerator SetHeadEyeFollowDirection(float to)
	{
		Statics.retargetingHeadY	= true;
		
		Statics.stopHeadDirTgting 		= true;
		yield return null;
		
		Statics.retargetingHeadY	= true;
		
		Statics.stopHeadDirTgting	= false;
	
		float lerp = 0;
		while (!Statics.stopHeadDirTgting && lerp <= 1  && !Statics.stopWhiles) 
		{
			lerp += Time.deltaTime * 0.8f;
			
			Statics.mirrorHeadRot 	= Mathf.Lerp(Statics.mirrorHeadRot, to, lerp); 
			headUp.y 				= Mathf.Lerp(headUp.y, -eyeTgt.position.x*headSwingInfluence, lerp); 
			
			yield return null;
		}
		
		if(!Statics.stopHeadDirTgting) Statics.headFollowEyes	= true;
		Statics.retargetingHeadY	= false;
	}
	
	/// <summary>
	/// Jaw version of the cancel-and-glide pattern, moving jawDriver's position and rotation;
	/// LateUpdate then blends the real jaw toward the driver. A null target only clears the
	/// followed jaw transform.
	/// </summary>
	public IEnumerator ChangeJawTarget(Transform toTarget, float speed)
	{
		Statics.stopJawTgting 	= true;
		yield return null;
		
		jawTgtFollow			= null;
		
		Statics.stopJawTgting 	= false;
		
		float lerp 				= 0;
		if(toTarget != null)
		{
			while (!Statics.stopJawTgting && lerp <= 1 && !Statics.stopWhiles) 
			{
				lerp += Time.deltaTime * speed;
				jawDriver.position 	= Vector3.Slerp(jawDriver.position, toTarget.position, lerp); 
				jawDriver.rotation 	= Quaternion.Slerp(jawDriver.rotation, toTarget.rotation, lerp); 
				
				yield return null;
			}
			
			if(!Statics.stopJawTgting && lerp >= 1 && !Statics.stopWhiles) jawTgtFollow = toTarget;
		}
	}

	/// <summary>
	/// Ignored while an eyelid state change is unfinished or an eye is stretched; each blink also
	/// pulses the pupil dilation.
	/// </summary>
	public void Blink(int numberOfBlinks)
	{	
		if(Statics.eyeStateFinished && !Statics.stopWhiles && !Statics.eyeStretched)
		{
			StartCoroutine(WiggleDilation());
			
			foreach (Eye eye in eyeScripts) StartCoroutine(eye.Blink(numberOfBlinks, blinkingSpeed));
		}
	}
	
//---------------------------------ANIMATIONS----------------------------------------

	public void SetAnimations()
	{
		monsterAnimation[mouthOpenAnimation.name].blendMode 	= AnimationBlendMode.Blend;
		monsterAnimation[mouthCloseAnimation.name].blendMode 	= AnimationBlendMode.Blend;
		monsterAnimation[tongueIn_OutAnimation.name].blendMode 	= AnimationBlendMode.Blend;
		
		monsterAnimation[mouthOpenAnimation.name].layer 	= 3;
		monsterAnimation[mouthCloseAnimation.name].layer 	= 3;
		monsterAnimation[tongueIn_OutAnimation.name].layer 	= 3;
		
		monsterAnimation[tongueIn_OutAnimation.name].speed	= 0;
	}
	/// <summary>
	/// Plays each startup clip at a very large speed so it reaches its final pose almost at once,
	/// waiting until nothing plays before the next. Then it moves both eyelids to their default
	/// state and calls MonsterReady when they finish.
	/// </summary>
	public IEnumerator SetStartupAnimations()
	{
		foreach(AnimationClip clip in startupAnimations)
		{
			monsterAnimation[clip.name].speed = 200000.0f;
			monsterAnimation.Play(clip.name);
			
			while (monsterAnimation.isPlaying && !Statics.stopWhiles) yield return null; 
		}
		
		foreach (Eye eye in eyeScripts) 
		{
			StartCoroutine(eye.SetEyelidState("Default", 200));
		}
		
		while(!Statics.eyeStateFinished && !Statics.stopWhiles) yield return null;
		
		Statics.headTgtOffset = 0;
		
		MonsterReady();
	}
	/// <summary>
	/// Finishes startup: parents the lights to the camera, enables input, records every node's rest
	/// position now that the rig is posed, rebuilds the polyp physics and gives back the control
	/// Reset took.
	/// </summary>
	public void MonsterReady()
	{
		GameObject lights 					= GameObject.Find("_Lights");
		lights.transform.parent 			= Camera.main.transform;
		lights.transform.localPosition 		= new Vector3(-0.2505193f, 0.1798477f, 13.15568f);
		lights.transform.localEulerAngles 	= Vector3.zero;

		inputController.InputReady();

		monsterReady = true;
		
		SetMouthNodesOriginalPositions();
		SetEyesNodesOriginalPositions();
		SetPolypNodesOriginalPositions();
		SetToeNodesOriginalPositions();
		
		StartCoroutine(guiControl.MonsterReady());
		
		dynamicPolyp.SetupParticles();
		
		// Behaviours stay paused on first play, while the scripted-tutorial stat is still 0.
		if(UberManager.stats[(int) Stat.everSeenScriptedTutorial] == 0) Statics.pauseBehaviours = true;
	
		GameObject.Find("__Gameplay").GetComponent<HideAndSeek>().monsterController = this;
		
		Statics.canControl++;
	}
	
	/// <summary>
	/// Scrubs the tongue clip in (direction 1) or out (any other value) at speed per second, so
	/// speed 3 takes about a third of a second. tongueIn is set before the first yield so DragNode
	/// does not start a second tongue-in during that frame.
	/// </summary>
	public IEnumerator AnimateTongue(float direction, float speed)
	{
		if(direction == 1) Statics.tongueIn = true;
		
		Statics.stopAnimatingTongue = true;
		yield return null;
		
		Statics.stopAnimatingTongue = false;
		
		monsterAnimation.Play(tongueIn_OutAnimation.name);
		
		if(direction == 1) // Move in
		{
			Statics.tongueIn = true;
			while (!Statics.stopAnimatingTongue && monsterAnimation[tongueIn_OutAnimation.name].normalizedTime < 1)
			{
				monsterAnimation[tongueIn_OutAnimation.name].normalizedTime = monsterAnimation[tongueIn_OutAnimation.name].normalizedTime + Time.deltaTime * speed;
				monsterAnimation[tongueIn_OutAnimation.name].normalizedTime = Mathf.Clamp(monsterAnimation[tongueIn_OutAnimation.name].normalizedTime, 0, 1);
				yield return null;
			}
		}
		else
		{
			while(!Statics.stopAnimatingTongue && monsterAnimation[tongueIn_OutAnimation.name].normalizedTime > 0)
			{
				monsterAnimation[tongueIn_OutAnimation.name].normalizedTime = monsterAnimation[tongueIn_OutAnimation.name].normalizedTime - Time.deltaTime * speed;
				monsterAnimation[tongueIn_OutAnimation.name].normalizedTime = Mathf.Clamp(monsterAnimation[tongueIn_OutAnimation.name].normalizedTime, 0, 1);
				yield return null;
			}
			
			// tongueIn is cleared only when the out-movement finished without being cancelled by a
			// newer call.
			if(!Statics.stopAnimatingTongue) Statics.tongueIn = false;
		}
		
		Statics.stopAnimatingTongue = true;
	}

//---------------------------------INPUT----------------------------------------
		
	public void DragNode(GameObject draggedObj, int draggedIndex, Vector3 originalPos, Vector3 dragPos, float dragDistance, Vector2 screenDragVector)
	{	
		Statics.nodeStretched = draggedObj;
		
		if(Statics.dragging)
		{	
			// The stretch sound plays while the distance changes by more than 0.01 between calls
			// and pauses when the finger holds still.
			if(Mathf.Abs(dragDistance - lastDragDistance) > 0.01f)
			{
				monsterAudio.PlayStretch();
			}
			else monsterAudio.PauseStretch();
		}
		lastDragDistance = dragDistance;
		
		if(draggedObj != null && draggedObj.layer == (int) Layers.MouthNode && !Statics.mouthClosed)
		{	
			// Pulling an open lip beyond 0.5 units pulls the tongue in, once per stretch.
			if(dragDistance > 0.5f && !Statics.tongueIn && !Statics.mouthClosed) StartCoroutine(AnimateTongue(1.0f, 3.0f));
			
			Statics.dragDistanceNormalized = dragDistance/2;
			
			if(!Statics.dragTriggered)
			{	
				Statics.dragging 	 		= true;
				
				fingerEyeTgt.position 	 	= new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);
				StartCoroutine(ChangeEyeTarget(fingerEyeTgt, 0.05f, 2.0f));
				
				Statics.mouthStretched 	 	= true;
				Statics.dragTriggered 	 	= true;
			}
			
			fingerEyeTgt.position 	 	= new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);
			
			Vector3 forceVector 		= dragPos - originalPos;

			lipsNodeScripts[draggedIndex].MoveNode(forceVector, 1.0f, dragDistance*mouthNodeRotAmt);

			
			// Neighbours wrap around the lip loop: with 20 nodes and node 1 dragged, i = 3 moves
			// nodes 4 and 18. Their weight is lipsCurve at i / lipsInfluence, e.g. 0.2, 0.4 … 1.0
			// for lipsInfluence 5.
			for(int i = 1; i <= lipsInfluence; i++)
			{
				int tgtNodeNo 		= draggedIndex + i;
				int tgtNodeNoOther 	= draggedIndex - i;
				if(tgtNodeNo >= lipNodesCount) 		tgtNodeNo = tgtNodeNo - lipNodesCount;
				if(tgtNodeNoOther < 0)          	tgtNodeNoOther = lipNodesCount + tgtNodeNoOther;

				float influenceAmount 	= lipsCurve.Evaluate((((1.0f)*i)/lipsInfluence));
				
				lipsNodeScripts[tgtNodeNo].MoveNode(forceVector, influenceAmount, dragDistance*mouthNodeRotAmt);
				lipsNodeScripts[tgtNodeNoOther].MoveNode(forceVector, influenceAmount, dragDistance*mouthNodeRotAmt);
			}

			if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneMouthStretchTut();
		}
		
		else if(draggedObj != null && draggedObj.layer == (int) Layers.Eye && eyeScripts[draggedIndex].eyePoked)
		{	
			Statics.dragDistanceNormalized = dragDistance/2;
			
			if(!Statics.dragTriggered)
			{
				Statics.dragging 	 		= true;
				
				fingerEyeTgt.position 	 	= new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);
				StartCoroutine(ChangeEyeTarget(fingerEyeTgt, 0.05f, 2.0f));
			
				Statics.eyeStretched 		= true;
				
				// Any other eye that is still poked is reopened so only the dragged eye stays
				// stretched.
				OpenOtherEyes(draggedIndex);
				
				Statics.dragTriggered 	 	= true;
			}
			
			fingerEyeTgt.position 	 	= new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);

			Vector3 forceVector 		= dragPos - originalPos;
			
			// Eyelids get the drag vector plus a rotation of drag length × eyelidNodeRotAmt and
			// the screen-space drag direction.
			eyeScripts[draggedIndex].MoveEyelids(forceVector, 1.0f, forceVector.magnitude*eyelidNodeRotAmt, screenDragVector);
		}
		
		else if(draggedObj != null && draggedObj.layer == (int) Layers.Polyps)
		{
			Statics.dragging 	 			= true;
			
			Statics.dragDistanceNormalized	= dragDistance/2;
			
			if(!Statics.dragTriggered)
			{
				Statics.dragTriggered 	 		= true;
			}
			
			fingerEyeTgt.position 	 	= new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);

			Vector3 forceVector 		= dragPos - originalPos;

			polypNodeScripts[draggedIndex].MoveNode(forceVector, 1.0f, 0);
		}
		
		else if(draggedObj != null && draggedObj.layer == (int) Layers.Toes)
		{
			Statics.dragging 	 		= true;
			
			Statics.dragDistanceNormalized	= dragDistance/2;
			
			if(!Statics.dragTriggered)
			{
				Statics.toeStretched		= true;
			
				Statics.dragTriggered 	 	= true;
			}

			if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneToesTut(draggedObj);

			fingerEyeTgt.position 	 	= new Vector3(dragPos.x, dragPos.y, fingerEyeTgt.position.z);

			Vector3 forceVector 		= dragPos - originalPos;

			toeNodeScripts[draggedIndex].MoveNode(forceVector, 1.0f, dragDistance*toeNodeRotAmt);
		}
	}
	/// <summary>
	/// Handles the press itself. A press on the open mouth or tongue postpones the open-mouth
	/// dance; a press on an unpoked eye pokes it at once and marks the press so the release is
	/// ignored; polyp and toe presses record their node's rest position.
	/// </summary>
	public void Clicked(GameObject clickedObj)
	{
		lastDragDistance = 0;
		
		if(clickedObj.layer == (int) Layers.MouthNode || clickedObj.layer == (int) Layers.Tongue)
		{	
			if(!Statics.mouthClosed)
			{
				openDanceTimer = 0;
				
				StartCoroutine(gameObject.GetComponent<MonsterDance>().StopDance());
			}
		}
		
		else if(clickedObj.layer == (int) Layers.Eye)
			{	
				SetEyesNodesOriginalPositions();
			
				if(!clickedObj.GetComponent<Eye>().eyePoked) 
				{
					StartCoroutine(PokeEye(clickedObj));
					laughTimer = 0;
					ignoreEyeRelease = true;
				}
			}
		
		else if(clickedObj.layer == (int) Layers.Polyps) clickedObj.GetComponent<Node>().SetOriginalPos();
		
		else if(clickedObj.layer == (int) Layers.Toes) clickedObj.GetComponent<Node>().SetOriginalPos();
	}
	/// <summary>
	/// Handles the finger lifting. dragged is converted to a bool to separate taps from drags, and
	/// each layer then gets a tap reaction (open/close mouth, poke, nudge) or a drag reaction
	/// (release the stretch).
	/// </summary>
	public void ReleaseNode(GameObject releasedObj, object dragged, float dragDistance)
	{
		Statics.dragging 		= false;
		
		if(releasedObj != null)
		{
			if(!System.Convert.ToBoolean(dragged)) 
			{	
				if(releasedObj.layer == (int) Layers.MouthNode || releasedObj.layer == (int) Layers.Tongue)
				{	
					StartCoroutine(MouthOpenClose());
					laughTimer = 0;
				}
				
				else if(releasedObj.layer == (int) Layers.Eye) 
				{	
					// PokeEye on an already poked eye is also how OpenPokedEyes reopens it, so
					// this tap reopens a poked eye unless the press that started it had just poked
					// it.
					if(releasedObj.GetComponent<Eye>().eyePoked && !ignoreEyeRelease) 
					{
						StartCoroutine(PokeEye(releasedObj));
						laughTimer = 0;
					}
					ignoreEyeRelease = false;
				}
				
				else if(releasedObj.layer == (int) Layers.AnimatedNode) 
				{
					Statics.animatingNode 	= false;
					StartCoroutine(NudgeAnimatedNode(releasedObj.GetComponent<AnimatedNode>(), 0.26f));
					laughTimer = 0;
				}
				
				else if(releasedObj.layer == (int) Layers.Polyps)
				{
					NudgePolypNode(releasedObj);
					
					if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DonePolypTut();
				}
				
				else if(releasedObj.layer == (int) Layers.Toes) 
				{
					StartCoroutine(NudgeToeNode(releasedObj));
				}
			} 
			
			else if(System.Convert.ToBoolean(dragged)) 
			{	
				// A drag on the closed mouth that never became a stretch is treated as a tap and
				// opens it.
				if(releasedObj.layer == (int) Layers.MouthNode && Statics.mouthStretched) ReleaseMouthStretch(dragDistance);
				
				else if(releasedObj.layer == (int) Layers.MouthNode && !Statics.mouthStretched && Statics.mouthClosed) 
				{	
					StartCoroutine(MouthOpenClose());
					laughTimer = 0;
				}
				
				else if(releasedObj.layer == (int) Layers.Eye && Statics.eyeStretched) 
				{
					StartCoroutine(ReleaseEyeStretch());
					ignoreEyeRelease = false;
				}
				
				else if(releasedObj.layer == (int) Layers.AnimatedNode) 
				{
					StartCoroutine(ReleaseAnimatedNode(releasedObj.GetComponent<AnimatedNode>()));
					laughTimer = 0;
				}
				
				else if(releasedObj.layer == (int) Layers.Eye && !Statics.eyeStretched) 
				{
					StartCoroutine(PokeEye(releasedObj));
					laughTimer = 0;
				}
				
				else if(releasedObj.layer == (int) Layers.Polyps) 
				{
					ReleasePolypStretch(releasedObj);
					
					if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DonePolypTut();
				}
				
				else if(releasedObj.layer == (int) Layers.Toes) ReleaseToeStretch(releasedObj);
			}
		}
	}
	
	/// <summary>
	/// Springs a tapped polyp with a nudge of 12 using the mouth spring curve and no extra
	/// direction.
	/// </summary>
	public void NudgePolypNode(GameObject polypObj)
	{
		StartCoroutine(polypObj.GetComponent<Node>().Nudge(12.0f, polypSpringSpeed, mouthSpringCurve, Vector3.zero));
	}
	
	/// <summary>
	/// toeStretched stays set for as long as the nudge coroutine runs, then clears.
	/// </summary>
	public IEnumerator NudgeToeNode(GameObject toeObj)
	{
		Statics.toeStretched = true;

		Statics.nodeStretched = toeObj;
		
		yield return StartCoroutine(toeObj.GetComponent<Node>().Nudge(6.0f, toeSpringSpeed, toeSpringCurve, -Vector3.up));
		Statics.toeStretched = false;
	}
	
	public void ReleasePolypStretch(GameObject releasedPolyp)
	{
		monsterAudio.StopAll();
	
		StartCoroutine(releasedPolyp.GetComponent<Node>().ReleaseStretch(polypSpringSpeed, mouthSpringCurve));
	}
	public void ReleaseToeStretch(GameObject releasedToe)
	{
		monsterAudio.StopAll();
	
		StartCoroutine(releasedToe.GetComponent<Node>().ReleaseStretch(toeSpringSpeed, toeSpringCurve));
		Statics.toeStretched = false;
	}
	
	/// <summary>
	/// Ends a lip stretch: arranges the open-mouth dance timer, pulls the tongue out if it went in,
	/// springs every lip node back and starts the slap. mouthReleaseSequenceInProgress blocks
	/// random blinks until SlapMouth finishes.
	/// </summary>
	public void ReleaseMouthStretch(float dragDistance)
	{	
		if(!Statics.waitingForOpenDance) StartCoroutine(WaitForOpenDance());
	
		Statics.mouthReleaseSequenceInProgress = true;
		
		monsterAudio.StopAll();
		
		if(Statics.tongueIn) StartCoroutine(AnimateTongue(-1.0f, 3.0f));
		
		foreach (Node lipNode in lipsNodeScripts) StartCoroutine(lipNode.ReleaseStretch(mouthSpringSpeed, mouthSpringCurve));
		
		StartCoroutine(SlapMouth(dragDistance));
		
		Statics.mouthStretched = false;
	}
	/// <summary>
	/// Closes the eyes, wiggles them and bobs the head in proportion to the pull; default eyelids
	/// return only if the bob was not stopped by stopWhiles.
	/// </summary>
	public IEnumerator SlapMouth(float dragDistance)
	{
		monsterAudio.PlaySlap();
		
		foreach (Eye eye in eyeScripts) StartCoroutine(eye.CloseEye(blinkingSpeed));
		
		WiggleEyes(2, 0.7f);
		yield return StartCoroutine(HeadBob(dragDistance, true));
		
		// Head bob aborted (Delayed Force Shake Cam Script Reset or Started Feet Search)
		if(!Statics.stopWhiles) 
		{
			Statics.mouthReleaseSequenceInProgress = false;
			
			foreach (Eye eye in eyeScripts) StartCoroutine(eye.SetEyelidState("Default", blinkingSpeed));
		}
	}
	/// <summary>
	/// Bobs head offset, head swing and belly out and back along headBobCurve in two halves,
	/// re-aiming the eyes at the front target between them. With a curve value of 0.5, drag 2 and
	/// intensity 1, the head values are scaled by 2 and the belly x by about 1.14.
	/// </summary>
	public IEnumerator HeadBob(float dragDistance, bool straightenSight)
	{
		float lerp = 0;
		while (lerp < 0.5f && !Statics.stopWhiles)
		{
			lerp += Time.deltaTime * headBobSpeed;
			
			lerp = Mathf.Clamp(lerp, 0, 1);
			
			headOffsetAmt 			= initialHeadOffset * (1 + (headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity));
			headSwingInfluence 		= initialHeadSwing * (1 + (headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity));
			
			// The belly uses a seventh of the head's intensity, so it moves much less.
			belly.localPosition 	= new Vector3(initialBellyPos * (1 + (headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity/7)), belly.localPosition.y, belly.localPosition.z);
			
			yield return null;
		}
		
		if(straightenSight) StartCoroutine(ChangeEyeTarget(staticTargetFront, 0.05f, 2.0f));
		
		while (lerp < 1 && !Statics.stopWhiles)
		{
			lerp += Time.deltaTime * headBobSpeed;
			
			lerp = Mathf.Clamp(lerp, 0, 1);
			
			headOffsetAmt 			= initialHeadOffset * (1 + (headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity));
			headSwingInfluence 		= initialHeadSwing * (1 + (headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity));
			
			belly.localPosition 	= new Vector3(initialBellyPos * (1 + (headBobCurve.Evaluate(lerp) * dragDistance * headBobintensity/7)), belly.localPosition.y, belly.localPosition.z);
			
			yield return null;
		}

		// The rest values captured in Reset are written back even if the loops ended early on
		// stopWhiles.
		headOffsetAmt 			= initialHeadOffset;
		headSwingInfluence 		= initialHeadSwing;
		
		belly.localPosition 	= new Vector3(initialBellyPos, belly.localPosition.y, belly.localPosition.z);
		
		if(Statics.bugHunt > 0 && Statics.currentFlyingBug) StartCoroutine(ChangeEyeTarget(Statics.currentFlyingBug, 0.05f, 2.0f));
	}
	/// <summary>
	/// Pushes the belly x out along smoothCurve and back; strength 0.3 scales it by up to 1.3 at
	/// the curve's peak of 1. The local starting value shadows the field that HeadBob uses.
	/// </summary>
	public IEnumerator BellyBob(float strength, float speed)
	{
		float initialBellyPos = belly.localPosition.x;
		
		float lerp = 0;
		while (lerp < 1 && !Statics.stopWhiles)
		{
			lerp += Time.deltaTime * speed;
			lerp = Mathf.Clamp(lerp, 0, 1);
			
			belly.localPosition 	= new Vector3(initialBellyPos * (1 + (smoothCurve.Evaluate(lerp) * strength)), belly.localPosition.y, belly.localPosition.z);
			
			yield return null;
		}
		while (lerp > 0 && !Statics.stopWhiles)
		{
			lerp -= Time.deltaTime * speed;
			lerp = Mathf.Clamp(lerp, 0, 1);
			
			belly.localPosition 	= new Vector3(initialBellyPos * (1 + (smoothCurve.Evaluate(lerp) * strength)), belly.localPosition.y, belly.localPosition.z);
			
			yield return null;
		}
		
		if(!Statics.stopWhiles) belly.localPosition 	= new Vector3(initialBellyPos, belly.localPosition.y, belly.localPosition.z);
	}
	
	/// <summary>
	/// Ends an eye stretch: springs back each poked eye and closes the others, slaps and re-centres
	/// the eyes, then waits for eyeStretched to clear before returning control, bobbing the head
	/// and resuming any bug hunt.
	/// </summary>
	public IEnumerator ReleaseEyeStretch()
	{	
		Statics.canControl--;
		
		foreach (Eye eye in eyeScripts) 
		{
			if(eye.eyePoked)
			{
				eye.ReleaseEyeStretch(eyeSpringSpeed);
				
				if(Statics.tutorialActive) 
				{
					GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneEyeStretchTut(eye.gameObject);
				}
			}
			else StartCoroutine(eye.CloseEye(blinkingSpeed));
		}
		
		monsterAudio.PlaySlap();
		
		StartCoroutine(ChangeEyeTarget(staticTargetFront, 0.05f, 2.0f));
		
		while (Statics.eyeStretched && !Statics.stopWhiles) yield return null;
		
		// Eye spring aborted (Delayed Force Shake Cam Script Reset or Started Feet Search)
		if(!Statics.stopWhiles) 
		{
			Statics.canControl++;
			
			yield return StartCoroutine(HeadBob(0.5f, false));
			
			foreach (Eye eye in eyeScripts) StartCoroutine(eye.SetEyelidState("Default", blinkingSpeed));
			
			if(Statics.bugHunt > 0) BugHuntStarted();
		}
	}
	
	/// <summary>
	/// Cancel-and-glide for the eye target, blinking once or twice first unless an eye is
	/// stretched. t is clamped at 1, so the loop keeps tracking toTarget at the curve's end value
	/// until a newer call, stopWhiles or a destroyed target ends it.
	/// </summary>
	public IEnumerator ChangeEyeTarget(Transform toTarget, float time, float speed)
	{
		Statics.stopEyeTgting 	= true;
		yield return null;
		
		if(!Statics.eyeStretched) Blink(UnityEngine.Random.Range(1, 3));
		
		eyeTgtFollow			= null;
		
		Statics.stopEyeTgting 	= false;
		
		float lerp 				= 0;
		while (!Statics.stopEyeTgting && lerp <= 1 && !Statics.stopWhiles && toTarget != null) 
		{
			lerp += Time.deltaTime * speed;
			lerp = Mathf.Clamp(lerp, 0, 1.0f);

			eyeTgt.position = Vector3.Slerp(eyeTgt.position, toTarget.position, smoothCurve.Evaluate(lerp)); 
			yield return null;
		}
		
		if(!Statics.stopEyeTgting && !Statics.stopWhiles) eyeTgtFollow = toTarget;
	}
	/// <summary>
	/// Glides the head-offset target with SmoothDamp, using time as the smoothing time, until it
	/// lands exactly on the target, then follows it directly.
	/// </summary>
	public IEnumerator ChangeHeadOffsetTgt(Transform toTarget, float time)
	{
		Statics.stopHeadOffsetTgting 	= true;
		yield return null;
		
		headOffsetTgtToFollow			= null;
		
		Statics.stopHeadOffsetTgting 	= false;
		
		while (!Statics.stopHeadOffsetTgting && headEyeOffsetTgt.position != toTarget.position && !Statics.stopWhiles) 
		{
			headEyeOffsetTgt.position = Vector3.SmoothDamp(headEyeOffsetTgt.position, toTarget.position, ref headOffsetTgtVelocity, time); 
			yield return null;
		}
		
		if(!Statics.stopHeadOffsetTgting && headEyeOffsetTgt.position == toTarget.position && !Statics.stopWhiles) headOffsetTgtToFollow = toTarget;
	}
	
	/// <summary>
	/// Toggles the mouth with control locked. Opening only reopens poked eyes, pauses behaviours
	/// and switches to the mouth-search behaviour; closing runs CloseMouth. It then waits for any
	/// open or close clip to finish.
	/// </summary>
	public IEnumerator MouthOpenClose()
	{
		Statics.canControl--;
		
		if(Statics.mouthClosed) 
		{
			OpenPokedEyes();
			
			monsterBehaviour.SetBehaviour("MouthSearchBhv");
			Statics.pauseBehaviours = true;
			
			EnableBellyCollider(false);
			
			if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneMouthTut();
		}
		else
		{
			StartCoroutine(CloseMouth());
			
			EnableBellyCollider(true);
		}
		
		while ((monsterAnimation.IsPlaying(mouthOpenAnimation.name) || monsterAnimation.IsPlaying(mouthCloseAnimation.name)) && !Statics.stopWhiles) yield return null;
		
		// Open/Close aborted (Delayed Force Shake Cam Script Reset or Started Feet Search)
		if(!Statics.stopWhiles) 
		{
			// Behaviours resume only if nothing else holds them: closed mouth, no poked eye, no
			// camera rotation and no animated node in use.
			if(Statics.mouthClosed && Statics.pokedEyes == 0 && !Statics.rotateCam && !Statics.animatingNode) Statics.pauseBehaviours = false;
			Statics.canControl++;
		}
	}
	/// <summary>
	/// mouthClosing keeps two closes from overlapping. While the close clip plays, headTgtOffset
	/// falls from 1 to 0 as its normalized time rises, and the mouth counts as closed only once the
	/// clip completes.
	/// </summary>
	public IEnumerator CloseMouth()
	{
		if(!Statics.mouthClosing) 
		{
			if(!Statics.mouthClosed)
			{				
				guiControl.SwitchGuiViewToMain();
				
				if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneMouthCloseTut();
			
				Statics.mouthClosing = true;
				
				monsterAnimation[mouthCloseAnimation.name].speed = mouthOpenSpeed;
				
				monsterAnimation.Play(mouthCloseAnimation.name);
				
				while (monsterAnimation.IsPlaying(mouthCloseAnimation.name) && !Statics.stopWhiles) 
				{
					Statics.headTgtOffset = (1 - monsterAnimation[mouthCloseAnimation.name].normalizedTime);
					yield return null; 
				}
				
				// Close aborted (Delay Subject Flying )
				if(!Statics.stopWhiles) 
				{
					Statics.mouthClosed = true;
					
					mouthCloser.enabled = false;
					mouthOpener.enabled = true;
					
					EnableMouthCavityColliders(false);
					
					// The mouth-search behaviour is replaced with the default one; other
					// behaviours are left running.
					if(monsterBehaviour.currentBehaviour == "MouthSearchBhv") monsterBehaviour.SetBehaviour("DefaultBhv");
				}
				else monsterAnimation.Stop();
			}
			
			Statics.mouthClosing = false;
		}
	}
	
	/// <summary>
	/// Plays the open sound and clip, cross-fading out other clips on the same layer, while
	/// headTgtOffset follows the clip's normalized time. On completion it marks the mouth open,
	/// records lip rest positions and starts the dance wait.
	/// </summary>
	public IEnumerator OpenMouth()
	{
		float randomPitchT 			= UnityEngine.Random.Range(1.0f, 1.2f);
		AudioClip myAudio 			= SoundManager.Load("Aaa"+Statics.monsterAudioDef);
		SoundManager.PlaySFX(myAudio, 1.0f, randomPitchT);
		
		mouthOpener.enabled 		= false;
		
		Statics.pauseBehaviours 	= true;
		
		monsterAnimation[mouthOpenAnimation.name].speed = mouthOpenSpeed;
		
		monsterAnimation.CrossFade(mouthOpenAnimation.name, 0.2f, PlayMode.StopSameLayer);
		
		StartCoroutine(SetCamToDefault());
		
		StartCoroutine(BellyBob(0.3f, 5));
		
		
		while (monsterAnimation.IsPlaying(mouthOpenAnimation.name) && !Statics.stopWhiles) 
		{
			Statics.headTgtOffset = monsterAnimation[mouthOpenAnimation.name].normalizedTime;
			yield return null;
		}
		
		// Open aborted (Delayed Force Shake Cam Script Reset or Started Feet Search)
		if(!Statics.stopWhiles) 
		{
			Statics.mouthClosed = false;
			
			mouthCloser.enabled = true;

			SetMouthNodesOriginalPositions();
			EnableMouthCavityColliders(true);
			
			guiControl.SwitchGuiViewToMouth();
			
			StartCoroutine(WaitForOpenDance());
		}
		else monsterAnimation.Stop();
	}
	
	/// <summary>
	/// Seconds the mouth has stayed open; setting it to 0 from clicks or animated nodes postpones
	/// the dance.
	/// </summary>
	float openDanceTimer=0;
	/// <summary>
	/// Starts the dance once the mouth has stayed open for 5 s without closing or a global stop.
	/// </summary>
	public IEnumerator WaitForOpenDance()
	{
		Statics.waitingForOpenDance = true;
		openDanceTimer = 0;
		while(openDanceTimer < 5.0f && !Statics.mouthClosed && !Statics.stopWhiles)
		{
			openDanceTimer += Time.deltaTime;
			yield return null;
		}
		
		if(!Statics.mouthClosed && !Statics.stopWhiles) StartCoroutine(gameObject.GetComponent<MonsterDance>().StartDance());
		
		Statics.waitingForOpenDance = false;
	}
	
	public void WiggleEyes(float speed, float amount)
	{
		foreach (Eye eye in eyeScripts) StartCoroutine(eye.WiggleEye(speed, amount));
	}
	
	/// <summary>
	/// Toggles the pressed eye via its PokeEye, closing an open mouth, then reacts to how many eyes
	/// are now poked: the first opens the eye UI and eye-search behaviour, none blinks four times
	/// and returns to the main UI, more than one only wiggles and bobs.
	/// </summary>
	public IEnumerator PokeEye(GameObject pokedEye)
	{
		Eye pokedEyeScript = (Eye) pokedEye.GetComponent(typeof(Eye));
		if(pokedEyeScript != null)
		{
			pokedEyeScript.PokeEye(blinkingSpeed);
			
			if(!Statics.mouthClosed) 
			{
				StartCoroutine(CloseMouth());
				
				EnableBellyCollider(true);
			}
		}
		
		if(Statics.pokedEyes == 1)
		{
			guiControl.SwitchGuiViewToEye(pokedEyeScript.myIndex);
			
			if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneEyeTut(pokedEye);
			
			Statics.pauseBehaviours = true;
			monsterBehaviour.SetBehaviour("EyeSearchBhv");
			
			if(CameraControl.CheckIfCamOutOfBounds()) StartCoroutine(SetCamToDefault());
			
			StartCoroutine(pokedEyeScript.WiggleEye(2, 0.3f));
			
			yield return StartCoroutine(HeadBob(0.5f, false));
		}
		else if(Statics.pokedEyes == 0)
		{
			Blink(4);
			if(Statics.bugHunt == 0) Statics.pauseBehaviours = false;
			
			guiControl.SwitchGuiViewToMain();
		}
		else if(Statics.pokedEyes > 1)
		{
			guiControl.SwitchGuiViewToEye(pokedEyeScript.myIndex);
			
			if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneEyeTut(pokedEye);
			
			StartCoroutine(pokedEyeScript.WiggleEye(2, 0.7f));
			
			yield return StartCoroutine(HeadBob(0.5f, false));
		}
	}
	/// <summary>
	/// Reopens every poked eye except the one at draggedEyeIndex.
	/// </summary>
	public void OpenOtherEyes(int draggedEyeIndex)
	{
		for(int e=0; e<eyeScripts.Count; e++)
		{
			if(e != draggedEyeIndex && eyeScripts[e].eyePoked) OpenPokedEye(eyeScripts[e].gameObject);
		}
	}
	public void OpenPokedEye(GameObject pokedEye)
	{
		Eye pokedEyeScript = (Eye) pokedEye.GetComponent(typeof(Eye));
		if(pokedEyeScript != null) pokedEyeScript.PokeEye(blinkingSpeed);
	}
	public void OpenPokedEyes()
	{
		foreach (Eye eye in eyeScripts) if(eye.eyePoked) eye.PokeEye(blinkingSpeed);
	}
	
	/// <summary>
	/// Blends AutoDilate.additiveDilation from its current value to to; speed 5 takes about 0.2 s.
	/// Cancels any running dilation with the usual flag-and-yield step.
	/// </summary>
	public IEnumerator DilatePupil(float to, float speed)
	{
		Statics.stopDilatingPupils = true;
		yield return null;
		
		Statics.stopDilatingPupils = false;
		
		float currentAdditiveDilation 	= AutoDilate.additiveDilation;
		
		float lerp 			= 0;
		while (!Statics.stopDilatingPupils && lerp < 1 && !Statics.stopWhiles) 
		{
			lerp += Time.deltaTime * speed;
			AutoDilate.additiveDilation = Mathf.Lerp(currentAdditiveDilation, to, lerp); 
			yield return null;
		}
	}
	/// <summary>
	/// A brief pupil pulse out and back; both steps are skipped during a bug hunt so the hunt's
	/// dilation is not overwritten.
	/// </summary>
	public IEnumerator WiggleDilation()
	{
		if(Statics.bugHunt == 0) yield return StartCoroutine(DilatePupil(0.5f, 5.0f));
		
		yield return null;
		
		if(Statics.bugHunt == 0) StartCoroutine(DilatePupil(0, 5.0f));
	}

//--------------------------------------SETUP----------------------------------------
	
	public void SetupMouth()
	{
		int nodesCount 		= lipsParent.childCount;
		// Integer division halves the count first: 8 nodes give a step of 0.25, so the ratio input
		// climbs 0, 0.25 … 1.0 over nodes 0 to 4 and falls 0.75, 0.5, 0.25 over nodes 5 to 7.
		float influenceStep = 1.0f / (nodesCount/2);
		float influence		= -influenceStep;
		
		foreach(Transform l in lipsParent)
		{	
			l.gameObject.AddComponent(typeof(AutoLips));
			
			lipsAutomatic.Add(l);
		}
		foreach(Transform up in upperLipsParent) upperLips.Add(up);
		foreach(Transform dw in lowerLipsParent) lowerLips.Add(dw);
		
		for(int l = 0; l < nodesCount; l++)
		{	
			if(l <= nodesCount/2) influence += influenceStep; else influence -= influenceStep;
			
			Transform lipSegment	= lipsAutomatic[l].GetChild(0);
			Transform lipNode 	= lipSegment.GetChild(0);
				
			lipsNodes.Add(lipNode);
			
			((AutoLips) lipsAutomatic[l].GetComponent(typeof(AutoLips))).upperPair 			= upperLips[l];
			((AutoLips) lipsAutomatic[l].GetComponent(typeof(AutoLips))).lowerPair 			= lowerLips[l];
			((AutoLips) lipsAutomatic[l].GetComponent(typeof(AutoLips))).followRatio		= autoLipsCurve.Evaluate(influence);
		}
		
		foreach(Transform l in lipsNodes)
		{	
			l.gameObject.AddComponent(typeof(BoxCollider));
			l.collider.isTrigger = true;
			
			((BoxCollider) l.gameObject.GetComponent(typeof(BoxCollider))).center = new Vector3(-0.41f, 0, 0.36f);
			((BoxCollider) l.gameObject.GetComponent(typeof(BoxCollider))).size = new Vector3(1.29f, 1.0f, 0.8f);
			
			l.gameObject.AddComponent(typeof(Node));
			l.gameObject.layer = (int) Layers.MouthNode;
			
			// In mouth debug mode each lip node also gets a visible helper cube and the debug
			// materials its Node switches between.
			if(debuggingMouth)
			{
				l.gameObject.AddComponent(typeof(MeshFilter));
				l.gameObject.AddComponent(typeof(MeshRenderer));
				GameObject helperPrim 	= Resources.Load("HelperCube") as GameObject;
				((MeshFilter) l.gameObject.GetComponent(typeof(MeshFilter))).mesh	= ((MeshFilter) helperPrim.GetComponent(typeof(MeshFilter))).sharedMesh;
				l.renderer.enabled = true;
				l.renderer.material = debugMat1;
				
				((Node) l.gameObject.GetComponent(typeof(Node))).debugging	= true;
				((Node) l.gameObject.GetComponent(typeof(Node))).debugMat1	= debugMat1;
				((Node) l.gameObject.GetComponent(typeof(Node))).debugMat2	= debugMat2;
				((Node) l.gameObject.GetComponent(typeof(Node))).debugMat3	= debugMat3;
			}
			
			lipsNodeScripts.Add((Node) l.gameObject.GetComponent(typeof(Node)));
		}
		
		lipNodesCount = lipsNodes.Count;
		
		// The rig starts closed, matching the closed jaw pose SetupJaw sets.
		Statics.mouthClosed = true;
		
		if(realtimeAdjustment) StartCoroutine(AdjustMouth());
	}
	
	/// <summary>
	/// While realtimeAdjustment stays on, recomputes each lip's follow ratio every frame with the
	/// same ramp as SetupMouth so curve edits show live.
	/// </summary>
	public IEnumerator AdjustMouth()
	{
		int nodesCount 		= lipsParent.childCount;
		float influenceStep = 1.0f / (nodesCount/2);
		
		while(realtimeAdjustment)
		{
			float influence		= -influenceStep;
			for(int l = 0; l < nodesCount; l++)
			{	
				if(l <= nodesCount/2) influence += influenceStep; else influence -= influenceStep;
				((AutoLips) lipsAutomatic[l].GetComponent(typeof(AutoLips))).followRatio = autoLipsCurve.Evaluate(influence);
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Numbers eyes by child order under eyesParent, gives each a trigger box collider on the Eye
	/// layer and collects two eyelid stretcher nodes per eye. It also registers eye hiding places
	/// with HideAndSeek and gathers eyelid meshes.
	/// </summary>
	public void SetupEyes()
	{
		int currentEye = 0;
		
		foreach(Transform e in eyesParent)
		{	
			eyes.Add(e);
			
			((Eye) e.GetComponent(typeof(Eye))).myIndex = currentEye;
			currentEye++;
			
			eyeScripts.Add((Eye) e.GetComponent(typeof(Eye)));
			
			e.gameObject.AddComponent(typeof(BoxCollider));
			((BoxCollider) e.gameObject.GetComponent(typeof(BoxCollider))).size			= new Vector3(2.0f, 2.4f, 2.8f);
			BoxCollider eyeCollider = (BoxCollider) e.gameObject.GetComponent(typeof(BoxCollider));
			eyeCollider.center		= new Vector3(eyeCollider.center.x, -0.21f, eyeCollider.center.z);
			e.collider.isTrigger = true;
			e.gameObject.layer = (int) Layers.Eye;
			
			eyeNodes.Add(((Eye) e.GetComponent(typeof(Eye))).eyelidStretcherUp);
			eyeNodes.Add(((Eye) e.GetComponent(typeof(Eye))).eyelidStretcherDown);
			
			eyeballs.Add(((Eye) e.GetComponent(typeof(Eye))).eyeball);
			
		}
		
		foreach(Transform n in eyeNodes)
		{
			n.gameObject.AddComponent(typeof(Node));
			n.gameObject.layer = (int) Layers.Eye;
			
			eyeNodeScripts.Add((Node) n.gameObject.GetComponent(typeof(Node)));
		}
		
		foreach (Eye eye in eyeScripts) 
		{
			eye.eyeWiggleX		= eyeWiggleX;
			eye.eyeWiggleY		= eyeWiggleY;
			
			eye.SetVars();
			
			foreach(GameObject hidingPlace in eye.myHidingPlaces) hideAndSeek.eyeHidingPlaces.Add(hidingPlace);
			foreach(GameObject lidMesh in eye.eyelidMeshes) 
			monsterEyelidMeshes.Add(lidMesh);
		}
		
		eyeNodesCount = eyeNodes.Count;
		
		// Eyes and head offset start by following the front target.
		eyeTgtFollow 				= staticTargetFront;
		headOffsetTgtToFollow		= staticTargetFront;
		
		Statics.blinking 			= false;
	}
	public void SetEyelidsTo(string toState, float speed)
	{
		StartCoroutine(eyeScripts[0].SetEyelidState(toState, speed));
		StartCoroutine(eyeScripts[1].SetEyelidState(toState, speed));
	}
	
	/// <summary>
	/// The driver is placed on the closed pose first so the glide that follows starts there instead
	/// of from wherever the driver was.
	/// </summary>
	public void SetupJaw()
	{	
		jawDriver.position = jawHeadClosed.position;
		jawDriver.rotation = jawHeadClosed.rotation;
		StartCoroutine(ChangeJawTarget(jawHeadClosed, 2.0f));
	}
	
	/// <summary>
	/// Each polyp is the first child of each child of a polyp parent and gets a box collider and a
	/// Node that looks at that child; the polyp's own first child is registered as a hiding place.
	/// </summary>
	public void SetupPolyps()
	{
		if(polypParents.Count > 0)
		{
			foreach(Transform p in polypParents)
			{
				foreach(Transform n in p)
				{
					Transform polypTransform = n.GetChild(0);
					polypTransform.gameObject.AddComponent(typeof(BoxCollider));
					((BoxCollider) polypTransform.gameObject.GetComponent(typeof(BoxCollider))).center = new Vector3(0, 0, -0.4f);
					((BoxCollider) polypTransform.gameObject.GetComponent(typeof(BoxCollider))).size = new Vector3(0.69f, 0.69f, 0.69f);
					polypTransform.gameObject.AddComponent(typeof(Node));
					((Node) polypTransform.GetComponent(typeof(Node))).myLookAt	= n;
					polypTransform.gameObject.layer = (int) Layers.Polyps;
					
					hideAndSeek.polypHidingPlaces.Add(polypTransform.GetChild(0).gameObject);
					
					polyps.Add(polypTransform);
					polypNodeScripts.Add((Node) polypTransform.GetComponent(typeof(Node)));
				}
			}
		}
	}
	
	/// <summary>
	/// Toes are the colliders listed on each foot's FootInfo and must already carry a Node
	/// component, since none is added here.
	/// </summary>
	public void SetupFeet()
	{
		foreach(Transform foot in feet)
		{
			List<Transform> myColliders = ((FootInfo) foot.GetComponent(typeof(FootInfo))).myColliders;
			
			foreach(Transform f in myColliders)
			{
				toes.Add(f);
				toeNodeScripts.Add((Node) f.gameObject.GetComponent(typeof(Node)));
			}
			
			foreach(GameObject hidingPlace in ((FootInfo) foot.GetComponent(typeof(FootInfo))).myHidingPlaces) hideAndSeek.feetHidingPlaces.Add(hidingPlace);
		}
	}

//--------------------------------RESETTING & ENABLING COLLIDERS----------------------------------------

	public void SetMouthNodesOriginalPositions()
	{	
		foreach (Node node in lipsNodeScripts) 
		{
			node.SetOriginalPos();
			
			if(debuggingMouth && node.gameObject.renderer) node.gameObject.renderer.material = debugMat1;
		}
		
		Statics.mouthStretched = false;
	}
	
	public void SetEyesNodesOriginalPositions()
	{	
		foreach (Node node in eyeNodeScripts) node.SetOriginalPos();
	
		Statics.eyeStretched = false;
	}
	
	public void SetPolypNodesOriginalPositions()
	{
		foreach (Node node in polypNodeScripts) node.SetOriginalPos();
	}
	
	public void SetToeNodesOriginalPositions()
	{
		foreach (Node node in toeNodeScripts) node.SetOriginalPos();
		
		Statics.toeStretched = false;
	}

	/// <summary>
	/// The mouth-opener collider is switched together with the lips.
	/// </summary>
	public void EnableLipsColliders(bool enable)
	{
		foreach (Transform lip in lipsNodes) lip.collider.enabled 	= enable;
		
		mouthOpener.enabled = enable;
	}
	public void EnableEyesColliders(bool enable)
	{
		foreach (Transform eye in eyes) eye.collider.enabled = enable;
	}
	public void EnableHandsColliders(bool enable)
	{
		foreach (Transform c in handColliders) c.collider.enabled = enable;	
	}
	public void EnableMouthCavityColliders(bool enable)
	{
		foreach (Transform c in mouthCavityColliders) c.collider.enabled = enable;	
	}
	/// <summary>
	/// Polyp and toe colliders also flip the local input plane, which is on exactly when the
	/// general gameplay collider is off.
	/// </summary>
	public void EnablePolypColliders(bool enable)
	{
		foreach (Transform p in polyps) p.collider.enabled = enable;	
		EnableLocalInputPlane(enable);
	}
	public void EnableBellyCollider(bool enable)
	{
		belly.collider.enabled = enable;
	}
	public void EnableFeetColliders(bool enable)
	{	
		foreach (Transform t in toes) t.collider.enabled = enable;	
		EnableLocalInputPlane(enable);
	}
	
	public void EnableFeet(bool enable)
	{
		foreach (Transform f in feet) f.collider.enabled = enable;
	}
	
	public void EnableLocalInputPlane(bool enable)
	{
		inputController.localInputPlane.collider.enabled 	= enable;
		inputController.gameplayObj.collider.enabled 		= !enable;
	}
	/// <summary>
	/// Turns off every managed collider group, then enables only the listed colliders and sets the
	/// local input plane last, because the feet call above has already turned it off.
	/// </summary>
	public void IsolateColliders(List<Transform> colliderList, bool localInput)
	{
		EnableHandsColliders(false);
		EnableEyesColliders(false);
		EnableLipsColliders(false);
		EnablePolypColliders(false);
		EnableMouthCavityColliders(false);
		EnableFeetColliders(false);
		EnableBellyCollider(false);
		
		foreach (Transform c in colliderList) c.collider.enabled = true;	
		
		EnableLocalInputPlane(localInput);
	}
	
//---------------------------------LAUGH----------------------------------------
	
	public LaughingAnimation laugh_S;
	public LaughingAnimation laugh_M;
	public LaughingAnimation laugh_L;
	public LaughingAnimation laugh_XL;

	/// <summary>
	/// Size of the last laugh played: null, "S", "M", "L" or "XL".
	/// </summary>
	string laughLastPlayed;
	/// <summary>
	/// With laughTimer expired the small laugh plays; within the 3 s window each call climbs one
	/// size, S, M, L, XL and back to S. The XL step also has a one-in-three chance of a fart, since
	/// only a draw of 2 out of 0 to 2 triggers it.
	/// </summary>
	public void DoLaugh()
	{
		if(laughTimer <= 0) 
		{
			StartCoroutine(PlayLaugh(laugh_S, 0));
			laughLastPlayed = "S";
			
			if(Statics.tutorialActive) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneLaughTut();
		}
		else 
		{
			if(laughLastPlayed == null || laughLastPlayed == "XL") 
			{	
				StartCoroutine(PlayLaugh(laugh_S, 0));
				laughLastPlayed = "S";
			}
			else if(laughLastPlayed == "S") 
			{	
				StartCoroutine(PlayLaugh(laugh_M, 0));
				laughLastPlayed = "M";
			}
			else if(laughLastPlayed == "M") 
			{	
				StartCoroutine(PlayLaugh(laugh_L, 0));
				laughLastPlayed = "L";
			}
			else if(laughLastPlayed == "L") 
			{	
				StartCoroutine(PlayLaugh(laugh_XL, 0));
				laughLastPlayed = "XL";
				
				int tryFart = Random.Range(0, 3);
				if(tryFart == 2) StartCoroutine(Fart());
			}
		}
	
		StartCoroutine(SetCamToDefault());
		laughTimer = 3;
	}
	/// <summary>
	/// A zero overridePitch keeps the asset's pitch for the sound; the animation speed always uses
	/// the asset's laughPitch. The laugh timer starts counting down only after the animation ends.
	/// </summary>
	public IEnumerator PlayLaugh(LaughingAnimation laughPlaying, float overridePitch)
	{
		Statics.playingLaughAnimation = true;
		
		float pitch = laughPlaying.laughPitch;
		if(overridePitch != 0) pitch = overridePitch;
		SoundManager.PlaySFX(belly.gameObject, laughPlaying.laughAudio, false, 1.2f, pitch);
		
		yield return StartCoroutine(PlayNeekoAnimation(laughPlaying.laughAnim, laughPlaying.laughPitch));

		Statics.playingLaughAnimation = false;
		
		StartCoroutine(CountDownLaughTimer());
	}
	/// <summary>
	/// Stops counting if another laugh starts, so the escalation window covers only the quiet time
	/// between laughs.
	/// </summary>
	public IEnumerator CountDownLaughTimer()
	{	
		while (!Statics.playingLaughAnimation && laughTimer > 0)
		{
			laughTimer -= Time.deltaTime;
			yield return null;
		}
	}
	
	/// <summary>
	/// Locks control and UI, breaks the current input, waits half a second if the mouth was
	/// stretched, leaves any search mode, lowers the music to a third during the win sounds and
	/// finish clip, then restores the music and control.
	/// </summary>
	public IEnumerator PlayFinishAnimation()
	{
		Statics.canControl--;
		Statics.GUI_Controllable--;
		
		bool mouthWasStretched = Statics.mouthStretched;
		
		inputController.BreakInput();
		
		if(mouthWasStretched) yield return new WaitForSeconds(0.5f);
		
		if(Statics.headSearchMode || Statics.feetSearchMode) yield return StartCoroutine(GoToDefaultSearch(false));
		
		GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = UberManager.maxMusicVolume/3;
		
		AudioClip myAudio 			= SoundManager.Load("You Win- Pat Sample");
		SoundManager.PlaySFX(myAudio, 1.2f, 1.0f);
		myAudio 					= SoundManager.Load("Yeah"+Statics.monsterAudioDef);
		SoundManager.PlaySFX(myAudio, 0.85f, 1.0f);
		
		StartCoroutine(SetCamToDefault());
		
		guiControl.SwitchGuiViewToNone();
		yield return StartCoroutine(PlayNeekoAnimation(finishAnimation, 1.2f));
		
		GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = UberManager.maxMusicVolume;
		
		Statics.canControl++;
		Statics.GUI_Controllable++;
	}
	/// <summary>
	/// Fades a full-body clip in on layer 6 and back out. The weight is normalizedTime × 10 and
	/// totalAnimationLerp is normalizedTime × 5, so the first loop ends once totalAnimationLerp
	/// reaches 1 at a fifth of the clip; both values then fade at 2 per second after playback.
	/// </summary>
	public IEnumerator PlayNeekoAnimation(AnimationClip clipToPlay, float animSpeed)
	{	
		Statics.pauseBehaviours = true;
		Statics.playingFullAnimation = true;
		Statics.stopFullAnimation = false;
		monsterBehaviour.SetBehaviour("SmileBhv");
		
		monsterAnimation[clipToPlay.name].blendMode = AnimationBlendMode.Blend;
		monsterAnimation[clipToPlay.name].layer = 6;
		monsterAnimation[clipToPlay.name].speed = animSpeed;
		monsterAnimation[clipToPlay.name].weight = 0;
		
		monsterAnimation.Play(clipToPlay.name);
		while (Statics.totalAnimationLerp < 1 && 
				monsterAnimation.IsPlaying(clipToPlay.name) && 
			   !Statics.stopWhiles && 
			   !Statics.stopFullAnimation)
		{	
			monsterAnimation[clipToPlay.name].weight = monsterAnimation[clipToPlay.name].normalizedTime*10;
			Statics.totalAnimationLerp = (monsterAnimation[clipToPlay.name].normalizedTime/2)*10;
			
    		yield return null;
		}
		
		monsterAnimation[clipToPlay.name].weight = 1;
		Statics.totalAnimationLerp = 1.0f;
		
		while (monsterAnimation.IsPlaying(clipToPlay.name) && 
			   !Statics.stopWhiles && 
			   !Statics.stopFullAnimation)
		{	
			// 10 − 10 × normalizedTime stays clamped at 1 until 0.9 of the clip and falls to 0 at
			// its end.
			float unclampedLerp 	= (10-(monsterAnimation[clipToPlay.name].normalizedTime*10));				
			monsterAnimation[clipToPlay.name].weight = Mathf.Clamp(unclampedLerp, 0, 1);
			Statics.totalAnimationLerp = Mathf.Clamp(unclampedLerp, 0, 1);
			
    		yield return null;
		}
		
		while (Statics.totalAnimationLerp > 0 && 
			   !Statics.stopWhiles && 
			   !Statics.stopFullAnimation)
		{	
			monsterAnimation[clipToPlay.name].weight = monsterAnimation[clipToPlay.name].weight - Time.deltaTime*2;
			Statics.totalAnimationLerp = Statics.totalAnimationLerp - Time.deltaTime*2;
    		yield return null;
		}
		
		// When stopped early, the clip is removed and the body is sampled back to the small
		// laugh's first frame and the last frames of startup clips 1 and 2, so startupAnimations
		// needs at least three entries.
		if(Statics.stopFullAnimation)
		{
			Statics.canControl--;
			
			SoundManager.StopSFXObject(belly.gameObject);
			
			monsterAnimation.Stop(clipToPlay.name);
			monsterAnimation[clipToPlay.name].normalizedTime = 0;
			monsterAnimation.gameObject.SampleAnimation(laugh_S.laughAnim, 0);
			monsterAnimation.gameObject.SampleAnimation(startupAnimations[1], 1);
			monsterAnimation.gameObject.SampleAnimation(startupAnimations[2], 1);
			Statics.totalAnimationLerp = 0;
			yield return null;
			
			Statics.canControl++;
		}

		Statics.playingFullAnimation = false;
		if(!Statics.stopFullAnimation)Statics.pauseBehaviours = false;
	}
	
	/// <summary>
	/// Waits for the current laugh to end, then, unless a full animation was stopped, plays the
	/// sound, pulses pupils and eyes, hops the belly, sets the fart behaviour and after 0.7 s
	/// laughs, all with control locked.
	/// </summary>
	public IEnumerator Fart()
	{	
		while(Statics.playingLaughAnimation) yield return null;
		
		if(!Statics.stopFullAnimation)
		{
			Statics.canControl--;
			Statics.pauseBehaviours = true;
			
			AudioClip myAudio 			= SoundManager.Load("Fart 4");
			SoundManager.PlaySFX(myAudio, 0.9f, 1.1f);
			
			StartCoroutine(WiggleDilation());
			WiggleEyes(3, 0.2f);
			
			yield return StartCoroutine(BellyHop());
			
			monsterBehaviour.SetBehaviour("FartBhv");
			yield return new WaitForSeconds(0.7f);
			StartCoroutine(PlayLaugh(laugh_S, 0));
			
			Statics.canControl++;
		}
	}
	/// <summary>
	/// Moves the belly x back by up to 0.45 along hopCurve over a quarter second (4 per second) and
	/// then unpauses behaviours; the belly is left at the curve's end value.
	/// </summary>
	public IEnumerator BellyHop()
	{
		Statics.pauseBehaviours = true;
		
		float startingLocalPos 	= belly.localPosition.x;
		float bellyHop 			= 0;
		while (bellyHop < 1)
		{
			bellyHop += Time.deltaTime * 4;
			bellyHop = Mathf.Clamp(bellyHop, 0, 1);
			
			belly.localPosition		= new Vector3(startingLocalPos - ((hopCurve.Evaluate(bellyHop))*0.45f), belly.localPosition.y, belly.localPosition.z);

			yield return null;
		}
		
		Statics.pauseBehaviours = false;
	}
	
	/// <summary>
	/// Maps growth 0..1 to body proportions: at 0 the belly is scaled 0.7, the head 1.33 and the
	/// eyes 1.1; at 1 all three are 1.
	/// </summary>
	public void SetGrowth(float growthFactor)
	{
		float bellyScaleF 		= (0.7f) + ((0.3f)*growthFactor);
		belly.localScale 		= Vector3.one * bellyScaleF;
		
		float headScaleF 		= (1.00f) + ((0.33f)*(1-growthFactor));
		head.localScale 		= Vector3.one * headScaleF;
		
		float eyesScaleF 		= (1.00f) + ((0.1f) *(1-growthFactor));
		eyesParent.localScale 	= Vector3.one * eyesScaleF;
	}
}
