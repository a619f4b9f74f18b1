/*
 * Turns a linked mesh on or off to match whether this object's renderer is visible.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GUI_CoinVisibility : MonoBehaviour
{
 public GameObject myMesh;
 public virtual void OnBecameVisible() {
  myMesh.SetActive (true);
 }

 public virtual void OnBecameInvisible() {
  myMesh.SetActive (false);
 }

 /// <summary>
 /// Reads the renderer's visibility directly, for callers that need to sync without waiting for a
 /// visibility callback. It does nothing when no mesh is assigned.
 /// </summary>
 public virtual void CheckVisibility() {
  if (myMesh) { if (GetComponent<UnityEngine.Renderer>().isVisible) myMesh.SetActive (true);
  else myMesh.SetActive (false); }
 }

 public virtual void Main() {
 }
}
