// Stand-in for the Unity engine (UnityEngine): the frame loop on a simulated clock, coroutines,
// scene loads, input, PlayerPrefs kept in a file, and the other static services the scripts call.
// Engine is the host's side of it: the start program and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const double frameTime = 0.02;
		internal static double now;
		static long frame;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string levelToLoad;

		/// <summary>The scene builders, by the names Application.LoadLevel takes.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>The sounds played since the host last cleared the list.</summary>
		public static List<string> soundsPlayed = new List<string>();
		public static bool quit;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double due;
		}

		/// <summary>
		/// True while a Start, a coroutine, a delayed Destroy or a scene load is pending.
		/// </summary>
		public static bool busy
		{
			get { return routines.Count > 0 || destroys.Count > 0 || levelToLoad != null || behaviours.Any(b => !b.started && Live(b)); }
		}

		/// <summary>Destroys every object and forgets all pending work, as at a new run.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray()) Kill(o);
			routines.Clear();
			destroys.Clear();
			keys.Clear();
			soundsPlayed.Clear();
			levelToLoad = null;
			quit = false;
			frame = 0;
			now = 0;
			AudioListener.volume = 1f;
		}

		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static void Frame()
		{
			now = ++frame * frameTime;
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Live(b)) Call(b, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.due > now + 1e-6) continue;
				routines.Remove(r);
				if (!r.owner.destroyed) Resume(r);
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Live(b)) Call(b, "LateUpdate");
			foreach (var d in destroys.ToArray())
			{
				if (d.due > now + 1e-6) continue;
				destroys.Remove(d);
				Kill(d.obj);
			}
			keys.Clear();
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				foreach (GameObject o in objects.ToArray()) Kill(o);
				Application.loadedLevelName = level;
				scenes[level]();
			}
			routines.RemoveAll(r => r.owner.destroyed);
		}

		internal static void Resume(Routine r)
		{
			if (!r.body.MoveNext()) return;
			// A WaitForSeconds resumes at or after its time; anything else in the next frame.
			r.due = now + (r.body.Current is WaitForSeconds wait ? wait.seconds : frameTime / 2);
			routines.Add(r);
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Call(Component c, string name) { Method(c.GetType(), name)?.Invoke(c, null); }

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(type, name)] = method;
			}
			return method;
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				objects.Remove(go);
				foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
				go.transform.parent = null;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour b) behaviours.Remove(b);
				}
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour b) behaviours.Remove(b);
			}
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum SystemLanguage { English, Russian }

	public enum KeyCode { Return, Escape }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void Quit() { Engine.quit = true; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	/// <summary>
	/// Kept in a file of key=value lines: PLAYERPREFS_FILE names it, else PlayerPrefs.txt beside
	/// the program.
	/// </summary>
	public static class PlayerPrefs
	{
		static string path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Load()
		{
			if (!File.Exists(path)) return new Dictionary<string, string>();
			return File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Load().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Load();
			prefs[key] = value.ToString();
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int seed { set { random = new System.Random(value); } }

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf
	{
		public static int Abs(int value) { return Math.Abs(value); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
