/*
 * Starts from the title and checks the first moments of play: where the truck stands, the tutorial
 * and hint text, and that a SelectionManager made during loading selects something in the game's
 * event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class StartTests : TestWorld
{
	[Fact]
	public void FromTheTitleTheTruckStandsAtTheStartAndTheTutorialOpens()
	{
		string log = StartGame() + Run("frames 30");

		Assert.Equal(0, Engine.ErrorCount);
		Assert.DoesNotContain("LANG: Missing a string", log);
		Assert.DoesNotContain("does not exist", log);
		// The truck's x must match truck_start1 to within one unit.
		Assert.Equal(GameObject.Find("truck_start1").transform.position.x, OnMain<TruckScript>().objTruck.transform.position.x, 1);
		Assert.Contains("active=True", Run("show UI/Menus/MenuTutorial"));
		Assert.Contains("press F3", Run("show UI/HUD/StatusLabel"));
	}

	[Fact]
	public void ASelectionManagerMadeWhileTheGameLoadsWaitsForTheGamesEventSystem()
	{
		// The key press removes the title's event system; main_game brings the next one.
		StartGame(null, () => SelectionManager.instance.Pop());
		Run("frames 30");
		Assert.Equal(0, Engine.ErrorCount);

		// After the selection is cleared, one frame must be enough for the manager to select
		// something again.
		EventSystem.current.SetSelectedGameObject(null);
		Run("frames 1");
		Assert.NotNull(EventSystem.current.currentSelectedGameObject);
	}
}
