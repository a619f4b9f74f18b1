/*
 * Defines named expression presets and applies them by name. BehaviourData holds one preset as
 * enum choices for mouth, eyes, eyelids, head, face and browsing face plus blinking and dancing
 * flags. MonsterBehaviour's Start puts the face clips on their own animation layer and gathers
 * every preset into one lookup list, so Start must run before SetBehaviour. SetBehaviour turns
 * each enum of the found preset into its name string and hands it to methods whose switches map
 * strings to MonsterController calls and shared Statics values.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
	public class BehaviourData
	{	
		public string				name;
		public enum 				Mouth{ Normal, Closed, Animated, Unchanged}
		public Mouth				mouth;
		/// <summary>
		/// SetBehaviour passes these members to SetEyes as ToString names, so each name must match
		/// a case label there; SetHead and SetFace match Head and Face names the same way.
		/// </summary>
		public enum 				Eyes { AtFront, Browse, Ceiling_1, Ceiling_2, Room_1, Room_2, AtPlayer, AtRaisingTarget, Poked, Bug}
		public Eyes					eyes;
		public enum 				Eyelids{ Unchanged, Default, Open }	
		public Eyelids				eyelids;
		public float				eyelidSpeed;
		public enum 				Head{ FollowSightStraight, FollowSightAway, IndependentStraight, IndependentAway, Ceiling_1, Ceiling_2, Room_1, Room_2, AtFront, Ceiling_1_Direct, AtPlayer_Direct, AtFront_Direct, AtRaisingTarget, Unchanged }
		public Head					head;
		public enum 				Face { Default, Smile, Sad, Uu, Meh, Opened}
		public Face					face;
		public Face					browsingFace;
		
		public bool					blinking = false;
		public bool					dancing = false;
		
		

		/// <summary>
		/// Overwrites every field except name, so the preset keeps the name it is looked up by.
		/// </summary>
		public virtual void  SetBehaviour(Mouth newMouth, Eyes newEyes, Eyelids newEyelids, float newEyelidSpeed, Head newHead, Face newFace, Face newBrowsingFace, bool newBlinking, bool newDancing)
		{
			mouth = newMouth;
			eyes = newEyes;
			eyelids = newEyelids;
			eyelidSpeed = newEyelidSpeed;
			head = newHead;
			face = newFace;
			browsingFace = newBrowsingFace;
			
			blinking = newBlinking;
			dancing = newDancing;
		}
	
	}


[System.Serializable]
public class MonsterBehaviour:MonoBehaviour
{
	
	/// <summary>
	/// Name of the last applied preset; SetBehaviour ignores a request for this same name, so it
	/// does not restart the face crossfade or dance.
	/// </summary>
	public string									currentBehaviour = "";
	
	
	/// <summary>
	/// SetFace reads indices 0 to 4 as Default, Smile, Sad, Uu and Meh, so at least five clips are
	/// needed.
	/// </summary>
	public AnimationClip[]							faceAnimations;  
	Animation										monsterAnimation;
	
	
	public List<BehaviourData>						idleBehaviours = new List<BehaviourData>();
	public BehaviourData							defaultBehaviour;
	public BehaviourData							mouthSearchBehaviour;
	public BehaviourData							eyeSearchBehaviour; // while searching around for visual input
	public BehaviourData							camRotateBehaviour;
	public BehaviourData							armSearchBehaviour;
	public BehaviourData							headSearchBhv;
	public BehaviourData							footSearchBhv;
	public BehaviourData							bugHuntBhv;
	public BehaviourData							bugHuntMopenBhv;
	public BehaviourData							smileBhv;
	public BehaviourData							fartBhv;
	List<BehaviourData>								allBehaviours = new List<BehaviourData>();
	int												index;
	MonsterController								monsterController;
	
	
	// Use this for initialization
	public virtual void  Start (){
		// MonsterController must be on this GameObject; the Animation is taken from its monster
		// object.
		monsterController = (MonsterController)gameObject.GetComponent(typeof(MonsterController));
		
		// Face clips go on layer 3 with Blend mode so they mix over the body animation
		// instead of replacing it.
		monsterAnimation = (Animation)monsterController.monster.GetComponent(typeof(Animation));
		// Each clip must be present in that Animation under its own name, as the state is looked
		// up by clip name.
		foreach (AnimationClip clip in faceAnimations)
		{
			monsterAnimation[clip.name].blendMode = AnimationBlendMode.Blend;	
			monsterAnimation[clip.name].layer = 3;
		}
		
		
		allBehaviours.Clear();
		foreach(BehaviourData behaviour in idleBehaviours)
		{
			allBehaviours.Add(behaviour);	
		}
		// Fixed presets come after the idle ones, which matters for duplicate names in
		// SetBehaviour.
		allBehaviours.Add(mouthSearchBehaviour);
		allBehaviours.Add(eyeSearchBehaviour);
		allBehaviours.Add(camRotateBehaviour);
		allBehaviours.Add(armSearchBehaviour);
		allBehaviours.Add(defaultBehaviour);
		allBehaviours.Add(headSearchBhv);
		allBehaviours.Add(footSearchBhv);
		allBehaviours.Add(bugHuntBhv);
		allBehaviours.Add(bugHuntMopenBhv);
		allBehaviours.Add(smileBhv);
		allBehaviours.Add(fartBhv);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
	}
	
	public virtual void  SetBehaviour(string behaviourName){
		BehaviourData newBehaviour = null;
		// The loop does not stop at the first hit, so on duplicate names the last entry wins: an
		// idle preset sharing defaultBehaviour's name loses to it, since defaultBehaviour is added
		// later.
		foreach(BehaviourData behaviour in allBehaviours)
		{
			if (behaviour.name == behaviourName)
			{
				newBehaviour = behaviour;	
			}
		}
		// Unknown names are ignored without logging and leave currentBehaviour as it was.
		if (null == newBehaviour)
		{
			return;
		}
		if (behaviourName != currentBehaviour)
		{
			currentBehaviour = behaviourName;
			
			SetMouth(newBehaviour.mouth.ToString());
			SetEyes(newBehaviour.eyes.ToString());
			SetEyelids(newBehaviour.eyelids.ToString(), newBehaviour.eyelidSpeed);
			SetHead(newBehaviour.head.ToString());
			// SetFace also sets the mouth through MonsterController, and since SetMouth does
			// nothing the face choice decides the mouth; true records it as Statics.currentFace.
			SetFace(newBehaviour.face.ToString(), true);
			SetBrowsingFace(newBehaviour.browsingFace.ToString());
			
			if(newBehaviour.blinking)
				Statics.doBlinking = true;
			else
				Statics.doBlinking = false;
			
			// Every change of preset starts either StartDance or StopDance of this GameObject's
			// MonsterDance as a coroutine run by this component.
			if (newBehaviour.dancing)
				StartCoroutine(((MonsterDance)gameObject.GetComponent(typeof(MonsterDance))).StartDance());
			else
				StartCoroutine(((MonsterDance)gameObject.GetComponent(typeof(MonsterDance))).StopDance());
		}
	}
	
	
	public virtual void  SetMouth(string toMouth){
	}
	
	
	/// <summary>
	/// Ceiling_1, Ceiling_2, Room_1 and Room_2 map to browseEyeTgts 4, 1, 2 and 3, so that array
	/// needs at least five entries; Unchanged returns before any call and unknown names only log an
	/// error.
	/// </summary>
	public virtual void  SetEyes(string toEyes){
		switch (toEyes)
		{
			case "AtFront":
				monsterController.SetEyesToFront();
				break;
			case "Poked":
				monsterController.SetEyesToPoked();
				break;
			case "Browse":
				monsterController.SetEyesToBrowse();
				break;
			case "Ceiling_1":
				monsterController.SetEyesTo(monsterController.browseEyeTgts[4]);
				break;
			case "Ceiling_2":
				monsterController.SetEyesTo(monsterController.browseEyeTgts[1]);
				break;
			case "Room_1":
				monsterController.SetEyesTo(monsterController.browseEyeTgts[2]);
				break;
			case "Room_2":
				monsterController.SetEyesTo(monsterController.browseEyeTgts[3]);
				break;
			case "AtPlayer":
				monsterController.SetEyesTo(monsterController.playerEyesTarget);
				break;
			case "AtRaisingTarget":
				monsterController.SetEyesTo(Statics.raisingTarget_Eye);
				break;
			case "Bug":
				monsterController.SetEyesTo(Statics.currentFlyingBug);
				break;
			case "Unchanged":
				return;											//just leave it unchanged
			default:
				Debug.LogError("Could not set eyes to "+toEyes+". Eyes state not defined");
				break;	
		}
	}
	
	
	/// <summary>
	/// The eyelid enum name is forwarded as a string, so MonsterController.SetEyelidsTo decides
	/// what Unchanged, Default and Open mean.
	/// </summary>
	public virtual void  SetEyelids(string toEyelids, float eyelidTransitionSpeed){
		monsterController.SetEyelidsTo(toEyelids, eyelidTransitionSpeed);
	}
	
	
	
	/// <summary>
	/// Each case aims the head, then starts the SetHeadSwingTo coroutine: 0.05 for following or
	/// indirect targets, 0 for AtFront_Direct and AtRaisingTarget, and -0.005 for AtPlayer_Direct.
	/// </summary>
	public virtual void  SetHead(string toHead){
		switch (toHead)
		{
			case "FollowSightStraight":
				monsterController.SetHeadDirectionStraight ();
				StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
				break;
			case "FollowSightAway":
				monsterController.SetHeadDirectionAway ();
				StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
				break;
			case "IndependentStraight":
				monsterController.SetHeadDirIndependentStraight ();
				StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
				break;
			case "IndependentAway":
				monsterController.SetHeadDirIndependentAway ();
				StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
				break;
			case "Ceiling_1":
				monsterController.SetHeadDirTo (monsterController.browseHeadTgts[4]);
				StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
				break;
			case "Ceiling_2":
				monsterController.SetHeadDirTo (monsterController.browseHeadTgts[1]);
				StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
				break;
			case "Room_1":
				monsterController.SetHeadDirTo(monsterController.browseHeadTgts[2]);
				StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
				break;
			case "Room_2":
				monsterController.SetHeadDirTo(monsterController.browseHeadTgts[3]);
				StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
				break;
			case "AtFront":
				monsterController.SetHeadDirTo(monsterController.browseHeadTgts[0]);
				StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
				break;
			case "Ceiling_1_Direct":
				monsterController.SetHeadDirectTo (monsterController.browseHeadTgts[4]);
				StartCoroutine(monsterController.SetHeadSwingTo(0.05f));
				break;
			case "AtPlayer_Direct":
				monsterController.SetHeadDirectTo(monsterController.playerHeadTarget);
				StartCoroutine(monsterController.SetHeadSwingTo(-0.005f));		//make it swing come back
				break;
			case "AtFront_Direct":
				monsterController.SetHeadDirectTo(monsterController.browseHeadTgts[0]);
				StartCoroutine(monsterController.SetHeadSwingTo(0f));
				break;
			case "AtRaisingTarget":
				monsterController.SetHeadDirectTo(Statics.raisingTarget_Head);
				StartCoroutine(monsterController.SetHeadSwingTo(0f));
				break;
			default:
				Debug.LogError("Could not set head to "+toHead+". Head behaviour not defined");
				break;	
		}
	}
	/// <summary>
	/// Stored only in Statics for other code to read; nothing here plays it.
	/// </summary>
	public virtual void  SetBrowsingFace(string toFace){
		Statics.browsingFace = toFace;
	}
	
	/// <summary>
	/// Picks a face clip and a mouth state together; unknown names warn and return before touching
	/// the mouth.
	/// </summary>
	public virtual void  SetFace(string toFace, bool setAsCurrent){
		if(Statics.isDebug){Debug.Log("TheMagicDoctorBehaviour.SetFace to "+toFace);}
		AnimationClip faceClip = null;
		switch (toFace)
		{
			case "Default":
				faceClip = faceAnimations[0];
				monsterController.SetMouthToClosed();
				break;
			case "Smile":
				faceClip = faceAnimations[1];
				monsterController.SetMouthToNormal();
				break;
			case "Sad":
				faceClip = faceAnimations[2];
				monsterController.SetMouthToNormal();
				break;
			case "Uu":
				faceClip = faceAnimations[3];
				monsterController.SetMouthToNormal();
				break;
			case "Meh":
				faceClip = faceAnimations[4];
				monsterController.SetMouthToNormal();
				break;
			case "Opened":
				// Opened has no clip, so only the mouth changes and Statics.currentFace keeps its
				// earlier value.
				faceClip = null;
				monsterController.SetMouthToOpen();
				break;
			default:
				Debug.LogWarning("Could not set face to "+toFace+". Face behaviour not defined");
				return;
		}
		if (faceClip != null)
		{
			if (setAsCurrent)
				Statics.currentFace = toFace;
			// Speed is reset to 1 so the clip plays forward at normal rate whatever speed its
			// state was left at.
			monsterAnimation[faceClip.name].speed = 1;
			// StopSameLayer fades out the other layer-3 face clips over 0.2 seconds while
			// animations on other layers keep playing.
			monsterAnimation.CrossFade(faceClip.name, 0.20f, PlayMode.StopSameLayer);
		}
	}
	
	/// <summary>
	/// Plays the Uu clip at index 3 without changing the mouth or Statics.currentFace.
	/// </summary>
	public virtual void  PlayTestFace(){
		AnimationClip faceClip = faceAnimations[3];
		monsterAnimation[faceClip.name].speed = 1;
		monsterAnimation.CrossFade(faceClip.name, 0.20f, PlayMode.StopSameLayer);
	}
	
	
	public virtual void  Main (){
	}
}
