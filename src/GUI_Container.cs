/*
 * Holds references to panels and tween containers, and on start it recenters itself and can hide
 * itself.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GUI_Container : MonoBehaviour
{
 public bool deactivateAtStart;
 public GameObject[] myPanels;
 public bool displayBackground;
 public List<UIPlayTween> additionalContainers;
 public virtual System.Collections.IEnumerator Start() {
  // Waiting one frame first lets other scripts' Start methods see the container while it is still
  // active and in place.
  yield return null;
  transform.localPosition = new Vector3 (0, 0, transform.localPosition.z);
  if (deactivateAtStart) gameObject.SetActive (false);
 }

 public virtual void Main() {
 }

 /// <summary>
 /// By default the container hides itself after its first frame and shows a background.
 /// </summary>
 public GUI_Container() {
  deactivateAtStart = true;
  displayBackground = true;
  additionalContainers = new List<UIPlayTween>();
 }
}
