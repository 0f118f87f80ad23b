/*
 * Drives a level from the player's station through HUD button taps and direct setDamage calls,
 * advancing game time with Wait, then reads back health, the armor and health texts, barricade
 * pieces, active effect clones and the player's position. Piece, Clones and AimAtNextEnemy are
 * lookups the tests share, and each test starts with AtStation(2) and ends with NoScriptErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : LevelTest
{
	static Transform Piece(int n)
	{
		return Find("Barricade0").transform.Find("Piece" + n);
	}

	[Fact]
	public void DamageDrainsBarricadeWhileCrouchingElseArmorElseHealthAndShieldBlocksIt()
	{
		PlayerScript player = AtStation(2);
		Tap("BtnCrouch", "onCrouchPressed");
		player.setDamage(5, LMC.UnitId.Soldier, false);
		player.setDamage(10, LMC.UnitId.Soldier, false);
		Assert.Equal("20", Text("armorText"));
		Assert.Equal(100, player.getHealth());
		Wait(1.2f);
		// After 1.2 s the two hits taken while crouched show as pieces 1 and 3 hidden, while
		// pieces 2, 4 and 5 stay active.
		Assert.Equal(new[] { false, true, false, true, true }, Enumerable.Range(1, 5).Select(n => Piece(n).gameObject.activeSelf));
		player.setDamage(5, LMC.UnitId.Soldier, false);
		player.setDamage(1, LMC.UnitId.Soldier, false);
		Assert.Equal("19", Text("armorText"));
		Tap("BtnCrouch", "onCrouchPressed");
		// Standing again, 30 damage against 19 armor empties the armor, and the remaining 11 does
		// not carry over, so health stays 100.
		player.setDamage(30, LMC.UnitId.Soldier, false);
		Assert.Equal("0", Text("armorText"));
		Assert.Equal(100, player.getHealth());
		// With the last argument true, 10 damage takes health from 100 to 90 and the health text
		// follows.
		player.setDamage(10, LMC.UnitId.Soldier, true);
		Assert.Equal(90, player.getHealth());
		Assert.Equal("90", Text("healthText"));
		Tap("BtnShield", "onShieldPressed");
		player.setDamage(50, LMC.UnitId.Soldier, false);
		Assert.Equal(90, player.getHealth());
		// The shield absorbed 50 damage; after 2.1 s it no longer blocks, so 10 damage takes
		// health from 90 to 80.
		Wait(2.1f);
		player.setDamage(10, LMC.UnitId.Soldier, false);
		Assert.Equal(80, player.getHealth());
		NoScriptErrors();
	}

	// The pooled clones of that prefab (the prefab itself stays under the pool).
	static GameObject[] Clones(string name)
	{
		// Requiring activeSelf leaves out clones that have been deactivated.
		return EngineHost.Objects.Where(g => g.name == name && g.transform.parent == null && g.activeSelf).ToArray();
	}

	static EnemyScript AimAtNextEnemy()
	{
		WaitFor(() => LiveEnemy() != null, 10);
		EnemyScript enemy = LiveEnemy();
		Aim(enemy);
		return enemy;
	}

	[Fact]
	public void PowersWorkOnceUntilReset()
	{
		PlayerScript player = AtStation(2);
		EnemyScript enemy = AimAtNextEnemy();
		Tap("BtnAirstrike", "onAirstrikePressed");
		Wait(0.1f);
		Assert.Single(Clones("A_Explosion"));
		Assert.True(enemy.health <= 0);
		Wait(1);
		Assert.Empty(Clones("A_Explosion"));
		// A second airstrike tap produces no explosion, because each power fires once until
		// resetPowers is called.
		Tap("BtnAirstrike", "onAirstrikePressed");
		Wait(0.1f);
		Assert.Empty(Clones("A_Explosion"));

		enemy = AimAtNextEnemy();
		Tap("BtnLaser", "onLaserPressed");
		Wait(0.1f);
		Assert.True(enemy.health <= 0);
		Wait(1);
		Tap("BtnLaser", "onLaserPressed");
		Assert.Empty(Clones("P_Explosion"));

		Tap("BtnMines", "onMinePressed");
		Tap("BtnMines", "onMinePressed");
		// Two mine taps still leave a single active mine, about 6 units from the player, compared
		// to one decimal place.
		GameObject mine = Assert.Single(Clones("Mine"));
		Assert.Equal(6, Vector3.Distance(mine.transform.position, player.transform.position), 1);

		Tap("BtnShield", "onShieldPressed");
		Wait(1);
		Assert.True(player.shield.transform.localScale.x > 0.3f);

		player.setHealth(40);
		Tap("BtnHealthUp", "onHealthUpPressed");
		Assert.Equal(100, player.getHealth());
		Assert.Equal("100", Text("healthText"));
		player.setHealth(40);
		Tap("BtnHealthUp", "onHealthUpPressed");
		Assert.Equal(40, player.getHealth());

		Get<HudScript>().resetPowers();
		Tap("BtnHealthUp", "onHealthUpPressed");
		Assert.Equal(100, player.getHealth());
		Tap("BtnAirstrike", "onAirstrikePressed");
		Assert.Single(Clones("A_Explosion"));
		NoScriptErrors();
	}

	[Fact]
	public void StrafingStaysInsideTheMovementLimit()
	{
		PlayerScript player = AtStation(2);
		Vector3 start = player.transform.position;
		Tap("BtnLeft", "onMoveLeftDown");
		Wait(1.5f);
		Tap("BtnLeft", "onMoveLeftUp");
		Vector3 left = player.transform.position;
		Assert.InRange(start.x - left.x, 1.8f, 2f);
		Wait(0.5f);
		Assert.Equal(left.x, player.transform.position.x, 3);
		// Moving right for 3 s from the left point ends 1.8 to 2 units right of the start, the
		// same band as the left move.
		Tap("BtnRight", "onMoveRightDown");
		Wait(3);
		Tap("BtnRight", "onMoveRightUp");
		Assert.InRange(player.transform.position.x - start.x, 1.8f, 2f);
		NoScriptErrors();
	}
}
