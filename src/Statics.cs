/*
 * Holds the game's shared state as public static fields with no logic of their own, so any script
 * reads and writes them directly. The class itself never resets a value, so each one lasts for the
 * whole run until some script sets it back. Scripts coordinate through these values:
 * TutorialManager and Node read and clear the flags below to start, hold or end their coroutines.
 */
using UnityEngine;
using System.Collections.Generic;

public class Statics {
	
	// input and control
	public static bool inputEnabled = true;
	/// <summary>
	/// Used as a counter of holds, not as a switch: BeginScriptedTutorial subtracts one before its
	/// wait and adds it back afterwards. Each decrement must have a matching increment, or the
	/// value drifts for the rest of the run.
	/// </summary>
	public static int canControl;
	public static int GUI_Controllable;
	/// <summary>
	/// HeadBugJumps checks this on every frame of its wait, so setting it ends that coroutine.
	/// </summary>
	public static bool stopWhiles;
	public static bool isDebug;
	public static bool finishedGuiSetup;
	public static bool atBugsMenu;
	public static bool promptedRating;
	public static float CamInputHorizontal;
	
	// dragging and nodes
	public static bool clickedNode;
	/// <summary>
	/// While this is true, HeadBugJumps skips the head tutorial bug's hop and waits again.
	/// </summary>
	public static bool dragging;
	public static bool dragTriggered;
	public static float dragDistanceNormalized;
	public static GameObject nodeStretched;
	public static bool draggingBug;
	public static bool animatingNode;
	public static bool animNodeSearch;
	public static bool animNodeBeganSearch;
	public static bool aNodeTargetsChanged;
	public static Transform raisingTarget_Eye;
	public static Transform raisingTarget_Head;
	
	// mouth
	public static bool mouthClosed = true;
	public static bool mouthClosing;
	public static bool mouthStretched;
	public static bool mouthReleaseSequenceInProgress;
	public static bool tongueIn;
	public static bool stopAnimatingTongue;
	public static bool waitingForOpenDance;
	
	// eyes
	public static Transform eyeTgt;
	public static bool eyeStateFinished = true;
	/// <summary>
	/// Node.ReleaseEyeStretch clears this, together with that eye's own flag, once the eye has
	/// sprung back.
	/// </summary>
	public static bool eyeStretched;
	public static bool eyesBrowsing;
	public static int browseAways;
	public static int pokedEyes;
	public static bool blinking;
	public static bool doBlinking;
	public static Vector3 eyeNoiseRot;
	public static bool pauseEyeNoise;
	public static bool stopEyeTgting;
	public static bool stopDilatingPupils;
	
	// head
	public static bool headFollowEyes = true;
	public static bool headIndependent;
	public static Vector3 headLocalOffset;
	public static float headTgtOffset;
	public static float mirrorHeadRot = -1;
	public static bool retargetingHeadY;
	public static bool stopHeadTgting;
	public static bool stopHeadDirTgting;
	public static bool stopHeadOffsetTgting;
	public static bool stopHeadStraighteningUp;
	public static bool stopHeadSwingChange;
	public static bool stopJawTgting;
	
	// camera
	public static bool rotateCam;
	public static bool rotateCamOnDemand;
	public static bool rotateCamToDefault;
	public static bool camAtDefaultPos;
	
	// search modes
	public static bool headSearchMode;
	public static bool feetSearchMode;
	public static bool toeStretched;
	public static int canExitPolyps;
	
	// behaviours and animations
	public static bool pauseBehaviours;
	public static bool playingBehaviours;
	public static bool playingFullAnimation;
	public static bool stopFullAnimation;
	public static bool playingLaughAnimation;
	public static float totalAnimationLerp;
	public static string currentFace = "Default";
	public static string browsingFace = "Default";
	public static string monsterAudioDef;
	
	// bugs
	public static int bugHunt;
	public static Transform currentFlyingBug;
	/// <summary>
	/// This also blocks the head tutorial bug's hop while it is true.
	/// </summary>
	public static bool bugJumping;
	public static int movingBugs;
	public static List<int> bugMaterials = new List<int>();
	public static int storageLimit;
	public static int greatReward;
	public static int awesomeReward;
	public static bool stopAwardBugsAnim;
	public static bool playingBugsDiscoDance;
	
	// tutorials
	public static bool tutorialActive;
	public static bool bugTutActive;
	/// <summary>
	/// Set by BeginScriptedTutorial. Clearing it cancels the arm guide if that guide has not opened
	/// yet, and it ends HeadBugJumps.
	/// </summary>
	public static bool scriptedTutorialActive;
	/// <summary>
	/// If this is already true when BeginScriptedTutorial's half-second wait ends, the arm guide
	/// view is not opened.
	/// </summary>
	public static bool foundArmpitTutBug;
	public static bool huntedArmpitTutBug;
	/// <summary>
	/// Once this is true, HeadBugJumps stops within a frame.
	/// </summary>
	public static bool foundHeadTutBug;
}
