/*
 * Spawns bug objects from the prefab on the BugsManager of the scene object named "__UberManager",
 * which each static method looks up by name on every call. The random methods draw an eye type, a
 * critter type and a material and pack them into a BugSpecies, while CreateBug applies a species
 * given by the caller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BugsManager : MonoBehaviour {
	public GameObject bugPrefab;
	public List<BugSpecies> inGameBugSpecies = new List<BugSpecies>();
	
	public static GameObject CreateRandomBug(Vector3 atPosition) {
		// create new bug
		GameObject newBug = Instantiate((GameObject.Find("__UberManager").GetComponent(typeof(BugsManager)) as BugsManager).bugPrefab, atPosition, Quaternion.identity) as GameObject;
		Bug newBugScript = newBug.GetComponent(typeof(Bug)) as Bug;
		
		// assign random species values
		int eyeType = Random.Range(1, newBugScript.eyeTypes.Count);
		int critterType = Random.Range(1, 3);
		int matType = Statics.bugMaterials[Random.Range(0, Statics.bugMaterials.Count)];
		
		BugSpecies speciesDef = new BugSpecies(eyeType, critterType, matType, -1, -1, -1, false);
		
		// create random bug
		newBugScript.MakeSpecies(speciesDef);
		return newBug;
	}
	
	public static BugSpecies CreateRandomBugSpecies() {
		// create bug	
		Bug bugScript = (GameObject.Find("__UberManager").GetComponent(typeof(BugsManager)) as BugsManager).bugPrefab.GetComponent(typeof(Bug)) as Bug;
		
		// assign random species values
		int eyeType = Random.Range(1, bugScript.eyeTypes.Count);
		int critterType = Random.Range(1, 3);
		int matType = Statics.bugMaterials[Random.Range(0, Statics.bugMaterials.Count)];
		
		// create random bug species
		return new BugSpecies(eyeType, critterType, matType, -1, -1, -1, false);
	}
	
	public static GameObject CreateBug(Vector3 atPosition, BugSpecies speciesDef)
	{
		// create new bug
		GameObject newBug = Instantiate((GameObject.Find("__UberManager").GetComponent(typeof(BugsManager)) as BugsManager).bugPrefab, atPosition, Quaternion.identity) as GameObject;
		Bug newBugScript = newBug.GetComponent(typeof(Bug)) as Bug;
		
		// create bug
		newBugScript.MakeSpecies(speciesDef);
		return newBug;
	}
	
	public void Start () {}
	public void Update () {}
	
	public IEnumerator CaptureScshotWAlpha()  {
	    // Waiting for the end of the frame lets rendering finish before the capture runs.
	    yield return new WaitForEndOfFrame ();
	    zzTransparencyCapture.CaptureAndSave();
	}
}
