/*
 * Plays whole levels through the LevelTest helpers: winning by aiming and firing, losing by
 * waiting, riding or moving to the next station, and the tutorial's scripted sequence. Each test
 * checks the result screen, stored preferences, the GameAnalytics log and which spawn manager runs
 * next.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : LevelTest
{
	[Fact]
	public void LevelWonPaysTheResultAndAdvancesTheLevel()
	{
		AtStation(2);
		WaitFor(() => Text("armorText") != "20", 40);
		FireAtEnemies(40);
		// Both result texts must be positive and equal the stored cash and coin totals. The level
		// also advances from 2 to 3.
		int cash = int.Parse(Text("CashText")), coins = int.Parse(Text("CoinsText"));
		Assert.True(cash > 0 && coins > 0);
		Assert.Equal(cash, PreferenceManager.getPlayerCash());
		Assert.Equal(coins, PreferenceManager.getPlayerCoins());
		Assert.Equal("4/4", Text("EnemyScoreText"));
		Assert.True(Find("winMedal").activeSelf);
		Assert.Equal(3, PreferenceManager.getLevelNumber());
		Assert.True(Logged("GA Design:Level2:Success"));
		NoScriptErrors();
	}

	[Fact]
	public void LevelLostWhenTheEnemiesKillThePlayer()
	{
		PlayerScript player = AtStation(2);
		int overs = 0;
		// OnGameOver is a static event; GameTest restores its backing field before the next test,
		// so this handler does not outlive the test.
		PlayerScript.OnGameOver += () => overs++;
		WaitFor(() => Find("LevelCompleteFail").activeSelf, 90);
		// The extra 3 s after the result shows checks that game over is raised only once.
		Wait(3);
		Assert.Equal(1, overs);
		Assert.True(player.isPlayerDead());
		Assert.Equal("LEVEL FAILED", Text("Title"));
		// A loss pays no coins, offers Retry but not Next and leaves the stored level at 2.
		Assert.Equal("0", Text("CoinsText"));
		Assert.Equal(0, PreferenceManager.getPlayerCoins());
		Assert.Equal(0, PreferenceManager.getUntouchable());
		Assert.True(Find("BtnRetry").activeSelf);
		Assert.False(Find("BtnNext").activeSelf);
		Assert.Equal(2, PreferenceManager.getLevelNumber());
		Assert.True(Logged("GA Design:Level2:Fail"));
		NoScriptErrors();
	}

	// Wins the level, taps next and the next level's node, and closes the store.
	static PlayerScript NextLevel(int level)
	{
		// NextLevel assumes the current level can be won within 60 s of firing.
		FireAtEnemies(60);
		Tap("BtnNext", "OnNext");
		Wait(4);
		Tap("Level" + (level + 1), "onLevelButton");
		return StorePlay();
	}

	[Fact]
	public void AfterALevelTheArrivedTrainRidesToTheNextStation()
	{
		// On level 4 the train arrives within 20 s. Afterwards the player stands within 1.5 units
		// of StartPosition1 and the station 1 spawn manager runs with a level manager.
		AtStation(4);
		WaitFor(() => Constants.isTrainArrvived, 20);
		PlayerScript player = NextLevel(4);
		Assert.True(Logged("hudScript.switchHandler.moveCounter 1"));
		Assert.True(Vector3.Distance(player.transform.position, Find("StartPosition1").transform.position) <= 1.5f);
		Assert.True(Find("SpawnManager1").activeSelf);
		Assert.False(Find("SpawnManager0").activeSelf);
		Assert.NotNull(Find("SpawnManager1").GetComponent<EnemySpawnManager>().getLevelManager());
		NoScriptErrors();
	}

	[Fact]
	public void WithoutATrainTheNextLevelMovesStraightToTheNextStation()
	{
		AtStation(2);
		// After 15 s on level 2 no train has arrived, so no move counter is logged. The player's x
		// matches StartPosition1 to one decimal.
		Wait(15);
		Assert.False(Constants.isTrainArrvived);
		PlayerScript player = NextLevel(2);
		Assert.False(Logged("hudScript.switchHandler.moveCounter"));
		Assert.Equal(Find("StartPosition1").transform.position.x, player.transform.position.x, 1);
		Assert.True(Find("SpawnManager1").activeSelf);
		Wait(10);
		// Ten seconds later a live enemy is already beyond x 90, around the new station.
		Assert.True(LiveEnemy().transform.position.x > 90);
		NoScriptErrors();
	}

	/// <summary>
	/// Fires without aiming, 0.3 s apart; for example, 6 shots take 1.8 s.
	/// </summary>
	static void Shoot(int shots)
	{
		for (int i = 0; i < shots; i++)
		{
			Tap("BtnFire", "onFirePressed");
			Wait(0.3f);
		}
	}

	[Fact]
	public void TutorialRunsToItsResultAndIsSavedAsShown()
	{
		// No tutorial flag is stored, so the tutorial runs. Each Continue tap is followed by the
		// action its dialogue asks for, and the waits cover the sequence's timing. The tutorial
		// ends at 8/8 with level 2 stored.
		Load("LoadingScene");
		Wait(35);
		Assert.True(Logged("GA Design:Welcome"));
		Tap("WelcomeContinue", "OnWelcomeContinuePressed");
		Wait(4);
		Tap("FireContinue", "OnFireContinuePressed");
		Shoot(6);
		Wait(1.5f);
		Tap("MoveLeftContinue", "moveLeftShootDialogContinue");
		Wait(1.5f);
		Shoot(6);
		Wait(5);
		Tap("AirstrikeContinue", "OnAirstrikeContinuePressed");
		Tap("BtnAirstrike", "onAirstrikePressed");
		Wait(6.5f);
		Assert.True(Logged("KillCounter::::::7"));
		Tap("CrouchContinue", "OnCrouchContinuePressed");
		Tap("BtnCrouch", "onCrouchPressed");
		Wait(5.5f);
		Tap("CrouchUpContinue", "OnCrouchUpContinuePressed");
		Shoot(3);
		Wait(3.5f);
		Assert.True(PreferenceManager.getGameTutorialShowin());
		Tap("TutorialContinue", "onTutorialContinuePressed");
		Wait(3);
		Assert.True(Find("LevelCompleteFail").activeSelf);
		Assert.Equal("8/8", Text("EnemyScoreText"));
		Assert.Equal(2, PreferenceManager.getLevelNumber());
		Assert.True(PreferenceManager.getPlayerCash() > 0);
		Assert.True(Logged(":Headshot:GreatJob"));
		Tap("BtnNext", "OnNext");
		Wait(4);
		Tap("Level2", "onLevelButton");
		StorePlay();
		// On level 2, crouching and calling an airstrike must bring back no tutorial dialogue and
		// must leave the airstrike button usable.
		Tap("BtnCrouch", "onCrouchPressed");
		Tap("BtnAirstrike", "onAirstrikePressed");
		Wait(5.5f);
		Assert.False(Get<TutorialScript>().crouchUpDialogue.activeSelf);
		Assert.True(Find("BtnAirstrike").collider.enabled);
		NoScriptErrors();
	}
}
