// Stands in for the rating kit UniRate: opens the game's own rating screen and remembers in PlayerPrefs whether this version was rated.
using System;
using UnityEngine;

public class UniRate : MonoBehaviour
{
	public string applicationVersion = "1.0";

	static UniRate instance;

	public static UniRate Instance
	{
		get
		{
			if (instance == null) instance = (UniRate)FindObjectOfType(typeof(UniRate));
			if (instance == null) {
				GameObject go = new GameObject("UniRateManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<UniRate>();
			}
			return instance;
		}
	}

	public bool ratedThisVersion { get { return PlayerPrefs.GetString("UniRateRatedVersion", "") == applicationVersion; } }

	/// <summary>
	/// Network is never checked here, unlike UniRate, which prompts only when online.
	/// </summary>
	public void PromptIfNetworkAvailable()
	{
		GameObject root = GameObject.Find("UI Root");
		if (root != null) root.SendMessage("PromptedForRating", SendMessageOptions.DontRequireReceiver);
	}

	public void UniRateUserWantToRate()
	{
		PlayerPrefs.SetString("UniRateRatedVersion", applicationVersion);
		PlayerPrefs.Save();
		Debug.Log("UniRate: the store's rating page cannot be opened here.");
	}

	public void UniRateUserWantRemind()
	{
		PlayerPrefs.SetString("UniRateRemindRequestDate", DateTime.UtcNow.ToString("o"));
		PlayerPrefs.Save();
	}
}
