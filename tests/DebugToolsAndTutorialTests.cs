using System;
using System.IO;
using System.Linq;
using Xunit;
using static PlayerRun;

// The debug and test tools and the tutorial, played through the player.
public class DebugToolsAndTutorialTests
{
	// The scripted first round: the armpit bug, then the head bug, which hops among the polyps, so
	// every polyp is searched twice; a drag that starts on the flying bug catches it too.
	const string ScriptedRound = @"
drag Arm_L 0 400 1
wait 1.5
tap Bug_1
wait 3
screen
tap Head
wait 2
drag Polyp_0 40 40 0.2
drag Polyp_1 40 40 0.2
drag Polyp_2 40 40 0.2
drag Polyp_3 40 40 0.2
drag Polyp_4 40 40 0.2
drag Polyp_4 40 40 0.2
drag Polyp_3 40 40 0.2
drag Polyp_2 40 40 0.2
drag Polyp_1 40 40 0.2
drag Polyp_0 40 40 0.2
wait 2
tap Bug_2
wait 6
";

	/// <summary>The output of each run of the given command, in order.</summary>
	static string[] Outputs(string output, string command) { return Blocks(output, command).ToArray(); }

	[Fact]
	public void DebugToolsWorkWhenPlayed()
	{
		string data = PlayerRun.NewData();
		string output = PlayerRun.Run(@"
set __UberManager UberManager.testingQualityLevel 1
set __UberManager UberManager.testingFPS true
set FPS_Text ShowFPS.enable true
set __MonsterController MonsterController.debuggingControl true
set __MonsterController MonsterController.debuggingBehaviourPlay true
set __MonsterController MonsterController.debuggingMouth true
wait 1.5
send Camera_GUI CaptureScshotWAlpha
send __UberManager CaptureScshotWAlpha
screen
click Btn_Monster_01
wait 5
inspect DebugCntrlSphere
inspect DebugBhvSphere
inspect Lip_00
inspect Trunk
click Btn_Pause
wait 1
inspect DebugCntrlSphere
set ""UI Root"" GUI_Control.testingUI true
click Btn_Home
wait 2
screen
click Btn_Monster_01
wait 5
" + ScriptedRound + @"
click Btn_Storage
wait 3
send ""UI Root"" SimulateClearStorage
wait 8
screen
", data);
		Assert.DoesNotContain("Exception", output);
		// both captures write a file
		Assert.True(File.Exists(Path.Combine(data, "Screenshot_000.png")));
		Assert.True(File.Exists(Path.Combine(data, "Screenshot_001.png")));
		string[] screens = Outputs(output, "screen");
		// the frame counter's window shows the mean rate and the single frames' extremes, ShowFPS's text the rate
		Assert.Contains("gui: 60.0 | Min: 60 | Max: 60 /", screens[0]);
		Assert.Contains("text FPS_Text: 60", screens[0]);
		string[] inspects = Outputs(output, "inspect");
		// the spheres show: green while the player has control, red in pause; behaviours paused: red
		Assert.Contains("active true", inspects[0]);
		Assert.Contains("material Debug_Green", inspects[0]);
		Assert.Contains("active true", inspects[1]);
		Assert.Contains("material Debug_Red", inspects[1]);
		// a lip is a cube at rest colour
		Assert.Contains("debugging=true", inspects[2]);
		Assert.Contains("MeshRenderer visible material Debug_Rest", inspects[2]);
		// testingQualityLevel 1: low quality without the quality check
		Assert.Contains("material Trunk_Low", inspects[3]);
		Assert.Contains("material Debug_Red", inspects[4]);
		// testingUI: home loads no level, the monster stays; the next game needs no load either
		Assert.Contains("sees: Body, Head", screens[1]);
		Assert.Contains("Btn_Monster_01", screens[1]);
		Assert.Contains("guide: Circle_Head", screens[2]);
		// SimulateClearStorage collects every bug: the storage is cleared
		Assert.Contains("label Lbl_Clear: Clear!", screens[3]);
	}

	[Fact]
	public void EyeSlidersAndGrowthMapTheirRanges()
	{
		string output = PlayerRun.Run(@"
set __UberManager UberManager.testingQualityLevel 2
wait 1.5
click Btn_Monster_01
wait 5
click Btn_Pause
wait 1
slide Slider_GlintStrength 0
slide Slider_GlintSize 0
slide Slider_Growth 0
click Btn_Nm2
screen
inspect Eyeball_R
inspect Quad_Background
inspect Trunk
inspect Head
inspect Eyes
inspect Belly
slide Slider_GlintStrength 1
slide Slider_GlintSize 1
slide Slider_Growth 1
click Btn_Nm5
screen
inspect Eyeball_L
inspect Quad_Background
inspect Trunk
inspect Head
inspect Eyes
inspect Belly
");
		Assert.DoesNotContain("Exception", output);
		string[] screens = Outputs(output, "screen");
		string[] inspects = Outputs(output, "inspect");
		// at 0: strength 0, size 0; the largest scene: background 40, trunk 0.32 by 2.55, head 1.33, eyes 1.1, belly 0.7
		Assert.Contains("label Lbl_GlintStrength: G Strength: 0\n", screens[0]);
		Assert.Contains("label Lbl_GlintSize: G Size: 0\n", screens[0]);
		Assert.Contains("_SpecStr=0, _SpecPower=0, _BumpMap2=EyeNormal_2}", inspects[0]);
		Assert.Contains("scale (40, 40, 40)", inspects[1]);
		Assert.Contains("scale (0.32, 2.55, 0.32)", inspects[2]);
		Assert.Contains("scale (1.33, 1.33, 1.33)", inspects[3]);
		Assert.Contains("scale (1.1, 1.1, 1.1)", inspects[4]);
		Assert.Contains("scale (0.7, 0.7, 0.7)", inspects[5]);
		// at 1: strength 100, size 150 (on the eye material both eyes share); background 30, trunk 0.22 by 1.75, the rest 1
		Assert.Contains("label Lbl_GlintStrength: G Strength: 100\n", screens[1]);
		Assert.Contains("label Lbl_GlintSize: G Size: 150\n", screens[1]);
		Assert.Contains("_SpecStr=100, _SpecPower=150, _BumpMap2=EyeNormal_5}", inspects[6]);
		Assert.Contains("scale (30, 30, 30)", inspects[7]);
		Assert.Contains("scale (0.22, 1.75, 0.22)", inspects[8]);
		Assert.Contains("scale (1, 1, 1)", inspects[9]);
		Assert.Contains("scale (1, 1, 1)", inspects[10]);
		Assert.Contains("scale (1, 1, 1)", inspects[11]);
	}

	[Fact]
	public void TestingBugsCheckTheStorageLimitFirst()
	{
		// testingGuiBugs puts the inspector's two species in place of the 15 tutorial bugs; 2 is under
		// the limit of 20, so 25 are added, however far past the limit that goes; at 27 none are
		string output = PlayerRun.Run(@"
set __UberManager UberManager.testingGuiBugs true
set __UberManager UberManager.storageLimit 20
wait 1.5
screen
send __UberManager AddTestingBugs
screen
send __UberManager AddTestingBugs
screen
");
		Assert.DoesNotContain("Exception", output);
		string[] screens = Outputs(output, "screen");
		Assert.Contains("label Lbl_Storage_MainMenu: 2\n", screens[0]);
		Assert.Contains("label Lbl_Storage_MainMenu: 27\n", screens[1]);
		Assert.Contains("label Lbl_Storage_MainMenu: 27\n", screens[2]);
	}

	[Fact]
	public void TutorialGuidesTheFirstRoundsWhenPlayed()
	{
		string output = PlayerRun.Run(@"
wait 1.5
click Btn_Monster_01
wait 15
screen
inspect Statics
" + ScriptedRound + @"
click Btn_Home
wait 2
click Btn_Monster_01
wait 5
screen
tap Belly
wait 1
screen
click Btn_Pause
wait 1
click Btn_Home
wait 2
click Btn_Monster_01
wait 5
screen
click Btn_Tutorial
wait 1
screen
tap Eye_R
wait 1
inspect Circle_Eye_R
inspect Circle_Eye_L
click Btn_Tutorial
wait 1
screen
");
		Assert.DoesNotContain("Exception", output);
		string[] screens = Outputs(output, "screen");
		string[] inspects = Outputs(output, "inspect");
		// round 1: the scripted tutorial, arm guide first, then the head
		Assert.Contains("label Lbl_Tutorial: Find the hidden bugs!", screens[0]);
		Assert.Contains("guide: Circle_Fat_L, Circle_Fat_R\n", screens[0]);
		Assert.DoesNotContain("Btn_Tutorial", screens[0]);
		Assert.Contains("scriptedTutorialActive = true", inspects[0]);
		Assert.Contains("guide: Circle_Head\n", screens[1]);
		// round 2: the guide is forced open; the laugh done, the belly's circle goes
		Assert.Contains("Circle_Belly", screens[2]);
		Assert.Contains("Circle_Mouth", screens[3]);
		Assert.DoesNotContain("Circle_Belly", screens[3]);
		// round 3: the help button (half transparent while off) toggles the guide, whose circles are all back
		Assert.Contains("button Btn_Tutorial (Tutorial) half transparent", screens[4]);
		Assert.DoesNotContain("Circle_", screens[4]);
		Assert.Contains("button Btn_Tutorial (Tutorial)\n", screens[5]);
		Assert.Contains("Circle_Belly", screens[5]);
		// the right eye poked: its circle goes, the left one's stays
		Assert.Contains("(self false)", inspects[1]);
		Assert.Contains("(self true)", inspects[2]);
		Assert.Contains("button Btn_Tutorial (Tutorial) half transparent", screens[6]);
		Assert.DoesNotContain("Circle_", screens[6]);
	}
}
