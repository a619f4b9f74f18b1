/*
 * Declares the TutParent enum and a component whose CheckIfAlive coroutine, once started, checks
 * its particle system every half second and destroys its object when nothing is left alive.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public enum TutParent{
	Mouth,
	Head,
	Arm_L,
	Arm_R,
	Eye_L,
	Eye_R,
	Foot_L,
	Foot_R,
	Toe_R,
	Toe_L,
	Fat_R,
	Fat_L,
	None,
	Tongue,
	Trunk,
	MouthStretch,
	MouthCloser,
	TrunkFootL,
	TrunkFootR,
	HeadRot,
	Polyp,
	EyeLStretch,
	EyeRStretch,
	Polyp_C,
	Polyp_R,
	Belly
}
[System.Serializable]
public class DestroyShuriken  : MonoBehaviour {
	public IEnumerator  CheckIfAlive (){
		while (true){
			yield return new WaitForSeconds (0.5f);
			// IsAlive(true) also counts child particle systems.
			if (!GetComponent<ParticleSystem>().IsAlive(true)){
				Destroy (this.gameObject);
				break;
			}
		}
	}
}
