using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	const float step = 1 / 30f;

	// The gameplay object as the scene has it: the manager, changeTiles and xpPoints on one object.
	static csTempleRun Gameplay (int seed) {
		Engine.Reset();
		Screen.width = 1080;
		Screen.height = 1920;
		UnityEngine.Random.seed = seed;
		GameObject g = new GameObject("runner");
		csTempleRun m = g.AddComponent<csTempleRun>();
		changeTiles c = g.AddComponent<changeTiles>();
		g.AddComponent<xpPoints>();
		string[] names = { c.T0, c.T1, c.T2, c.T3, c.T4, c.T5, c.T6, c.T7, c.T8, c.T9 };
		c.GrassObjects = Array.ConvertAll(names, n => Engine.Asset("grass " + n));
		c.SnowObjects = Array.ConvertAll(names, n => Engine.Asset("snow " + n));
		c.MudObjects = Array.ConvertAll(names, n => Engine.Asset("mud " + n));
		GameObject[] t = c.GrassObjects;
		m.m_ITile = m.m_Bridge_ITile = t[0];
		m.m_ITileBroken = m.m_Bridge_ITileBroken = t[1];
		m.m_ITileBrokenHalf = m.m_Bridge_ITileBrokenHalf = t[2];
		m.m_ITile_ObstacleJump = m.m_Bridge_ITile_ObstacleJump = t[3];
		m.m_ITile_ObstacleDuck = m.m_Bridge_ITile_ObstacleDuck = t[4];
		m.m_LTile = m.m_Bridge_LTile = t[5];
		m.m_Bridge2Stone_ITile = t[6];
		m.m_Arch = t[7];
		m.m_Tree = m.m_Rock1 = m.m_Rock2 = m.m_Rock3 = m.m_Rock4 = m.m_Ruin1 = m.m_Ruin2 = m.m_Column = t[8];
		return m;
	}

	static void Frames (float seconds) {
		for (int i = 0; i < Mathf.RoundToInt(seconds / step); i++)
			Engine.Frame(step);
	}

	// The name of the tile the runner enters next.
	static string NextTile (csTempleRun m) {
		float z = ((int)(m.transform.position.z / m.m_tileLength) + 1) * m.m_tileLength;
		return Engine.objects.Find(g => g.name.EndsWith("(Clone)") && g.transform.position.x == 0 && g.transform.position.z == z).name;
	}

	// Plays the run, pressing each tile's move, until the first jump obstacle is next; presses Up
	// for it when jump is set. Returns the runner's distance at the jump obstacle.
	static float PlayToFirstJump (csTempleRun m, bool jump) {
		for (int tiles = 0; tiles < 200; tiles++) {
			string next = NextTile(m);
			KeyCode key = KeyCode.None;
			if (next.Contains("Jump") && !jump)
				key = KeyCode.None;
			else if (next.Contains("Jump") || (next.Contains("Broken") && !next.Contains("HalfBroken")))
				key = KeyCode.UpArrow;
			else if (next.Contains("Duck"))
				key = KeyCode.DownArrow;
			else if (next.Contains("L-Tile"))
				key = KeyCode.LeftArrow;
			float z = m.transform.position.z;
			Engine.Frame(step, key);
			while ((int)(m.transform.position.z / m.m_tileLength) == (int)(z / m.m_tileLength))
				Engine.Frame(step);
			if (next.Contains("Jump"))
				return z;
		}
		throw new Exception("no jump obstacle");
	}

	[Fact]
	public void TheRunMovesOnlyAfterTheTapCollectsCoinsAndEndsAtAMissedJump () {
		csTempleRun m = Gameplay(7);
		changeTiles c = m.GetComponent<changeTiles>();
		Frames(2);
		Assert.Equal(0, m.m_distanceRun);
		Engine.Frame(step, KeyCode.None, new Vector2(540, 960));
		Frames(2);
		Assert.InRange(m.m_distanceRun, 18, 21);
		Assert.Equal(2, m.m_coinsCollected);

		PlayToFirstJump(m, false);
		Assert.True(c.isDead);
		Assert.Equal(m.m_distanceRun, m.m_distanceRunBest);
		Assert.Equal(m.m_distanceRun, PlayerPrefs.GetInt("bestDistance"));
		Assert.Equal(m.m_coinsCollected, PlayerPrefs.GetInt("coins"));
		Frames(1);
		Assert.Equal(m.m_coinsCollected, PlayerPrefs.GetInt("coins"));

		m = Gameplay(7);
		Engine.Frame(step, KeyCode.None, new Vector2(540, 960));
		PlayToFirstJump(m, true);
		Frames(1);
		Assert.False(m.GetComponent<changeTiles>().isDead);
	}

	[Fact]
	public void XpNeeds4000AtLevelOneAndLevelTimes2000Plus2000AboveAndALevelUpStores100 () {
		csTempleRun m = Gameplay(1);
		xpPoints xp = m.GetComponent<xpPoints>();
		Engine.Frame(step, KeyCode.None, new Vector2(540, 960));
		Frames(3);
		xp.setXp();
		Assert.Equal(1, PlayerPrefs.GetInt("xpLevel"));
		Assert.Equal(m.m_distanceRun * 5 * 100 / 4000f, PlayerPrefs.GetFloat("xpPoints"), 3);

		m = Gameplay(1);
		PlayerPrefs.SetInt("xpLevel", 2);
		PlayerPrefs.SetFloat("xpPoints", 10);
		Engine.Frame(step, KeyCode.None, new Vector2(540, 960));
		Frames(3);
		m.GetComponent<xpPoints>().setXp();
		Assert.Equal(10 + m.m_distanceRun * 5 * 100 / 6000f, PlayerPrefs.GetFloat("xpPoints"), 3);

		m = Gameplay(1);
		PlayerPrefs.SetInt("xpLevel", 2);
		PlayerPrefs.SetFloat("xpPoints", 99);
		Engine.Frame(step, KeyCode.None, new Vector2(540, 960));
		Frames(3);
		m.GetComponent<xpPoints>().setXp();
		Assert.Equal(3, PlayerPrefs.GetInt("xpLevel"));
		Assert.Equal(100, PlayerPrefs.GetFloat("xpPoints"));
	}
}
