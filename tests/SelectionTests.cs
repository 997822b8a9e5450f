// Tests of level selection, car selection and the background fit, as the host builds them.
using System.Reflection;
using UnityEngine;
using Xunit;

public class SelectionTests
{
	static ButtonScript Button(string name)
	{
		return GameRun.Find(name).GetComponent<ButtonScript>();
	}

	static bool Locked(int level)
	{
		GameObject image = GameRun.Find("LevelImage" + level);
		// A level counts as locked only if it shows the locked sprite and its button is disabled.
		return image.GetComponent<SpriteRenderer>().sprite == GameRun.Find("LockedImage").GetComponent<SpriteRenderer>().sprite && !image.GetComponent<ButtonScript>().isEnabled;
	}

	static GameRun LevelSelection(int unlocked)
	{
		GameRun run = new GameRun();
		// The unlocked number is saved before the scene loads.
		PlayerPrefs.SetInt(GameConstants.UnlockedLevelsNumber, unlocked);
		run.Load("LevelSelectionScene");
		run.Run("wait 0.1");
		return run;
	}

	[Fact]
	public void LockedLevelsIgnoreTapsAndOpenTheLockedDialogUntilClosed()
	{
		// With 1 unlocked, levels 0 and 1 are open, so a level is open when its number is at most
		// the unlocked number.
		using (GameRun run = LevelSelection(1))
		{
			Assert.False(Locked(1));
			Assert.True(Locked(2));
			run.Run("tap LevelImage2", "wait 1.1");
			Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
			// A tap on a locked level leaves the current level and the scene unchanged.
			Assert.Equal(0, GameConstants.CurrentLevel);
			Assert.True(GameRun.Find("LockedDialoge").activeSelf);
			// While the locked dialog is open, the other buttons are disabled. Closing it enables
			// them again.
			Assert.False(Button("LevelImage0").isEnabled);
			Assert.False(Button("HomeButton").isEnabled);
			run.Run("tap LockedDialoge/CloseButton", "wait 1.1");
			Assert.Null(GameRun.Find("LockedDialoge"));
			Assert.True(Button("LevelImage0").isEnabled);
			Assert.True(Button("HomeButton").isEnabled);
			Assert.True(Locked(2));
		}
	}

	[Fact]
	public void AnUnlockedLevelSetsTheLevelInitialisesItsDataAndOpensCarSelection()
	{
		using (GameRun run = LevelSelection(1))
		{
			// Clearing the private top speed data forces the tap to set up the level data again.
			typeof(LevelDesignScript).GetField("topSpeed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			run.Run("tap LevelImage1");
			Assert.Equal(1, GameConstants.CurrentLevel);
			// Car 0's top speed comes back as 125.
			Assert.Equal(125f, LevelDesignScript.GetTopSpeed(0));
			Assert.Equal("CarSelectionScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void NextAndBackMoveThroughTheLevelsLockingThoseNotUnlocked()
	{
		using (GameRun run = LevelSelection(2))
		{
			// Two Next taps from level 0 reach level 2.
			run.Run("tap NextNavButton", "tap NextNavButton");
			Assert.Equal(2, GameConstants.CurrentLevel);
			Assert.True(Button("LevelImage2").isEnabled);
			run.Run("tap NextNavButton");
			Assert.True(Locked(3));
			run.Run("tap BackNavButton");
			Assert.Equal(2, GameConstants.CurrentLevel);
		}
	}

	[Fact]
	public void TheLevelStaysWithinZeroToNine()
	{
		// Back at level 0 stays at 0, and ten Next taps stop at 9.
		using (GameRun run = LevelSelection(9))
		{
			run.Run("tap BackNavButton");
			Assert.Equal(0, GameConstants.CurrentLevel);
			for (int i = 0; i < 10; i++)
				run.Run("tap NextNavButton");
			Assert.Equal(9, GameConstants.CurrentLevel);
		}
	}

	[Fact]
	public void HomeOrTheBackKeyGoesToTheMainMenu()
	{
		using (GameRun run = LevelSelection(0))
		{
			run.Run("tap HomeButton");
			Assert.Equal("MainMenuScene", Application.loadedLevelName);
			run.Load("LevelSelectionScene");
			run.Run("wait 0.1", "key Escape");
			Assert.Equal("MainMenuScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void NextAndPreviousWrapAroundTheCarsShowingEachWithItsBars()
	{
		using (GameRun run = new GameRun())
		{
			run.Load("CarSelectionScene");
			// Previous from car 0 wraps round to car 2.
			run.Run("wait 0.1", "tap PreviousCarButton", "wait 1.1");
			Assert.Equal(2, GameConstants.SelectedCar);
			Assert.True(GameRun.Find("Car2").activeSelf);
			Assert.Null(GameRun.Find("Car0"));
			// The bars are fractions of a maximum: top speed 135 of 150, 4 of 5 gears, and steer
			// angle 20 of 30.
			Assert.Equal(135f / 150, GameRun.Find("SpeedBar2").transform.localScale.x, 3);
			Assert.Equal(4f / 5, GameRun.Find("GearsBar2").transform.localScale.x, 3);
			Assert.Equal(20f / 30, GameRun.Find("SteerBar2").transform.localScale.x, 3);
			// Only the shown car's bars are found, because GameObject.Find skips inactive objects.
			Assert.Null(GameRun.Find("SpeedBar0"));
			run.Run("tap NextCarButton");
			Assert.Equal(0, GameConstants.SelectedCar);
			Assert.True(GameRun.Find("Car0").activeSelf);
		}
	}

	[Fact]
	public void CarSelectionPlayShowsLoadingAndStartsTheLevelAndHomeGoesBack()
	{
		using (GameRun run = new GameRun())
		{
			run.Load("CarSelectionScene", 0, 1);
			run.Run("wait 0.1");
			// These are taken before Play, since GameObject.Find could not get the car once it is
			// hidden.
			GameObject loading = GameRun.Script<CarSelectionScript>().Loading, car = GameRun.Find("Car1");
			run.Run("tap PlayButton");
			Assert.True(loading.activeSelf);
			Assert.False(car.activeSelf);
			Assert.Equal("CarScene", Application.loadedLevelName);
			run.Load("CarSelectionScene");
			run.Run("wait 0.1", "tap HomeButton");
			Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheBackgroundIsFittedToTheScreen()
	{
		using (GameRun run = new GameRun())
		{
			EngineHost.SetScreen(1280, 720);
			run.Load("CarScene");
			// Orthographic size 5 makes the view 10 units tall and, at 1280 by 720, about 17.78
			// units wide. The expected scale follows from these.
			GameRun.Find("HudCamera").GetComponent<Camera>().orthographicSize = 5;
			run.Run("wait 0.02");
			Vector3 scale = GameRun.Script<MultiResScript>().transform.localScale;
			Assert.Equal(2.22, scale.x, 2);
			Assert.Equal(2.08, scale.y, 2);
		}
	}
}
