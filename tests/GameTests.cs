/*
 * Runs the example's commands through Program.Command one at a time, catching what each prints in
 * its own StringWriter, and checks lines of that text. Before each test, Scene's constructor
 * clears AdCalls.instance and rebuilds the scene with Host.Load, because the scene, the input and
 * the time scale all live in static fields. Jobs plays whole stretches of a game, from the menu
 * through to a reload. Rules calls Score's combo counting directly and checks a few limits through
 * the commands. In every test, s[i] is the screen after command i, counting from 0.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on the example's scene, built anew.</summary>
public abstract class Scene
{
	/// <summary>
	/// xUnit builds a new instance for each test. AdCalls.instance is static and outlives
	/// Host.Load's clearing of the scene, so it is reset first.
	/// </summary>
	protected Scene()
	{
		AdCalls.instance = null;
		Host.Load(Program.Build);
	}

	/// <summary>Plays the example's commands; answers what each printed.</summary>
	protected static string[] Play(params string[] commands) => commands.Select(command =>
	{
		// Each command gets a fresh writer, and ToArray runs the commands in order.
		var screen = new StringWriter();
		Console.SetOut(screen);
		Program.Command(command);
		return screen.ToString();
	}).ToArray();

	/// <summary>
	/// Takes the last matching line, because one command's output can hold several; with no match
	/// it gives "" so assertions still run.
	/// </summary>
	protected static string Line(string screen, string start) => screen.Split('\n').LastOrDefault(l => l.StartsWith(start)) ?? "";

	/// <summary>
	/// Answers the first such component in scene order, and throws if there is none.
	/// </summary>
	protected static T Find<T>() => Host.objects.Select(g => g.GetComponent<T>()).First(c => c != null);

	/// <summary>
	/// The 5.1-second wait, 255 frames, outlasts the countdown, so play has begun.
	/// </summary>
	protected static readonly string[] Start = { "click Play", "team 3", "wait 5.1" };

	/// <summary>
	/// Each throw is a pickup, then a 0.1-second hold: 5 held frames and a release. Throws(2) gives
	/// pickup, hold 0.1, pickup, hold 0.1.
	/// </summary>
	protected static string[] Throws(int count) => Enumerable.Repeat(new[] { "pickup", "hold 0.1" }, count).SelectMany(t => t).ToArray();
}

public class Jobs : Scene
{
	[Fact]
	public void MenuPlayAndBackSwapPanelsEachWithAnInterstitial()
	{
		var s = Play("click Play", "click Back");
		Assert.Contains("ad: AdMob interstitial", s[0]);
		Assert.Equal("shown: TeamPanel", Line(s[0], "shown:"));
		Assert.Contains("ad: AdMob interstitial", s[1]);
		Assert.Equal("shown: MenuPanel", Line(s[1], "shown:"));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesAndSwapsItsSprite()
	{
		var s = Play("click Sound", "click Sound");
		Assert.Contains("Sound: Sound Off", s[0]);
		Assert.Contains("audio pause True", s[0]);
		Assert.Contains("Sound: Sound On", s[1]);
		Assert.Contains("audio pause False", s[1]);
	}

	[Fact]
	public void StoreLinksOpenTheirUrls()
	{
		var s = Play("click MoreGames", "click Game1", "click Game2", "click RateUs");
		Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=Example", s[0]);
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.example.game1", s[1]);
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.example.game2", s[2]);
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.example.basketshoot", s[3]);
	}

	[Fact]
	public void EscapeOpensAndClosesTheExitPanelNoClosesItYesQuits()
	{
		// The third Escape reopens the panel for ExitNo to close it.
		var s = Play("key Escape", "key Escape", "key Escape", "click ExitNo", "key Escape", "click ExitYes");
		Assert.Contains("ad: AdMob interstitial", s[0]);
		Assert.Contains("ExitPanel", Line(s[0], "shown:"));
		Assert.DoesNotContain("ExitPanel", Line(s[1], "shown:"));
		Assert.DoesNotContain("ad:", s[1]);
		Assert.DoesNotContain("ExitPanel", Line(s[3], "shown:"));
		Assert.Contains("ExitPanel", Line(s[4], "shown:"));
		Assert.Contains("quit", s[5]);
	}

	[Fact]
	public void HoverTurnsAShieldGreenWithOneSoundAndLeavingGivesGrayOrWhite()
	{
		// A second hover on the same shield plays nothing; shield 2 returns to gray and shield 14
		// to white, as Build coloured them.
		var s = Play("hover 2", "hover 2", "leave 2", "hover 14", "leave 14");
		Assert.Contains("sound: Hover", s[0]);
		Assert.Contains(" 2 green ", s[0]);
		Assert.DoesNotContain("sound:", s[1]);
		Assert.Contains(" 2 gray ", s[2]);
		Assert.Contains(" 14 green ", s[3]);
		Assert.Contains(" 14 white ", s[4]);
	}

	[Fact]
	public void PickingATeamShowsItsSquadAndSpawnsThePlayerAtTheStart()
	{
		var s = Play("click Play", "team 3", "wait 0.1");
		Assert.Equal("shown: Canvass Startin Squad3", Line(s[1], "shown:"));
		Assert.DoesNotContain("shields:", s[1]);
		Assert.Contains("Distance: 5", s[2]);
	}

	[Fact]
	public void CountdownRunsWithItsSoundAndHoldsMovementUntilItEnds()
	{
		// Walking during the countdown leaves the distance at 5; five seconds in, the countdown is
		// over and walking changes it.
		var s = Play("click Play", "team 3", "wait 2", "walk 0 5", "wait 3", "walk 0 5");
		Assert.Contains("StartsIn: Starts in : 5", s[1]);
		Assert.Contains("sound: Last5secToStart", s[1]);
		Assert.Contains("StartsIn: Starts in : 3", s[2]);
		Assert.Contains("Distance: 5", s[3]);
		Assert.DoesNotContain("Startin", s[5]);
		Assert.Contains("Distance: 3", s[5]);
	}

	[Fact]
	public void GameClockRunsThroughBothPhasesWithTheWarningAndEnds()
	{
		// Once the 5.1 seconds have passed, the waits put the clock near 30.1, 78.1, 80.1 and 90.1
		// seconds into its 01:30, so the ten-second warning falls within the 2-second wait.
		var s = Play("click Play", "team 3", "wait 5.1", "wait 30", "wait 48", "wait 2", "wait 10");
		Assert.Contains("Timer: 01:30", s[1]);
		Assert.Contains("Timer: 01:29", s[2]);
		Assert.Contains("Timer: 00:59", s[3]);
		Assert.DoesNotContain("sound: Last10sec", s[4]);
		Assert.Contains("sound: Last10sec", s[5]);
		Assert.Contains("Timer: 00:00", s[6]);
		Assert.Contains("TimeOver", Line(s[6], "shown:"));
	}

	[Fact]
	public void ABallIsPickedUpChargedAndThrown()
	{
		// s[3] is the pickup, s[4] a 0.3-second hold, which shows power 0.30, and s[5] the screen
		// after the release.
		var s = Play(Start.Concat(new[] { "pickup", "hold 0.3", "wait 0.1" }).ToArray());
		Assert.Contains("\"Pick Up a Ball\"", s[2]);
		Assert.Contains("Hands", Line(s[3], "shown:"));
		Assert.Contains("sound: Bounce", s[3]);
		Assert.DoesNotContain("Pick Up a Ball", s[3]);
		Assert.Contains("power: 0.30", s[4]);
		Assert.Contains("power: 0.00", s[5]);
		Assert.DoesNotContain("Hands", s[5]);
		Assert.Contains("\"Pick Up a Ball\"", s[5]);
	}

	[Fact]
	public void TSlowsTimeAndBack()
	{
		var s = Play("click Play", "team 3", "key T", "key T");
		Assert.Contains("timeScale 0.3,", s[2]);
		Assert.Contains("timeScale 1,", s[3]);
	}

	[Fact]
	public void TheDistanceToTheHoopFacedShows()
	{
		var s = Play(Start.Concat(new[] { "walk 0 5", "face 2" }).ToArray());
		Assert.Contains("Distance: 5", s[2]);
		Assert.Contains("Distance: 3", s[3]);
		Assert.Contains("Distance: 8", s[4]);
	}

	[Fact]
	public void ABasketScoresTwoInsideAndThreeOutside()
	{
		// s[6] is the basket made inside the line, worth 2, and s[10] the one made outside, which
		// adds 3.
		var s = Play(Start.Concat(new[] { "inside 1", "pickup", "hold 0.1", "basket 1", "outside 1", "pickup", "hold 0.1", "basket 1" }).ToArray());
		Assert.Contains("Score: 002", s[6]);
		Assert.Contains("sound: Net", s[6]);
		Assert.Contains("Particles(Clone)", Line(s[6], "shown:"));
		Assert.Contains("Score: 005", s[10]);
	}

	[Fact]
	public void BasketsInARowGiveX2ThenX3AndTheFireBall()
	{
		// Three baskets in a row: the second shows x2 at s[8], the third x3 at s[12].
		var s = Play(Start.Concat(Throws(1)).Append("basket 1").Concat(Throws(1)).Append("basket 1")
			.Append("wait 2").Concat(Throws(1)).Append("basket 1").ToArray());
		Assert.Contains("sound: Yeah", s[8]);
		Assert.Contains(" x2", Line(s[8], "drawn:"));
		Assert.Contains("sound: Yeah", s[12]);
		Assert.Contains(" x3", Line(s[12], "drawn:"));
		Assert.True(Find<Score>().fireBall);
	}

	[Fact]
	public void TheTwentiethBallEndsTheGame()
	{
		// With 44 commands, s[^4] is the nineteenth hold, and s[^1] is the wait after the
		// twentieth throw.
		var s = Play(Start.Concat(Throws(20)).Append("wait 0.1").ToArray());
		Assert.DoesNotContain("TimeOver", s[^4]);
		Assert.Contains("TimeOver", Line(s[^1], "shown:"));
	}

	[Fact]
	public void OptionsFreezeTheGameSetSensitivityAndSoundAndGiveTimeBack()
	{
		// The points are screen pixels on Options' drawn buttons. s[4] raises sensitivity, s[5]
		// turns sound off, s[6] closes Options, s[7] and s[8] open and close it again, and s[9]
		// shows the clock running.
		var s = Play(Start.Concat(new[] { "key O", "gui 640 230", "gui 585 280", "gui 600 350", "key O", "key O", "wait 1" }).ToArray());
		Assert.Contains("Options \"5\" \"si\"", s[3]);
		Assert.Contains("audio pause True volume 1, timeScale 0, cursor visible True locked False", s[3]);
		Assert.Contains("\"6\"", s[4]);
		Assert.Contains("\"no\"", s[5]);
		Assert.Contains("volume 0, timeScale 1, cursor visible False locked True", s[6]);
		Assert.Contains("timeScale 0,", s[7]);
		Assert.Contains("timeScale 1,", s[8]);
		Assert.NotEqual(Line(s[8], "Timer:"), Line(s[9], "Timer:"));
	}

	[Fact]
	public void PauseFreezesResumeGoesOnMenuLoadsTheLevel()
	{
		// s[4] shows the clock standing still during the pause; s[7] is Menu, which reloads.
		var s = Play(Start.Concat(new[] { "click Pause", "wait 1", "click Resume", "click Pause", "click Menu" }).ToArray());
		Assert.Contains("ad: AdMob interstitial", s[3]);
		Assert.Contains("PauseDialogue", Line(s[3], "shown:"));
		Assert.Equal(Line(s[3], "Timer:"), Line(s[4], "Timer:"));
		Assert.Contains("timeScale 1,", s[5]);
		Assert.DoesNotContain("PauseDialogue", s[5]);
		Assert.Contains("ad: AdMob interstitial", s[7]);
		Assert.Contains("scene load: 0", s[7]);
		Assert.Equal("shown: MenuPanel", Line(s[7], "shown:"));
	}

	[Fact]
	public void GameOverShowsTheScoreboardAndTryAgainLoadsTheLevel()
	{
		// Two threes from centre court, where Limitation starts with triple set, give 6. The
		// second basket in the row gives one x2, worth 2. s[^3] is the 0.1-second wait and s[^2]
		// the screen 4 seconds later.
		var s = Play(Start.Concat(Throws(1)).Append("basket 1").Concat(Throws(1)).Append("basket 1")
			.Concat(Throws(18)).Concat(new[] { "wait 0.1", "wait 4", "click TryAgain" }).ToArray());
		var scoreboard = s[^2];
		Assert.Contains("TimeOver", Line(s[^3], "shown:"));
		Assert.Contains("Scoreboard", Line(scoreboard, "shown:"));
		Assert.Contains("x2: 1   (2)", scoreboard);
		Assert.Contains("x3: 0   (0)", scoreboard);
		Assert.Contains("Your score: 6", scoreboard);
		// For example, "Time bonus: 85" splits into "Time", "bonus:" and "85".
		int bonus = int.Parse(Line(scoreboard, "Time bonus:").Split(' ')[2]);
		Assert.InRange(bonus, 80, 89);
		Assert.Contains($"Final score: {2 + bonus + 6} Pts", scoreboard);
		Assert.Contains("cursor visible True locked False", scoreboard);
		Assert.Contains("scene load: 0", s[^1]);
		Assert.Equal("shown: MenuPanel", Line(s[^1], "shown:"));
	}

	[Fact]
	public void OneAdCallsServesAcrossLevelLoads()
	{
		// s[3] is Menu, which reloads; at s[4] the surviving AdCalls still serves an ad.
		var s = Play("click Play", "team 3", "click Pause", "click Menu", "click Play");
		Assert.Contains("scene load: 0", s[3]);
		Assert.Single(Host.objects, g => g.GetComponent<AdCalls>() != null);
		Assert.Same(AdCalls.instance, Find<AdCalls>());
		Assert.Contains("ad: AdMob interstitial", s[4]);
	}
}

public class Rules : Scene
{
	[Fact]
	public void PlusBallsCountsCombos()
	{
		// The second basket in a row counts an x2, the third an x3 and sets the fire ball, the
		// fifth a second x2, and comboLost clears both counters.
		var score = new Score();
		score.PlusBalls(1);
		score.PlusBalls(1);
		Assert.Equal((1, 0, 2), (score.x2, score.x3, score.counterx3));
		score.PlusBalls(1);
		Assert.Equal((1, 1, 0), (score.x2, score.x3, score.counterx3));
		Assert.True(score.fireBall);
		score.PlusBalls(1);
		score.PlusBalls(1);
		Assert.Equal(2, score.x2);
		score.comboLost = true;
		score.PlusBalls(1);
		Assert.Equal((0, 0), (score.counterx2, score.counterx3));
	}

	[Fact]
	public void TheTimeBonusCountsOnlyAboveFivePoints()
	{
		// One basket of 3 points, then counterBalls 20 ends the game with no bonus added.
		Play(Start.Concat(Throws(1)).Append("basket 1").ToArray());
		Find<Score>().counterBalls = 20;
		var scoreboard = Play("wait 4.2")[0];
		Assert.Contains("Final score: 3 Pts", scoreboard);
		Assert.DoesNotContain("Time bonus", scoreboard);
	}

	[Fact]
	public void SensitivityStaysWithinOneToTen()
	{
		// Six presses up from 5 stop at 10, and ten presses down stop at 1.
		var up = Play(Start.Append("key O").Concat(Enumerable.Repeat("gui 640 230", 6)).ToArray());
		Assert.Contains("Options \"10\"", up[^1]);
		Assert.Equal(10, Camera.main.GetComponent<MouseLook>().sensitivityY);
		var down = Play(Enumerable.Repeat("gui 585 230", 10).ToArray());
		Assert.Contains("Options \"1\"", down[^1]);
		Assert.Equal(1, Camera.main.GetComponent<MouseLook>().sensitivityY);
	}

	[Fact]
	public void UnityAdsServeWhenReady()
	{
		// With UnityId set after the scene is built, the ad on Escape comes from Unity Ads instead
		// of the interstitial.
		Find<AdCalls>().UnityId = "1234567";
		var s = Play("key Escape");
		Assert.Contains("ad: Unity Ads", s[0]);
		Assert.DoesNotContain("AdMob", s[0]);
	}
}
