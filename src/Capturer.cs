/*
 * Coroutine waits until the frame finishes rendering, then calls
 * zzTransparencyCapture.CaptureAndSave.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class Capturer : MonoBehaviour
{
	public virtual void  Update()
	{
	}
	
	public virtual System.Collections.IEnumerator CaptureScshotWAlpha()
	{
		// Waiting here lets all cameras and GUI finish drawing before capture.
		yield return new WaitForEndOfFrame();
		zzTransparencyCapture.CaptureAndSave();
	}
	
	public virtual void Main()
	{
	}
}
