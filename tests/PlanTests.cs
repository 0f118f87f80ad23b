/*
 * Checks AsLevelManager's level plan without loading a scene: enemy counts per kind, the id
 * sequence, enemy and boss health, the stage bonus threshold and completion cash. It also checks
 * PABLevelLoader reading start and end points from a hand-built object hierarchy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlanTests : GameTest
{
	[Fact]
	public void LevelNinePlanCountsSpawnsHealthBonusAndCash()
	{
		PlayerPrefs.SetInt("LevelNumber", 9);
		PreferenceManager.setGameTutorialShown();
		// The parameterless constructor reads level 9 from the stored preferences. It writes 19 =
		// 7 + 6 + 6 into the Constants totals.
		AsLevelManager plan = new AsLevelManager();
		Assert.Equal(19, plan.getTotalEnemies());
		Assert.Equal(19, Constants.totalEnemies);
		Assert.Equal(new[] { 7, 6, 6 }, new[] { plan.getEnemyCount(0), plan.getEnemyCount(1), plan.getEnemyCount(2) });
		Assert.Equal(new[] { 7, 6, 6 }, new[] { Constants.total_count_male, Constants.total_count_female, Constants.total_count_fat });

		List<int> ids = new List<int>();
		// Ids are drawn until -1, capped at 100 so a plan that never ends fails instead of
		// hanging.
		for (int id = plan.generateEnemyId(); id != -1 && ids.Count < 100; id = plan.generateEnemyId())
			ids.Add(id);
		Assert.Equal(new[] { 7, 6, 6 }, new[] { ids.Count(i => i == 0), ids.Count(i => i == 1), ids.Count(i => i == 2) });
		// Once every id is drawn, the plan reports the last one, and further draws keep giving -1.
		Assert.True(plan.isLastShark());
		Assert.Equal(-1, plan.generateEnemyId());

		Assert.Equal(35.25f, plan.getEnemyHealth(0), 3);
		Assert.Equal(43.15f, plan.getEnemyHealth(1), 3);
		Assert.Equal(51.0833f, plan.getEnemyHealth(2), 3);

		Assert.Equal(2, plan.calculateStagebonus());
		// The bonus is 2 at 70 and drops to 1 at 69.9, so 70 is the threshold.
		Assert.Equal(2, plan.calculateStagebonus(70f));
		Assert.Equal(1, plan.calculateStagebonus(69.9f));

		Constants.kill_count_male = 5;
		Constants.kill_count_Female = 2;
		Constants.kill_count_Fat = 1;
		// The same seed 3 reproduces the game's draw: a factor from 0.5 to 0.7 times 173. The
		// bounds are 86 (0.5 × 173 = 86.5) and 121 (0.7 × 173 = 121.1).
		UnityEngine.Random.seed = 3;
		float factor = UnityEngine.Random.Range(500, 701) / 1000f;
		UnityEngine.Random.seed = 3;
		int cash = plan.calculateStageCompletionCash();
		Assert.Equal((int)(factor * 173), cash);
		Assert.InRange(cash, 86, 121);
	}

	[Fact]
	public void PlanRulesFixedLevelsLockedUnitsBossTutorialAndEndlessMissions()
	{
		AsLevelManager three = new AsLevelManager(3);
		Assert.Equal(5, three.getTotalEnemies());
		// For level 3, the level-argument constructor gives 4, 1 and -1 per kind and leaves
		// Constants.totalEnemies at 0, unlike the parameterless one.
		Assert.Equal(new[] { 4, 1, -1 }, new[] { three.getEnemyCount(0), three.getEnemyCount(1), three.getEnemyCount(2) });
		Assert.Equal(30f, three.getEnemyHealth(0));
		Assert.Equal(0, Constants.totalEnemies);

		Assert.Equal(16, new AsLevelManager(6).getTotalEnemies());
		// Level 11 has no boss health. Level 20 has 21 enemies, boss health 800, a bonus of 4 and
		// cash of 800.
		Assert.Equal(0f, new AsLevelManager(11).getBossHealth());
		AsLevelManager twenty = new AsLevelManager(20);
		Assert.Equal(21, twenty.getTotalEnemies());
		Assert.Equal(800f, twenty.getBossHealth());
		Assert.Equal(4, twenty.calculateStagebonus());
		Assert.Equal(800, twenty.calculateStageCompletionCash());

		Constants.currentMissionType = Constants.MissionType.Timed;
		AsLevelManager timed = new AsLevelManager(2);
		int first = timed.generateEnemyId();
		for (int i = 1; i < 4; i++)
			timed.generateEnemyId();
		// In a Timed mission, the fifth id drawn equals the first.
		Assert.Equal(first, timed.generateEnemyId());
	}

	[Fact]
	public void PointAToBLoaderReadsEachUnitClassFromLevelOne()
	{
		GameObject root = new GameObject("PABLevels");
		GameObject level = SceneKit.Make("Level_1", root);
		SceneKit.Make("PlayerPosition", level);
		int[] counts = { 3, 1, 2 };
		string[] kinds = { "Soldier", "Vehicle", "Copter" };
		for (int k = 0; k < 3; k++)
		{
			GameObject kind = SceneKit.Make(kinds[k], level);
			GameObject start = SceneKit.Make("Start", kind), end = SceneKit.Make("End", kind);
			// Points are created in reverse, p3 before p1, so the assertions show the loader
			// orders them p1 first rather than by creation order.
			for (int p = counts[k]; p >= 1; p--)
			{
				SceneKit.Make("p" + p, start, new Vector3(k, 0, p));
				SceneKit.Make("p" + p, end, new Vector3(k, 50, p));
			}
		}
		PABLevelLoader loader = root.AddComponent<PABLevelLoader>();
		string[] fields = { "SoldierPoints", "VehiclePoints", "AirPoints" };
		for (int k = 0; k < 3; k++)
		{
			// The lists are private instance fields read by reflection; the Copter points land in
			// AirPoints.
			List<PABDO> points = (List<PABDO>)typeof(PABLevelLoader).GetField(fields[k], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loader);
			Assert.Equal(counts[k], points.Count);
			for (int p = 0; p < counts[k]; p++)
			{
				Assert.Equal(new Vector3(k, 0, p + 1), points[p].startPos);
				Assert.Equal(new Vector3(k, 50, p + 1), points[p].endPos);
			}
		}
		NoScriptErrors();
	}
}
