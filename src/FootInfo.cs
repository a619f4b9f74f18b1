using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FootInfo : MonoBehaviour {

	public Transform myCamStaticTarget;
	
	/// <summary>
	/// These lists are set up in the inspector, and nothing shown here reads them.
	/// </summary>
	public List<Transform> myColliders = new List<Transform>();
	
	public List<GameObject> myHidingPlaces = new List<GameObject>();

	public string side;
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
}
