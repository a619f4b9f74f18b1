/*
 * Update adds each frame's rate to a running sum and tracks the per-frame min and max. Every
 * frequency seconds, the StartCounting coroutine turns that sum into a mean, builds the display
 * text and color, and resets the sums. OnGUI draws the text in a draggable window. The text only
 * refreshes while the coroutine runs, and that needs UberManager.qualityCheck to be true. fps and
 * fpsMin are static, so every instance shares them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FPS_Counter  : MonoBehaviour {
	
	public Rect startRect;
	public bool doDisplay;
	public bool updateColor;
	public bool allowDrag;
	public float frequency;
	public int nbDecimal;
	[System.NonSerialized]
	public static float fpsMin = 8000;
	[System.NonSerialized]
	public static float fps = 30;
	private float fpsMax;
	private float accum;
	private int frames;
	private Color color;
	private string sFPS;
	private GUIStyle style;
	private string totalString;
	private string sFpsMin;
	private string sFpsMax;
	
	public FPS_Counter (){
		startRect = new Rect (10, 10, 75, 50);
		doDisplay = true;
		updateColor = true;
		allowDrag = true;
		frequency = 0.5f;
		nbDecimal = 1;
		color = Color.white;
		sFPS = "";
		totalString = "";
		sFpsMin = "";
		sFpsMax = "";
	}
	
	public void  Start () {
	}
	
	
	public IEnumerator  StartCounting (){
		fpsMin = 8000;
		fpsMax = 0;
		accum = 0;
		while (Application.isPlaying && UberManager.qualityCheck){
			// The mean of the per-frame rates summed since the last pass.
			fps = (accum / (frames <= 0 ? 1 : frames));
			// With nbDecimal 1 the format is "f1", so 29.96 shows as "30.0"; the clamp keeps the
			// precision between 0 and 10.
			sFPS = fps.ToString("f" + Mathf.Clamp( nbDecimal, 0, 10));
			var cFPSMin = System.Convert.ToString( UberManager.minAccumFps);
			sFpsMin = Mathf.Round (fpsMin).ToString();
			sFpsMax = Mathf.Round (fpsMax).ToString();
			totalString = sFPS + " | Min: " + sFpsMin + " | Max: " + sFpsMax + "\n" + "chk: "+cFPSMin;
			// At 25 fps the value is under 30 and above 10, so red; at 8 fps it is yellow; 30 or
			// more gives green.
			color = (fps < 30 ? (fps > 10 ? Color.red : Color.yellow) : Color.green);
			accum = 0.0f;
			frames = 0;
			fpsMin = 8000;
			fpsMax = 0;
			yield return new WaitForSeconds (frequency);
		}}
	
	public void  Update () {
		// Adds the time-scaled instantaneous rate, so at timeScale 0 nothing accumulates; min and
		// max track single frames.
		float frameFps = Time.timeScale / Time.deltaTime;
		accum += frameFps;
		if (frameFps < fpsMin)
			fpsMin = frameFps;
		if (frameFps > fpsMax)
			fpsMax = frameFps;
		++frames;
	}
	
	public void  OnGUI () {
		if (doDisplay){
			if (style == null){
				// The style is built here because GUI.skin can only be read inside OnGUI.
				style = new GUIStyle (GUI.skin.label);
				style.normal.textColor = Color.white;
				style.alignment = TextAnchor.MiddleCenter;
			}
			GUI.color = (updateColor ? color : Color.white);
			// GUI.Window returns the rect after any drag, so storing it keeps the moved position.
			startRect = GUI.Window (0, startRect, DoMyWindow, "");
		}
	}
	
	public void  DoMyWindow (int  windowID) {
		GUI.Label( new Rect(0f, 0f, startRect.width, startRect.height), totalString, style);
		if (allowDrag)
			GUI.DragWindow (new Rect (0, 0, Screen.width, Screen.height));
	}
	
	
}
