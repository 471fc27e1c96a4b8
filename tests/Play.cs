using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the start: the scripts' static state as at launch, a saved game of the
/// test's own (never the player's file), and the printed lines read back.
/// </summary>
public abstract class Play : IDisposable
{
	static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "playerprefs-test-" + Environment.ProcessId + ".txt");
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	/// <summary>saved: key=value pairs, space separated.</summary>
	protected void Start(string saved = "", bool mobile = false)
	{
		foreach (FieldInfo f in typeof(MenuControl).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsLiteral && !f.IsInitOnly)
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		StoreControl.answer = 2;
		UnityEngine.Random.seed = 1;
		File.WriteAllText(prefsFile, saved.Replace(' ', '\n'));
		Console.SetOut(output);
		Game.Start(prefsFile, mobile);
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	protected string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Game.Command(command);
		return output.ToString().Substring(from);
	}

	/// <summary>From the menu into level n, once its scene is loaded.</summary>
	protected void Level(int n, string saved, bool mobile = false)
	{
		Start(saved, mobile);
		Run("tap play", "tap level" + n, "frames 62");
		Assert.Equal(n.ToString(), Application.loadedLevelName);
	}

	/// <summary>Runs frames until done, at most 600.</summary>
	protected string Until(Func<bool> done)
	{
		string said = "";
		for (int i = 0; i < 600 && !done(); i++)
			said += Run("frames 1");
		Assert.True(done());
		return said;
	}

	protected string Output { get { return output.ToString(); } }

	protected static GameObject Find(string name) { return Engine.Find(name); }

	protected static T Get<T>(string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }

	public void Dispose() { Console.SetOut(console); }
}
