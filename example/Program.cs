// The start program: plays Unity's part for the four scenes. It loads "Help", runs the frame loop,
// delivers the commands typed on standard input and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>The game time a command may run for before the screen is printed.</summary>
	public const double bound = 60;

	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Scenes.Register();
		Application.LoadLevel("Help");
		Run(bound, true);
		Console.Write(Show());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0] : "";
			string argument = words.Length > 1 ? words[1] : "";
			double seconds = bound;
			if (command == "click")
			{
				if (!Click(argument)) Console.WriteLine("nothing to click: " + argument);
			}
			else if (command == "key" && Enum.TryParse(argument, out KeyCode key)) Engine.PressKey(key);
			else if (command != "wait" || !double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				Console.WriteLine("commands: click NAME, key Return, key Escape, wait SECONDS");
				continue;
			}
			Run(seconds, command != "wait");
			Console.Write(Show());
		}
	}

	/// <summary>
	/// Runs at least one frame, then until the time has passed or, with untilIdle, nothing is
	/// scheduled any more. Each win that lights tiles, and each coin shower, is printed as it
	/// comes.
	/// </summary>
	public static void Run(double seconds, bool untilIdle)
	{
		double end = Time.time + seconds - 1e-3;
		bool lit = false;
		int coins = 0;
		do
		{
			Engine.Frame();
			bool litNow = Object.FindObjectsOfType<Tile>().Any(t => t.choiceFrame.activeSelf);
			if (litNow && !lit) Console.Write("-- win --\n" + Texts() + Reels());
			int coinsNow = Object.FindObjectsOfType<DelayDestroy>().Length;
			if (coinsNow > 0 && coins == 0) Console.WriteLine("-- " + coinsNow + " coins fall --");
			lit = litNow;
			coins = coinsNow;
		}
		while (!Engine.quit && Time.time < end && (!untilIdle || Engine.busy));
	}

	/// <summary>As NGUI delivers a click: only to an active object whose collider is on.</summary>
	public static bool Click(string name)
	{
		BoxCollider collider = GameObject.Find(name)?.GetComponent<BoxCollider>();
		if (collider == null || !collider.enabled) return false;
		collider.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>
	/// The scene, its active labels and texts, the three visible reel rows (lit tiles in brackets,
	/// dimmed ones in parentheses), the volume, the buttons, the pictures, and the sounds played
	/// since the last call.
	/// </summary>
	public static string Show()
	{
		var screen = new StringBuilder("== " + Application.loadedLevelName + " ==\n" + Texts() + Reels());
		screen.AppendLine("volume: " + AudioListener.volume.ToString(CultureInfo.InvariantCulture));
		screen.AppendLine("buttons: " + string.Join(" ", Object.FindObjectsOfType<UIButton>().Select(b => b.name)));
		IEnumerable<UI2DSprite> pictures = Object.FindObjectsOfType<UI2DSprite>()
			.Where(s => s.GetComponent<Tile>() == null && s.transform.parent?.GetComponent<Tile>() == null);
		screen.AppendLine("pictures: " + Counted(pictures.Select(s => s.name + "=" + s.sprite2D?.name + (s.shader == null ? "" : "+" + s.shader.name))));
		screen.AppendLine("sounds: " + Counted(Engine.soundsPlayed));
		Engine.soundsPlayed.Clear();
		return screen.ToString();
	}

	static string Texts()
	{
		IEnumerable<string> labels = Object.FindObjectsOfType<UILabel>().Where(l => l.enabled).Select(l => l.name + ": " + l.text);
		IEnumerable<string> texts = Object.FindObjectsOfType<TextMesh>().Select(t => t.name + ": " + t.text);
		return string.Concat(labels.Concat(texts).Select(l => l + "\n"));
	}

	static string Reels()
	{
		Line[] lines = Object.FindObjectsOfType<Line>();
		if (lines.Length != 5) return "";
		return string.Concat(Enumerable.Range(2, 3).Select(row => "reels: " + string.Concat(lines.Select(l => Cell(l.items[row]))) + "\n"));
	}

	static string Cell(Tile tile)
	{
		string symbol = tile.tileSprite.sprite2D.name;
		if (tile.choiceFrame.activeSelf) symbol = "[" + symbol + "]";
		else if (tile.tileSprite.shader != null) symbol = "(" + symbol + ")";
		return symbol.PadRight(6);
	}

	static string Counted(IEnumerable<string> items)
	{
		return string.Join(" ", items.GroupBy(i => i).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
	}
}
