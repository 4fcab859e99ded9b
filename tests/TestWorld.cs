using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs in its own save folder; the engine stand-in's state is global, so tests run one at a time.
public abstract class TestWorld : IDisposable
{
	protected readonly string SaveDir;

	protected TestWorld()
	{
		SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(SaveDir);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveDir);
	}

	// The start from the title to the running game, as the README's example begins; returns the log.
	protected static string StartGame()
	{
		Steamworks.SteamAPI.ResetForTests();
		Program.Boot();
		return Run("frames 2", "send screen_title OnIntroFinished", "key space", "send screen_title OnOutroFinished", "frames 60", "send screen_title OnGameLoaded");
	}

	// Runs the start's commands and returns what they printed.
	protected static string Run(params string[] commands)
	{
		TextWriter outer = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { foreach (string c in commands) Program.Command(c); }
		finally { Console.SetOut(outer); }
		return output.ToString();
	}

	protected static T OnMain<T>() where T : Component { return GameObject.Find("_MAIN").GetComponent<T>(); }

	public void Dispose()
	{
		try { Directory.Delete(SaveDir, true); } catch (IOException) { }
	}
}
