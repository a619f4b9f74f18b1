using UnityEngine;

[System.Serializable]
public class StaticCamTarget : MonoBehaviour {
	
	public float camDistance = 10.0f;
	public float speed = 1.0f;
	
	public float verticalRotation;
	public float horizontalRotation;
	public bool doHorizontalRotation = true;
	
	public float xMinLimit = -360;
	public float xMaxLimit = 360;
	// true: the yaw limits apply during the glide, false: only on arrival
	public bool initialLimiting;
}
