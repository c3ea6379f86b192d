// The console player: it does the Unity player's part for the scripts in src/. It loads a scene,
// then reads a player's taps and keys as typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Registers the scene builders before the first Load, since a name with no builder loads as an
	/// empty scene; with no argument the run starts at menu. Commands are read until input ends or
	/// a script calls Application.Quit.
	/// </summary>
	public static void Main(string[] args) {
		Scenes.Register();
		Host.Load(args.Length > 0 ? args[0] : "menu");
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null) {
			Execute(line);
		}
	}

	public static void Execute(string line) {
		// Repeated spaces are dropped, so a blank or all-space line gives an empty array,
		// FirstOrDefault returns null, and the null case ignores it.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A missing word (index out of range), an unparsable number or key, an unknown object name
		// (First throws) or an unknown type name is caught below and printed, and the loop goes
		// on.
		try {
			switch (words.FirstOrDefault()) {
				case null:
					break;
				case "wait":
					// Runs round(seconds / 0.02) frames, e.g. wait 1.1 runs 55; invariant culture
					// makes the dot the decimal mark on any system.
					Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "send":
					Object(words[1]).SendMessage(words[2]);
					break;
				case "key":
					// The key counts as held for exactly one frame.
					Host.Hold(Enum.Parse<KeyCode>(words[1]));
					break;
				case "load":
					Host.Load(words[1]);
					break;
				// With a value this stores the pref; with only a key the next case prints it, 0
				// when unset.
				case "pref" when words.Length > 2:
					PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
					break;
				case "pref":
					Console.WriteLine(words[1] + " " + PlayerPrefs.GetInt(words[1]));
					break;
				case "add":
					// The type is looked up by full name in the assembly that holds play; GetType
					// with true throws on an unknown name.
					Object(words[1]).AddComponent(typeof(play).Assembly.GetType(words[2], true));
					break;
				case "show" when words.Length > 1:
					Show(Object(words[1]));
					break;
				case "show":
					// Besides the engine state, prints every public field of the game-wide
					// GameManager.Instance.
					Console.WriteLine($"scene {Host.Scene}, timeScale {Time.timeScale}, AudioListener.pause {AudioListener.pause}" + Members(GameManager.Instance));
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		} catch (Exception e) {
			Console.WriteLine("error: " + e.Message);
		}
	}

	// Inactive objects too, as SendMessage reaches them in Unity.
	static GameObject Object(string name) => Host.Objects.First(o => o.name == name);

	static void Show(GameObject shown) {
		Transform t = shown.transform;
		Console.WriteLine($"{shown.name}: active {shown.activeSelf}, localPosition {t.localPosition}, localEulerAngles {t.localEulerAngles}, localScale {t.localScale}, parent {Text(t.parent)}");
		// Skip(1) leaves out the transform, which the GameObject constructor adds first and whose
		// values the line above prints.
		foreach (Component component in shown.GetComponents<Component>().Skip(1)) {
			Console.WriteLine("  " + component.GetType().Name + (component is Behaviour b ? ": enabled " + b.enabled : ":") + Members(component));
		}
	}

	static string Members(object shown) {
		const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		// Only public instance members declared on the object's own class, so inherited ones such
		// as enabled or transform are not listed.
		return string.Concat(shown.GetType().GetFields(flags).Select(f => $", {f.Name} {Text(f.GetValue(shown))}")
			.Concat(shown.GetType().GetProperties(flags).Select(p => $", {p.Name} {Text(p.GetValue(shown))}")));
	}

	/// <summary>
	/// Objects and components print as their object's name, and arrays recurse, e.g. a Transform[3]
	/// prints as [car1, car2, car3].
	/// </summary>
	static string Text(object value) {
		switch (value) {
			case null:
				return "none";
			case GameObject o:
				return o.name;
			case Component c:
				return c.gameObject.name;
			case Array a:
				return "[" + string.Join(", ", a.Cast<object>().Select(Text)) + "]";
			default:
				return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
