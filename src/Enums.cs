/*
 * Shared enums for label keys, stat slots, Unity layer numbers and GUI containers. Stat values
 * index UberManager.stats, and Layers values are cast to int for GameObject.layer.
 */
using UnityEngine;
[System.Serializable]
public enum LabelText {
	Loading,
	QuitGame,
	QualityCheck,
	Awesome,
	Great,
	Failed,
	BuyMonster,
	Coins,
	Quality,
	High,
	Low,
	Clear,
	NoCombinations,
	NoCoins,
	TryLater,
	RateMessage,
	Thanx
}
[System.Serializable]
public enum Stat{
	appVersionPlayed,
	numberOfStartups,
	adsActive,
	quality,
	coins,
	musicOn,
	sfxOn,
	monster_2_unlocked,
	monster_3_unlocked,
	monster_4_unlocked,
	everSeenTutorial,
	everClickedTutorial,
	everSeenStorageTutorial,
	everSeenScriptedTutorial,
	seenBugTut,
	placedTutorialBugs,
	totalBugsHunted,
	totalOrangeBugsHunted,
	totalBlueBugsHunted,
	totalPurpleBugsHunted,
	totalRedBugsHunted,
	totalGreenBugsHunted,
	totalClearedTimes,
	/// <summary>
	/// Value 23, the count of the stats above it.
	/// </summary>
	NumberOfElements
}

[System.Serializable]
public enum Layers {
	/// <summary>
	/// Some layers have two names with one value; Mouth and MouthNode are both 8, so either name
	/// gives the same layer.
	/// </summary>
	Mouth = 8,
	MouthNode = 8,
	InputPln = 9,
	Eyes = 10,
	Eye = 10,
	Eyelids = 11,
	Podest = 12,
	AnimNode = 13,
	AnimatedNode = 13,
	Head = 14,
	Polyps = 15,
	LocalInput = 16,
	InputBlocker = 17,
	FootSearch = 18,
	Toes = 19,
	HidingPlaces = 20,
	Bugs = 21,
	MouthCloser = 22,
	Tongue = 22,
	NGUI = 23,
	GuiBugs = 24,
	FeetReturner = 25,
	Belly = 26
	
}
[System.Serializable]
public enum Containers{
	Background,
	MainMenu,
	Settings,
	Monsters,
	Loading,
	InGame,
	Storage,
	QualityCheck,
	Pause,
	rSUR,
	Finished,
	CoinHeader,
	Rate
}
