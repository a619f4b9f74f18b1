/*
 * Pairs a laugh's animation clip with an audio clip and the pitch for playing them.
 */
using UnityEngine;

[System.Serializable]
public class LaughingAnimation {
	public AnimationClip laughAnim;
	public AudioClip laughAudio;
	public float laughPitch = 1;
	
	public LaughingAnimation (AnimationClip clip, AudioClip audio, float pitch) {
		laughAnim = clip;
		laughAudio = audio;
		laughPitch = pitch;
	}
}
