/*
 * Swaps two labels. Enabling shows the rate label and hides the thanks label, and SayThanks
 * reverses them.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class GUI_RateDialog : MonoBehaviour {

	public GameObject rateLbl;
	
	public GameObject thanxLbl;

	public virtual void OnEnable() {
		rateLbl.SetActive(true);
				thanxLbl.SetActive(false);
	}

	public virtual void SayThanks() {
		rateLbl.SetActive(false);
		thanxLbl.SetActive(true);
	}
}
