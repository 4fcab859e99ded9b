/*
 * Runs the menus and dialogs through key and button commands and reads their texts back. Each test
 * starts a game, then checks one of these: the job report and its sign colours, the pause and
 * input hold of open menus, the help and tutorial texts against the shipped English files, the
 * fallback to English for a language with no strings, or the Steam overlay calls. StartGameLogged
 * and UseLanguage let a test start again under another STEAM_LANGUAGE and read the log of that
 * start.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : TestWorld
{
	static string HelpFile(string name)
	{
		// Carriage returns are removed so the comparison does not depend on the line endings of
		// the file.
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/localized/English/help/" + name + ".txt")).Replace("\r", "");
	}

	static Color NumberColor(string row)
	{
		// Reads the colour of a main-menu row's Number text, which is how the report marks the
		// sign of a value.
		return GameObject.Find("UI/Menus/MenuMain/" + row + "/Number").GetComponent<Text>().color;
	}

	// During a job the report counts the cargo on board as gross; costs show negative, in red.
	[Fact]
	public void TheJobReportCountsCargoOnBoardAndColoursNumbersBySign()
	{
		StartGame();
		// Escape closes the tutorial of the first start before F3 opens the jobs menu.
		Run("key escape", "key f3", "press UI/Menus/MenuJobs/ButtonStart", "frames 5");
		// T opens the tow dialog, and buying books 1000 into gesamt_abschleppen.
		Run("key T", "press UI/Dialogs/DialogTow/ButtonBuy", "frames 5");
		GameScript game = OnMain<GameScript>();
		Assert.Equal(1000, game.akt_mission.gesamt_abschleppen);

		string report = Run("key f2", "show UI/Menus/MenuMain");
		// The cargo on board is the ertrag of the first trailer's good, found through
		// GetGoodsInfo.
		int cargo = OnMain<WirtschaftScript>().GetGoodsInfo(OnMain<TruckScript>().road_train_trailers[0]).ertrag;
		// Amounts are expected in en-US grouping, as in "CR 1,000".
		CultureInfo us = CultureInfo.GetCultureInfo("en-US");
		Assert.Contains("Job/Current/CargoCurrent/Number: CR " + cargo.ToString("N0", us), report);
		Assert.Contains("Job/Current/Towed/Number: -CR 1,000", report);
		// The sign goes before the currency, so a net of -500 shows as "-CR 500".
		Assert.Contains("Job/Current/Net/Number: " + (cargo - 1000 < 0 ? "-" : "") + "CR " + Math.Abs(cargo - 1000).ToString("N0", us), report);
		Assert.Equal(Color.red, NumberColor("Job/Current/Towed"));
		Assert.Equal(Color.green, NumberColor("Job/Current/Gross"));
		Assert.Equal(Color.white, NumberColor("Job/Current/Fuel"));
		Assert.Equal(Color.white, NumberColor("Job/Current/Distance"));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void MenusToggleWithEscapeAndTheMenuKeyPauseTheGameAndHoldItsInput()
	{
		StartGame();
		// The tutorial opens by itself on the first start.
		Assert.Contains("MenuTutorial: active=True", Run("show UI/Menus/MenuTutorial"));
		// The open tutorial pauses the game with a time scale of 0.
		Assert.Equal(0f, Time.timeScale);

		Run("key escape");
		// Escape both closes and opens the menus, and time runs only while they are closed.
		Assert.False(Program.Find("UI/Menus").activeSelf);
		Assert.Equal(1f, Time.timeScale);

		Run("key escape");
		Assert.True(GameObject.Find("UI/Menus/MenuMain").activeInHierarchy);
		Assert.Equal(0f, Time.timeScale);
		TruckScript truck = OnMain<TruckScript>();
		// With the menus open, holding UpArrow for ten frames gives the truck no motor input.
		Run("hold UpArrow", "frames 10");
		Assert.Equal(0f, truck.cc_script.motorInput);
		// Joystick button 1 closes the menus as Escape does.
		Run("release UpArrow", "key JoystickButton1");
		Assert.False(Program.Find("UI/Menus").activeSelf);

		// Space also toggles the menus, and once they are closed the held key reaches the truck.
		Run("key space");
		Assert.True(Program.Find("UI/Menus").activeSelf);
		Run("key space");
		Assert.False(Program.Find("UI/Menus").activeSelf);
		Run("hold UpArrow", "frames 10");
		Assert.True(truck.cc_script.motorInput > 0f);
		Run("release UpArrow");
	}

	[Fact]
	public void HelpPagesLoadTheirTextsAndTheTutorialOpensByItselfOnlyOnce()
	{
		StartGame();
		// F1 opens help on the driving page, whose text must be driving.txt after the "driving: "
		// prefix.
		Assert.Contains("driving: " + HelpFile("driving"), Run("key escape", "key f1", "show UI/Menus/MenuHelp"));
		// Setting the trucks tab on switches the page to the trucks text.
		Assert.Contains(HelpFile("trucks"), Run("set UI/Menus/MenuHelp/List/Content/TabTrucks true", "show UI/Menus/MenuHelp/trucks"));
		// F8 opens the tutorial by hand, and it shows the jobs help text.
		string tutorial = Run("key f8", "show UI/Menus/MenuTutorial");
		Assert.Contains("Title: Tutorial", tutorial);
		Assert.Contains(HelpFile("jobs"), tutorial);

		// The quit goes through the quit dialog, so the next StartGame is not a first start and
		// the menus stay closed.
		Run("press UI/Menus/MenuTutorial/ButtonClose", "key f2", "press UI/Menus/MenuMain/ButtonQuit", "press UI/Dialogs/DialogQuit/ButtonQuit", "frames 3");
		StartGame();
		Assert.False(Program.Find("UI/Menus").activeSelf);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void AnUnshippedLanguageFallsBackToEnglishWithItsNumberFormats()
	{
		try
		{
			// No strings ship for German, so the start logs the fallback and loads the English
			// texts.
			UseLanguage("german");
			// Pressing the funds button opens the funds dialog, whose amounts are read in the
			// fallback format.
			string log = StartGameLogged() + Run("key escape", "key f2", "press UI/Menus/MenuMain/ButtonFunds");
			Assert.Contains("LANG: No strings found for German", log);
			Assert.Contains("LANG: Defaulting to English", log);
			Assert.Equal("localized/English", LanguageScript.lang_pfad);
			string funds = Run("show UI/Dialogs/DialogIAP");
			Assert.Contains("Title: Funds", funds);
			Assert.Contains("Offer2/Label: CR 50,000", funds);
			Assert.Equal("-CR 1,500", LanguageScript.Currency(-1500));
			// TimeSpanS takes seconds. 3725 is 1 h 2 min 5 s. 90061 is one day plus 1 h 1 min 1 s,
			// and the day count goes before a dot.
			Assert.Equal("01:02:05", LanguageScript.TimeSpanS(3725));
			Assert.Equal("1.01:01:01", LanguageScript.TimeSpanS(90061));

			// A name Steam does not use keeps the system language.
			UseLanguage("klingon");
			log = StartGameLogged();
			Assert.DoesNotContain("No strings found", log);
			Assert.Equal("localized/English", LanguageScript.lang_pfad);
			// Two Escapes later, the menus show the main page's title in English.
			Assert.Contains("Title: Main", Run("key escape", "key escape", "show UI/Menus"));
		}
		finally
		{
			// Clearing the variable keeps later tests on the system language; the loaded strings
			// table is left as it is.
			Environment.SetEnvironmentVariable("STEAM_LANGUAGE", null);
		}
	}

	[Fact]
	public void TheMainMenuOpensTheSteamOverlay()
	{
		StartGame();
		string log = Run("key escape", "key f2", "press UI/Menus/MenuMain/ButtonAchievements", "press UI/Menus/MenuMain/ButtonLeaderboards");
		Assert.Contains("Steam overlay: Achievements", log);
		Assert.Contains("Steam overlay: http://steamcommunity.com//stats/100000/leaderboards/", log);
	}

	// The start with the title's first frame, where the texts load, in the log.
	static string StartGameLogged()
	{
		// Console output is captured only around StartGame, and finally puts the old writer back
		// even if the start throws.
		TextWriter outer = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { StartGame(); }
		finally { Console.SetOut(outer); }
		return output.ToString();
	}

	// The texts are loaded once a run; a new language needs the table empty, as at a program start.
	static void UseLanguage(string steamLanguage)
	{
		// The variable is read at the next start, where the texts load. The private static strings
		// dictionary can only be reached by reflection.
		Environment.SetEnvironmentVariable("STEAM_LANGUAGE", steamLanguage);
		((System.Collections.IDictionary)typeof(LanguageScript).GetField("strings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
	}
}
