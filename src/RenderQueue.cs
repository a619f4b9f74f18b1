/*
 * Sets the material's render queue at start and sets it again every frame while debug is on, so
 * inspector edits apply live.
 */
using UnityEngine;
[System.Serializable]

public class RenderQueue  : MonoBehaviour {
	public bool debug;
	public int renderQueue;
	
	public RenderQueue (){
		renderQueue = 3000;
	}
	
	public void  Start () {
		 GetComponent<Renderer>().material.renderQueue = renderQueue;
	}
	
	public void  Update () {
		if (debug)
			 GetComponent<Renderer>().material.renderQueue = renderQueue;
	}
	
}
