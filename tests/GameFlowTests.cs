/*
 * Drives the game through PlayerRun scripts of commands such as wait, click, tap, drag, key, send,
 * inspect and screen, then asserts on the text the player prints; Blocks cuts that text into one
 * block per run of a command, in order. The constants are reusable script pieces that the tests
 * concatenate, so their order decides which block holds what. Tests that pass the same folder from
 * NewData to several runs check what a later run reads back from an earlier one. Every test first
 * fails on any "Exception" in the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerRun;

// Entering a game, pause and its exits, save and reload, played through the player.
public class GameFlowTests
{
	const string Enter = "wait 2\nclick Btn_Monster_01\nwait 15\n";
	/// <summary>
	/// Appended once per monster, so the m-th block of each of these inspects and of screen belongs
	/// to the m-th monster entered.
	/// </summary>
	const string Look = "inspect Statics\ninspect Tooth_Upper_1\ninspect Tooth_Lower_1\ninspect Fang_R\nscreen\n";
	// The first round's scripted tutorial: the armpit bug, then the head bug; the round ends.
	const string FirstRound = "tap Arm_L\nwait 1.5\ntap Bug_1\nwait 2\ntap Head\nwait 2\n"
		+ "drag Polyp_0 40 40 0.3\ndrag Polyp_1 40 40 0.3\ndrag Polyp_2 40 40 0.3\ndrag Polyp_3 40 40 0.3\ndrag Polyp_4 40 40 0.3\n"
		+ "wait 1.5\ntap Bug_2\nwait 12\n";
	// A storage clear pays bugCoinValue for each cell; Back leaves (from the finished screen, home).
	const string Clear = "click Btn_Storage\nwait 3\nsend \"UI Root\" SimulateClearStorage\nwait 7\nclick Btn_Back\nwait 2\n";
	/// <summary>
	/// Escape opens the pause screen, where Btn_Restart and Btn_Home appear, and Home is clicked
	/// there.
	/// </summary>
	const string Home = "key escape\nwait 1\nclick Btn_Home\nwait 2\n";

	/// <summary>
	/// Finds the first line whose text, ignoring leading spaces, begins with start and returns it
	/// trimmed; First throws when no line matches, which fails the test.
	/// </summary>
	static string Line(string block, string start)
	{
		return block.Split('\n').First(l => l.TrimStart().StartsWith(start)).Trim();
	}

	/// <summary>
	/// Any text containing "Exception" fails the test, whatever printed it.
	/// </summary>
	static void NoException(string output)
	{
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void EnteringAGameShowsLoadingThenTheQualityCheckThenTheRound()
	{
		// Traced from the click at 2 s: 0.3 s later the loading label shows, 2.3 s later the
		// quality check, and 15.3 s later the round.
		string output = PlayerRun.Run("wait 2\nclick Btn_Monster_01\nwait 0.3\nscreen\nwait 2\nscreen\nwait 13\nscreen\ninspect GUI_Control\ninspect UberManager\n");
		NoException(output);
		List<string> screens = Blocks(output, "screen");
		Assert.Contains("label Lbl_Loading: Loading...", screens[0]);
		Assert.Contains("label Lbl_QualityCheck:", screens[1]);
		Assert.Contains("bar ProgressBar_Quality:", screens[1]);
		Assert.Contains("button Btn_Pause (Pause)", screens[2]);
		Assert.Contains("sees: Body, Head", screens[2]);
		// the first round hides two bugs, one icon each in the row
		Assert.Equal(2, Regex.Matches(Line(screens[2], "gui bugs:"), "BugPlnN").Count);
		Assert.Contains("quality = \"High\"", Blocks(output, "inspect GUI_Control")[0]);
		string uber = Blocks(output, "inspect UberManager")[0];
		Assert.Contains("minAccumFps = 60", uber);
		// After a High check the fourth stats entry is 2; the slow run below expects 1 there after
		// Low.
		Assert.Contains("stats = [1.1, 1, 0, 2, 100,", uber);
	}

	[Fact]
	public void QualityCheck_AMinimumUnder30FramesASecondPicksLowAndKeepsIt()
	{
		string data = PlayerRun.NewData();
		// The extra "--fps 20" argument makes the measured minimum 20, which the asserts below
		// read back as minAccumFps.
		string slow = PlayerRun.Run("wait 2\nclick Btn_Monster_01\nwait 16\ninspect GUI_Control\ninspect UberManager\n" + Home, data, 1, "--fps 20");
		NoException(slow);
		Assert.Contains("quality = \"Low\"", Blocks(slow, "inspect GUI_Control")[0]);
		string uber = Blocks(slow, "inspect UberManager")[0];
		Assert.Contains("minAccumFps = 20", uber);
		Assert.Contains("stats = [1.1, 1, 0, 1,", uber);
		// the choice is saved: the next start goes straight in, without a check
		string again = PlayerRun.Run("wait 2\nclick Btn_Monster_01\nwait 6\nscreen\nkey escape\nwait 1\nclick Btn_Home\nwait 2\nclick Btn_Settings\nwait 1\nscreen\n", data);
		NoException(again);
		Assert.DoesNotContain("Lbl_QualityCheck", again);
		Assert.Contains("button Btn_Pause (Pause)", Blocks(again, "screen")[0]);
		Assert.Contains("label Btn_QualitySwitch: Low", Blocks(again, "screen")[1]);
	}

	[Fact]
	public void EachMonsterIsSetUpFromItsInspectorValues_AndARestartGivesBackCoinsStatsAndColumns()
	{
		string data = PlayerRun.NewData();
		string buy = "";
		// Monsters 2 to 4 are bought and entered in turn, each followed by Look and Home, so
		// blocks 1 to 3 belong to them and block 0 to monster 1 from Enter.
		for (int m = 2; m <= 4; m++) buy += "click Btn_Monsters\nwait 1\nclick Btn_Monster_0" + m + "\nwait 1\nclick Btn_Yes\nwait 4\n" + Look + Home;
		// Run last, so its screen and UberManager blocks are the final ones taken as the state
		// before the restart.
		string keep = "send __UberManager AddTestingBugs\nclick Btn_Storage\nwait 3\nclick Btn_Back\nwait 2\nscreen\ninspect UberManager\n";
		// coins come from storage clears: the first round's storage, then 75 more bugs
		string more = "send __UberManager AddTestingBugs\n";
		string output = PlayerRun.Run(Enter + Look + FirstRound + Clear + more + more + more + Clear.Replace("wait 7", "wait 8") + "click Btn_CancelRate\nwait 1\n" + buy + keep, data);
		NoException(output);
		// A colour's index in this array is the number listed for it in colours, for example
		// Purple is 2.
		string[] names = { "", "Orange", "Purple", "Blue", "Red", "Green" };
		string[] colours = { "1, 2, 3", "1, 2, 3, 4", "2, 3, 4, 5", "1, 2, 3, 4, 5" };
		// One {great, awesome} pair per monster; teeth gives, per monster, whether Tooth_Upper_1,
		// Tooth_Lower_1 and Fang_R are active.
		int[,] rewards = { { 3, 6 }, { 4, 8 }, { 5, 10 }, { 6, 12 } };
		bool[,] teeth = { { true, false, false }, { true, true, false }, { false, false, true }, { false, true, true } };
		for (int m = 0; m < 4; m++) {
			string statics = Blocks(output, "inspect Statics")[m];
			Assert.Contains("bugMaterials = [" + colours[m] + "]", statics);
			Assert.Contains("greatReward = " + rewards[m, 0], statics);
			Assert.Contains("awesomeReward = " + rewards[m, 1], statics);
			string[] tooth = { "Tooth_Upper_1", "Tooth_Lower_1", "Fang_R" };
			for (int t = 0; t < 3; t++)
				Assert.Contains(tooth[t] + ": active " + (teeth[m, t] ? "true" : "false"), Blocks(output, "inspect " + tooth[t])[m]);
			// each hidden bug's colour is one of the monster's
			MatchCollection hidden = Regex.Matches(Line(Blocks(output, "screen")[m], "gui bugs:"), @"BugPlnN\d_(\w+)");
			Assert.NotEmpty(hidden);
			// A substring check on the text, for example "Purple" gives 2 and passes for "2, 3, 4,
			// 5"; a name missing from names gives -1 and fails.
			foreach (Match h in hidden) Assert.Contains(Array.IndexOf(names, h.Groups[1].Value).ToString(), colours[m]);
		}
		string before = Blocks(output, "inspect UberManager").Last();
		Assert.Contains("label Lbl_Coins_MainMenu: 1 800", Blocks(output, "screen").Last());
		// Same data folder, so the coins, storage and columns shown come only from what the first
		// run saved.
		string restart = PlayerRun.Run("wait 2\nscreen\ninspect UberManager\n", data, 2);
		NoException(restart);
		Assert.Contains("label Lbl_Coins_MainMenu: 1 800", restart);
		Assert.Contains("label Lbl_Storage_MainMenu: 25", restart);
		string after = Blocks(restart, "inspect UberManager")[0];
		// Each saved column must come back exactly as it was before the restart.
		for (int c = 1; c <= 5; c++) Assert.Equal(Line(before, "caughtColumn_" + c + "_Ints"), Line(after, "caughtColumn_" + c + "_Ints"));
		Assert.Contains("caughtColumn_1_Ints = [111, 111, 111, 111, 111]", after);
		// one more startup; quality, coins and the unlocks as they were
		Assert.Equal(Line(before, "stats").Replace("[1.1, 1,", "[1.1, 2,"), Line(after, "stats"));
		Assert.Contains("stats = [1.1, 2, 0, 2, 1800, 0, 0, 1,", after);
		Assert.Contains("monster_4_price = 0", after);
	}

	[Fact]
	public void PauseStopsTimeResumeStartsItRestartAndHome()
	{
		// The pause comes 1 s after the arm is tapped, with the bug already in flight; the second
		// escape resumes play.
		string output = PlayerRun.Run(Enter + "tap Arm_L\nwait 1\nkey escape\nwait 10\nscreen\ninspect Time\nkey escape\nwait 1\nscreen\ninspect Time\nwait 10\nscreen\n"
			+ "click Btn_Pause\nwait 1\nclick Btn_Restart\nwait 6\nscreen\ninspect Time\ntap Belly\nwait 1\n" + Home + "screen\ninspect __MonsterController\n");
		NoException(output);
		List<string> screens = Blocks(output, "screen");
		List<string> time = Blocks(output, "inspect Time");
		Assert.Contains("button Btn_Restart (Restart)", screens[0]);
		Assert.Contains("timeScale = 0", time[0]);
		// the armpit bug's flight (about 8 s) stood still during the 10 s pause
		Assert.Contains("button Btn_Pause (Pause)", screens[1]);
		Assert.Contains("Bug_1", Line(screens[1], "sees:"));
		Assert.DoesNotContain("BugEscapedIndicator", screens[1]);
		Assert.Contains("timeScale = 1", time[1]);
		// and goes on once resumed: it escapes
		Assert.Contains("BugEscapedIndicator", screens[2]);
		// Restart from the pause screen starts a new round with time running
		Assert.Contains("button Btn_Pause (Pause)", screens[3]);
		Assert.DoesNotContain("Lbl_Loading", screens[3]);
		Assert.Contains("timeScale = 1", time[2]);
		Assert.Contains("sound: ", Blocks(output, "tap Belly")[0]);
		Assert.Contains("button Btn_Monster_01 (Monster_01)", screens[4]);
		// The player prints this when an inspected name is found neither as an object nor as a
		// type, so after Home the monster's controller is gone.
		Assert.Contains("player: no object or type __MonsterController", output);
	}

	[Fact]
	public void HomeSavesARestartGivesItBack_DeleteSavedGameStartsFresh()
	{
		string data = PlayerRun.NewData();
		// Catches the armpit bug and goes home, so storage holds the 15 tutorial bugs plus this
		// one.
		string first = PlayerRun.Run(Enter + "tap Arm_L\nwait 1.5\ntap Bug_1\nwait 2\n" + Home + "screen\ninspect Body\n", data);
		NoException(first);
		// Home left the game scene for the main menu; the caught bug is in storage
		Assert.Contains("label Lbl_Storage_MainMenu: 16", Blocks(first, "screen")[0]);
		Assert.Contains("player: no object or type Body", first);
		// The second run finds the first run's save, then DeleteSavedGame clears it and quits the
		// game.
		string second = PlayerRun.Run("wait 2\nscreen\nsend __UberManager DeleteSavedGame\nwait 1\n", data, 2);
		NoException(second);
		Assert.Contains("App Version Played Before: 1.1", second);
		Assert.Contains("label Lbl_Storage_MainMenu: 16", second);
		Assert.Contains("Deleted GameSaved Data", second);
		Assert.Contains("player: the game quit", second);
		// With the save deleted, the third run starts from the defaults: 15 in storage, 100 coins
		// and a new quality check.
		string third = PlayerRun.Run("wait 2\nscreen\nclick Btn_Monster_01\nwait 3\nscreen\n", data, 3);
		NoException(third);
		Assert.Contains("App Version Played Before: 0", third);
		Assert.Contains("label Lbl_Storage_MainMenu: 15", third);
		Assert.Contains("label Lbl_Coins_MainMenu: 100", third);
		Assert.Contains("label Lbl_QualityCheck:", Blocks(third, "screen")[1]);
	}
}
