/*
 * Swaps between two background screens: the main view shows its background and the logo, while the
 * storage view hides both and shows its own background.
 */
using UnityEngine;

[System.Serializable]
public class GUI_Background : MonoBehaviour {
	
	public GameObject mainBackground;
	public GameObject storageBackground;
	public GameObject logo;
	
	public virtual void ToMainBackground() {
		storageBackground.SetActive(false);
		mainBackground.SetActive(true);
		logo.SetActive(true);
	}
	
	public virtual void ToStorageBackground() {
		logo.SetActive(false);
		mainBackground.SetActive(false);
		storageBackground.SetActive(true);
	}
}
