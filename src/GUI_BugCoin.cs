/*
 * Zwinng plays the coin tween, glow tween and particles together, waits frame by frame until the
 * particles stop, then destroys this object; ChangeMtl swaps the coin's material.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_BugCoin : MonoBehaviour {
	
	public UIPlayTween myCoinTween;
	public TweenScale myGlowTween;
	public ParticleSystem myParticles;
	public GUI_CoinVisibility visibilator;
	
	public virtual IEnumerator Zwinng() {
		myCoinTween.Play(true);
		myGlowTween.PlayForward();
		myParticles.Play();
		
		while(myParticles.isPlaying) yield return null;
		
		Destroy(gameObject);
	}
	
	public virtual void ChangeMtl(Material toMtl) {
		myCoinTween.gameObject.renderer.material = toMtl;
	}
}
