/*
 * Draws a sphere of radius 1 in gizmoColor at this object's position in the Scene view.
 */
using UnityEngine;
using System;

[Serializable]
public class Gizmo : MonoBehaviour {

	public Color gizmoColor;

	public virtual void OnDrawGizmos() {
		Gizmos.color = gizmoColor;
		Gizmos.DrawSphere(transform.position, 1);
	}
}
