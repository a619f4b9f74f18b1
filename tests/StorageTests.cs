using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerRun;

// The storage, played through the player. The seed-1 first round (the scripted tutorial)
// leaves 27 bugs in five columns (O orange, P purple, B blue; row 0 on top):
//   col 0: O P P B B B   col 1: O B B B O O   col 2: O P P B B   col 3: O B B P P   col 4: O O O B B
// Only rows 0 and 1 are on screen. Bugs are named "Bug(Clone)R, C" after their first place.
public class StorageTests
{
	// The scripted round is played once; each test starts from a copy of its saved game.
	static readonly Lazy<Tuple<string, string>> Played = new Lazy<Tuple<string, string>>(() => {
		string data = PlayerRun.NewData();
		return Tuple.Create(data, PlayerRun.Run(@"wait 2
click Btn_Storage
wait 1
screen # before
click Btn_Monster_01
wait 15
tap Arm_L
wait 1.5
tap Bug_1
wait 2
tap Head
wait 2
drag Polyp_2 40 40 0.3
wait 1
drag Polyp_0 40 40 0.3
wait 1
drag Polyp_1 40 40 0.3
wait 1
tap Bug_2
wait 5
click Btn_Storage
wait 2
screen # opened
click Btn_Back
wait 2
", data));
	});

	/// <summary>Plays the commands from the main menu's storage, on a copy of the played round's save.</summary>
	static string InStorage(string commands, string data)
	{
		foreach (string f in Directory.GetFiles(Played.Value.Item1)) File.Copy(f, Path.Combine(data, Path.GetFileName(f)));
		return PlayerRun.Run("wait 2\nclick Btn_Storage\nwait 2\n" + commands, data);
	}

	static string B(string rc) { return "\"Bug(Clone)" + rc + "\""; }

	static string Drag(params string[] places)
	{
		return "drag " + string.Join(" ", Array.ConvertAll(places, B)) + "\nwait 1.2\n";
	}

	/// <summary>What the player printed for the command echoed as "> line", up to the next command.</summary>
	static string Block(string output, string line) { return Blocks(output, line)[0]; }

	[Fact]
	public void StorageOpensAfterTheTutorialAndItsClearPaysEveryCoinAndIsSaved()
	{
		string round = Played.Value.Item2;
		Assert.DoesNotContain("Exception", round);
		// before the scripted round the storage only says to check back later
		string before = Block(round, "screen # before");
		Assert.Contains("label Lbl_CheckBackLater_MainMenu: Please try again later.", before);
		Assert.DoesNotContain("Btn_Back", before);
		// after it, the grid from the five columns (the two rows on screen) and the storage tutorial's hand
		string opened = Block(round, "screen # opened");
		Assert.Contains("button Btn_Back (Back)", opened);
		Assert.Contains("Bug(Clone)0, 0 (BugPlnN1_Orange (Instance)) at 0,0", opened);
		Assert.Contains("Bug(Clone)1, 4 (BugPlnN1_Orange (Instance)) at 1,4", opened);
		Assert.DoesNotContain("Bug(Clone)2, 0", opened);
		Assert.Contains("guide: Hand_", opened);

		string data = PlayerRun.NewData();
		string output = InStorage(Drag("0, 0", "0, 1", "0, 2", "0, 3", "0, 4") + "screen # first\n"
			+ Drag("1, 0", "2, 0") + Drag("1, 2", "2, 2") + Drag("1, 4", "2, 4")
			+ Drag("3, 0", "4, 0", "2, 1", "1, 1", "3, 2", "4, 2", "2, 3", "1, 3", "3, 4", "4, 4")
			+ Drag("5, 0", "3, 1") + Drag("4, 1", "5, 1") + "screen # two left\n"
			+ Drag("3, 3", "4, 3") + "wait 4 # clearing\nscreen # cleared\ninspect DiscoStuff\nclick Btn_Back\nwait 2\nscreen # left\n", data);
		Assert.DoesNotContain("Exception", output);
		Assert.DoesNotContain("Error", output);
		// the top row collected: its coin gain shows, the tutorial ends, the columns close up
		string first = Block(output, "screen # first");
		Assert.Contains("label CoinGain: +50", first);
		Assert.Contains("Bug(Clone)1, 0 (BugPlnN1_Purple (Instance)) at 0,0", first);
		Assert.Contains("Bug(Clone)2, 4 (BugPlnN1_Orange (Instance)) at 1,4", first);
		Assert.DoesNotContain("guide:", first);
		Assert.DoesNotContain("Bug(Clone)0, ", first);
		Assert.Contains("label Lbl_Coins: 100", Block(output, "screen # two left"));
		Assert.DoesNotContain("Score Count", output.Substring(0, output.IndexOf("> wait 4 # clearing")));
		// the last pair clears it: 27 coins of 100, cashed row by row, disco music and lights
		string clearing = Block(output, "wait 4 # clearing");
		Assert.Equal(6, Count(clearing, "sound: Score Count 4"));
		Assert.Contains("sound: Music_Disco", clearing);
		string cleared = Block(output, "screen # cleared");
		Assert.Contains("label Lbl_Clear: Clear!", cleared);
		Assert.Contains("label Lbl_ClearanceCoins: 2 700", cleared);
		Assert.Contains("label Lbl_Coins: 2 800", cleared);
		Assert.Contains("DiscoStuff: active true", Block(output, "inspect DiscoStuff"));
		Assert.Contains("sound: Music_BugHunt", Block(output, "click Btn_Back"));
		Assert.Contains("label Lbl_Storage_MainMenu: 0", Block(output, "screen # left"));
		// saved: a restart with the same data has it all
		string reload = PlayerRun.Run("wait 2\nscreen\n", data);
		Assert.Contains("label Lbl_Storage_MainMenu: 0", reload);
		Assert.Contains("label Lbl_Coins_MainMenu: 2 800", reload);
	}

	[Fact]
	public void OnlySameColouredGridNeighboursLinkAndNoComboShowsOnlyWhenNoPairIsLeft()
	{
		string output = InStorage(""
			// a single bug, a diagonal of the same colour and another colour: nothing is collected
			+ "tap " + B("0, 0") + "\ndrag " + B("0, 3") + " " + B("1, 4") + "\ndrag " + B("1, 0") + " " + B("1, 1") + "\nwait 0.3\nscreen # links\n"
			+ Drag("0, 0", "0, 1", "0, 2", "0, 3", "0, 4", "1, 4") + "screen # row\n"
			+ Drag("1, 0", "2, 0")
			// back over the chain: the last bug is unlinked again
			+ Drag("3, 0", "4, 0", "2, 1", "1, 1", "2, 1") + "screen # unlinked\nclick Btn_Back\nwait 2\nscreen # menu\nclick Btn_Storage\nwait 2\nscreen # reopened\n"
			+ Drag("0, 2", "1, 2") + Drag("0, 0", "0, 1", "1, 1", "3, 2", "2, 2", "0, 3", "1, 3", "1, 4") + Drag("2, 1", "3, 1") + "screen # pairs\n"
			+ Drag("2, 3", "3, 3") + "screen # none\nclick Btn_Back\nwait 2\nscreen # end\n", PlayerRun.NewData());
		Assert.DoesNotContain("Exception", output);
		Assert.DoesNotContain("BugSqeak", output.Substring(0, output.IndexOf("> screen # links")));
		Assert.Contains("Bug(Clone)1, 4 (BugPlnN1_Orange (Instance)) at 1,4", Block(output, "screen # links"));
		// the columns close up: column 4 lost rows 0 and 1, so its row 2 falls to the top
		string row = Block(output, "screen # row");
		Assert.Contains("label CoinGain: +60", row);
		Assert.Contains("Bug(Clone)2, 4 (BugPlnN1_Orange (Instance)) at 0,4", row);
		Assert.Contains("Bug(Clone)3, 4 (BugPlnN1_Blue (Instance)) at 1,4", row);
		// 3,0 4,0 2,1 1,1 and back to 2,1 collects three: 1,1 stays on top of its column
		string unlinked = Block(output, "screen # unlinked");
		Assert.Contains("label CoinGain: +30", unlinked);
		Assert.Contains("Bug(Clone)1, 1 (BugPlnN1_Blue (Instance)) at 0,1", unlinked);
		Assert.Contains("Bug(Clone)3, 1 (BugPlnN1_Blue (Instance)) at 1,1", unlinked);
		Assert.Contains("Bug(Clone)5, 0 (BugPlnN1_Blue (Instance)) at 0,0", unlinked);
		// Back drops the 11 collected; the grid is built again without them, renamed by place
		Assert.Contains("label Lbl_Storage_MainMenu: 16", Block(output, "screen # menu"));
		string reopened = Block(output, "screen # reopened");
		Assert.Contains("Bug(Clone)0, 0 (BugPlnN1_Blue (Instance)) at 0,0, Bug(Clone)0, 1 (BugPlnN1_Blue (Instance)) at 0,1, Bug(Clone)0, 2 (BugPlnN1_Purple (Instance)) at 0,2", reopened);
		Assert.DoesNotContain("Bug(Clone)1, 0", reopened);
		// a pair is left until the last drag; then only an orange above a blue remains
		Assert.DoesNotContain("NoCombo", output.Substring(0, output.IndexOf("> screen # none")));
		string none = Block(output, "screen # none");
		Assert.Contains("label Lbl_NoCombo: No more combinations!", none);
		Assert.Contains("gui bugs: Bug(Clone)0, 4 (BugPlnN1_Orange (Instance)) at 0,4, Bug(Clone)2, 4 (BugPlnN1_Blue (Instance)) at 1,4\n", none + "\n");
		string end = Block(output, "screen # end");
		Assert.Contains("label Lbl_Storage_MainMenu: 2", end);
		Assert.Contains("label Lbl_Coins_MainMenu: 100", end);
	}
}
