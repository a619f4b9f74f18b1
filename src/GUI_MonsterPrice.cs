/*
 * On each enable, shows the UberManager price of monster 2, 3 or 4, formatted as "### ###" (12500
 * shows as 12 500). Any other monsterNo leaves the text unchanged.
 */
using UnityEngine;
using System;

[Serializable]
public class GUI_MonsterPrice : MonoBehaviour {

	public int monsterNo;

	public virtual void OnEnable() {
		if(monsterNo == 2) {
			((UILabel)gameObject.GetComponent(typeof(UILabel))).text = UberManager.monster_2_price.ToString("### ###");
		}else if(monsterNo == 3) {
			((UILabel)gameObject.GetComponent(typeof(UILabel))).text = UberManager.monster_3_price.ToString("### ###");
		}else if(monsterNo == 4) {
			((UILabel)gameObject.GetComponent(typeof(UILabel))).text = UberManager.monster_4_price.ToString("### ###");
		}
	}
}
