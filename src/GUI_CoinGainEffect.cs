/*
 * Shows a coin gain popup and then removes itself. The coroutine waits briefly, fills in the coin
 * and multiplier labels, and shows the tween target. It then waits 1.75 s and destroys its own
 * game object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GUI_CoinGainEffect : MonoBehaviour
{
 public UILabel myLabel;
 public UILabel bonusLabel;
 public UIPlayTween myTweener;
 public float duration;
 public virtual System.Collections.IEnumerator DisplayCoinGain(int multiplier, int coins) {
  // WaitForSeconds runs on scaled time, so while the game is paused (timeScale 0) the 0.8 s delay
  // is skipped.
  if (Time.timeScale != 0) {
   yield return new WaitForSeconds (0.8f);
  } else {
   yield return new WaitForSeconds (0f);
  }
  myLabel.text = "+" + coins;
  bonusLabel.text = "x" + multiplier;
  if (myTweener != null) {
   myTweener.tweenTarget.SetActive(true);
   // A panel with depth 1 is added only when the target has none, so a repeated call does not
   // stack panels.
   if( null == myTweener.tweenTarget.GetComponent<UIPanel>() ) {
    UIPanel panel = myTweener.tweenTarget.AddComponent<UIPanel>();
    panel.depth = 1;
   }
  }
  yield return new WaitForSeconds (1f);
  yield return new WaitForSeconds (0.25f);
  yield return new WaitForSeconds (0.5f);
  Destroy (transform.gameObject);
 }

 public virtual void Main() {
 }

 public GUI_CoinGainEffect() {
  duration = 0.5f;
 }
}
