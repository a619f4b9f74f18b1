/*
 * Unity component that stores one GameObject reference, settable in the Inspector.
 */
using UnityEngine;

[System.Serializable]

public class HidingPlace : MonoBehaviour {
	
	public GameObject myBug;
}
