/*
 * Spins the object about its Z axis by speed degrees per second every frame.
 */
using UnityEngine;

[System.Serializable]
public class DiscoRotate : MonoBehaviour {
	public float speed = 3;
	
	public void Update () {
		float rots = transform.eulerAngles.z + Time.deltaTime * speed;
		
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.z = rots;
		transform.eulerAngles = eulerAngles;
	}
}
