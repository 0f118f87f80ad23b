/*
 * Spawns a station's enemies from the pool at its spawn points and raises a static level-completed
 * event. startSpawning creates the level manager and sets LMC.g_enemyUnitsRemaining. It starts the
 * timed spawn loop and kill counting only when PreferenceManager.getGameTutorialShowin returns
 * true. Each enemy-killed event then checks that counter, and at zero spawns the boss or signals
 * completion. Tutorial spawns take a separate delayed path that creates the level manager if it is
 * missing.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawnManager : MonoBehaviour {

	public static event System.Action OnLevelCompleted;

	public Transform[] spawnPoints;
	/// <summary>
	/// Both tables are indexed by unit id; for example id 5 stops at 60 and has 90 health.
	/// </summary>
	public float[] stopDistances = { 2f, 2f, 2.5f, 20f, 25f, 60f, 0f, 25f };
	public float[] unitHealth = { 32f, 40f, 48f, 70f, 80f, 90f, 115f, 300f };
	public float spawnDelay = 3f;

	private AsLevelManager levelManager;
	private bool isCountingKills;

	/// <summary>
	/// Subscribed only while enabled, so a disabled manager ignores kill events.
	/// </summary>
	void OnEnable() {
		EnemyScript.OnEnemyKilled += onEnemyKilled;
	}

	void OnDisable() {
		EnemyScript.OnEnemyKilled -= onEnemyKilled;
	}

	public void startSpawning() {
		levelManager = new AsLevelManager();
		LMC.g_enemyUnitsRemaining = levelManager.getTotalEnemies();
		if (PreferenceManager.getGameTutorialShowin()) {
			isCountingKills = true;
			StartCoroutine(spawnRoutine());
		}
	}

	IEnumerator spawnRoutine() {
		int id = levelManager.generateEnemyId();
		while (id != -1) {
			// The delay comes before every spawn, the first included; the loop ends when
			// generateEnemyId returns -1.
			yield return new WaitForSeconds(spawnDelay);
			spawnEnemy(id, Random.Range(0, spawnPoints.Length), levelManager.getEnemyHealth(id), false, false);
			id = levelManager.generateEnemyId();
		}
	}

	void onEnemyKilled() {
		if (!isCountingKills || LMC.g_enemyUnitsRemaining > 0) {
			return;
		}
		// Cleared first, so later kill events cannot spawn a second boss or complete the level
		// twice.
		isCountingKills = false;
		if (levelManager.getBossHealth() > 0) {
			spawnEnemy((int)LMC.UnitId.Boss, Random.Range(0, spawnPoints.Length), levelManager.getBossHealth(), false, false);
		} else {
			callLevelComplete();
		}
	}

	public AsLevelManager getLevelManager() {
		return levelManager;
	}

	public void tutorialSpawn(float delay, int unitId, int spawnPointIndex, bool showArrow, bool invulnerable) {
		StartCoroutine(tutorialSpawnRoutine(delay, unitId, spawnPointIndex, showArrow, invulnerable));
	}

	IEnumerator tutorialSpawnRoutine(float delay, int unitId, int spawnPointIndex, bool showArrow, bool invulnerable) {
		yield return new WaitForSeconds(delay);
		if (levelManager == null) {
			levelManager = new AsLevelManager();
		}
		// Ids 0 to 2 take health from the level manager and higher ids from unitHealth; for
		// example id 4 gets 80.
		float health = unitId < 3 ? levelManager.getEnemyHealth(unitId) : unitHealth[unitId];
		spawnEnemy(unitId, spawnPointIndex, health, showArrow, invulnerable);
	}

	void spawnEnemy(int unitId, int spawnPointIndex, float health, bool showArrow, bool invulnerable) {
		EnemyScript enemy = PoolHandler.Instance.getEnemy((LMC.UnitId)unitId, spawnPoints[spawnPointIndex].position);
		// Both unitId and spawnPointIndex must lie within their arrays or the lookup throws.
		float stopDistance = stopDistances[unitId];
		enemy.Invulnerable = invulnerable;
		if (enemy is EnemySoldierScript soldier) {
			soldier.onSpawn(health, stopDistance, false, null);
			// Soldiers get both onSpawn calls, the second carrying the arrow flag.
			soldier.onSpawn(showArrow);
		} else if (enemy is EnemyCommandoScript commando) {
			commando.onSpawn(health, stopDistance, false, null);
			commando.onSpawn();
		} else if (enemy is EnemyMGJeepScript mgJeep) {
			mgJeep.onMgJeepSpawn(health, stopDistance, false, null);
		} else if (enemy is EnemyRocketJeepScript rocketJeep) {
			rocketJeep.onRocketJeepSpawn(health, stopDistance, false, null);
		} else if (enemy is EnemyTankScript tank) {
			tank.onTankSpawn(health, stopDistance, false, null);
		} else if (enemy is EnemyCopterScript copter) {
			copter.onCopterSpawn(health, stopDistance, false, null);
		} else if (enemy is EnemyPlaneScript plane) {
			plane.onPlaneSpawn(health, stopDistance, false, null);
		} else if (enemy is EnemyBossScript boss) {
			boss.onBossSpawn(health, stopDistance, null);
		}
	}

	public void callLevelComplete() {
		// The event is null when nothing has subscribed, so it is checked before raising.
		if (OnLevelCompleted != null) {
			OnLevelCompleted();
		}
	}
}
