/*
 * Keeps this component's object alive across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class DontDestroy  : MonoBehaviour {
	
	public void  Awake () {
		DontDestroyOnLoad (this.gameObject);
	}
	
}
