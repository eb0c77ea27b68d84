/*
 * checks the screens ahead of a level: the logo timer, the first-run and upgrade passes over
 * PlayerPrefs, the music, the level list's bulbs and what touching each kind of bulb does. prefs
 * set before Title act as an earlier install that the title upgrades, while prefs set after it
 * take effect on the next load line, which rebuilds the screen from them
 */
using System.Linq;
using PaperPlaneTools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//the screens before a level: logo, title, level list, bulbs, settings
public class MenuTests : Play {

	[Fact]
	public void LogoOpensTheTitleAfterOneRealSecondOrWhenTouched() {
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(AudioListener.pause);
		// with time stopped the logo still moves on, so it counts real time: still there at 0.9,
		// gone by 1.2
		Time.timeScale = 0;
		Run("wait 0.9");
		Assert.Equal("UI01 Company", Scene);
		Run("wait 0.3");
		Assert.Equal("UI02 Game Title", Scene);

		// restarts at the logo within the same test, where a touch skips the wait
		Program.Begin();
		Run("touch Company");
		Assert.Equal("UI02 Game Title", Scene);
	}

	[Fact]
	public void FirstRunSetsTheDefaults() {
		Title();
		foreach (string key in new[] { "effects", "music", "LevelScreen", "Update1.3", "Update2.0", "Update3.0", "Update3.3", "CurrentLevel", "1" })
			Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.Equal(2, PlayerPrefs.GetInt("platform"));
		Assert.Equal(304, PlayerPrefs.GetInt("TL"));
	}

	/// <summary>
	/// firstRunComplete and Update3.0 set, with Update3.3 unset, run the pass checked below
	/// </summary>
	[Fact]
	public void UpgradeFrom32MarksSolvedStagesAndClearsRedBulbs() {
		PlayerPrefs.SetInt("firstRunComplete", 1);
		PlayerPrefs.SetInt("Update3.0", 1);
		PlayerPrefs.SetInt("DontAsk", 1);
		// levels 1 to 17 solved complete the first stage of 16 but not the second
		for (int level = 1; level <= 17; level++) PlayerPrefs.SetInt(level.ToString(), 2);
		PlayerPrefs.SetInt("40", 9);
		Title();
		Assert.Equal(1, PlayerPrefs.GetInt("Stage1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Stage2"));
		Assert.Equal(0, PlayerPrefs.GetInt("DontAsk"));
		Assert.Equal(1, PlayerPrefs.GetInt("40"));

		//only once
		PlayerPrefs.SetInt("DontAsk", 1);
		PlayerPrefs.SetInt("40", 9);
		Run("load UI02 Game Title");
		Assert.Equal(1, PlayerPrefs.GetInt("DontAsk"));
		Assert.Equal(9, PlayerPrefs.GetInt("40"));
	}

	[Fact]
	public void UpgradeFrom2OpensLockedBulbsForPaidPlayersAndTheLevelAfterAnOldLast() {
		PlayerPrefs.SetInt("firstRunComplete", 1);
		PlayerPrefs.SetInt("Update3.3", 1);
		PlayerPrefs.SetInt("GU", 1);
		// a 9 becomes 1, 300 opens, and 129 opens after a solved 128
		PlayerPrefs.SetInt("7", 9);
		PlayerPrefs.SetInt("128", 2);
		Title();
		Assert.Equal(1, PlayerPrefs.GetInt("7"));
		Assert.Equal(1, PlayerPrefs.GetInt("300"));
		Assert.Equal(1, PlayerPrefs.GetInt("129"));
		Assert.Equal(1, PlayerPrefs.GetInt("Update3.0"));

		// with Update2.0 set and no GU, 209 opens after 208 and 300 stays shut
		Program.Begin();
		PlayerPrefs.SetInt("firstRunComplete", 1);
		PlayerPrefs.SetInt("Update3.3", 1);
		PlayerPrefs.SetInt("Update2.0", 1);
		PlayerPrefs.SetInt("208", 2);
		Title();
		Assert.Equal(1, PlayerPrefs.GetInt("209"));
		Assert.Equal(0, PlayerPrefs.GetInt("300"));
	}

	[Fact]
	public void MusicFollowsItsSettingAndOutlivesTheTitle() {
		Title();
		Assert.True(Get<AudioSource>("BackgroundMusic").isPlaying);
		Run("load UI03 Levels");
		Assert.True(Get<AudioSource>("BackgroundMusic").isPlaying);

		// an earlier install whose music key is never set reads 0, so the music stays off
		Program.Begin();
		PlayerPrefs.SetInt("firstRunComplete", 1);
		PlayerPrefs.SetInt("Update3.3", 1);
		Title();
		Assert.False(Get<AudioSource>("BackgroundMusic").isPlaying);
	}

	[Fact]
	public void LevelListShowsTheStageBulbsByType() {
		Title();
		// screen 2 shows levels 17 to 32, each bulb sprite named bulb plus its pref
		PlayerPrefs.SetInt("LevelScreen", 2);
		PlayerPrefs.SetInt("Stage2", 1);
		PlayerPrefs.SetInt("17", 2);
		PlayerPrefs.SetInt("18", 9);
		Run("load UI03 Levels", "wait 0.1");
		Assert.Equal("bulb2", Sprite("17"));
		Assert.Equal("bulb9", Sprite("18"));
		Assert.Equal("bulb0", Sprite("32"));
		Assert.Null(Find("16"));
		Assert.Null(Find("33"));
		Assert.Equal(-1.564f, Find("17").transform.position.x, 3);
		Assert.Equal(1.586f, Find("20").transform.position.x, 3);
		Assert.Equal(3 - 1.3f * 3, Find("29").transform.position.y, 3);
		Assert.Equal(new[] { "STAGE 2" }.Concat(Enumerable.Range(17, 16).Select(n => n.ToString())), Labels);
		foreach (string kept in new[] { "ButtonPrevious", "ButtonNext", "Completed", "Lock" }) Assert.NotNull(Find(kept));

		// screen 1 with GU at 1 keeps only the Next button
		PlayerPrefs.SetInt("LevelScreen", 1);
		PlayerPrefs.SetInt("GU", 1);
		Run("load UI03 Levels");
		Assert.Equal("bulb1", Sprite("1"));
		foreach (string gone in new[] { "ButtonPrevious", "Completed", "Lock" }) Assert.Null(Find(gone));
		Assert.NotNull(Find("ButtonNext"));

		// screen 19 holds 304, 19 * 16, and has no Next button
		PlayerPrefs.SetInt("LevelScreen", 19);
		Run("load UI03 Levels");
		Assert.NotNull(Find("304"));
		Assert.Null(Find("ButtonNext"));
	}

	[Fact]
	public void OpenBulbLoadsItsLevelAndSettingsBulbOpensSettings() {
		Title();
		PlayerPrefs.SetInt("3", 2);
		Run("load UI03 Levels", "touch 3", "wait 0.2");
		Assert.Contains("sounds: audioClick", output.ToString());
		Assert.Equal("3", Scene);
		Assert.Equal(3, UILevelNumber.bulbNumber);

		// bulb 2 with nothing stored opens settings within 0.4 seconds
		Run("load UI03 Levels", "touch 2", "wait 0.4");
		Assert.Equal("UI05 Settings", Scene);
	}

	[Fact]
	public void SettingsBulbOnIosOffersToUnlockAllLevels() {
		Title();
		// with platform 1 the same touch asks first and opens settings only through UNLOCK ALL
		// LEVELS
		PlayerPrefs.SetInt("platform", 1);
		Run("load UI03 Levels", "touch 2", "wait 0.4");
		Assert.Equal("UI03 Levels", Scene);
		Run("alert UNLOCK ALL LEVELS");
		Assert.Equal("UI05 Settings", Scene);
	}

	[Fact]
	public void RedBulbAsksOnceThenPlaysTheRewardVideo() {
		Title();
		PlayerPrefs.SetInt("2", 9);
		Run("load UI03 Levels", "touch 2", "wait 0.2");
		Assert.Contains("alert: Replay Level", output.ToString());
		Run("alert CANCEL");
		Assert.Equal("UI03 Levels", Scene);

		// the second touch skips the alert and goes straight to the intro, setting rewardType to 2
		UILevelNumber.rewardType = 0;
		Run("touch 2", "wait 0.2");
		Assert.Equal("UI06 Level Intro", Scene);
		Assert.Equal(2, UILevelNumber.rewardType);
		Assert.Contains("redbulbClick redbulbClick=2", UnityEngine.Analytics.Analytics.events);

		foreach ((string button, string scene) in new[] { ("WATCH VIDEO", "UI06 Level Intro"), ("UNLOCK ALL LEVELS", "UI05 Settings") }) {
			// replaySkip is reset so each round sees the alert again
			PlayerPrefs.SetInt("replaySkip", 0);
			Run("load UI03 Levels", "touch 2", "wait 0.2", "alert " + button);
			Assert.Equal(scene, Scene);
		}

		//no video, or one not watched to the end: the level list again, whole
		foreach (string ad in new[] { "none", "skipped", "failed" }) {
			Run("load UI03 Levels", "ad " + ad, "touch 2", "wait 0.2");
			Assert.Equal("UI03 Levels", Scene);
			Assert.Null(Find("BGLayer(Clone)"));
			Assert.Contains("2", Labels);
		}
	}

	[Fact]
	public void RedBulbWithoutNetworkSaysSo() {
		Title();
		PlayerPrefs.SetInt("2", 9);
		Run("network off", "load UI03 Levels", "touch 2", "wait 0.2");
		// replaySkip stays 0 without a network
		Assert.Contains("alert: No Network", output.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("replaySkip"));
	}

	[Fact]
	public void RateBulbsSwapSpritesIn45SecondCycles() {
		Title();
		Image rate = Get<Image>("RateBulb");
		// no sprite until 1.6 seconds, then bulb1, bulb0 by 4.6 and bulb1 again by 6.1
		Assert.Null(rate.sprite);
		Run("wait 1.6");
		Assert.Equal("bulb1", rate.sprite.name);
		Run("wait 3");
		Assert.Equal("bulb0", rate.sprite.name);
		Run("wait 1.5");
		Assert.Equal("bulb1", rate.sprite.name);
	}

	[Fact]
	public void PurchasePopupLogsItsClicks() {
		Run("load UI05 Settings");
		// the settings screen draws a window whose Yes and No touches each print their click
		Assert.Equal(new[] { "My Window", "[Hello World]" }, Labels);
		Run("touch Yes", "touch No");
		Assert.Contains("CLICKED YES", output.ToString());
		Assert.Contains("CLICKED NO", output.ToString());
		Assert.Contains("Got a click", output.ToString());
	}
}
