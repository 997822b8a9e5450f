// Tests of the level end, its dialogs, the pause and the HUD, as the host builds CarScene.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelEndTests
{
	/// <summary>Closes the instruction dialog; the timer then counts down.</summary>
	static void Begin(GameRun run)
	{
		// This uses the same timing as Drive and leaves the timer one second into its countdown.
		run.Run("wait 2.2", "tap InstructionDialoge/CloseButton", "wait 1");
	}

	/// <summary>Moves the selected car onto each checkpoint of the current level in turn.</summary>
	static void Finish(GameRun run)
	{
		// Finish needs the level's object to exist. The checkpoint count is its child count, and
		// each checkpoint gets 0.1 s to register. For example, level 4's second checkpoint is at
		// (4000, −1000, 200).
		int level = GameConstants.CurrentLevel;
		for (int k = 1; k <= GameRun.Find("Level" + level).transform.childCount; k++)
			run.Run("move Car" + GameConstants.SelectedCar + " " + 1000 * level + " -1000 " + 100 * k, "wait 0.1");
	}

	static void Play(GameRun run, int level)
	{
		// No car argument is passed, so the level is played with car 0.
		run.Load("CarScene", level);
		Begin(run);
		Finish(run);
	}

	static LevelDialogeScript Dialog()
	{
		return GameRun.Script<LevelDialogeScript>();
	}

	static int Stars()
	{
		// Stars are counted as active star objects, from 0 to 5.
		return Dialog().Stars.Count(s => s.activeSelf);
	}

	static string Timer()
	{
		return GameRun.Script<TimerScript>().timer.text;
	}

	[Fact]
	public void LevelCompleteBrakesUnlocksAndShowsTheDialogWithStarsThenChartboost()
	{
		using (GameRun run = new GameRun())
		{
			// This steps the main menu first so it saves its defaults, including IsAdsEnabled 1.
			// WithAdsOffTheLevelEndCallsNoAd skips this step and sees no ad.
			run.Run("wait 0.1");
			Play(run, 0);
			// Finishing brakes the car and sets the global brake flag.
			Assert.True(GameRun.Script<HudCameraScript>().CarControlScriptObj.braked);
			Assert.True(GameConstants.IsCarBrakeApplying);
			// Completing level 0 raises the unlocked number from 0 to 1.
			Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevelsNumber"));
			// The dialog is still absent 1.5 s after the finish but shown by 6 s.
			run.Run("wait 1.5");
			Assert.Null(GameRun.Find("LevelDialoge"));
			run.Run("wait 4.5");
			Assert.Equal("Mission Completed Successfully!", Dialog().LevelText.text);
			Assert.Equal(5, Stars());
			// With the default play count, the level end shows Chartboost and not Leadbolt.
			Assert.Contains("Chartboost interstitial shown", run.Output);
			Assert.DoesNotContain("Leadbolt inapp: shown", run.Output);
		}
	}

	[Fact]
	public void TimeOverFailsTheMissionWithNoStarsAndNothingUnlocked()
	{
		using (GameRun run = new GameRun())
		{
			run.Load("CarScene", 1);
			Begin(run);
			// 12 s at time scale 20 runs the level 1 timer out. The scale is put back at once so
			// later waits run at normal speed.
			Time.timeScale = 20;
			run.Run("wait 12");
			Time.timeScale = 1;
			Assert.Equal("Mission Failed! Time Over!", Dialog().LevelText.text);
			Assert.Equal(0, Stars());
			Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLevelsNumber"));
		}
	}

	[Fact]
	public void LevelDialogRestartReloadsTheLevelHomeGoesToTheMenuNextToLevelSelection()
	{
		// Each case pairs a dialog button with the scene it should load, and each case gets a
		// fresh GameRun.
		foreach (string[] c in new[] { new[] { "RestartLevelButton", "CarScene" }, new[] { "HomeButton", "MainMenuScene" }, new[] { "NextLevelButton", "LevelSelectionScene" } })
			using (GameRun run = new GameRun())
			{
				Play(run, 0);
				run.Run("wait 5.2");
				Assert.True(Dialog().NextLevelButton.activeSelf);
				run.Run("tap LevelDialoge/" + c[0]);
				Assert.Equal(c[1], Application.loadedLevelName);
				run.Run("wait 2.5");
				Assert.Null(GameRun.Find("LevelDialoge"));
				Assert.False(GameConstants.IsCarBrakeApplying);
				// Only Restart returns to CarScene, so only then does an instruction dialog
				// appear.
				Assert.Equal(c[0] == "RestartLevelButton", GameRun.Find("InstructionDialoge") != null);
			}
	}

	[Fact]
	public void RateNowMarksTheAppRatedAndOpensTheLinkLaterJustShowsTheLevelDialog()
	{
		foreach (string button in new[] { "RateNowButton", "RateLaterButton" })
			using (GameRun run = new GameRun())
			{
				// With two plays already counted, this finish asks for a rating before the level
				// dialog.
				GameConstants.GamePlayCount = 2;
				Play(run, 0);
				run.Run("wait 5.2", "tap RateUsDialoge/" + button, "wait 1.2");
				bool now = button == "RateNowButton";
				Assert.Equal(now ? 1 : 0, PlayerPrefs.GetInt("IsAppRated"));
				// The link is printed only for Rate now. Both buttons close the rating dialog, and
				// then the level dialog sits at x 0.
				Assert.Equal(now, run.Output.Contains("OpenURL: " + GameConstants.RateUsLink));
				Assert.Null(GameRun.Find("RateUsDialoge"));
				Assert.Equal(0, GameRun.Find("LevelDialoge").transform.position.x, 2);
				Assert.Equal("Mission Completed Successfully!", Dialog().LevelText.text);
			}
	}

	[Fact]
	public void PauseStopsTheTimerResumeGoesOnRestartReloadsHomeLeavesTheBannerShown()
	{
		using (GameRun run = new GameRun())
		{
			run.Run("wait 0.1");
			run.Load("CarScene", 0);
			Begin(run);
			// Pausing hides the controls, and the timer label holds over the next 2 s.
			run.Run("tap PauseButton", "wait 1.5");
			GameObject controls = GameRun.Script<HudCameraScript>().OtherControls;
			Assert.False(controls.activeSelf);
			string time = Timer();
			run.Run("wait 2");
			Assert.Equal(time, Timer());
			run.Run("tap PauseDialoge/ResumeButton", "wait 0.6");
			Assert.Null(GameRun.Find("PauseDialoge"));
			Assert.True(controls.activeSelf);
			run.Run("wait 2");
			Assert.NotEqual(time, Timer());
			// Restart from the pause dialog reloads the level with its instruction dialog.
			run.Run("tap PauseButton", "wait 1.5", "tap PauseDialoge/RestartButton", "wait 0.1");
			Assert.Equal("CarScene", Application.loadedLevelName);
			Assert.Null(GameRun.Find("PauseDialoge"));
			Assert.NotNull(GameRun.Find("InstructionDialoge"));
			Begin(run);
			run.Run("tap PauseButton", "wait 1.5", "tap PauseDialoge/HomeButton");
			Assert.Equal("MainMenuScene", Application.loadedLevelName);
			// This takes the word after the last printed "Admob banner …:" line, such as shown or
			// hidden.
			Assert.Equal("shown", Regex.Matches(run.Output, "Admob banner .*: (\\w+)").Last().Groups[1].Value);
		}
	}

	[Fact]
	public void HudSoundFlipsTheMusicTheHornRepeatsWhileHeldAndLightsSwitchTheCarsHeadLight()
	{
		using (GameRun run = new GameRun())
		{
			// Sound must be on before the scene loads for the music and horn to play.
			PlayerPrefs.SetInt("Sound", 1);
			run.Load("CarScene", 0, 1);
			Begin(run);
			HudCameraScript hud = GameRun.Script<HudCameraScript>();
			AudioSource music = hud.BgMusicGamePlay.GetComponent<AudioSource>(), horn = GameRun.Find("Main Camera").GetComponent<AudioSource>();
			Assert.True(music.isPlaying);
			run.Run("press HornButton");
			// The horn is checked every 0.1 s for 2.5 s and must play throughout while the button
			// is held.
			for (int i = 0; i < 25; i++)
			{
				run.Run("wait 0.1");
				Assert.True(horn.isPlaying);
			}
			Assert.Same(hud.HornSound, horn.clip);
			run.Run("release", "wait 1.1");
			Assert.False(horn.isPlaying);
			run.Run("tap SoundButton", "wait 0.3");
			Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
			Assert.False(music.isPlaying);
			// With sound off, the horn stays silent even while held.
			run.Run("press HornButton", "wait 0.5");
			Assert.False(horn.isPlaying);
			run.Run("release", "tap SoundButton");
			Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
			Assert.True(music.isPlaying);
			// HeadLights is indexed by car, and car 1's lights start on. Each tap of LightsButton
			// switches them.
			Assert.True(hud.HeadLights[1].activeSelf);
			run.Run("tap LightsButton");
			Assert.False(hud.HeadLights[1].activeSelf);
			run.Run("tap LightsButton");
			Assert.True(hud.HeadLights[1].activeSelf);
		}
	}

	static void ShowGameOver(GameRun run)
	{
		// This activates the dialog directly and places it at (0, 0, −1).
		GameRun.Script<HudCameraScript>().GameOverDialoge.SetActive(true);
		run.Run("move GameOverDialoge 0 0 -1", "wait 0.1");
	}

	[Fact]
	public void GameOverCloseHidesItRestartReloadsHomeGoesToTheMenu()
	{
		using (GameRun run = new GameRun())
		{
			run.Load("CarScene", 0);
			Begin(run);
			ShowGameOver(run);
			Assert.Equal("Game Over !", GameRun.Script<GameOverScript>().HighScoreText.text);
			run.Run("tap GameOverDialoge/CloseButton");
			Assert.Null(GameRun.Find("GameOverDialoge"));
			ShowGameOver(run);
			run.Run("tap GameOverDialoge/RestartButton", "wait 0.1");
			Assert.Equal("CarScene", Application.loadedLevelName);
			Assert.NotNull(GameRun.Find("InstructionDialoge"));
			Assert.Null(GameRun.Find("GameOverDialoge"));
			Begin(run);
			ShowGameOver(run);
			// Time scale 0 is set so the test can show that Home puts it back to 1.
			Time.timeScale = 0;
			run.Run("tap GameOverDialoge/HomeButton");
			Assert.Equal("MainMenuScene", Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void StarsFollowTheShareOfTheLevelTimeLeft()
	{
		// Level 0 lasts 240 s: 1 star under 48 s left, 2 under 84, 3 under 108, 4 under 132, else 5.
		foreach (int[] c in new[] { new[] { 0, 5 }, new[] { 120, 4 }, new[] { 144, 3 }, new[] { 174, 2 }, new[] { 210, 1 } })
			using (GameRun run = new GameRun())
			{
				run.Load("CarScene", 0);
				Begin(run);
				Time.timeScale = 10;
				// A wait of c[0]/10 s at time scale 10 spends about c[0] game seconds. With 144,
				// roughly 240 − 1 − 144 = 95 s are left: under 108 but not under 84, so 3 stars.
				run.Run("wait " + c[0] / 10f);
				Time.timeScale = 1;
				Finish(run);
				run.Run("wait 6");
				Assert.Equal(c[1], Stars());
			}
	}

	[Fact]
	public void ReplayingALevelBelowTheUnlockedNumberUnlocksNothing()
	{
		using (GameRun run = new GameRun())
		{
			// With 3 levels unlocked, finishing level 1 leaves the number at 3.
			PlayerPrefs.SetInt("UnlockedLevelsNumber", 3);
			Play(run, 1);
			run.Run("wait 5.2");
			Assert.Equal("Mission Completed Successfully!", Dialog().LevelText.text);
			Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevelsNumber"));
		}
	}

	[Fact]
	public void TheLastLevelOffersNoNextLevel()
	{
		using (GameRun run = new GameRun())
		{
			// Level 9 is the last level the selection allows.
			Play(run, 9);
			run.Run("wait 5.2");
			Assert.Equal("Mission Completed Successfully!", Dialog().LevelText.text);
			Assert.False(Dialog().NextLevelButton.activeSelf);
		}
	}

	[Fact]
	public void EveryThirdPlayAsksForARatingUntilRatedAndShowsLeadbolt()
	{
		foreach (bool rated in new[] { false, true })
			using (GameRun run = new GameRun())
			{
				run.Run("wait 0.1");
				PlayerPrefs.SetInt("IsAppRated", rated ? 1 : 0);
				// Two earlier plays make this the third, which asks for a rating unless the app is
				// rated.
				GameConstants.GamePlayCount = 2;
				Play(run, 0);
				run.Run("wait 5.2");
				Assert.Equal(rated, GameRun.Find("LevelDialoge") != null);
				Assert.Equal(!rated, GameRun.Find("RateUsDialoge") != null);
				// On this play Leadbolt is shown and Chartboost not at all.
				Assert.Contains("Leadbolt inapp: shown", run.Output);
				Assert.DoesNotContain("Chartboost", run.Output);
			}
	}

	[Fact]
	public void WithAdsOffTheLevelEndCallsNoAd()
	{
		// No menu step runs here, so IsAdsEnabled is never saved as 1. IsAppRated 1 prevents the
		// rating dialog on the third play.
		foreach (int plays in new[] { 0, 2 })
			using (GameRun run = new GameRun())
			{
				PlayerPrefs.SetInt("IsAppRated", 1);
				GameConstants.GamePlayCount = plays;
				Play(run, 0);
				run.Run("wait 6");
				Assert.Equal("Mission Completed Successfully!", Dialog().LevelText.text);
				Assert.DoesNotMatch("Admob|Leadbolt|Chartboost", run.Output);
			}
	}
}
