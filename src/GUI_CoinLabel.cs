using System;
using UnityEngine;

[Serializable]
public class GUI_CoinLabel : MonoBehaviour
{
 public virtual void OnEnable() {
  // The stats list is indexed by the coin stat, so the bounds check avoids an
  // out-of-range read before stats are filled.
  if (UberManager.stats.Count > (int)Stat.coins) gameObject.GetComponent<UILabel>().text = UberManager.stats[(int)Stat.coins].ToString ("### ### ##0");
 }

 public virtual void OnDisable() {
  if (UberManager.stats.Count > (int)Stat.coins) gameObject.GetComponent<UILabel>().text = UberManager.stats[(int)Stat.coins].ToString ("### ### ##0");
 }

 public virtual void Main() {
 }
}
