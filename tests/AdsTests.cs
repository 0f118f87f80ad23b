/*
 * Exercises the game's ad and analytics wiring by loading scenes, tapping buttons and stepping
 * frames through GameTest. It covers AdMob interstitials, the banner and Upsight placement against
 * the ad-removal purchase, Tapdaq native ads with their clicks and back-key closing, and the order
 * of GameAnalytics design events. Private statics of AdManager and InAppHandler are reached by
 * reflection through Static.
 */
using System;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	/// <summary>
	/// Returns null when no such field exists, so a renamed field surfaces as a
	/// NullReferenceException at the caller's GetValue.
	/// </summary>
	static FieldInfo Static(Type type, string name)
	{
		return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
	}

	static BannerView Banner()
	{
		return (BannerView)Static(typeof(AdManager), "bannerView").GetValue(null);
	}

	[Fact]
	public void InterstitialIsRequestedThenShownOnceLoaded()
	{
		// The first call only requests the interstitial and shows nothing; the second shows the
		// loaded ad, recorded as "Interstitial:" plus the ad unit id.
		AdManager.ShowAdmobInterstitial();
		Assert.True(Logged("RequestAdMobInterstitial"));
		Assert.Empty(AdLog.Shown);
		AdManager.ShowAdmobInterstitial();
		Assert.Equal(new[] { "Interstitial:" + AdManager.AdMob_AllInterstitial }, AdLog.Shown);
	}

	[Fact]
	public void MenuShowsTheBannerUntilAdsAreRemoved()
	{
		Load("Menus");
		Assert.True(Banner().loaded && Banner().shown);
		Assert.Equal(new[] { "main_menu" }, Get<UpsightAdmanager>().shownPlacements);
		Find("InAppScreen").SetActive(true);
		// The purchase-status callback is a private static Action<bool>, invoked directly. False
		// leaves ads on and the banner shown; true removes ads and hides the banner.
		Action<bool> adStatus = (Action<bool>)Static(typeof(InAppHandler), "AdStatusRecieved").GetValue(null);
		adStatus(false);
		Assert.False(PreferenceManager.AdsRemoved);
		Assert.True(Banner().shown);
		adStatus(true);
		Assert.True(PreferenceManager.AdsRemoved);
		Assert.False(Banner().shown);
		// Closing the in-app screen must not bring the banner back.
		Tap("InAppScreen", "OnClosePressed");
		Assert.False(Banner().shown);
		// The count is taken before the reload, so any ad shown by the reloaded menu would change
		// it. The placement list checked next belongs to the component found after the reload.
		int shown = AdLog.Shown.Count;
		Load("Menus");
		Assert.Equal(shown, AdLog.Shown.Count);
		Assert.Empty(Get<UpsightAdmanager>().shownPlacements);
	}

	[Fact]
	public void TapdaqNativeAdsLoadShowAndCloseOnTheBackKey()
	{
		Load("Menus");
		Wait(6);
		Assert.True(Find("MainMenuAdPanel").activeSelf);
		TapdaqTest tapdaq = Get<TapdaqTest>();
		// impressions[^1] is the latest impression; the panel's texture must be the very object
		// reported as its creative.
		Assert.Same(tapdaq.adSprite_MainMenu.texture, Tapdaq.AdManager.impressions[^1].creativeImage);
		Tap("TapdaqTest", "onclickMainMenuNativeAdBanner");
		Assert.Same(tapdaq.adSprite_MainMenu.texture, Assert.Single(Tapdaq.AdManager.clicks).creativeImage);
		Wait(1);
		// After the click the panel has slid to y 1000 within one second, compared to one decimal.
		Assert.Equal(1000, Find("MainMenuAdPanel").transform.localPosition.y, 1);
		Wait(3);
		Assert.Contains("Design:TAPDAQ:LevelWinFail:AdLoaded", GA.Events);
		Assert.Contains("Design:TAPDAQ:FullScreen:AdLoaded", GA.Events);
		Tap("TapdaqTest", "ShowRegularTapdaq");
		Wait(0.1f);
		Assert.True(Find("Adpanel").activeSelf);
		Assert.Same(tapdaq.ad.texture, Tapdaq.AdManager.impressions[^1].creativeImage);
		// The Escape press is only seen on the next frame, so one 1/30 s step follows it.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Step(1f / 30f);
		Assert.False(Find("Adpanel").activeSelf);
		Assert.Contains("Design:TAPDAQ:CandyCrush:Close:BackKey", GA.Events);
		Tap("TapdaqTest", "ShowTapdaqLevelWinFailAd");
		Assert.Same(tapdaq.adSprite_LevelWinFail1.texture, Tapdaq.AdManager.impressions[^1].creativeImage);
		NoScriptErrors();
	}

	[Fact]
	public void BackKeyDoesNothingOnceTheFullScreenAdWasClicked()
	{
		Load("Menus");
		// Nine seconds lets the full-screen ad load before it is asked for.
		Wait(9);
		Tap("TapdaqTest", "ShowRegularTapdaq");
		Wait(0.1f);
		Tap("TapdaqTest", "onclickFullNativeAdBanner");
		Assert.False(Find("Adpanel").activeSelf);
		Assert.Equal("levelwinfail2", Assert.Single(Tapdaq.AdManager.clicks).tag);
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Step(1f / 30f);
		Assert.DoesNotContain("Design:TAPDAQ:CandyCrush:Close:BackKey", GA.Events);
	}

	[Fact]
	public void AnalyticsEventsReachGameAnalyticsInOrder()
	{
		Load("Menus");
		Tap("PlayButton", "OnPlayButtonPressed");
		Tap("Level1", "onLevelButton");
		string[] path = { "Design:SplashStart:PlayButton", "Design:SplashStart:PlayButton:LevelScreen",
			"Design:SplashStart:PlayButton:LevelScreen:Level1", "Design:Level1" };
		// The four events must be contiguous from the first PlayButton event. For example, with
		// start 5 the range is entries 5 to 8; other events may come before them.
		int start = GA.Events.IndexOf(path[0]);
		Assert.True(start >= 0);
		Assert.Equal(path, GA.Events.GetRange(start, path.Length));
	}

	[Fact]
	public void AmazonBuildSendsNoAnalytics()
	{
		// Set before the scene loads. The test then expects no event at all, even after play and
		// level selection.
		Constants.isAmazonBuild = true;
		Load("Menus");
		Wait(9);
		Tap("PlayButton", "OnPlayButtonPressed");
		Tap("Level1", "onLevelButton");
		Wait(1);
		Assert.Empty(GA.Events);
	}
}
