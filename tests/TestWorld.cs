using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Linq;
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
	// atPress runs right after the title's key press, while the game loads.
	protected static string StartGame(Action beforeBoot = null, Action atPress = null)
	{
		Steamworks.SteamAPI.ResetForTests();
		Soomla.Store.SoomlaStore.ResetForTests();
		// The game fills its achievement map once a process; a new world starts it empty, as a new process would.
		((IDictionary)typeof(Ralleno.AchievementManager).GetField("achievementSocialMap", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		if (beforeBoot != null) beforeBoot();
		Program.Boot();
		string log = Run("frames 2", "send screen_title OnIntroFinished", "key space");
		if (atPress != null) atPress();
		return log + Run("send screen_title OnOutroFinished", "frames 60", "send screen_title OnGameLoaded");
	}

	// Into the game with the tutorial closed and the goods the points need fixed (they are rolled at
	// random): one comma list for each of mp_1 .. mp_5, set up as a loaded save sets them.
	protected static void StartWithNeeds(params string[] needs)
	{
		StartGame();
		Run("frames 30", "press UI/Menus/MenuTutorial/ButtonClose");
		WirtschaftScript economy = OnMain<WirtschaftScript>();
		OnMain<GameScript>().load_db_mp = needs.Select((n, i) => new c_mp { map = "1", ort = economy.db_mp[i].ort, benoetigt = n.Split(',') }).ToArray();
		economy.StartCoroutine(economy.Init_Missionen(true));
		Run("frames 3");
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
