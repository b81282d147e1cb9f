using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The scripts share static state (SlotMemory.memory, the engine's objects, PlayerPrefs).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as a new run of the game does, with the start program's builders, and drives
/// it as the start program does.
/// </summary>
static class Play
{
	public static StringWriter log;

	public static void Start(string scene, int seed = 1, Action setUp = null, double seconds = Program.bound)
	{
		Engine.Reset();
		UnityEngine.Random.seed = seed;
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		typeof(SlotMemory.memory).GetField("langNum", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		SlotMemory.memory.isStartGame = true;
		SlotMemory.memory.credits = 5000;
		SlotMemory.memory.freeSpinLeft = 0;
		SlotMemory.memory.currentBet = 1;
		SlotMemory.memory.betSummForAllLines = 25;
		SlotMemory.memory.winCredits = 0;
		SlotMemory.memory.normalGameTileStateArray = new[] { -1, -1, -1, -1, -1 };
		setUp?.Invoke();
		Console.SetOut(log = new StringWriter());
		Scenes.Register();
		Application.LoadLevel(scene);
		Program.Run(seconds, true);
	}

	/// <summary>Runs frame by frame until done, for at most a minute of game time.</summary>
	public static void Until(Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	public static void Click(string name)
	{
		Assert.True(Program.Click(name), "click " + name);
		Program.Run(Program.bound, true);
	}

	public static void Key(KeyCode key)
	{
		Engine.PressKey(key);
		Program.Run(Program.bound, true);
	}

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public static string Text(string name)
	{
		GameObject o = GameObject.Find(name);
		return o.GetComponent<UILabel>()?.text ?? o.GetComponent<TextMesh>().text;
	}

	public static string Picture(string name) { return Get<UI2DSprite>(name).sprite2D.name; }

	/// <summary>The visible rows 2..4 of the five reels, a row a string.</summary>
	public static string[] Window()
	{
		Line[] lines = Object.FindObjectsOfType<Line>();
		return Enumerable.Range(2, 3).Select(r => string.Join(" ", lines.Select(l => Scenes.symbols[l.items[r].GetTileType()]))).ToArray();
	}

	/// <summary>Lays the symbols of three rows ("M1 K Q J A/...") on the window.</summary>
	public static void Lay(string rows)
	{
		Line[] lines = Object.FindObjectsOfType<Line>();
		string[][] grid = rows.Split('/').Select(r => r.Split(' ')).ToArray();
		for (int row = 0; row < 3; row++)
		{
			for (int reel = 0; reel < 5; reel++) lines[reel].items[2 + row].SetTileType(Array.IndexOf(Scenes.symbols, grid[row][reel]));
		}
	}

	/// <summary>Scores the window as the game does once the reels stop.</summary>
	public static void Score(MonoBehaviour game, string rows)
	{
		Lay(rows);
		game.GetType().GetMethod("FindMatch", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, new object[] { 2 });
	}
}
