// Tests of the main menu, as the host builds it.
using System;
using System.Collections.Generic;
using System.Reflection;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static bool Enabled(string button)
	{
		// isEnabled is false while a dialog locks the menu.
		return GameRun.Find(button).GetComponent<ButtonScript>().isEnabled;
	}

	static bool MusicPlays()
	{
		// The menu music is the HudCamera's AudioSource.
		return GameRun.Find("HudCamera").GetComponent<AudioSource>().isPlaying;
	}

	[Fact]
	public void FirstStartSavesTheDefaultsLoadsTheAdsAndTheStoreAndPlaysMusic()
	{
		using (GameRun run = new GameRun())
		{
			// With cleared settings, this is a first start.
			run.Run("wait 1");
			foreach (string key in new[] { "Music", "Sound", "IsAFirstTime", "IsAdsEnabled" })
				Assert.Equal(1, PlayerPrefs.GetInt(key));
			string o = run.Output;
			// (.|\n)* spans printed lines, so the banner must be loaded, then hidden, then shown,
			// in that order.
			Assert.Matches("banner .*: loaded(.|\n)*banner .*: hidden(.|\n)*banner .*: shown", o);
			Assert.Matches("interstitial .*: loaded", o);
			Assert.Contains("Leadbolt session started", o);
			Assert.Contains("Leadbolt inapp: cached", o);
			Assert.Contains("SOOMLA STORE INITIALIZATION EVENT TRIGGERED", o);
			Assert.True(MusicPlays());
		}
	}

	[Fact]
	public void WithAdsOffNoAdIsCalledAndRemoveAdsIsHidden()
	{
		using (GameRun run = new GameRun())
		{
			// IsAFirstTime already 1 skips saving the defaults, so IsAdsEnabled stays unset and no
			// ad or store code runs.
			PlayerPrefs.SetInt("IsAFirstTime", 1);
			PlayerPrefs.SetInt("Music", 0);
			run.Run("wait 1");
			Assert.DoesNotMatch("Admob|Leadbolt|Chartboost|SOOMLA", run.Output);
			Assert.Null(GameRun.Find("RemoveAdsButton"));
			Assert.False(MusicPlays());
			// With ads off, the Escape key shows no Chartboost ad either.
			run.Run("key Escape");
			Assert.DoesNotContain("Chartboost", run.Output);
		}
	}

	[Fact]
	public void MusicAndSoundButtonsFlipTheirSettings()
	{
		using (GameRun run = new GameRun())
		{
			// Tapping the music button flips the setting from 1 to 0 and stops the music.
			run.Run("wait 1", "tap MusicButton");
			Assert.Equal(0, PlayerPrefs.GetInt("Music"));
			Assert.False(MusicPlays());
			ButtonScript music = GameRun.Find("MusicButton").GetComponent<ButtonScript>();
			// When off, the button shows its pressed sprite. It goes back to normal when turned on
			// again.
			Assert.Same(music.PressedState, music.GetComponent<SpriteRenderer>().sprite);
			run.Run("tap MusicButton");
			Assert.Equal(1, PlayerPrefs.GetInt("Music"));
			Assert.True(MusicPlays());
			Assert.Same(music.NormalState, music.GetComponent<SpriteRenderer>().sprite);
			run.Run("tap SoundButton");
			Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
			run.Run("tap SoundButton");
			Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		}
	}

	[Fact]
	public void RateUsOpensTheRateLinkAndMoreAppsTheDeveloperLink()
	{
		using (GameRun run = new GameRun())
		{
			run.Run("wait 1", "tap RateUsButton");
			Assert.Contains("OpenURL: " + GameConstants.RateUsLink, run.Output);
			// Tapping Rate us also marks the app as rated.
			Assert.Equal(1, PlayerPrefs.GetInt("IsAppRated"));
			run.Run("tap MoreAppsButton");
			Assert.Contains("OpenURL: " + GameConstants.MoreAppsLink, run.Output);
		}
	}

	[Fact]
	public void ExitOpensTheDialogWithAnAdNoClosesItAndYesQuits()
	{
		using (GameRun run = new GameRun())
		{
			// This local check runs before and after the dialog is closed with No, comparing x and
			// y to the screen centre to 2 decimals.
			void ShownCentredWithTheMenuLocked()
			{
				run.Run("tap ExitButton", "wait 1.2");
				Vector3 at = GameRun.Find("ExitDialoge").transform.position, centre = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
				Assert.Equal(centre.x, at.x, 2);
				Assert.Equal(centre.y, at.y, 2);
				Assert.False(Enabled("PlayButton") || Enabled("ExitButton"));
			}
			run.Run("wait 1");
			ShownCentredWithTheMenuLocked();
			// The Chartboost ad comes with the first opening of the dialog.
			Assert.Contains("Chartboost interstitial shown", run.Output);
			run.Run("tap ExitDialoge/NoButton", "wait 1.2");
			Assert.Null(GameRun.Find("ExitDialoge"));
			Assert.True(Enabled("PlayButton") && Enabled("ExitButton"));
			ShownCentredWithTheMenuLocked();
			run.Run("tap ExitDialoge/YesButton");
			Assert.True(EngineHost.QuitRequested);
		}
	}

	[Fact]
	public void RemoveAdsIsAskedOfTheStoreAndOnlyAReportedPurchaseTurnsAdsOff()
	{
		using (GameRun run = new GameRun())
		{
			// The tap only asks the store, which reports the item was not paid, so the setting
			// stays 1.
			run.Run("wait 1", "tap RemoveAdsButton");
			Assert.Contains("was not paid", run.Output);
			Assert.Equal(1, PlayerPrefs.GetInt("IsAdsEnabled"));
			// This invokes the store's private static purchase event directly with the no-ads
			// item, an empty payload and no extras, which stands for a reported purchase.
			FieldInfo field = typeof(StoreEvents).GetField("OnMarketPurchase", BindingFlags.NonPublic | BindingFlags.Static);
			((Action<PurchasableVirtualItem, string, Dictionary<string, string>>)field.GetValue(null))(GameAssets.NO_ADS_LTVG, "", new Dictionary<string, string>());
			Assert.Equal(0, PlayerPrefs.GetInt("IsAdsEnabled"));
			// One step later, the menu is still loaded with the remove-ads button gone and the
			// banner destroyed.
			run.Run("wait 0.1");
			Assert.Equal("MainMenuScene", Application.loadedLevelName);
			Assert.Null(GameRun.Find("RemoveAdsButton"));
			Assert.Matches("banner .*: destroyed", run.Output);
		}
	}

	[Fact]
	public void PlaySlidesTheButtonsOutAndLoadsLevelSelection()
	{
		using (GameRun run = new GameRun())
		{
			// After 0.5 s the play button has slid past x 3, but the scene only changes by 1.1 s.
			run.Run("wait 1", "tap PlayButton", "wait 0.5");
			Assert.True(GameRun.Find("PlayButton").transform.position.x > 3);
			Assert.Equal("MainMenuScene", Application.loadedLevelName);
			run.Run("wait 0.6");
			Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		}
	}
}
