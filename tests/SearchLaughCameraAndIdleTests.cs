using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerRun;

// Head search, foot search, laugh, camera and idle life, played through the player, as on a phone.
public class SearchLaughCameraAndIdleTests
{
	const string Start = "wait 2\nclick Btn_Monster_01\nwait 14\n";
	// the first round's armpit bug caught, which opens the head search
	const string ArmpitBug = "tap Arm_L\nwait 1.5\ntap Bug_1\nwait 2\n";

	static string Play(string commands)
	{
		string o = PlayerRun.Run(Start + commands);
		Assert.DoesNotContain("Exception", o);
		// every inspected control count is back at zero
		Assert.Contains("canControl = 0\n", o);
		Assert.DoesNotMatch(@"canControl = (?!0\n)", o);
		return o;
	}

	// what the n-th (from 0) of these commands printed
	static string At(string o, string command, int n = 0) { return Blocks(o, command)[n]; }

	static bool On(string o, string name, int n = 0)
	{
		return !At(o, "inspect " + name, n).Contains("Collider (disabled)");
	}

	static float CamX(string o, int n)
	{
		return float.Parse(Regex.Match(At(o, "inspect _Camera_Main", n), @" x=(-?[\d.]+);").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	static float Dilation(string o, int n)
	{
		return float.Parse(Regex.Match(At(o, "inspect Eyeball_L", n), @"_Dilation=([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void HeadSearchIsolatesThePolypsAndReturns()
	{
		string o = Play("tap Head\nwait 2\ninspect Statics\n" + ArmpitBug
			+ "tap Head\nwait 2\ninspect Statics\ninspect Head\ninspect Polyp_2\ninspect Eye_L\n"
			+ "drag HeadSwiper_L 900 0\ndrag HeadSwiper_L 900 0\ninspect _Camera_Main\n"
			+ "tap HeadSwiper_R\nwait 2\ninspect Statics\ninspect Head\ninspect Polyp_2\ninspect Eye_L\ninspect Belly\ninspect _Camera_Main\n"
			+ "tap Head\nwait 2\ndrag Polyp_2 40 40 0.3\n");
		// the scripted round keeps the head closed until the armpit bug is hunted
		Assert.Contains("headSearchMode = false", At(o, "inspect Statics", 0));
		Assert.Contains("headSearchMode = true", At(o, "inspect Statics", 1));
		Assert.False(On(o, "Head"));
		Assert.True(On(o, "Polyp_2"));
		Assert.False(On(o, "Eye_L"));
		// swiping beside the head turns the camera only up to the head spot's limit
		Assert.Equal(60f, CamX(o, 0));
		// a tap beside the polyps: default view, every collider as before
		Assert.Contains("headSearchMode = false", At(o, "inspect Statics", 2));
		Assert.True(On(o, "Head", 1));
		Assert.False(On(o, "Polyp_2", 1));
		Assert.True(On(o, "Eye_L", 1));
		Assert.True(On(o, "Belly"));
		Assert.Equal(0f, CamX(o, 1));
		Assert.Contains("distance=26;", At(o, "inspect _Camera_Main", 1));
		Assert.Contains("sound: Stretch", At(o, "drag Polyp_2 40 40 0.3"));
	}

	[Fact]
	public void FootSearchIsolatesItsToesAndReturns()
	{
		string o = Play("tap Foot_L\nwait 2\ninspect Statics\ninspect Foot_L\ninspect Toe_L0\ninspect Toe_R0\ninspect Arm_L\n"
			+ "drag Toe_L0 0 -60 0.3\nwait 0.5\ninspect Limit_Toes\ntap Foot_L\nwait 2\ninspect Statics\ninspect Foot_L\ninspect Toe_L0\ninspect Arm_L\ninspect Belly\n"
			+ "tap Foot_R\nwait 2\ninspect Toe_R0\ntap FeetReturner\nwait 2\ninspect Statics\n");
		Assert.Contains("feetSearchMode = true", At(o, "inspect Statics", 0));
		Assert.False(On(o, "Foot_L"));
		Assert.True(On(o, "Toe_L0"));
		Assert.False(On(o, "Toe_R0"));
		Assert.False(On(o, "Arm_L"));
		Assert.Contains("sound: Stretch", At(o, "drag Toe_L0 0 -60 0.3"));
		// the toe let go, its limiter stops catching the input plane's rays
		Assert.False(On(o, "Limit_Toes"));
		// a tap on the foot again returns, colliders as before
		Assert.Contains("feetSearchMode = false", At(o, "inspect Statics", 1));
		Assert.True(On(o, "Foot_L", 1));
		Assert.False(On(o, "Toe_L0", 1));
		Assert.True(On(o, "Arm_L", 1));
		Assert.True(On(o, "Belly"));
		// so does a tap on the scene behind the other foot
		Assert.True(On(o, "Toe_R0", 1));
		Assert.Contains("feetSearchMode = false", At(o, "inspect Statics", 2));
	}

	[Fact]
	public void LaughStepsUpIsStoppedByAnArmAndRestarts()
	{
		string o = Play("tap Belly\nwait 2\ntap Belly\nwait 0.3\ntap Arm_L\nwait 0.3\ninspect Statics\n"
			+ "wait 4\ntap Belly\nwait 2\ntap Belly\nwait 3\ntap Belly\nwait 4\ntap Belly\nwait 0.5\n");
		string[] laughs = Regex.Matches(o, @"sound: (\S*laughter_Edit)").Select(m => m.Groups[1].Value).ToArray();
		string s = "-14248_neeko_short_laughter_Edit", m = "-14247_neeko_mid_short_laughter_Edit";
		// S, M stopped by the arm, then after 3 s quiet S again, M, L, XL
		Assert.Equal(new[] { s, m, s, m, "-14246_neeko_mid_laughter_Edit", "14235_cartoon_long_hilarious_boy_laughter_Edit" }, laughs);
		Assert.Contains("playingLaughAnimation = false", At(o, "inspect Statics"));
		Assert.Contains("stopFullAnimation = true", At(o, "inspect Statics"));
		// the tap only stopped the laugh: the arm was not nudged
		Assert.DoesNotContain("sound: Tup_", o);
	}

	[Fact]
	public void CameraTurnsMonsterLooksAndComesBack()
	{
		string o = Play("drag Podest 300 0\ninspect _Camera_Main\ninspect __MonsterController\n"
			+ "drag Podest 600 0\ninspect _Camera_Main\ninspect __MonsterController\n"
			+ "tap Belly\nwait 2\ninspect _Camera_Main\ninspect Statics\n");
		Assert.True(CamX(o, 0) > 10);
		Assert.DoesNotContain("currentBehaviour=\"CamRotateBhv\"", At(o, "inspect __MonsterController", 0));
		Assert.True(CamX(o, 1) > CamX(o, 0));
		Assert.Contains("currentBehaviour=\"CamRotateBhv\"", At(o, "inspect __MonsterController", 1));
		// a laugh brings the camera back to its default angle
		Assert.Equal(0f, CamX(o, 2));
		Assert.Contains("camAtDefaultPos = true", At(o, "inspect Statics"));
	}

	[Fact]
	public void IdleLifeDilationAndDance()
	{
		string o = Play("inspect Eyeball_L\n" + "tap Arm_L\nwait 1.5\ninspect Eyeball_L\ntap Bug_1\nwait 2\ninspect Eyeball_L\n"
			+ "tap Belly\nwait 5\ninspect __MonsterController\n"
			+ "tap MouthOpener\nwait 4\ninspect Monster\nwait 2\ninspect Monster\ntap MouthCloser\nwait 1\ninspect Monster\ninspect Statics\n");
		// the pupils widen while a bug flies and narrow when it is caught
		Assert.True(Dilation(o, 1) > Dilation(o, 0));
		Assert.Equal(Dilation(o, 0), Dilation(o, 2));
		// after the laugh the monster goes on with its idle behaviours
		Assert.Matches("currentBehaviour=\"Idle", At(o, "inspect __MonsterController"));
		// mouth open five seconds: it dances until the mouth closes
		Assert.DoesNotContain("playing Dance", At(o, "inspect Monster", 0));
		Assert.Contains("playing Dance", At(o, "inspect Monster", 1));
		Assert.DoesNotContain("playing Dance", At(o, "inspect Monster", 2));
	}
}
