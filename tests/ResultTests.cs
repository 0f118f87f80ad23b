/*
 * Checks the result screens. Win kills a live enemy, accepts the new-unit panel when it is up, and
 * calls level completion directly, so each test reaches LevelCompleteFail without playing a wave
 * out. The tests then read achievements, XP, the level-up and rate-us panels, ad impression tags,
 * and energy after a retry. Static state such as Constants.RATEUS_COUNTER and PlayerPrefs values
 * is set before a win, so the screen's counters sit at the value under test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests : LevelTest
{
	static void Win()
	{
		WaitFor(() => LiveEnemy() != null, 10);
		LiveEnemy().setDamage(1000);
		if (Find("NewUnitPanel").activeSelf)
			Tap("NewUnitPanel", "onYes");
		Get<EnemySpawnManager>().callLevelComplete();
		Assert.True(Find("LevelCompleteFail").activeSelf);
	}

	static int Untouchables()
	{
		return Social.achievements.Keys.Count(k => k.StartsWith("ACHIEVEMENT_ID_UNTOUCHABLE"));
	}

	[Fact]
	public void ResultScreensRewardUntouchableXpLevelAndRateUsOnTheirTurns()
	{
		// This is one short of the show value, so this win's result screen brings up the rate-us
		// prompt.
		Constants.RATEUS_COUNTER = Constants.SHOW_RATEUS_VALUE - 1;
		AtStation(2);
		Win();
		Assert.True(Social.achievements.ContainsKey("ACHIEVEMENT_ID_UNTOUCHABLE_1"));
		Assert.True(Find("RateUs").activeSelf);
		Assert.Equal(STATCONSTANTS.XP_PER_KILL, PreferenceManager.getPlayerXP());
		Wait(5);
		Assert.False(Find("LevelUp").activeSelf);
		Tap("RateUs", "onLaterPressed");
		Tap("BtnNext", "OnNext");
		Wait(4);
		Assert.False(Find("LevelCompleteFail").activeSelf);
		Assert.True(Find("LevelMap").activeSelf);
		Tap("Level3", "onLevelButton");
		StorePlay();

		// With 95 XP, this win's kill raises the XP level to 2, which the LevelUp panel shows
		// after 5 s.
		PlayerPrefs.SetInt("PlayerXP", 95);
		Constants.RATEUS_COUNTER = Constants.SHOW_RATEUS_VALUE - 1;
		Win();
		Assert.Equal(2, PreferenceManager.getUntouchable());
		// The untouchable counter reaches 2, but only one untouchable achievement key is recorded.
		Assert.Equal(1, Untouchables());
		Assert.Equal(2, PreferenceManager.getXpLevel());
		Assert.False(Find("RateUs").activeSelf);
		Assert.Equal(2, Constants.RATEUS_COUNTER);
		Wait(5);
		Assert.True(Find("LevelUp").activeSelf);
		Assert.Equal("2", Text("txtLevelCount"));
		NoScriptErrors();
	}

	[Fact]
	public void RatingOpensTheStorePageAndTheScreenStopsAsking()
	{
		Constants.RATEUS_COUNTER = Constants.SHOW_RATEUS_VALUE - 1;
		AtStation(2);
		Win();
		Tap("RateUs", "onRatePressed");
		Assert.True(PreferenceManager.HasRatedUs);
		Assert.False(Find("RateUs").activeSelf);
		Assert.True(Logged("OpenURL market://details?id="));
		Tap("BtnNext", "OnNext");
		Wait(4);
		Tap("Level3", "onLevelButton");
		StorePlay();
		Win();
		Assert.Equal(Constants.SHOW_RATEUS_VALUE, Constants.RATEUS_COUNTER);
		Assert.False(Find("RateUs").activeSelf);
	}

	static string[] Impressions(int level, LevelCompleteFailScript result)
	{
		// Clearing first means the returned tags are only those shown for this level number.
		Tapdaq.AdManager.impressions.Clear();
		PlayerPrefs.SetInt("LevelNumber", level);
		result.ShowTapdaq();
		Wait(1.6f);
		return Tapdaq.AdManager.impressions.Select(a => a.tag).ToArray();
	}

	[Fact]
	public void TapdaqAdsShowOnLevels3And6Then9And12AndEveryThirdFrom15()
	{
		AtStation(3);
		WaitFor(() => Get<TapdaqTest>().LevelWinFail2AdLoaded, 10);
		Win();
		Wait(1.6f);
		Assert.Equal(new[] { "levelwinfail" }, Tapdaq.AdManager.impressions.Select(a => a.tag));
		Assert.False(Find("MainScreen").activeSelf);
		LevelCompleteFailScript result = Get<LevelCompleteFailScript>();
		Assert.Equal(new[] { "levelwinfail" }, Impressions(6, result));
		// Levels 9, 12 and 15 use the levelwinfail2 tag and 4, 13 and 14 show nothing, while 3 and
		// 6 used levelwinfail.
		foreach (int level in new[] { 9, 12, 15 })
			Assert.Equal(new[] { "levelwinfail2" }, Impressions(level, result));
		foreach (int level in new[] { 4, 13, 14 })
			Assert.Empty(Impressions(level, result));
		Tap("BtnNext", "OnNext");
		Wait(4);
		// While the ad is open, Next leaves the result screen up; only after the ad's close cross
		// does Next reach the main screen and then the level map.
		Assert.True(Find("LevelCompleteFail").activeSelf);
		Tap("TapdaqTest", "closeAdfullScreenCross");
		Tap("BtnNext", "OnNext");
		Assert.True(Find("MainScreen").activeSelf);
		Wait(4);
		Assert.True(Find("LevelMap").activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void RetryConsumesEnergyOrGoesBackToTheMenuWithout()
	{
		PreferenceManager.setEnergy(15);
		AtStation(2);
		WaitFor(() => LiveEnemy() != null, 10);
		Get<HudScript>().gameOver();
		Assert.Equal(0, PreferenceManager.getPlayerXP());
		float played = Time.realtimeSinceStartup;
		Tap("BtnRetry", "OnRetry");
		Wait(0.5f);
		// Retry took 10 of the 15 energy. The expected value adds one per 30 s of
		// realtimeSinceStartup, so after 60 s it would be 7.
		Assert.Equal(5 + played / 30, PreferenceManager.getEnergy(), 2);
		Assert.True(Find("Store").activeSelf);
		StorePlay();
		Get<HudScript>().gameOver();
		Tap("BtnRetry", "OnRetry");
		Wait(0.5f);
		// Without enough energy, a retry logs a message and goes back to the menu with no player,
		// and energy is unchanged.
		Assert.True(Logged("Not Enough Energy"));
		Assert.NotNull(Get<MainMenu>());
		Assert.Null(Get<PlayerScript>());
		Assert.Equal(5 + played / 30, PreferenceManager.getEnergy(), 2);
		NoScriptErrors();
	}
}
