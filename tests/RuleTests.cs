/*
 * Exercises saved preferences, the per-level reset in Constants, Methods.getRandomNumber and the
 * XP level thresholds by calling those members directly, without loading a level. In the
 * persistence test, EngineHost.Reset sits between the writes and the reads, so the values have to
 * come back from storage.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void NewPlayerDefaultsAndSavedValuesSurviveAReload()
	{
		Assert.Equal(1, PreferenceManager.getLevelNumber());
		Assert.Equal(1, PreferenceManager.getXpLevel());
		Assert.Equal(1, PreferenceManager.getSelectedArmor());
		Assert.Equal(100f, PreferenceManager.getPlayeHealth());
		Assert.Equal(100f, PreferenceManager.getEnergy());
		Assert.Equal(0, PreferenceManager.getPlayerCoins());
		Assert.Equal(0, PreferenceManager.getPlayerCash());
		Assert.False(PreferenceManager.getGameTutorialShowin());
		Assert.False(PreferenceManager.IsEnemey1);

		PreferenceManager.incrementLevelNumber();
		PreferenceManager.incrementPlayerCash(50);
		PreferenceManager.incrementPlayerCoins(5);
		PreferenceManager.decrementPlayerCoins(2);
		PreferenceManager.upgradeUntouchable(2);
		PreferenceManager.setGameTutorialShown();
		PreferenceManager.IsEnemey1 = true;
		PreferenceManager.setEnergy(40.5f);
		// After this reload, the checks see only what was saved: coins come back as 5 - 2 = 3, and
		// energy 40.5 keeps its fraction.
		EngineHost.Reset();

		Assert.Equal(2, PreferenceManager.getLevelNumber());
		Assert.Equal(50, PreferenceManager.getPlayerCash());
		Assert.Equal(3, PreferenceManager.getPlayerCoins());
		Assert.Equal(2, PreferenceManager.getUntouchable());
		Assert.True(PreferenceManager.getGameTutorialShowin());
		Assert.True(PreferenceManager.IsEnemey1);
		Assert.Equal(40.5f, PreferenceManager.getEnergy());
	}

	[Fact]
	public void ResetClearsThePerLevelState()
	{
		// Every counter is set to 3 and every flag to true, so any field that reset misses fails
		// the zero check.
		Constants.killBonus = Constants.totalCoinsByHeadShots = Constants.totalEnemies = Constants.totalSpawn = 3;
		Constants.totalThrowers = Constants.total_kill = Constants.UNITS_IN_SCENE = 3;
		Constants.kill_count_male = Constants.kill_count_Female = Constants.kill_count_Fat = 3;
		Constants.kill_count_tank = Constants.kill_count_copter = Constants.kill_count_plane = Constants.kill_count_rocketjeep = 3;
		Constants.total_count_male = Constants.total_count_female = Constants.total_count_fat = 3;
		Constants.PAB_CurrentEscapeCount = Constants.UnitToKill_Count = 3;
		Constants.isKillShot = Constants.isGameOver = Constants.hasGameplayStopped = true;
		Constants.reset();
		int[] counts = { Constants.killBonus, Constants.totalCoinsByHeadShots, Constants.totalEnemies, Constants.totalSpawn,
			Constants.totalThrowers, Constants.total_kill, Constants.UNITS_IN_SCENE, Constants.kill_count_male,
			Constants.kill_count_Female, Constants.kill_count_Fat, Constants.kill_count_tank, Constants.kill_count_copter,
			Constants.kill_count_plane, Constants.kill_count_rocketjeep, Constants.total_count_male,
			Constants.total_count_female, Constants.total_count_fat, Constants.PAB_CurrentEscapeCount, Constants.UnitToKill_Count };
		Assert.All(counts, c => Assert.Equal(0, c));
		Assert.False(Constants.isKillShot || Constants.isGameOver || Constants.hasGameplayStopped);
	}

	[Fact]
	public void RandomNumberIncludesBothEnds()
	{
		HashSet<int> seen = new HashSet<int>();
		// With 300 draws over 5 to 7, missing a value is very unlikely (about 3 × (2/3)^300), so
		// the test shows that the upper bound 7 is returned.
		for (int i = 0; i < 300; i++)
			seen.Add(Methods.getRandomNumber(5, 7));
		Assert.Equal(new HashSet<int> { 5, 6, 7 }, seen);
	}

	[Fact]
	public void XpLevelRisesOnlyAtItsThreshold()
	{
		int threshold = STATCONSTANTS.xpNeededForLevel(1);
		PreferenceManager.setPlayerXP(threshold - 1);
		// One XP short of the threshold keeps level 1. Exactly the threshold raises it, and a
		// repeat call with no new XP returns false.
		Assert.False(STATCONSTANTS.updateXpLevel());
		Assert.Equal(1, PreferenceManager.getXpLevel());
		PreferenceManager.setPlayerXP(threshold);
		Assert.True(STATCONSTANTS.updateXpLevel());
		Assert.Equal(2, PreferenceManager.getXpLevel());
		Assert.False(STATCONSTANTS.updateXpLevel());
		// One above the level-2 threshold moves from level 2 to 3 in a single call.
		PreferenceManager.setPlayerXP(STATCONSTANTS.xpNeededForLevel(2) + 1);
		Assert.True(STATCONSTANTS.updateXpLevel());
		Assert.Equal(3, PreferenceManager.getXpLevel());
	}
}
