// The start: builds the levels, loads the one that the first argument names (build index or name,
// 0 by default), seeds Random with the second (1 by default, so that a run repeats), then plays
// the engine's part from the commands on standard input, one a line: wait S, key NAME,
// swipe X1 Y1 X2 Y2, click METHOD, show. It ends at the end of input or when the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using StandIn;

public static class Program {
	static readonly Dictionary<Color, string> colours = new Dictionary<Color, string> {
		{ Color.white, "white" }, { Color.red, "red" }, { Color.green, "green" }, { Color.blue, "blue" },
		{ Color.yellow, "yellow" }, { Color.cyan, "cyan" }, { Color.magenta, "magenta" }
	};

	public static void Main(string[] args) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Register();
		Engine.Seed(args.Length > 1 ? int.Parse(args[1]) : 1);
		Engine.Load(args.Length > 0 ? args[0] : "0");
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				Command(word);
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
				Console.Error.WriteLine("? " + line + ": " + e.Message);
			}
		}
	}

	static void Command(string[] word) {
		switch (word.Length > 0 ? word[0] : "") {
		case "":
			break;
		case "wait":
			Engine.Run(float.Parse(word[1]));
			break;
		case "key":
			Engine.PressKey(Enum.Parse<KeyCode>(word[1]));
			break;
		case "swipe":
			Engine.Swipe(new Vector2(float.Parse(word[1]), float.Parse(word[2])), new Vector2(float.Parse(word[3]), float.Parse(word[4])));
			break;
		case "click":
			Engine.Click(word[1]);
			break;
		case "show":
			Show();
			break;
		default:
			throw new ArgumentException("commands are wait, key, swipe, click and show");
		}
	}

	/// <summary>The level, then each active object with its place and colour, or its text.</summary>
	static void Show() {
		Console.WriteLine("level " + Application.loadedLevel + " " + Application.loadedLevelName);
		foreach (GameObject g in Engine.Objects) {
			Text text = g.GetComponent<Text>();
			if (text != null) {
				Console.WriteLine(text.enabled ? "text " + g.name + " \"" + text.text + "\" " + Name(text.color) : "text " + g.name + " hidden");
			} else {
				Vector3 p = g.transform.position;
				Console.WriteLine(g.name + " (" + p.x + ", " + p.y + ")" + (g.renderer != null ? " " + Name(g.renderer.material.color) : ""));
			}
		}
	}

	static string Name(Color c) {
		string name;
		return colours.TryGetValue(c, out name) ? name : c.ToString();
	}
}
