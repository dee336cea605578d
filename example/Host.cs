/*
 * Parses command-line options into the platform, language, screen size, touchpad, prefs file and
 * boolean flags of globals, then opens the prefs and loads the chosen level. Play turns each text
 * command into frames of mouse, key or text input, or into plain waiting frames. Every frame
 * passes through Frame, which prints a header and the screen only when the screen text differs
 * from s_last_screen. Start clears that field, so the first frame after it always prints, and
 * Start has to run before Play.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the game as Unity's player would: sets the platform from the options, loads the first
/// level, turns each command into frames of input and prints each screen that differs from the
/// last one printed.
/// </summary>
public static class Host
{
	/// <summary>
	/// The indented screen text last printed, or null until the first frame after Start.
	/// </summary>
	private static string s_last_screen;

	/// <summary>
	/// Applies the options and loads the first level; returns an error text, or null.
	/// </summary>
	public static string Start(string[] _args)
	{
		// Defaults are set before the options are read, so each option overrides them and every
		// Start begins from the same values.
		Engine.Reset();
		Application.platform = RuntimePlatform.WindowsPlayer;
		Application.systemLanguage = SystemLanguage.English;
		Screen.width = 320;
		Screen.height = 480;
		AndroidInput.secondaryTouchEnabled = false;
		string prefs = "playerprefs.txt";
		int level = 0;
		for (int i = 0; i < _args.Length; ++i)
		{
			// The following argument, or "" at the end; options that take a value skip it with
			// ++i.
			string value = i + 1 < _args.Length ? _args[i + 1] : "";
			switch (_args[i])
			{
				case "--level": level = int.Parse(value); ++i; break;
				case "--platform":
					// "desktop" maps to WindowsPlayer, and any other unknown name still sets
					// WindowsPlayer before the error is returned.
					Application.platform = value == "android" ? RuntimePlatform.Android : (value == "iphone" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.WindowsPlayer);
					if (value != "android" && value != "iphone" && value != "desktop")
						return "unknown platform: " + value;
					++i;
					break;
				case "--screen":
					// "640x960" gives a width of 640 and a height of 960.
					string[] size = value.Split('x');
					Screen.width = int.Parse(size[0]);
					Screen.height = int.Parse(size[1]);
					++i;
					break;
				case "--language":
					SystemLanguage language;
					if (!Enum.TryParse(value, out language))
						return "unknown language: " + value;
					Application.systemLanguage = language;
					++i;
					break;
				case "--touchpad": AndroidInput.secondaryTouchEnabled = true; break;
				case "--prefs": prefs = value; ++i; break;
				case "--flag":
					// Only a public static bool of globals can be named, and it can only be
					// switched on, e.g. "--flag s_demo".
					FieldInfo flag = typeof(globals).GetField(value, BindingFlags.Public | BindingFlags.Static);
					if (flag == null || flag.FieldType != typeof(bool))
						return "unknown flag: " + value;
					flag.SetValue(null, true);
					++i;
					break;
				default: return "unknown option: " + _args[i];
			}
		}
		PlayerPrefs.Open(prefs);
		Levels.Register();
		s_last_screen = null;
		Engine.LoadLevel(level);
		return null;
	}

	/// <summary>
	/// Plays one command; returns an error text, or null.
	/// </summary>
	public static string Play(string _line)
	{
		// The limit of 2 keeps everything after the first space in rest, so "type hello world"
		// types "hello world".
		string[] words = _line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		// Words that don't parse become NaN so the usage checks reject them; decimals use a dot,
		// as in "1.5".
		float[] numbers = Array.ConvertAll(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries), word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : float.NaN);
		switch (words[0])
		{
			case "":
			case "#":
				return null;
			case "click":
				if (numbers.Length != 2 || Array.Exists(numbers, float.IsNaN))
					return "usage: click X Y";
				Mouse(numbers[0], numbers[1], true, true, false);
				Mouse(numbers[0], numbers[1], false, false, true);
				return null;
			case "drag":
				if (numbers.Length != 4 || Array.Exists(numbers, float.IsNaN))
					return "usage: drag X1 Y1 X2 Y2";
				Mouse(numbers[0], numbers[1], true, true, false);
				// A drag from (0,0) to (100,50) holds at (10,5), (20,10) ... (100,50), then
				// releases there: twelve frames in all.
				for (int step = 1; step <= 10; ++step)
					Mouse(numbers[0] + (numbers[2] - numbers[0]) * step / 10, numbers[1] + (numbers[3] - numbers[1]) * step / 10, false, true, false);
				Mouse(numbers[2], numbers[3], false, false, true);
				return null;
			case "key":
				KeyCode key;
				if (!rest.StartsWith("joystick button ") && !Enum.TryParse(rest, out key))
					return "unknown key: " + rest;
				Input.PressKey(rest);
				Frame();
				return null;
			case "type":
				Input.inputString = rest;
				Frame();
				return null;
			case "wait":
				if (numbers.Length != 1 || float.IsNaN(numbers[0]))
					return "usage: wait SECONDS";
				// At 30 frames a second, "wait 0.5" plays 15 frames; a negative time plays none.
				Frames((int)Math.Round(numbers[0] * 30));
				return null;
		}
		// Any word starting with "#" is a comment line.
		return words[0].StartsWith("#") ? null : "unknown command: " + words[0];
	}

	/// <summary>
	/// One frame with the pointer at screen pixel x, y from the top left, as the printout shows rects.
	/// </summary>
	private static void Mouse(float _x, float _y, bool _down, bool _held, bool _up)
	{
		// Input counts y from the bottom, so on a 480-pixel screen y=100 becomes 380.
		Input.SetMouse(_x, Screen.height - _y, _down, _held, _up);
		Frame();
	}

	public static void Frames(int _count)
	{
		for (int i = 0; i < _count; ++i)
			Frame();
	}

	public static void Frame()
	{
		// Read before the frame, so the header names the level the frame started in, even when the
		// frame loads another.
		int level = Application.loadedLevel;
		Engine.Frame();
		// An empty screen gives "", and then only the header is printed.
		string screen = string.Join("\n", GUI.screen.ConvertAll(line => "  " + line));
		if (screen == s_last_screen)
			return;
		s_last_screen = screen;
		Engine.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "=== {0:0.00} s, level {1} ===", Time.realtimeSinceStartup, level));
		if (screen != "")
			Engine.Out.WriteLine(screen);
	}
}
