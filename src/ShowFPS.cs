/*
 * Shows frames per second in the attached GUIText. It averages the rate of each frame over
 * updateInterval seconds, then writes the result and resets. It works only when a GUIText is
 * present and the enable flag is set.
 */
using System;
using UnityEngine;
[Serializable]
public class ShowFPS : MonoBehaviour
{
	public float updateInterval;
	public bool showDelta;
	public bool enable;
	private float accum;
	private int frames;
	private float timeleft;

	public ShowFPS()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		// Without a GUIText the component disables itself, so Update never runs.
		if (!guiText)
		{
			MonoBehaviour.print("FramesPerSecond needs a GUIText component!");
			enabled = false;
		}
		else
		{
			timeleft = updateInterval;
		}
	}

	public virtual void Update()
	{
		if (!enable)
		{
			return;
		}
		timeleft -= Time.deltaTime;
		// Adds the frame's rate scaled by timeScale; for example, 0.02 s frames at scale 1 add 50
		// each, averaged later over the frames counted.
		accum += Time.timeScale / Time.deltaTime;
		frames++;
		if (!(timeleft > 0))
		{
			if (showDelta)
			{
				guiText.text = (accum / frames).ToString("f2") + " delta :" + Time.deltaTime.ToString() + " deltaSM :" + Time.smoothDeltaTime.ToString();
			}
			if (!showDelta)
			{
				guiText.text = (accum / frames).ToString("f0");
			}
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	public virtual void Main()
	{
	}
}
