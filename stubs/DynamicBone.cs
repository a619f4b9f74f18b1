// Stands in for the jiggle-bone kit's DynamicBone: keeps its settings, simulates nothing.
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
	public float m_Stiffness = 0.1f;
	public Vector3 m_Gravity = Vector3.zero;

	public void SetupParticles() { }
}
