/*
 * Checks the main menu and level map by loading the Menus or level scene and tapping buttons. It
 * covers sign-in, social screens, store navigation, back-button routing, the current map node,
 * continuing into a level, and energy refilled for time away. AwayFor seeds the stored energy and
 * last-seen time before a scene loads.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static bool Active(string name)
	{
		return Find(name).activeInHierarchy;
	}

	/// <summary>
	/// The last-seen time is stored as DateTime.ToBinary text. For example, AwayFor(20, 1500) sets
	/// energy 20, last seen 25 minutes ago.
	/// </summary>
	static void AwayFor(float energy, double seconds)
	{
		PlayerPrefs.SetFloat("Energy", energy);
		PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
	}

	[Fact]
	public void MainMenuStartsAndItsButtonsOpenTheirScreens()
	{
		Load("Menus");
		Wait(6);
		Assert.True(Active("UICamera") && Active("MainMenuAdPanel"));
		Assert.Contains("Design:TAPDAQ:MainMenu:AdDisplay", GA.Events);
		Tap("SignInButton", "OnLoginPressed");
		// Signing in stores the login and hides the button.
		Assert.True(PreferenceManager.HasLogIn);
		Assert.False(Active("SignInButton"));
		Tap("LeaderboardButton", "OnLeaderBoardPressed");
		Tap("AchievementsButton", "OnAchievementsPressed");
		// Each social screen is opened exactly once by its button.
		Assert.Equal(1, Social.leaderboardUIShown);
		Assert.Equal(1, Social.achievementsUIShown);
		Tap("StoreButton", "OnStoreButtonPressed");
		Assert.True(Active("Store") && Active("BackButton"));
		Assert.False(Active("MainMenu"));
		Tap("BackButton", "onBackPressed");
		Assert.True(Active("MainMenu"));
		Assert.False(Active("Store") || Active("BackButton"));
		Tap("PlayButton", "OnPlayButtonPressed");
		Wait(1);
		Assert.True(Active("LevelMap") && Active("BackButton"));
		// Opening the map has slid the ad panel off to y 1000 within a second.
		Assert.Equal(1000, Find("MainMenuAdPanel").transform.localPosition.y, 1);
		NoScriptErrors();
	}

	[Fact]
	public void PlayerWhoSignedInBeforeIsSignedInAtStart()
	{
		PreferenceManager.HasLogIn = true;
		Load("Menus");
		// A stored login makes the menu sign in at start.
		Assert.True(Logged("GPGUI: Got Login Response: True"));
		Assert.False(Active("SignInButton"));
	}

	[Fact]
	public void BackFromTheLevelMapReturnsToTheMenuOrLoadsIt()
	{
		Load("Menus");
		Wait(6);
		Tap("PlayButton", "OnPlayButtonPressed");
		Tap("BackButton", "onBackPressed");
		Assert.True(Active("MainMenu"));
		Assert.False(Active("LevelMap") || Active("BackButton"));
		// The ad display is logged twice: once at start and once on returning to the menu.
		Assert.Equal(2, GA.Events.FindAll(e => e == "Design:TAPDAQ:MainMenu:AdDisplay").Count);
		PlayerPrefs.SetInt("GameTutorialShown", 1);
		Load("LoadingScene");
		Find("LevelMap").SetActive(true);
		// Back from the map inside the level scene loads the menu scene: MainMenu exists and
		// PlayerScript is gone.
		Tap("BackButton", "onBackPressed");
		Assert.NotNull(Get<MainMenu>());
		Assert.Null(Get<PlayerScript>());
	}

	[Fact]
	public void LevelMapMarksTheCurrentNodeAndItsButtonLoadsTheLevel()
	{
		// Each pair is a stored level and the node expected as current: level 14 gives node 3,
		// level 22 gives node 11. Only that node's collider is on, nodes up to it use sprite 16
		// and later ones 14, and the Dot sits under it.
		foreach (int[] c in new[] { new[] { 14, 3 }, new[] { 22, 11 } })
		{
			PlayerPrefs.SetInt("LevelNumber", c[0]);
			Load("Menus");
			Tap("PlayButton", "OnPlayButtonPressed");
			for (int i = 1; i <= 11; i++)
			{
				GameObject node = Find("Level" + i);
				Assert.Equal(i == c[1], node.GetComponent<Collider>().enabled);
				Assert.Equal(i <= c[1] ? 16 : 14, node.GetComponent<tk2dSprite>().spriteId);
			}
			Assert.Same(Find("Level" + c[1]).transform, Find("Dot").transform.parent);
			Assert.True(Active("Dot"));
		}
		// Tapped from the Menus scene, the node loads the level.
		Tap("Level11", "onLevelButton");
		Wait(0.1f);
		Assert.NotNull(Get<PlayerScript>());
		Assert.Null(Get<MainMenu>());
		NoScriptErrors();
	}

	[Fact]
	public void LevelMapInTheLevelContinuesWithoutLoading()
	{
		PlayerPrefs.SetInt("GameTutorialShown", 1);
		PlayerPrefs.SetInt("LevelNumber", 2);
		Load("LoadingScene");
		PlayerScript player = Get<PlayerScript>();
		Find("Store").SetActive(false);
		Find("LevelMap").SetActive(true);
		Tap("Level2", "onLevelButton");
		Wait(0.1f);
		// Inside the level, the node keeps the same player object, closes the map, shows the store
		// and marks the scene as GAMEPLAY.
		Assert.Same(player, Get<PlayerScript>());
		Assert.False(Active("LevelMap"));
		Assert.True(Active("Store"));
		Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
	}

	[Fact]
	public void EnergyRefillsByTimeAwayUpToTheCap()
	{
		AwayFor(20, 1500);
		Load("Menus");
		// From 20, 1500 s away gives 70, so 50 points per 1500 s, or one point per 30 s.
		Assert.InRange(PreferenceManager.getEnergy(), 69.9f, 70.1f);
		Assert.Equal("70", Find("txtEnergy").GetComponent<TextMesh>().text);
		Wait(15);
		// A new scene credits the wall clock's time since the last, which has hardly moved.
		Load("Menus");
		// The percent getter returns a fraction, so 70 reads as about 0.7.
		Assert.InRange(EnergyHandler.Instance.getEnergyInPercent(), 0.699f, 0.702f);
		AwayFor(80, 1500);
		Load("Menus");
		// 80 plus the 50 earned would be 130; the value is capped at 100.
		Assert.Equal(100f, PreferenceManager.getEnergy());
	}
}
