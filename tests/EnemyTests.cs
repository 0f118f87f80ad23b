/*
 * Drives enemy units in the level scene through EnemySpawnManager and setDamage. It checks
 * animation states, kill counters and bonuses in Constants, LMC's remaining-unit count, thrower
 * rules, the new-unit notice and the off-screen skull. Level prepares the scene, and Spawn returns
 * the one unit a tutorialSpawn call adds, so a test can hit it directly. Fixed random seeds make
 * spawn-time choices repeat, and the crawler, angry-runner and thrower cases depend on them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	// The level scene with the tutorial shown, station 0's spawn manager on and the player at full health.
	internal static EnemySpawnManager Level(int level)
	{
		// Stored before loading so the scene starts at this level.
		PlayerPrefs.SetInt("LevelNumber", level);
		PreferenceManager.setGameTutorialShown();
		Load("LoadingScene");
		Find("SpawnManager0").SetActive(true);
		Tap("Hud", "onHealthUpPressed");
		return Find("SpawnManager0").GetComponent<EnemySpawnManager>();
	}

	internal static EnemyScript Spawn(EnemySpawnManager spawner, int unitId, int point = 0, int seed = -1)
	{
		// Existing enemies are snapshotted first. After one frame, Single picks the unit the spawn
		// added and throws if it added none or several. A seed of -1 leaves the random state as it
		// is.
		EnemyScript[] before = Object.FindObjectsOfType<EnemyScript>();
		if (seed >= 0)
			UnityEngine.Random.seed = seed;
		spawner.tutorialSpawn(0, unitId, point, false, false);
		EngineHost.Step(1f / 30f);
		return Object.FindObjectsOfType<EnemyScript>().Single(e => !before.Contains(e));
	}

	/// <summary>
	/// Polls in 0.1 s steps and returns the final check instead of asserting, so callers can attach
	/// a message. For example, 40 seconds allows up to 400 steps.
	/// </summary>
	static bool WaitFor(System.Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f)
			Wait(0.1f);
		return done();
	}

	static ZombieAnimationHandler.AnimState State(EnemyScript e)
	{
		return e.anim.currentState;
	}

	[Fact]
	public void SoldierIsHitKilledAndTheLastOneBringsTheKillShot()
	{
		EnemySpawnManager spawner = Level(2);
		spawner.startSpawning();
		Wait(9.5f);
		EnemyScript[] soldiers = Object.FindObjectsOfType<EnemyScript>();
		// After 9.5 s on level 2, three soldiers are on the field while four units are still
		// counted as remaining.
		Assert.Equal(3, soldiers.Length);
		Assert.Equal(4, LMC.g_enemyUnitsRemaining);
		HudScript hud = Get<HudScript>();

		EnemyScript a = soldiers[0];
		float full = a.health;
		// A 10-point hit subtracts exactly 10, plays Hit and keeps the health bar enabled.
		a.setDamage(10);
		Assert.Equal(full - 10, a.health);
		Assert.Equal(ZombieAnimationHandler.AnimState.Hit, State(a));
		Assert.True(a.healthScript.enabled);

		// At 30 units away the kill counts as a distance shot: the label shows and the kill bonus
		// falls between 5 and 7.
		a.transform.position = new Vector3(0, 0, 30);
		a.setDamage(100);
		Assert.Equal(ZombieAnimationHandler.AnimState.Die, State(a));
		Assert.True(hud.distanceShotLabel.activeSelf);
		Assert.Equal(1, Constants.kill_count_male);
		Assert.Equal(1, Constants.total_kill);
		Assert.InRange(Constants.killBonus, 5, 7);
		Assert.Equal(3, LMC.g_enemyUnitsRemaining);
		// 2.1 s later the dead unit is disabled and the label hidden again.
		Wait(2.1f);
		Assert.False(a.gameObject.activeSelf);
		Assert.False(hud.distanceShotLabel.activeSelf);

		// At distance zero no distance-shot label appears.
		soldiers[1].transform.position = new Vector3(0, 0, 0);
		soldiers[1].setDamage(100);
		Assert.False(hud.distanceShotLabel.activeSelf);
		Wait(1.3f);
		Assert.False(Constants.isKillShot);
		// The previous kill left isKillShot false. This one brings the remaining count to 1 and
		// sets it within 1.3 s.
		soldiers[2].setDamage(100);
		Assert.Equal(1, LMC.g_enemyUnitsRemaining);
		Wait(1.3f);
		Assert.True(Constants.isKillShot);
		NoScriptErrors();
	}

	[Fact]
	public void VehiclesAndBossSpawnFireAndDieWithTheirBookkeeping()
	{
		// All six flags are set before the level loads, the same flag the thrower test sees set
		// once its new-unit notice shows.
		PreferenceManager.IsEnemey2 = PreferenceManager.IsEnemey3 = PreferenceManager.IsEnemey4 = true;
		PreferenceManager.IsEnemey5 = PreferenceManager.IsEnemey6 = PreferenceManager.IsEnemey7 = true;
		EnemySpawnManager spawner = Level(10);
		PlayerScript player = Get<PlayerScript>();
		EnemyScript unit = null;
		// For each id, the loop spawns the unit, refills health and resets powers. It then waits
		// up to 40 s for the player's health to drop, which proves the unit fired, and kills it.
		// total_kill is then id - 1: for example, id 2 gives 1 and id 7 gives 6.
		for (int id = 2; id <= 7; id++)
		{
			unit = Spawn(spawner, id);
			Assert.Equal((LMC.UnitId)id, unit.unitId);
			Tap("Hud", "onHealthUpPressed");
			Get<HudScript>().resetPowers();
			Assert.True(WaitFor(() => player.getHealth() < 100, 40), "unit " + id + " never fired");
			unit.setDamage(10000);
			Assert.Equal(id - 1, Constants.total_kill);
			Wait(1);
		}
		Assert.Equal(1, Constants.kill_count_Fat);
		Assert.Equal(1, Constants.kill_count_rocketjeep);
		Assert.Equal(1, Constants.kill_count_tank);
		Assert.Equal(1, Constants.kill_count_copter);
		Assert.Equal(1, Constants.kill_count_plane);
		// One bonus range per unit in spawn order: the lows sum to 120 (5+17+25+21+26+26) and the
		// highs to 137.
		Assert.InRange(Constants.killBonus, 5 + 17 + 25 + 21 + 26 + 26, 7 + 20 + 28 + 24 + 29 + 29);
		Assert.True(Logged("Level10:BossKiled"));
		// The last unit, id 7, is the boss. Its death shows the blast and hides the model.
		Assert.True(((EnemyBossScript)unit).blastAnimObject.activeSelf);
		Assert.False(((EnemyBossScript)unit).model.activeSelf);
		// The result screen appears between 3.5 and 4.5 s after the boss dies, and the stored
		// level moves from 10 to 11.
		Wait(3.5f);
		Assert.False(Find("LevelCompleteFail").activeSelf);
		Wait(1);
		Assert.True(Find("LevelCompleteFail").activeSelf);
		Assert.True(Constants.hasGameplayStopped);
		Assert.Equal(11, PreferenceManager.getLevelNumber());
		NoScriptErrors();
	}

	[Fact]
	public void BelowHalfHealthACrawlerFallsAndAnAngryOneRuns()
	{
		EnemySpawnManager spawner = Level(5);
		// Seed 14 at point 0 and seed 2 at point 1 yield the crawler and the angry unit asserted
		// below.
		EnemyScript crawler = Spawn(spawner, 0, 0, 14);
		EnemyScript angry = Spawn(spawner, 0, 1, 2);
		CapsuleCollider body = (CapsuleCollider)crawler.collider;
		crawler.setDamage(10);
		angry.setDamage(10);
		// The first 10-point hit leaves the crawler in Hit and the angry unit still shambling,
		// with the capsule centre at standing height.
		Assert.Equal(ZombieAnimationHandler.AnimState.Hit, State(crawler));
		Assert.Equal(ZombieAnimationHandler.AnimState.Shamble, State(angry));
		Assert.Equal(0.81f, body.center.y);
		crawler.setDamage(10);
		angry.setDamage(10);
		// The second hit drops the crawler on its face, moving the capsule centre from y 0.81 to z
		// 0.81. The angry unit switches to Running at agent speed 2.
		Assert.Equal(ZombieAnimationHandler.AnimState.FallToFace, State(crawler));
		Assert.Equal(new Vector3(0, 0, 0.81f), body.center);
		Assert.Equal(ZombieAnimationHandler.AnimState.Running, State(angry));
		Assert.Equal(2f, angry.GetComponent<NavMeshAgent>().speed);
		Wait(0.5f);
		Assert.Equal(ZombieAnimationHandler.AnimState.Crawl, State(crawler));
		Assert.Equal(ZombieAnimationHandler.AnimState.Running, State(angry));
		angry.setDamage(100);
		Wait(2.1f);
		// Re-seeding with 2 at point 1 respawns a unit, and the assertion shows the same object
		// active again after its death.
		UnityEngine.Random.seed = 2;
		spawner.tutorialSpawn(0, 0, 1, false, false);
		Wait(0.1f);
		Assert.True(angry.gameObject.activeSelf);
		// In this life a single 20-point hit sends it straight to Running.
		angry.setDamage(20);
		Assert.Equal(ZombieAnimationHandler.AnimState.Running, State(angry));
		// Out of its firing range, a copter is still flying when the hit enrages it.
		spawner.spawnPoints[3].localPosition *= 3;
		Spawn(spawner, 5, 3, 2).setDamage(10000);
		Assert.Equal(1, Constants.kill_count_copter);
		NoScriptErrors();
	}

	[Fact]
	public void ThrowerThrowsStonesAndEachKindIsAnnouncedOnce()
	{
		EnemySpawnManager spawner = Level(4);
		GameObject panel = Find("NewUnitPanel");
		TextMesh name = Get<HudScript>().newUnitPanel.newUnitName;
		EnemyScript thrower = Spawn(spawner, 0, 0, 5);
		// Seed 5 on level 4 gives a thrower holding a visible stone.
		Assert.True(thrower.isThrower);
		Assert.True(thrower.stone.activeSelf);
		Assert.True(WaitFor(() => panel.activeSelf, 40));
		// The text is compared exactly as the game spells it.
		Assert.Equal("Cursed Rock Thrwoer", name.text);
		Assert.True(PreferenceManager.IsThrower);
		Tap("NewUnitPanel", "onYes");
		Wait(0.35f);
		// 0.35 s after the notice is accepted, the stone is unparented in flight. 0.5 s later it
		// is back under the thrower (parent of its parent), hidden, and the player has lost
		// health.
		Assert.Null(thrower.stone.transform.parent);
		Wait(0.5f);
		Assert.Equal(thrower.transform, thrower.stone.transform.parent.parent);
		Assert.False(thrower.stone.activeSelf);
		Assert.True(Get<PlayerScript>().getHealth() < 100);

		Assert.True(WaitFor(() => !panel.activeSelf, 2));
		// The first female spawn opens the notice. A second one at point 2 shows none for 3 s, so
		// each kind is announced once.
		Spawn(spawner, 1);
		Assert.True(panel.activeSelf);
		Assert.Equal("Female Zombie", name.text);
		Tap("NewUnitPanel", "onYes");
		Assert.True(WaitFor(() => !panel.activeSelf, 2));
		Spawn(spawner, 1, 2);
		Wait(3);
		Assert.False(panel.activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void ThrowersStartAtLevelFourWhichAllowsOne()
	{
		EnemySpawnManager spawner = Level(3);
		Assert.False(Spawn(spawner, 0, 0, 5).isThrower);
		Assert.Equal(0, Constants.totalThrowers);
		// Reloading keeps the statics from the level 3 run, because GameTest restores them only
		// once per test.
		spawner = Level(4);
		Assert.True(Spawn(spawner, 0, 0, 5).isThrower);
		Assert.False(Spawn(spawner, 0, 1, 1).isThrower);
		// After one thrower, the seed 1 spawn at point 1 is not a thrower.
		Assert.Equal(2, Constants.totalThrowers);
		NoScriptErrors();
	}

	[Fact]
	public void SkullPointsToAnOffScreenEnemyAndHidesWhileItIsVisible()
	{
		EnemySpawnManager spawner = Level(2);
		Get<HudScript>().updateHUD();
		EnemyScript soldier = Spawn(spawner, 0);
		Transform skull = Find("Skull1").transform;
		Transform cam = Find("PlayerCamera").transform;
		Assert.True(skull.gameObject.activeSelf);
		// While the soldier is on screen, the skull stays active but is hidden by zero scale.
		Wait(0.1f);
		Assert.Equal(Vector3.zero, skull.localScale);
		// Turning 80° left puts the skull at x 290 at unit scale. Turning right, with the soldier
		// at x -20, puts it at x -290, mirrored by scale x -1.
		cam.localEulerAngles = new Vector3(0, -80, 0);
		Wait(0.1f);
		Assert.Equal(new Vector3(290, 0, 0), skull.localPosition);
		Assert.Equal(Vector3.one, skull.localScale);
		cam.localEulerAngles = new Vector3(0, 80, 0);
		soldier.transform.position = new Vector3(-20, 0, 0);
		Wait(0.1f);
		Assert.Equal(new Vector3(-290, 0, 0), skull.localPosition);
		Assert.Equal(new Vector3(-1, 1, 1), skull.localScale);
		cam.localEulerAngles = Vector3.zero;
		soldier.transform.position = new Vector3(0, 0, 20);
		Wait(0.1f);
		Assert.Equal(Vector3.zero, skull.localScale);
		// Killing the only enemy deactivates the skull. In a PointAtoB mission a new spawn turns
		// it on again.
		soldier.setDamage(100);
		Assert.False(skull.gameObject.activeSelf);
		Constants.currentMissionType = Constants.MissionType.PointAtoB;
		Spawn(spawner, 1);
		Assert.True(skull.gameObject.activeSelf);
		NoScriptErrors();
	}
}
