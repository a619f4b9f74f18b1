/*
 * Each test plays a script of tapping, dragging, waiting and inspecting through PlayerRun.Run and
 * then reads the printed transcript back. Play prepends the InGame opening and rejects any run
 * whose output mentions an exception. Part cuts out what one tagged command printed, and Field and
 * Pos pull a named value or a position out of that slice. Dist measures how far a position moved,
 * and the asserts check sounds, flag states, control counters and distances at each tagged step.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerRun;

// The mouth, the eyes, the arms and the tongue, played through the player in the first round.
public class TicklingTests
{
	/// <summary>
	/// Prepended to every script, so each test starts from the state reached after clicking the
	/// monster button and waiting 15.
	/// </summary>
	const string InGame = "wait 2\nclick Btn_Monster_01\nwait 15\n";

	// Runs the commands and checks that nothing threw.
	static string Play(string commands)
	{
		// The check is a plain substring search, so any output containing the word "Exception"
		// fails the test, whatever printed it.
		string output = PlayerRun.Run(InGame + commands);
		Assert.DoesNotContain("Exception", output);
		return output;
	}

	// What the player printed for the command tagged "# tag", up to the next command.
	static string Part(string output, string tag)
	{
		// Only the first command carrying this tag is found, so tags must be unique within one
		// script or later ones are unreachable.
		int start = output.IndexOf("# " + tag + "\n");
		Assert.True(start >= 0, "no command tagged " + tag);
		// Skips "# ", the tag and the newline: for tag "open" that is 4 + 3 = 7 characters past
		// the match.
		start += tag.Length + 3;
		// The slice ends where the next echoed command begins; the kept range includes that
		// newline, and the last command runs to the end of the output.
		int end = output.IndexOf("\n> ", start);
		return end < 0 ? output.Substring(start) : output.Substring(start, end + 1 - start);
	}

	// A field of an inspected type ("  name = value") or component ("name=value;").
	static string Field(string part, string name)
	{
		// Multiline lets ^ and $ match each line, so one pattern reads both the indented "  name =
		// value" form and the inline " name=value;" form.
		Match m = Regex.Match(part, "(^  " + name + " = (.*)$)|( " + name + "=([^;]*);)", RegexOptions.Multiline);
		Assert.True(m.Success, "no field " + name + " in " + part);
		// Group 2 holds the value from the first form and group 4 from the second; exactly one
		// alternative matched.
		return m.Groups[2].Success ? m.Groups[2].Value : m.Groups[4].Value;
	}

	static float[] Pos(string part)
	{
		// Takes the first "position (...)" in the slice; with none, the value is empty and
		// float.Parse throws.
		string p = Regex.Match(part, @"position \(([^)]*)\)").Groups[1].Value;
		// Invariant culture keeps the decimal point a dot whatever the machine locale; leading
		// spaces after commas are allowed by the default number style.
		return p.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
	}

	/// <summary>
	/// Euclidean distance over paired coordinates, for example (0,0,0) to (3,4,0) gives 5; Zip
	/// stops at the shorter array.
	/// </summary>
	static float Dist(float[] a, float[] b) { return (float)Math.Sqrt(a.Zip(b, (x, y) => (x - y) * (x - y)).Sum()); }

	[Fact]
	public void MouthOpensStretchesSlapsBackAndCloses()
	{
		string o = Play(
			"tap Lip_00 # open\nwait 1.5\ninspect Statics # opened\ninspect Lip_10 # rest\n" +
			"drag Lip_10 0 -150 0.5 # stretch\ninspect Statics # stretched\ninspect Lip_10 # moved\n" +
			"wait 2\ninspect Lip_10 # back\ninspect Statics # slapped\n" +
			"tap MouthCloser # close\nwait 1.5\ninspect Statics # closed\n");
		Assert.Contains("sound: Aaa", Part(o, "open"));
		Assert.Equal("false", Field(Part(o, "opened"), "mouthClosed"));
		Assert.Contains("sound: Stretch", Part(o, "stretch"));
		Assert.Contains("sound: Slap", Part(o, "stretch"));
		Assert.Equal("true", Field(Part(o, "stretched"), "tongueIn"));
		Assert.Equal("true", Field(Part(o, "stretched"), "mouthReleaseSequenceInProgress"));
		// The 0.3 threshold shows the drag really moved the lip before the later check that it
		// returned within 0.01.
		Assert.True(Dist(Pos(Part(o, "moved")), Pos(Part(o, "rest"))) > 0.3f);
		// the released lip springs back to its rest pose (Node.ReleaseStretch)
		Assert.True(Dist(Pos(Part(o, "back")), Pos(Part(o, "rest"))) < 0.01f);
		Assert.Equal("false", Field(Part(o, "slapped"), "mouthStretched"));
		Assert.Equal("false", Field(Part(o, "slapped"), "mouthReleaseSequenceInProgress"));
		// A canControl of 0 means input is free again after the slap; the next test shows it goes
		// negative while a clip holds input.
		Assert.Equal("0", Field(Part(o, "slapped"), "canControl"));
		Assert.Equal("true", Field(Part(o, "closed"), "mouthClosed"));
		Assert.Equal("0", Field(Part(o, "closed"), "canControl"));
	}

	[Fact]
	public void LipRingNeighboursWrapAroundBothEnds()
	{
		string o = Play(
			"tap Lip_00\nwait 1.5\ninspect Lip_00 # r00\ninspect Lip_01 # r01\ninspect Lip_18 # r18\ninspect Lip_19 # r19\n" +
			"drag Lip_00 0 150 0.3\ninspect Lip_01 # a01\ninspect Lip_19 # a19\nwait 1.5\n" +
			"drag Lip_19 0 150 0.3\ninspect Lip_00 # b00\ninspect Lip_18 # b18\nwait 1.5\ninspect Statics # end\n");
		// the first neighbours on each side take the same push, across the ring's ends too
		float[] r01 = Pos(Part(o, "r01")), r19 = Pos(Part(o, "r19")), a01 = Pos(Part(o, "a01")), a19 = Pos(Part(o, "a19"));
		// Guards against both neighbours staying still, which would make the equal-displacement
		// check below pass trivially.
		Assert.True(Dist(a19, r19) > 0.2f);
		// Per axis, Lip_01 and Lip_19 must move by the same amount to 2 decimal places when Lip_00
		// is dragged, so the neighbour lookup wraps from index 00 back to 19.
		for (int i = 0; i < 3; i++) Assert.Equal(a01[i] - r01[i], a19[i] - r19[i], 2);
		float[] r00 = Pos(Part(o, "r00")), r18 = Pos(Part(o, "r18")), b00 = Pos(Part(o, "b00")), b18 = Pos(Part(o, "b18"));
		Assert.True(Dist(b00, r00) > 0.2f);
		// Mirror case: dragging Lip_19 must move Lip_18 and Lip_00 alike, the wrap going past the
		// upper end.
		for (int i = 0; i < 3; i++) Assert.Equal(b18[i] - r18[i], b00[i] - r00[i], 2);
		Assert.Equal("false", Field(Part(o, "end"), "mouthStretched"));
		Assert.Equal("0", Field(Part(o, "end"), "canControl"));
	}

	[Fact]
	public void MouthOpenAndCloseHoldInputWhileTheirClipPlays()
	{
		string o = Play(
			"tap Lip_00\ninspect Statics # opening\ntap Eye_R # poke1\nwait 1.5\ninspect Statics # open\n" +
			"tap Lip_05\ninspect Statics # closing\ntap Eye_R # poke2\nwait 1.5\ninspect Statics # closed\n");
		// Inspected right after the tap, before any wait, so the opening clip is still playing and
		// control is held.
		Assert.True(int.Parse(Field(Part(o, "opening"), "canControl")) < 0);
		// The eye tap during the clip must be ignored, shown by no "Oi" sound and pokedEyes
		// staying 0 afterwards.
		Assert.DoesNotContain("sound: Oi", Part(o, "poke1"));
		Assert.Equal("false", Field(Part(o, "open"), "mouthClosed"));
		Assert.Equal("0", Field(Part(o, "open"), "pokedEyes"));
		Assert.Equal("0", Field(Part(o, "open"), "canControl"));
		Assert.Equal("true", Field(Part(o, "closing"), "mouthClosing"));
		Assert.True(int.Parse(Field(Part(o, "closing"), "canControl")) < 0);
		Assert.DoesNotContain("sound: Oi", Part(o, "poke2"));
		Assert.Equal("true", Field(Part(o, "closed"), "mouthClosed"));
		Assert.Equal("0", Field(Part(o, "closed"), "pokedEyes"));
		Assert.Equal("0", Field(Part(o, "closed"), "canControl"));
	}

	[Fact]
	public void EyePokedStretchedSpringsBackAndOpens()
	{
		string o = Play(
			"tap Eye_R # poke\nwait 1\ninspect Statics # poked\ninspect EyelidStretcher_Up_R # rest\n" +
			"drag Eye_R 0 120 0.4 # stretch\ninspect EyelidStretcher_Up_R # moved\nwait 2\n" +
			"inspect EyelidStretcher_Up_R # back\ninspect Statics # released\ntap Eye_R # open\nwait 1\ninspect Statics # opened\n");
		Assert.Contains("sound: Oi", Part(o, "poke"));
		Assert.Equal("1", Field(Part(o, "poked"), "pokedEyes"));
		Assert.Contains("sound: Stretch", Part(o, "stretch"));
		Assert.Contains("sound: Slap", Part(o, "stretch"));
		Assert.True(Dist(Pos(Part(o, "moved")), Pos(Part(o, "rest"))) > 0.3f);
		// the eyelid springs back and Node.ReleaseEyeStretch clears eyeStretched, which gives control back
		Assert.True(Dist(Pos(Part(o, "back")), Pos(Part(o, "rest"))) < 0.01f);
		Assert.Equal("false", Field(Part(o, "released"), "eyeStretched"));
		Assert.Equal("0", Field(Part(o, "released"), "canControl"));
		// A second tap on the poked eye prints an entry containing "_unpoke" and brings pokedEyes
		// back to 0.
		Assert.Contains("_unpoke", Part(o, "open"));
		Assert.Equal("0", Field(Part(o, "opened"), "pokedEyes"));
		Assert.Equal("0", Field(Part(o, "opened"), "canControl"));
	}

	[Fact]
	public void PokedEyesAreCountedAndOnlyThePokedEyeStretches()
	{
		string o = Play(
			"tap Eye_R\nwait 0.5\ntap Eye_L\nwait 1\ninspect Statics # two\n" +
			"drag Eye_L 0 -120 0.4\ninspect Statics # stretched\ninspect Eye_R # r\ninspect Eye_L # l\nwait 2\n" +
			"inspect Eye_L # l2\ninspect Statics # released\ntap Eye_L\nwait 1\ninspect Statics # none\n");
		Assert.Equal("2", Field(Part(o, "two"), "pokedEyes"));
		// stretching the left lid opens the other poked eye, which is not stretched
		Assert.Equal("1", Field(Part(o, "stretched"), "pokedEyes"));
		Assert.Equal("true", Field(Part(o, "stretched"), "eyeStretched"));
		// Control stays held while the stretch lasts and returns to 0 after the lid springs back.
		Assert.True(int.Parse(Field(Part(o, "stretched"), "canControl")) < 0);
		Assert.Equal("false", Field(Part(o, "r"), "eyePoked"));
		Assert.Equal("false", Field(Part(o, "r"), "eyeStretched"));
		Assert.Equal("true", Field(Part(o, "l"), "eyePoked"));
		Assert.Equal("true", Field(Part(o, "l"), "eyeStretched"));
		Assert.Equal("false", Field(Part(o, "l2"), "eyeStretched"));
		Assert.Equal("false", Field(Part(o, "released"), "eyeStretched"));
		Assert.Equal("0", Field(Part(o, "released"), "canControl"));
		Assert.Equal("0", Field(Part(o, "none"), "pokedEyes"));
		Assert.Equal("0", Field(Part(o, "none"), "canControl"));
	}

	[Fact]
	public void TongueRaisedSpringsBackAndATapNudgesIt()
	{
		string o = Play(
			"tap Lip_00\nwait 1.5\ndrag Tongue 0 500 0.5 # raise\nwait 1.5 # spring\ninspect Statics # down\n" +
			"tap Tongue\nwait 1.5 # nudge\ninspect Statics # end\n");
		// Raising the tongue plays "Eee", and the spring back after the wait plays a sound whose
		// name starts with "Tup_".
		Assert.Contains("sound: Eee", Part(o, "raise"));
		Assert.Contains("sound: Tup_", Part(o, "spring"));
		Assert.Equal("false", Field(Part(o, "down"), "animatingNode"));
		Assert.Equal("false", Field(Part(o, "down"), "animNodeSearch"));
		Assert.Equal("0", Field(Part(o, "down"), "canControl"));
		Assert.Contains("sound: Eee", Part(o, "nudge"));
		Assert.Contains("sound: Tup_", Part(o, "nudge"));
		Assert.Equal("0", Field(Part(o, "end"), "canControl"));
	}

	[Fact]
	public void ArmSearchFiresOncePerRaiseAndReArms()
	{
		string o = Play(
			"drag Arm_R 0 800 1 # raise\nwait 1.5\ntap Bug_1\nwait 2\ninspect Statics # lowered\n" +
			"drag Arm_R 0 500 0.5 # again\nwait 2\ninspect Statics # end\n");
		// held far past the search point, the squeal comes once; back down, the next raise fires again
		Assert.Equal(1, Count(Part(o, "raise"), "sound: Eee"));
		Assert.Equal("false", Field(Part(o, "lowered"), "animNodeSearch"));
		Assert.Equal("0", Field(Part(o, "lowered"), "bugHunt"));
		Assert.Equal("0", Field(Part(o, "lowered"), "canControl"));
		Assert.Equal(1, Count(Part(o, "again"), "sound: Eee"));
		Assert.Equal("false", Field(Part(o, "end"), "animNodeSearch"));
		Assert.Equal("0", Field(Part(o, "end"), "canControl"));
	}
}
