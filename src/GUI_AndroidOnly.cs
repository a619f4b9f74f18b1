using UnityEngine;

[System.Serializable]
public class GUI_AndroidOnly : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	}

}
