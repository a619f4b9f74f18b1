/*
 * Each LateUpdate places this object between upperPair and lowerPair, blending position and
 * rotation by followRatio.
 */
using System;
using UnityEngine;
[Serializable]
public class AutoLips : MonoBehaviour
{
	public Transform upperPair;
	public Transform lowerPair;
	public float followRatio;

	public AutoLips()
	{
	}

	public virtual void LateUpdate()
	{
		// At 0, 1 or outside that range the transform is left alone; for example, 0.25 puts it a
		// quarter of the way from upperPair.
		if (!(followRatio <= 0) && !(followRatio >= 1))
		{
			Vector3 vector = lowerPair.position - upperPair.position;
			transform.position = upperPair.position + (vector * followRatio);
			transform.rotation = Quaternion.Slerp(upperPair.rotation, lowerPair.rotation, followRatio);
		}
	}

	public virtual void Main()
	{
	}
}
