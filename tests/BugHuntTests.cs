using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerRun;

// The bug hunt and the round's finish, played through the player.
public class BugHuntTests
{
	// The first round: quality check, the armpit bug flies out of the nudged arm.
	const string FirstRound = "wait 2\nclick Btn_Monster_01\nwait 15\nscreen\ntap Arm_L\nwait 1.5\nscreen\n";
	// Head search: every polyp dragged twice, so the hopping head bug is found wherever it sits; it jumps, then flies.
	const string HeadBug = "tap Head\nwait 1.5\n"
		+ "drag Polyp_0 40 40 0.3\ndrag Polyp_1 40 40 0.3\ndrag Polyp_2 40 40 0.3\ndrag Polyp_3 40 40 0.3\ndrag Polyp_4 40 40 0.3\n"
		+ "drag Polyp_0 40 40 0.3\ndrag Polyp_1 40 40 0.3\ndrag Polyp_2 40 40 0.3\ndrag Polyp_3 40 40 0.3\ndrag Polyp_4 40 40 0.3\nwait 2\n";

	static string Repeat(string command, int times) { return string.Concat(Enumerable.Repeat(command + "\n", times)); }

	static string Saved(string data, string name)
	{
		return File.ReadAllLines(Path.Combine(data, "PlayerPrefs.txt")).Select(l => l.Split('\t')).First(f => f[1] == name)[2].Split('|')[0];
	}

	[Fact]
	public void FoundBugTappedIntoStorageAndRow_OneLeftAloneEscapes()
	{
		string output = PlayerRun.Run(FirstRound + "tap Bug_1\nwait 2\nscreen\n" + HeadBug + Repeat("wait 1\nscreen", 12));
		Assert.DoesNotContain("Exception", output);
		string[] screens = output.Split("> screen");
		Assert.Contains("Lbl_Storage_InGame: 15", screens[1]);
		Assert.Contains("gui bugs: Bug(Clone) (BugPlnN", screens[1]);
		Assert.Contains("Bug_1", screens[2].Split("sees:")[1]);
		Assert.Contains("sound: popup_close_15_storage", screens[2]);
		Assert.Contains("Lbl_Storage_InGame: 16", screens[3]);
		Assert.Contains("gui bugs: Bug(Clone) (BugCaughtIndicator), Bug(Clone) (BugPlnN", screens[3]);
		// The head bug flies untapped to the end of its path and escapes; its icon turns, storage stays.
		Assert.Contains("gui bugs: Bug(Clone) (BugCaughtIndicator), Bug(Clone) (BugEscapedIndicator)", output);
		// The last bug gone, the round finishes with the escaped one not stored.
		Assert.Contains(screens, s => s.Contains("Lbl_Awesome: Awesome!\n") && s.Contains("Lbl_Storage_Finished: 16\n"));
	}

	[Fact]
	public void HuntRules_FullStorageRejects_LastBugEndsTheRound()
	{
		// 15 tutorial bugs + 16 x 25 testing bugs: past the 400 limit.
		string output = PlayerRun.Run("wait 2\n" + Repeat("send __UberManager AddTestingBugs", 16) + FirstRound
			+ "tap Bug_1\nwait 2\nscreen\n" + HeadBug + "tap Bug_2\nwait 4.5\nscreen\nwait 4\nscreen\n");
		Assert.DoesNotContain("Exception", output);
		string[] screens = output.Split("> screen");
		Assert.Contains("Lbl_Storage_InGame: 415", screens[1]);
		Assert.Contains("sound: poing_03", screens[2]);
		Assert.DoesNotContain("popup_close_15_storage", output);
		Assert.Contains("Lbl_Storage_InGame: 415", screens[3]);
		Assert.Contains("gui bugs: Bug(Clone) (BugCaughtIndicator), Bug(Clone) (BugPlnN", screens[3]);
		// The rejected last bug finishes the round; the first round's awards are rejected as well.
		Assert.Contains("sound: You Win- Pat Sample", screens[3]);
		Assert.Contains("Lbl_Awesome: Awesome!", screens[4]);
		Assert.Contains("button Btn_Restart", screens[4]);
		Assert.True(Count(screens[4], "sound: poing_03") >= 5);
		Assert.Contains("Lbl_Storage_Finished: 415", screens[5]);
	}

	[Fact]
	public void RoundFinish_AwardsIntoStorage_StorageFromFinished_Saved()
	{
		string data = PlayerRun.NewData();
		string output = PlayerRun.Run(FirstRound + "tap Bug_1\nwait 2\n" + HeadBug + "tap Bug_2\nwait 2\ninspect MusicManager\nwait 2.5\nscreen\n"
			+ Repeat("wait 0.5\nscreen", 6) + "wait 2\nscreen\ninspect MusicManager\nclick Btn_Storage\nwait 2\nscreen\nclick Btn_Back\nwait 3\nscreen\n", data);
		Assert.DoesNotContain("Exception", output);
		string[] screens = output.Split("> screen");
		Assert.Contains("volume=0.267;", screens[2]);
		Assert.Contains("sound: You Win- Pat Sample", screens[2]);
		Assert.Contains("sound: Yeah", screens[2]);
		Assert.Contains("sound: Victory", screens[2]);
		// The first round is awesome whatever was caught, with its ten scripted bugs.
		Assert.Contains("Lbl_Awesome: Awesome!", screens[3]);
		Assert.Contains("Lbl_BonusMultiplier: +6", screens[3]);
		Assert.Contains("Lbl_Storage_Finished: 17", screens[3]);
		string during = string.Concat(screens.Skip(4).Take(6));
		Assert.Matches("Lbl_Storage_Finished: (1[89]|2[0-6])\n", during);
		Assert.Contains("Lbl_Storage_Finished: 27", screens[10]);
		Assert.Equal(12, Count(output, "sound: popup_close_15_storage"));
		Assert.Contains("volume=0.8;", screens[10]);
		Assert.Contains("button Btn_Back", screens[11]);
		Assert.Contains("Bug(Clone)0, 4", screens[11]);
		// Back from that storage goes home.
		Assert.Contains("Lbl_Storage_MainMenu: 27", screens[12]);
		Assert.Equal("1", Saved(data, "everSeenScriptedTutorial"));
		Assert.Equal("27", Saved(data, "totalBugsHunted"));
		// 15 tutorial bugs (3 a column), then each bug into the first of the shortest columns.
		int[] columns = Enumerable.Range(1, 5).Select(c => Saved(data, "caughtColumn_" + c + "_Ints").Split(',').Length).ToArray();
		Assert.Equal(new[] { 6, 6, 5, 5, 5 }, columns);
	}

	[Fact]
	public void FinishRules_Thresholds_AwardsInTotals_SkipAddsTheRestUpToTheLimit()
	{
		string data = PlayerRun.NewData();
		// 390 in storage; two caught make 392; Home skips the ten awards: eight fit, the limit stops the rest.
		string output = PlayerRun.Run("wait 2\n" + Repeat("send __UberManager AddTestingBugs", 15) + FirstRound
			+ "tap Bug_1\nwait 2\n" + HeadBug + "tap Bug_2\nwait 4.5\nscreen\nclick Btn_Home\nwait 2\nscreen\n", data);
		Assert.DoesNotContain("Exception", output);
		string[] screens = output.Split("> screen");
		Assert.Contains("Lbl_Storage_Finished: 392", screens[3]);
		Assert.DoesNotContain("yippi", screens[3]);
		Assert.Contains("Lbl_Storage_MainMenu: 400", screens[4]);
		Assert.DoesNotContain("yippi", screens[4]);
		// Awards count into the totals whether or not they fit.
		Assert.Equal("27", Saved(data, "totalBugsHunted"));

		// Later rounds, storage full: under 10 is great +3, 10 or more awesome +6; awards are rejected one by one.
		output = PlayerRun.Run("wait 1.5\nclick Btn_Monster_01\nwait 4\nsend \"UI Root\" FinishPlay 9\nwait 4\nscreen\nwait 2\nscreen\n"
			+ "click Btn_Restart\nwait 4\nsend \"UI Root\" FinishPlay 10\nwait 4\nscreen\nclick Btn_Home\nwait 2\nscreen\n", data);
		Assert.DoesNotContain("Exception", output);
		screens = output.Split("> screen");
		Assert.Contains("sound: Good luck instant", screens[0]);
		Assert.Contains("Lbl_Great: Great!", screens[1]);
		Assert.Contains("Lbl_BonusMultiplier: +3", screens[1]);
		Assert.Equal(3, Count(screens[1], "sound: poing_03"));
		Assert.Contains("Lbl_Storage_Finished: 400", screens[2]);
		Assert.Contains("sound: Victory", screens[2]);
		Assert.Contains("Lbl_Awesome: Awesome!", screens[3]);
		Assert.Contains("Lbl_BonusMultiplier: +6", screens[3]);
		Assert.Contains("Lbl_Storage_MainMenu: 400", screens[4]);
		Assert.Equal("36", Saved(data, "totalBugsHunted"));

		// None caught: failed, with no bonus shown.
		output = PlayerRun.Run("wait 1.5\nclick Btn_Monster_01\nwait 4\nsend \"UI Root\" FinishPlay 0\nwait 4\nscreen\n", data);
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("sound: Fail", output);
		Assert.Contains("Lbl_Failed: Failed!", output);
		Assert.DoesNotContain("Lbl_BonusMultiplier", output);
	}
}
