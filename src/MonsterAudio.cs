/*
 * Adds an AudioSource at start and plays stretch or slap clips on it at random pitch 0.8–1.2, only
 * while the sfxOn stat is 0.
 */
using UnityEngine;

[System.Serializable]
public class MonsterAudio:MonoBehaviour
{
	public AudioClip stretch;
	public AudioClip slap;
	
	// Use this for initialization
	public virtual void  Start (){
		gameObject.AddComponent(typeof(AudioSource));
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
	}
	
	public virtual void  PlayStretch (){
		// Skips while anything plays; pitch is re-rolled only on a clip change, so a resumed
		// stretch keeps its pitch.
		if (UberManager.stats[(int)Stat.sfxOn] == 0 && !audio.isPlaying)
		{
			if (audio.clip != stretch)
			{
				audio.clip = stretch;
				audio.pitch = Random.Range(0.8f,1.2f);
			}
			audio.Play();
		}
	}
	public virtual void  PauseStretch (){
		if (audio.isPlaying){audio.Pause();}
	}
	public virtual void  StopAll (){
		audio.Stop();
	}
	
	public virtual void  PlaySlap (){
		if (UberManager.stats[(int)Stat.sfxOn] == 0)
		{
			audio.clip = slap;
			audio.pitch = Random.Range(0.8f,1.2f);
			audio.Play();
		}
	}
	
	public virtual void  Main (){
	}
}
