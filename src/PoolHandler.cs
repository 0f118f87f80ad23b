/*
 * Hands out pooled enemies, rockets, explosions and mines through ObjectPool from inspector
 * prefabs. Instance is the last PoolHandler whose Awake ran.
 */
using UnityEngine;

public class PoolHandler : MonoBehaviour
{
	public static PoolHandler Instance { get; private set; }

	public EnemyScript[] enemyPrefabs;
	public EnemyRocketScript enemyRocket;
	public Explosion airstrikeExplosion;
	public Explosion laserExplosion;
	public MineItemScript mine;

	void Awake()
	{
		Instance = this;
	}

	public EnemyScript getEnemy(LMC.UnitId id, Vector3 position)
	{
		// The UnitId value is the index into enemyPrefabs, from Soldier at 0 to Boss at 7. So the
		// array needs eight entries, in enum order.
		return ObjectPool.Spawn(enemyPrefabs[(int)id], position);
	}

	public EnemyRocketScript getEnemyRocket(Vector3 position)
	{
		return ObjectPool.Spawn(enemyRocket, position);
	}

	public Explosion getAirstrike(Vector3 position)
	{
		return ObjectPool.Spawn(airstrikeExplosion, position);
	}

	public Explosion getLaser(Vector3 position)
	{
		return ObjectPool.Spawn(laserExplosion, position);
	}

	public MineItemScript getMine(Vector3 position)
	{
		return ObjectPool.Spawn(mine, position);
	}
}
