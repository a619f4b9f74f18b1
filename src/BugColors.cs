/*
 * Five flags, one per bug color, serialized with their owner.
 */
using UnityEngine;

[System.Serializable]
public class BugColors {
	public bool orange;
	public bool purple;
	public bool blue;
	public bool red;
	public bool green;
}
