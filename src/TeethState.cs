/*
 * Serializable on/off flags for four upper teeth, four lower teeth and the fangs.
 */
using UnityEngine;

[System.Serializable]
public class TeethState {
	public bool upper_1;
	public bool upper_2;
	public bool upper_3;
	public bool upper_4;
	public bool lower_1;
	public bool lower_2;
	public bool lower_3;
	public bool lower_4;
	public bool fangs;
}
