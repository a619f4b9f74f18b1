/*
 * Serializable holder for the eyeNulls list of GameObjects, which starts empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class EyeTypes
{
	public List<GameObject> eyeNulls;

	public EyeTypes()
	{
		eyeNulls = new List<GameObject>();
	}
}
