using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example host with its own prefs file, as a new process would: the
/// game's statics are put back as they were at load, and the output is captured. A test fails when
/// a script logged an error.
/// </summary>
public abstract class GameTest : IDisposable
{
	private static readonly List<KeyValuePair<FieldInfo, object>> s_statics = typeof(gui_main_menu).Assembly.GetTypes()
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(field => !field.IsLiteral && !field.IsInitOnly && !IsInGenericType(field))
		.Select(field => new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null)))).ToList();

	protected readonly StringWriter m_out = new StringWriter();
	protected readonly string m_prefs = Path.GetTempFileName();

	private static bool IsInGenericType(FieldInfo _field) { return _field.DeclaringType.ContainsGenericParameters; }

	private static object Copy(object _value)
	{
		return _value is Array array ? array.Clone() : _value;
	}

	protected GameTest()
	{
		foreach (KeyValuePair<FieldInfo, object> pair in s_statics)
			pair.Key.SetValue(null, Copy(pair.Value));
		Engine.Out = m_out;
	}

	protected void Start(params string[] _args)
	{
		Assert.Null(Host.Start(_args.Concat(new[] { "--prefs", m_prefs }).ToArray()));
	}

	/// <summary>
	/// Saves key, value pairs in the prefs file that Start opens.
	/// </summary>
	protected void SavePrefs(params object[] _pairs)
	{
		PlayerPrefs.Open(m_prefs);
		for (int i = 0; i < _pairs.Length; i += 2)
		{
			if (_pairs[i + 1] is float value)
				PlayerPrefs.SetFloat((string)_pairs[i], value);
			else
				PlayerPrefs.SetInt((string)_pairs[i], (int)_pairs[i + 1]);
		}
	}

	protected void Play(params string[] _commands)
	{
		foreach (string command in _commands)
			Assert.Null(Host.Play(command));
	}

	protected static List<string> Lines(string _text)
	{
		return GUI.screen.FindAll(line => line.Contains(_text));
	}

	protected static bool Shows(string _text)
	{
		return Lines(_text).Count > 0;
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(m_prefs);
		Assert.DoesNotContain("error:", m_out.ToString());
	}
}
