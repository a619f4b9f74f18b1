/*
 * Drives the player process through PlayerRun with typed commands and checks its printed output
 * for the main menu's start, settings, monster buying, rating and quit. Run wraps each launch and
 * fails on any printed exception, and After cuts the output from the last echo of a command. Tests
 * that restart share one data directory, so a later Run sees what an earlier one saved. The buying
 * test plays the first round, reads the caught columns from an inspect, then uses Clear and Chains
 * to search for drags that empty the storage and earn the coins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Start, settings, monsters and buying, rating and quit, played through the player.
public class MainMenuTests
{
	// The first round: the quality check, the armpit bug, then the head bug (found by dragging the polyps).
	const string FirstRound = "wait 2\nclick Btn_Monster_01\nwait 15\ntap Arm_L\nwait 1.5\ntap Bug_1\nwait 2\ntap Head\nwait 3\n"
		+ "drag Polyp_0 40 40 0.2\ndrag Polyp_1 40 40 0.2\ndrag Polyp_2 40 40 0.2\ndrag Polyp_3 40 40 0.2\ndrag Polyp_4 40 40 0.2\n"
		+ "wait 3\ntap Bug_2\nwait 8\n";

	static string Run(string commands, string data)
	{
		// Each call is a fresh process; the same data directory carries the save from one call to
		// the next.
		string output = PlayerRun.Run(commands, data);
		Assert.DoesNotContain("Exception", output);
		return output;
	}

	static string After(string output, string command)
	{
		// LastIndexOf picks the final echo, so a repeated command yields only what follows its
		// last use; a command never echoed gives -1 and Substring throws.
		return output.Substring(output.LastIndexOf("> " + command));
	}

	[Fact]
	public void StartGrantsCoinsAndTutorialBugsOnceAndShowsTheMenu()
	{
		string data = PlayerRun.NewData();
		string first = Run("wait 0.5\nscreen\nwait 1.5\nscreen\n", data);
		// The screen printed at 0.5 s comes before the menu buttons appear; the cut ends at the
		// second wait's echo.
		Assert.DoesNotContain("Btn_Monster_01", first.Substring(0, first.IndexOf("> wait 1.5")));
		Assert.Contains("App Version Played Before: 0", first);
		Assert.Contains("sound: Music_BugHunt", first);
		Assert.Contains("label Lbl_Coins_MainMenu: 100", first);
		Assert.Contains("label Lbl_Storage_MainMenu: 15", first);
		Assert.Contains("button Btn_Monster_01 (Monster_01)", first);
		// A second start on the same data records the earlier version, while coins and storage
		// stay the same, so the start grant happens once.
		string second = Run("wait 2\nscreen\n", data);
		Assert.Contains("App Version Played Before: 1.1", second);
		Assert.Contains("label Lbl_Coins_MainMenu: 100", second);
		Assert.Contains("label Lbl_Storage_MainMenu: 15", second);
	}

	[Fact]
	public void SettingsMuteAndUnmuteAndQualitySwitchesHighLowHigh()
	{
		string data = PlayerRun.NewData();
		string output = Run("wait 2\nclick Btn_Settings\nwait 1\nclick Btn_Music\nclick Btn_Sfx\nwait 1\nscreen\nclick Btn_Back\nwait 1\n"
			+ "click Btn_Monster_01\nwait 15\ntap Arm_L\nwait 2\nkey escape\nwait 1\nclick Btn_Home\nwait 3\nclick Btn_Settings\nwait 1\nscreen\n"
			+ "click Btn_QualitySwitch\nwait 1\nscreen\nclick Btn_QualitySwitch\nwait 1\nscreen\nclick Btn_Music\nclick Btn_Sfx\nwait 1\nscreen\n"
			+ "click Btn_Back\nwait 1\nclick Btn_Monster_01\nwait 5\ntap Arm_L\nwait 2\n", data);
		// The slice runs from the first Music click (the mute) to the first quality click,
		// covering the muted round, so no sound line may appear in it.
		string off = output.Substring(output.IndexOf("> click Btn_Music"), output.IndexOf("> click Btn_QualitySwitch") - output.IndexOf("> click Btn_Music"));
		Assert.Contains("button Btn_Music (Music) half transparent", off);
		Assert.Contains("button Btn_Sfx (Sfx) half transparent", off);
		Assert.DoesNotContain("sound:", off);
		string[] quality = Regex.Matches(output, "label Btn_QualitySwitch: (\\w+)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(new[] { "High", "Low", "High", "High" }, quality);
		// The last Music click is the unmute; the newline right after each button name means no
		// "half transparent" suffix follows.
		string on = After(output, "click Btn_Music");
		Assert.Contains("sound: Music_BugHunt", on);
		Assert.Contains("button Btn_Music (Music)\n", on);
		Assert.Contains("button Btn_Sfx (Sfx)\n", on);
		// The last Arm_L tap is in the round after unmuting, so sound effects play again.
		Assert.Contains("sound: ", After(output, "tap Arm_L"));
		// the measured and switched quality is saved: the switch shows it from the start
		Assert.Contains("label Btn_QualitySwitch: High", Run("wait 2\nclick Btn_Settings\nwait 1\nscreen\n", data));
	}

	// Drags that clear the storage, each a chain of one colour through grid neighbours in the two rows on
	// screen; the columns close up after each. cols holds each column's colours from row 0 up.
	static bool Clear(List<(string name, int colour)>[] cols, List<string> drags, HashSet<string> seen)
	{
		if (cols.All(c => c.Count == 0)) return true;
		// The key joins each column's colours, for example "1,2||||" for one column holding
		// colours 1 and 2; a layout already tried fails at once, which prunes the depth-first
		// search.
		if (!seen.Add(string.Join("|", cols.Select(c => string.Join(",", c.Select(b => b.colour)))))) return false;
		List<List<(int r, int c)>> chains = new List<List<(int r, int c)>>();
		// Every cell of the two visible rows seeds chains; empty cells are dropped inside Chains.
		for (int r = 0; r < 2; r++) for (int c = 0; c < 5; c++) Chains(cols, new List<(int r, int c)> { (r, c) }, chains);
		// Longer chains are tried first, so big collections come before pairs.
		foreach (List<(int r, int c)> chain in chains.OrderByDescending(ch => ch.Count)) {
			// Works on copies so cols stays intact for backtracking and for naming the dragged
			// bugs.
			List<(string name, int colour)>[] next = cols.Select(c => c.ToList()).ToArray();
			// Removing the higher row first keeps the lower index valid when two cells share a
			// column.
			foreach ((int r, int c) in chain.OrderByDescending(p => p.r)) next[c].RemoveAt(r);
			// Names travel with their tuples as columns close up, so later drags still use each
			// bug's first-place name.
			drags.Add("drag " + string.Join(" ", chain.Select(p => "\"" + cols[p.c][p.r].name + "\"")) + "\nwait 1.5\n");
			if (Clear(next, drags, seen)) return true;
			// A dead end drops its drag, so drags ends holding only the winning path.
			drags.RemoveAt(drags.Count - 1);
		}
		return false;
	}

	static void Chains(List<(string name, int colour)>[] cols, List<(int r, int c)> chain, List<List<(int r, int c)>> found)
	{
		(int r, int c) last = chain[chain.Count - 1];
		if (cols[last.c].Count <= last.r) return;
		// Every chain of two or more is recorded, so A-B-C also yields A-B.
		if (chain.Count > 1) found.Add(chain);
		foreach ((int r, int c) n in new[] { (last.r + 1, last.c), (last.r - 1, last.c), (last.r, last.c + 1), (last.r, last.c - 1) }) {
			// Keeps neighbours inside rows 0–1 and columns 0–4 that are occupied and not already
			// in the chain.
			if (n.r < 0 || n.r > 1 || n.c < 0 || n.c > 4 || chain.Contains(n) || cols[n.c].Count <= n.r) continue;
			// Colour is compared with the chain's first cell.
			if (cols[n.c][n.r].colour == cols[chain[0].c][chain[0].r].colour) Chains(cols, chain.Concat(new[] { n }).ToList(), found);
		}
	}

	static int Coins(string output, string label)
	{
		// The last match wins and spaces are removed, so "2 800" reads as 2800.
		return int.Parse(Regex.Matches(output, "label " + label + ": ([0-9 ]+)").Last().Groups[1].Value.Replace(" ", ""));
	}

	[Fact]
	public void BuyingChecksThePriceAgainstEarnedCoinsAndTheUnlockSurvivesARestart()
	{
		string data = PlayerRun.NewData();
		// coins are earned in play: the first round, then a storage cleared by collecting its bugs
		string round = Run(FirstRound + "click Btn_Home\nwait 3\ninspect UberManager\n", data);
		List<(string name, int colour)>[] cols = new List<(string name, int colour)>[5];
		for (int c = 0; c < 5; c++) {
			string line = Regex.Match(round, "caughtColumn_" + (c + 1) + " = (.*)").Groups[1].Value;
			// Each color digit in column c's line becomes a bug named by its match index as row
			// and c as column.
			cols[c] = Regex.Matches(line, "color=(\\d)").Select((m, r) => ("Bug(Clone)" + r + ", " + c, int.Parse(m.Groups[1].Value))).ToList();
		}
		List<string> drags = new List<string>();
		Assert.True(Clear(cols, drags, new HashSet<string>()));
		string buy = Run("wait 2\nclick Btn_Storage\nwait 2\n" + string.Concat(drags) + "wait 12\nscreen\nclick Btn_Back\nwait 2\nscreen\n"
			+ "click Btn_Monsters\nwait 1\nscreen\nclick Btn_Monster_04\nwait 1\nscreen\nclick Btn_Monster_02\nwait 1\nscreen\nclick Btn_No\nwait 1\nscreen\n"
			+ "click Btn_Monster_02\nwait 1\nclick Btn_Yes\nwait 3\nscreen\n", data);
		Assert.Contains("label Lbl_Clear: Clear!", buy);
		int coins = Coins(buy, "Lbl_Coins_MainMenu");
		// 100 start coins plus 100 per collected bug; 27 bugs give 2800.
		Assert.Equal(100 + cols.Sum(c => c.Count) * 100, coins);
		Assert.Contains("label Price_Monster_02: 1 000", buy);
		// The shortfall uses the "### ###" format, so 5000 - 2800 prints as "2 200".
		Assert.Contains("label Lbl_NoCoins: Not enough coins! You still need / " + (5000 - coins).ToString("### ###") + " more coins", After(buy, "click Btn_Monster_04"));
		Assert.Contains("label Lbl_Rusr: Do you want to buy this monster for /  / 1 000 / coins?", buy);
		Assert.Contains("button Btn_Yes (BuyMonster_2)", buy);
		// After No, the monster list is shown again.
		Assert.Contains("button Btn_Monster_04 (Monster_04)", After(buy, "click Btn_No"));
		string game = After(buy, "click Btn_Yes");
		Assert.Contains("button Btn_Pause (Pause)", game);
		// a second start keeps the coins it had (no first-run grant again) and shows the unlock
		string restart = Run("wait 2\nscreen\nclick Btn_Monsters\nwait 1\nscreen\ninspect Unlocked_Monster_02\n", data);
		// The restart keeps the earned coins minus the 1000 price.
		Assert.Equal(coins - 1000, Coins(restart, "Lbl_Coins_MainMenu"));
		Assert.DoesNotContain("Price_Monster_02", restart);
		Assert.Contains("label Price_Monster_03: 2 500", restart);
		Assert.Contains("Unlocked_Monster_02: active true", restart);
	}

	[Fact]
	public void RatingCancelAsksAgainAndRateThanks()
	{
		string output = Run("wait 2\nclick Btn_RateButton\nwait 1\nscreen\nclick Btn_CancelRate\nwait 1\nscreen\nclick Btn_RateButton\nwait 1\nscreen\n"
			+ "click Btn_DoRate\nwait 1\nscreen\nwait 2\nscreen\n", PlayerRun.NewData());
		Assert.Contains("label Lbl_RateMessage: Do you enjoy tickling the monsters?", After(output, "click Btn_RateButton"));
		string cancelled = After(output, "click Btn_CancelRate");
		// Between the cancel and the second rate click, the menu must be back.
		Assert.Contains("button Btn_Monster_01 (Monster_01)", cancelled.Substring(0, cancelled.IndexOf("> click Btn_RateButton")));
		string rated = After(output, "click Btn_DoRate");
		Assert.Contains("sound: Yeah", rated);
		Assert.Contains("label Lbl_Thanx: Thank you!", rated);
		Assert.Contains("UniRate: the store's rating page cannot be opened here.", rated);
		// The last "wait 2" is the final one, so the rate button is back after the thanks.
		Assert.Contains("button Btn_RateButton (RateButton)", After(output, "wait 2"));
	}

	[Fact]
	public void QuitAsksOnTheMainMenuNoStaysYesQuits()
	{
		string output = Run("wait 2\nkey escape\nwait 1\nscreen\nclick Btn_No\nwait 1\nscreen\nkey escape\nwait 1\nclick Btn_Yes\nwait 1\nscreen\n", PlayerRun.NewData());
		Assert.Contains("label Lbl_Rusr: Do you really want to quit the game?", output);
		Assert.Contains("button Btn_Monster_01 (Monster_01)", After(output, "click Btn_No"));
		string yes = After(output, "click Btn_Yes");
		Assert.Contains("Application.Quit", yes);
		Assert.Contains("player: the game quit", yes);
		// No screen is printed after quitting, though the script asks for one.
		Assert.DoesNotContain("screen:", yes);
	}
}
