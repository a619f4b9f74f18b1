using UnityEngine;
using System.Collections;

[System.Serializable]
public class MonsterDance : MonoBehaviour {
	
	public AnimationClip danceAnimation;
	public int danceLayer = 4;
	
	// StartDance and StopDance each take a new id; a dance loop runs only while its id is current
	private int danceId;
	
	Animation MonsterAnimation() {
		MonsterController monsterController = (MonsterController) gameObject.GetComponent(typeof(MonsterController));
		if (monsterController == null || monsterController.monster == null) return null;
		return (Animation) monsterController.monster.GetComponent(typeof(Animation));
	}
	
	public IEnumerator StartDance() {
		int myId = ++danceId;
		
		Animation monsterAnimation = MonsterAnimation();
		if (monsterAnimation == null || danceAnimation == null) yield break;
		
		monsterAnimation[danceAnimation.name].blendMode = AnimationBlendMode.Blend;
		monsterAnimation[danceAnimation.name].layer = danceLayer;
		
		while (myId == danceId) {
			// the clip plays once, so it is started again each time it ends
			if (!monsterAnimation.IsPlaying(danceAnimation.name)) monsterAnimation.Play(danceAnimation.name);
			yield return null;
		}
	}
	
	public IEnumerator StopDance() {
		danceId++;
		
		Animation monsterAnimation = MonsterAnimation();
		if (monsterAnimation != null && danceAnimation != null && monsterAnimation.IsPlaying(danceAnimation.name)) monsterAnimation.Stop(danceAnimation.name);
		
		yield break;
	}
}
