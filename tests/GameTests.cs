/*
 * Plays the game through Program.Boot and Program.Do and asserts on the captured console text.
 * That text mixes event lines such as "load:", "sound:", "ad:" and "url:" with the drawn GUI lines
 * that Show prints. Play boots the game and taps Play, while NextTile and PlayThroughFirstJump
 * step frames directly through Engine.Frame, choosing each key from the name of the next tile
 * clone. Seeding Random after Boot makes a given seed lay the same track on every run.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the host starts it, through the typed commands of the README.
public class GameTests {
	const float step = 1 / 30f;

	/// <summary>
	/// Console.Out is restored even when the action throws, so a failing command doesn't silence
	/// the tests that follow.
	/// </summary>
	static string Capture (Action action) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			action();
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static string Do (params string[] commands) {
		return Capture(() => Array.ForEach(commands, Program.Do));
	}

	// Starts the game and taps Play; the run waits for its tap to start.
	static csTempleRun Play (int seed = 1) {
		Program.Boot();
		UnityEngine.Random.seed = seed;
		// The point 559,1490 lies inside the PLAY button, drawn as [371,1306 376x369], which spans
		// x 371 to 747 and y 1306 to 1675.
		Do("tap 559 1490");
		return GameObject.Find("runner").GetComponent<csTempleRun>();
	}

	// The name of the tile the runner enters next.
	static string NextTile (csTempleRun run) {
		// Finds the start of the next tile. With z = 23 and a tile length of 10, this gives (2 +
		// 1) * 10 = 30. Requiring x == 0 skips the scenery placed at x = m_tileLength, and
		// requiring "(Clone)" skips the runner object, which also sits at x = 0.
		float z = ((int)(run.transform.position.z / run.m_tileLength) + 1) * run.m_tileLength;
		return Engine.objects.Find(g => g.name.EndsWith("(Clone)") && g.transform.position.x == 0 && g.transform.position.z == z).name;
	}

	// Plays the run, pressing each tile's move, up to and through the first jump obstacle, for
	// which it presses Up only when jump is set.
	static void PlayThroughFirstJump (csTempleRun run, bool jump) {
		for (int tiles = 0; tiles < 200; tiles++) {
			string next = NextTile(run);
			KeyCode key = KeyCode.None;
			// On a Jump tile, Up is pressed only when jump is set. On any other tile, Up goes to
			// Broken tiles but not HalfBroken ones.
			if (next.Contains("Jump") ? jump : next.Contains("Broken") && !next.Contains("HalfBroken"))
				key = KeyCode.UpArrow;
			else if (next.Contains("Duck"))
				key = KeyCode.DownArrow;
			else if (next.Contains("L-Tile"))
				key = KeyCode.LeftArrow;
			// Presses the key for exactly one frame, then runs plain frames until the runner
			// crosses into the next tile index. At 10 units a second and a tile length of 10, that
			// takes about 30 frames.
			int tile = (int)(run.transform.position.z / run.m_tileLength);
			Engine.Frame(step, key);
			while (tile == (int)(run.transform.position.z / run.m_tileLength))
				Engine.Frame(step);
			if (next.Contains("Jump"))
				return;
		}
		// If 200 tiles pass with no jump obstacle, the seed's track doesn't serve this test.
		throw new Exception("no jump obstacle");
	}

	[Fact]
	public void PlayLoadsGamePlayWithTheButtonSoundAndTheLoadingIcon () {
		Program.Boot();
		string shown = Do("tap 559 1490");
		Assert.Contains("load: gamePlay\nsound: button\n", shown);
		Assert.Contains("texture loading", shown);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MissionsButtonLoadsTheMissionsSceneWithTheCredits () {
		Program.Boot();
		// The point 1035,1875 lies inside the small button drawn as [1000,1840 70x70].
		Assert.Contains("load: missions", Do("tap 1035 1875"));
		Assert.NotNull(GameObject.Find("credits"));
	}

	[Fact]
	public void CreditsButtonAndBackKeyReturnToTheMenuWithTheButtonSound () {
		Program.Boot();
		Do("tap 1035 1875");
		Assert.Contains("load: mainMenu\nsound: button\n", Do("key Escape"));
		Do("tap 1035 1875");
		Assert.Contains("load: mainMenu\nsound: button\n", Do("tap 200 1700"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BackKeyTogglesTheExitPopUpWithMoreRateAndExit () {
		Program.Boot();
		Do("key Escape", "wait 2");
		Assert.Contains("ad: AdMob interstitial\nsound: button\n", Do("tap 540 180"));
		Assert.Contains("url: market://details?id=temple.monkey.run\nsound: button\n", Do("tap 460 300"));
		Do("key Escape", "wait 2");
		// After the second Escape the pop-up is closed, so the same tap hits nothing: only the
		// menu's two buttons are drawn, and no url line appears.
		Assert.Equal("  button \"PLAY\" [371,1306 376x369]\n  button \"\" [1000,1840 70x70]\n", Do("tap 460 300"));
		Do("key Escape", "wait 2");
		Assert.StartsWith("quit\n", Do("tap 620 300"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FirstMenuLoadStartsTheAdSdksAndALaterOneShowsAnInterstitial () {
		string first = Capture(Program.Boot);
		Assert.Contains("ad: AdMob banner start\nad: AdMob interstitial start\nad: Chartboost init\nad: Chartboost start\n", first);
		Assert.Contains("ad: Vungle start", first);
		// The second menu load comes from leaving the missions scene, and it shows an interstitial
		// without starting any SDK again.
		Do("wait 10", "tap 1035 1875");
		string later = Do("key Escape", "wait 0.1");
		Assert.Contains("ad: AdMob interstitial\n", later);
		Assert.DoesNotContain("start", later);
	}

	[Fact]
	public void TimeStandsStillUntilTheTap () {
		csTempleRun run = Play();
		Assert.Contains("label \"Tap To Start\"", Do("wait 2"));
		// With timeScale at 0, deltaTime is 0, so the runner has not moved.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, run.m_distanceRun);
		Do("tap 540 960", "wait 1");
		Assert.Equal(1, Time.timeScale);
		// One second at speed 10 covers about 10 units, with a margin for frame rounding.
		Assert.InRange(run.m_distanceRun, 9, 11);
	}

	[Fact]
	public void TheRunCollectsCoinsAndEndsAtAJumpObstacleMissedButNotAtOneJumped () {
		csTempleRun run = Play(7);
		changeTiles themes = run.GetComponent<changeTiles>();
		Do("tap 540 960", "wait 2");
		// Two seconds cover 20 units, entering tiles 1 and 2. Both are plain because no tile up to
		// m_tilesAhead is an obstacle, and each plain tile adds a coin, giving 2.
		Assert.Equal(2, run.m_coinsCollected);
		PlayThroughFirstJump(run, false);
		Assert.True(themes.isDead);
		Assert.Equal(run.m_distanceRun, run.m_distanceRunBest);
		Assert.Equal(run.m_distanceRun, PlayerPrefs.GetInt("bestDistance"));
		Assert.Equal(run.m_coinsCollected, PlayerPrefs.GetInt("coins"));
		Do("wait 1");
		// Coins are added to the stored total once, since the dead runner's Update returns early.
		Assert.Equal(run.m_coinsCollected, PlayerPrefs.GetInt("coins"));

		// The same seed lays the same track, so this run meets the same first jump obstacle.
		run = Play(7);
		Do("tap 540 960");
		PlayThroughFirstJump(run, true);
		Do("wait 0.1");
		Assert.False(run.GetComponent<changeTiles>().isDead);
	}

	[Fact]
	public void HudShowsDistanceAndCoinsWhileRunning () {
		Play();
		Do("tap 540 960");
		string hud = Do("wait 2");
		// About 20 units after two seconds, with a margin of one unit for frame rounding.
		Assert.Matches("label \"Distance: (19|20|21)\"", hud);
		Assert.Contains("label \"Coins: 2\"", hud);
	}

	[Fact]
	public void ThemesSwapTheLaidTilesEveryObjectsTimeAndObstaclesWaitForTheHurdleWindow () {
		csTempleRun run = Play();
		changeTiles themes = run.GetComponent<changeTiles>();
		// Shortens the theme interval so that a swap happens within the test.
		themes.objectsTime = 3;
		// Returns the theme word that starts the newest object's name, such as "snow" from a snow
		// tile clone.
		Func<string> newest = () => Engine.objects[Engine.objects.Count - 1].name.Split(' ')[0];
		Do("tap 540 960", "wait 1.5");
		string first = newest();
		Assert.NotEqual("grass", first);
		Do("wait 3");
		Assert.Equal(first == "snow" ? "mud" : "grass", newest());
		Assert.False(themes.hurdle);
		// Until hurdle turns true, no jump or duck tile has been laid.
		Assert.DoesNotContain(Engine.objects, g => g.name.Contains("Jump") || g.name.Contains("Duck"));
		Do("wait 1");
		Assert.True(themes.hurdle);
	}

	[Fact]
	public void BackKeyPausesAndTheMenuResumesRestartsOrLeaves () {
		csTempleRun run = Play();
		Do("tap 540 960", "wait 1");
		Assert.Contains("label \"Game Paused\"", Do("key Escape"));
		int distance = run.m_distanceRun;
		Do("wait 1");
		Assert.Equal(distance, run.m_distanceRun);
		Assert.Contains("label \"Tap To Start\"", Do("tap 540 885", "wait 0.1"));
		// Two Escapes pause and then resume, so the following second adds about 10 units.
		Do("tap 540 960", "key Escape", "key Escape", "wait 1");
		Assert.InRange(run.m_distanceRun, distance + 9, distance + 11);
		Do("key Escape");
		Assert.Contains("load: gamePlay", Do("tap 540 945"));
		Do("key Escape");
		Assert.Contains("load: mainMenu", Do("tap 540 1005"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverAwardsXpOnceShowsTheStatsAndItsButtonsWork () {
		csTempleRun run = Play();
		string over = Do("tap 540 960", "wait 40");
		Assert.True(run.GetComponent<changeTiles>().isDead);
		// XP for a first level-1 run is distance * 5 * 100 / 4000. For example, a distance of 100
		// gives 12.5.
		Assert.Equal(run.m_distanceRun * 5 * 100 / 4000f, PlayerPrefs.GetFloat("xpPoints"), 3);
		// Exactly one ad is shown between the tap and game over.
		Assert.Single(Regex.Matches(over, "ad: "));
		Assert.Contains("box \"XP Level: 1\"\n", over);
		Assert.Contains("label \"Distance: " + run.m_distanceRunBest + "\"\n  label \"Coins: " + run.m_coinsCollected
			+ "\"\n  label \"Best Distance: " + run.m_distanceRunBest + "\"\n  label \"Total Coins: " + run.m_coinsCollected + "\"\n", over);
		Assert.StartsWith("ad: AdMob interstitial\n", Do("tap 540 1500"));
		Assert.StartsWith("load: gamePlay\n", Do("tap 540 1200"));
		Do("tap 540 960", "wait 40");
		Assert.StartsWith("load: mainMenu\n", Do("tap 540 1700"));

		run = Play();
		Do("tap 540 960", "wait 40");
		// Leaving by Escape after game over still awards XP only once.
		Assert.StartsWith("load: mainMenu\n", Do("key Escape"));
		Assert.Equal(run.m_distanceRun * 5 * 100 / 4000f, PlayerPrefs.GetFloat("xpPoints"), 3);
	}

	[Fact]
	public void XpNeeds4000AtLevelOneAndLevelTimes2000Plus2000AboveAndALevelUpStores100 () {
		// Sets the stored level and XP before the run, then calls setXp directly, because the run
		// is still going.
		Func<int, float, csTempleRun> runFor3Seconds = (level, xp) => {
			csTempleRun run = Play();
			PlayerPrefs.SetInt("xpLevel", level);
			PlayerPrefs.SetFloat("xpPoints", xp);
			Do("tap 540 960", "wait 3");
			run.GetComponent<xpPoints>().setXp();
			return run;
		};
		csTempleRun first = runFor3Seconds(0, 0);
		Assert.Equal(1, PlayerPrefs.GetInt("xpLevel"));
		Assert.Equal(first.m_distanceRun * 5 * 100 / 4000f, PlayerPrefs.GetFloat("xpPoints"), 3);
		csTempleRun second = runFor3Seconds(2, 10);
		// At level 2 the divisor is 2 * 2000 + 2000 = 6000. A distance of 30 adds 30 * 500 / 6000
		// = 2.5, giving 12.5.
		Assert.Equal(10 + second.m_distanceRun * 5 * 100 / 6000f, PlayerPrefs.GetFloat("xpPoints"), 3);
		runFor3Seconds(2, 99);
		Assert.Equal(3, PlayerPrefs.GetInt("xpLevel"));
		// Starting from 99 at level 2, the run's XP passes the threshold, so the level rises to 3
		// and 100 is stored.
		Assert.Equal(100, PlayerPrefs.GetFloat("xpPoints"));
	}

	[Fact]
	public void TheCharacterWalksToWaypointOneAndBack () {
		Program.Boot();
		Transform character = GameObject.Find("character").transform;
		Do("wait 4");
		Assert.Equal(6, character.position.x);
		Assert.Equal("WLObjMonkey_Idle", character.animation.clip);
		Do("wait 4.5");
		Assert.Equal(0, character.position.x);
		// Walking back, the character faces from x = 6 toward the origin: atan2(-6, 0) gives -90
		// degrees of yaw.
		Assert.Equal(-90, character.eulerAngles.y, 3);
	}

	[Fact]
	public void TheLightGlowsUpAndDownTheWaterScrollsAndTheCoinSpins () {
		Program.Boot();
		Light light = GameObject.Find("light").GetComponent<Light>();
		Material water = GameObject.Find("water").GetComponent<Renderer>().material;
		float brightest = 0, dimmestAfter = 9;
		for (int frame = 0; frame < 90; frame++) {
			Engine.Frame(step);
			brightest = Math.Max(brightest, light.intensity);
			// Tracks the dimmest value only after the light has passed 1.7, so the assertion
			// proves a rise followed by a fall.
			if (brightest > 1.7f)
				dimmestAfter = Math.Min(dimmestAfter, light.intensity);
		}
		Assert.True(dimmestAfter < 0.8f);
		Assert.Equal(0.91f, water.mainTextureOffset.x, 3);

		Play();
		Transform coin = GameObject.Find("coin").transform;
		Do("tap 540 960", "wait 1");
		Assert.InRange(coin.eulerAngles.y, 280, 300);
		// timeSinceStart keeps pace with Time.time.
		Assert.Equal(Time.time, timeSinceStart.SinceTime);
	}
}
