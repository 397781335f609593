using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start program does, in a fresh working directory (so a fresh
/// PlayerPrefs.txt) with GL's statics at their first values; no script may throw.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly FieldInfo[] fields = typeof(GL).GetFields(BindingFlags.Static | BindingFlags.Public);
	static readonly Dictionary<FieldInfo, object> firstValues = fields.ToDictionary(f => f, f => f.GetValue(null));
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(directory);
		Directory.SetCurrentDirectory(directory);
		Restart();
		Console.SetOut(output);
	}

	/// <summary>As the program ends and starts again: the saved PlayerPrefs.txt stays.</summary>
	protected static void Restart()
	{
		foreach (FieldInfo field in fields)
			field.SetValue(null, field.GetValue(null) is List<Transform> ? new List<Transform>() : firstValues[field]);
		Engine.Reset();
	}

	/// <summary>Opens 00-menu as the start program does and returns what it printed.</summary>
	protected string Start(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		Program.Start();
		Run(commands);
		return output.ToString().Substring(from);
	}

	/// <summary>Runs start-program commands and returns what they printed.</summary>
	protected string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Program.Run(command);
		return output.ToString().Substring(from);
	}

	/// <summary>All that the test printed so far.</summary>
	protected string Printed => output.ToString();

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.True(Engine.Exceptions == 0, output.ToString());
	}
}
