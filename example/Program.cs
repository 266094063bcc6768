// The host: plays the part of the engine, which can't load scenes here. It builds the game's three
// scenes in code on the engine stand-in, runs 30 frames a second and takes typed taps and keys.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program {
	const float step = 1 / 30f;

	static void Main () {
		Boot();
		Show();
		string line;
		// Reads commands until input ends, the line is "quit", or the game calls Application.Quit,
		// which sets Engine.quit. The flag is checked before each read, so a quit during a command
		// stops the loop before the next read.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			try {
				Do(line);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				// A bad command prints only the usage. A word that is not a number gives
				// FormatException, a missing argument gives IndexOutOfRangeException, and an
				// unknown key name gives ArgumentException from Enum.Parse. Any other exception
				// from the game's scripts still ends the host.
				Console.WriteLine("commands: tap X Y, key NAME, wait SECONDS, look, quit");
			}
		}
	}

	/// <summary>Starts the game on scene 0, as the engine would at launch.</summary>
	public static void Boot () {
		Engine.Reset();
		// A launch starts the scripts' static fields afresh, as a new process would.
		foreach (Type t in typeof(mainMenu).Assembly.GetTypes())
			if (t.IsSubclassOf(typeof(MonoBehaviour)))
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Screen.width = 1080;
		Screen.height = 1920;
		// Scene indices and names must agree. LoadLevel by name searches sceneNames, and
		// Engine.Load throws for an index that has no name.
		Engine.sceneNames[0] = "mainMenu";
		Engine.sceneNames[1] = "gamePlay";
		Engine.sceneNames[2] = "missions";
		Engine.scenes[0] = MainMenu;
		Engine.scenes[1] = GamePlay;
		Engine.scenes[2] = Missions;
		// LoadLevel only marks scene 0 as pending. Frame(0) builds the scene at the end of that
		// frame without advancing Time.time. Frame(step) then gives the new scripts their Start
		// and first Update and fills Engine.drawn for the first Show.
		Application.LoadLevel(0);
		Engine.Frame(0);
		Engine.Frame(step);
	}

	/// <summary>Runs one command, then prints what the screen drew in the last frame.</summary>
	public static void Do (string line) {
		// Extra spaces are ignored, and a blank line does nothing, not even a Show.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return;
		if (word[0] == "tap")
			Engine.Frame(step, KeyCode.None, new Vector2(Number(word[1]), Number(word[2])));
		else if (word[0] == "key")
			Engine.Frame(step, Enum.Parse<KeyCode>(word[1]));
		else if (word[0] == "wait")
			for (int i = 0; i < Mathf.RoundToInt(Number(word[1]) / step) && !Engine.quit; i++)
				Engine.Frame(step);
		else if (word[0] == "look")
			foreach (GameObject g in Engine.objects)
				Console.WriteLine(Describe(g));
		else
			throw new FormatException();
		// Runs after every command, including look, so look also prints the previous frame's GUI
		// output again.
		Show();
	}

	static void Show () {
		// Frame clears Engine.drawn at its start, so this prints only the GUI calls of the most
		// recent frame.
		foreach (string drawn in Engine.drawn)
			Console.WriteLine("  " + drawn);
	}

	static float Number (string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static string Describe (GameObject g) {
		string text = g.name + " at " + g.transform.position + " rotation " + g.transform.eulerAngles;
		if (g.GetComponent<Light>() != null)
			text += " light " + g.GetComponent<Light>().intensity.ToString("0.00");
		if (g.GetComponent<Renderer>() != null) {
			Vector2 offset = g.GetComponent<Renderer>().material.mainTextureOffset;
			text += " texture offset (" + offset.x.ToString("0.00") + ", " + offset.y.ToString("0.00") + ")";
		}
		if (g.GetComponent<Animation>() != null)
			text += " animation " + g.GetComponent<Animation>().clip;
		return text;
	}

	// Every scene has the audio player, holding the button sound.
	static void Audio () {
		// The AudioSource must be on the same object, since playSound reaches it through the audio
		// property. Only a clip named "button" is available to play.
		GameObject g = new GameObject("AudioPlayer");
		g.AddComponent<AudioSource>();
		g.AddComponent<AudioPlayer>().clips = new AudioClip[] { new AudioClip { name = "button" } };
	}

	static void MainMenu () {
		Audio();
		new GameObject("mainMenu").AddComponent<mainMenu>().loadingBTx = new Texture2D { name = "loading" };

		GameObject character = new GameObject("character");
		character.AddComponent<Animation>();
		// Paces the character between waypoint 0, left at the origin, and waypoint 1 at x = 6.
		userAnimation pacing = new GameObject("pacing").AddComponent<userAnimation>();
		pacing.player = character.transform;
		pacing.waypoints = new Transform[] { new GameObject("waypoint 0").transform, new GameObject("waypoint 1").transform };
		pacing.waypoints[1].position = new Vector3(6, 0, 0);

		GameObject light = new GameObject("light");
		light.AddComponent<Light>();
		lightGlowing glowing = light.AddComponent<lightGlowing>();
		glowing.dumping = 2;
		glowing.minIntencity = 0.5f;
		glowing.maxIntencity = 2;

		GameObject sea = new GameObject("water");
		sea.AddComponent<Renderer>();
		sea.AddComponent<water>().speedDirection = new Vector2(0.01f, 0);
	}

	static void GamePlay () {
		Audio();
		GameObject g = new GameObject("runner");
		csTempleRun manager = g.AddComponent<csTempleRun>();
		changeTiles tiles = g.AddComponent<changeTiles>();
		g.AddComponent<xpPoints>();
		tiles.isgoTx = new Texture2D { name = "tap to start" };
		manager.m_LOGO = new Texture2D { name = "game over" };

		// Blank tile placeholders, named after the slots that changeTiles labels T0 to T9.
		string[] slots = { tiles.T0, tiles.T1, tiles.T2, tiles.T3, tiles.T4, tiles.T5, tiles.T6, tiles.T7, tiles.T8, tiles.T9 };
		// Engine.Asset keeps these tiles out of Engine.objects, so they act as prefabs. Only their
		// Instantiate clones enter the scene, named with "(Clone)".
		tiles.GrassObjects = Array.ConvertAll(slots, slot => Engine.Asset("grass " + slot));
		tiles.SnowObjects = Array.ConvertAll(slots, slot => Engine.Asset("snow " + slot));
		tiles.MudObjects = Array.ConvertAll(slots, slot => Engine.Asset("mud " + slot));
		GameObject[] grass = tiles.GrassObjects;
		// The grass set fills the tile fields in the order of csTempleRun's tile kinds: index 0
		// plain up to 5 turn, and 6 for the joint tile. The bridge fields share the same objects.
		// Only grass is given to the manager here, while snow and mud are held by changeTiles.
		manager.m_ITile = manager.m_Bridge_ITile = grass[0];
		manager.m_ITileBroken = manager.m_Bridge_ITileBroken = grass[1];
		manager.m_ITileBrokenHalf = manager.m_Bridge_ITileBrokenHalf = grass[2];
		manager.m_ITile_ObstacleJump = manager.m_Bridge_ITile_ObstacleJump = grass[3];
		manager.m_ITile_ObstacleDuck = manager.m_Bridge_ITile_ObstacleDuck = grass[4];
		manager.m_LTile = manager.m_Bridge_LTile = grass[5];
		manager.m_Bridge2Stone_ITile = grass[6];
		manager.m_Arch = grass[7];
		// Lay picks scenery from nine fields, but here they point to only two distinct objects,
		// grass[8] and grass[9].
		manager.m_Tree = manager.m_Rock1 = manager.m_Rock3 = manager.m_Rock4 = manager.m_Ruin1 = manager.m_Column = grass[8];
		manager.m_Rock2 = manager.m_Ruin2 = grass[9];

		new GameObject("coin").AddComponent<csGold>();
		new GameObject("clock").AddComponent<timeSinceStart>();
	}

	static void Missions () {
		Audio();
		new GameObject("credits").AddComponent<credits>();
	}
}
