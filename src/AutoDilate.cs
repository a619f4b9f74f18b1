/*
 * Each frame drives the static eye material's _Dilation from the static light's intensity, doing
 * nothing until both are set.
 */
using UnityEngine;

[System.Serializable]
public class AutoDilate : MonoBehaviour {
	
	public static Material monsterEyeMtl;
	public static new Light light;
	
	public static float adjustFactor = 1.0f;
	public static float additiveDilation;
	public static float clampDilationMin = 0.5f;
	public static float clampDilationMax = 2.9f;
	
	void Update() {
		if (monsterEyeMtl == null || light == null) return;
		
		float dilation = light.intensity * adjustFactor + additiveDilation;
		// For example, intensity 1.2 with factor 1 and no additive gives 1.2, and intensity 4
		// clamps to 2.9.
		monsterEyeMtl.SetFloat("_Dilation", Mathf.Clamp(dilation, clampDilationMin, clampDilationMax));
	}
}
