/*
 * Sets up the monster's Animation at Start so that the clip in myAnimation blends on
 * animationsLayer and holds still at speed zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class AnimatedNode : MonoBehaviour
{
	public AnimationClip myAnimation;
	public AnimationClip myBackwardsAnimation;
	public int animationsLayer;
	public Transform myTargetEye;
	public Transform myTargetHead;
	public string actionName;
	public string behaviourName;
	public List<GameObject> myHidingPlaces;
	private Animation monsterAnimation;

	public AnimatedNode()
	{
		myHidingPlaces = new List<GameObject>();
	}

	public virtual void Start()
	{
		// Start throws if no object named __MonsterController exists or myAnimation is unassigned.
		Animation animation = (Animation) ((MonsterController) UnityEngine.GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).monster.GetComponent(typeof(Animation));
		animation[myAnimation.name].blendMode = AnimationBlendMode.Blend;
		animation[myAnimation.name].layer = animationsLayer;
		// At speed zero the clip does not advance by itself, so its time stays wherever it is set.
		animation[myAnimation.name].speed = 0;
	}

	public virtual void Main()
	{
	}
}
