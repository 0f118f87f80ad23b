/*
 * Checks UI panels and small animations. The new-unit notice pauses play until Yes, and the
 * level-up panel slides in and out. AnimateTweenUsingPositionArray moves with an optional delay,
 * callback and disabling. A pooled airstrike explosion shrinks and is reused, and gun recoil
 * offsets return along z. Objects come from the level scene or are built with SceneKit.
 */
using UnityEngine;
using Xunit;

public class PanelTests : GameTest
{
	static float Z(string name)
	{
		return Find(name).transform.localPosition.z;
	}

	[Fact]
	public void NewUnitNoticePausesUntilYesAndLevelUpSlidesInAndOut()
	{
		EnemySpawnManager spawner = EnemyTests.Level(3);
		GameObject panel = Find("NewUnitPanel");
		NewUnitsScript notice = panel.GetComponent<NewUnitsScript>();
		EnemyScript commando = EnemyTests.Spawn(spawner, 1);
		Vector3 at = commando.transform.position;
		Assert.True(panel.activeSelf);
		// Spawning a commando on level 3 opens the notice and sets the time scale to 0. The arrows
		// show that only the next page is available.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(notice.rightArrow.activeSelf);
		Assert.False(notice.leftArrow.activeSelf);
		Wait(1.6f);
		// In 1.6 s the notice camera reaches y 273 even at time scale 0, while the commando stays
		// where it spawned.
		Assert.Equal(273f, notice.cam.transform.localPosition.y, 2);
		Assert.Equal(at, commando.transform.position);
		Tap("NewUnitPanel", "onYes");
		// Yes restores the time scale at once. The camera then slides down to y -500 and the panel
		// hides.
		Assert.Equal(1f, Time.timeScale);
		Wait(1.6f);
		Assert.False(panel.activeSelf);
		Assert.Equal(-500f, notice.cam.transform.localPosition.y, 2);

		GameObject levelUp = Find("LevelUp");
		AnimateTweenUsingPositionArray slide = levelUp.GetComponent<AnimateTweenUsingPositionArray>();
		// 100 XP and a completed level bring up the LevelUp panel within 6 s. It reaches its first
		// target in 0.8 s.
		PreferenceManager.setPlayerXP(100);
		Get<HudScript>().lvlComplete();
		for (int i = 0; i < 60 && !levelUp.activeSelf; i++)
			Wait(0.1f);
		Assert.True(levelUp.activeSelf);
		Wait(0.8f);
		Assert.Equal(slide.positionTarget[0], levelUp.transform.localPosition);
		// OnYes must restore time scale 1 even when it was 0, then slide the panel to its second
		// target and hide it.
		Time.timeScale = 0;
		Tap("LevelUp", "OnYes");
		Assert.Equal(1f, Time.timeScale);
		Wait(0.8f);
		Assert.False(levelUp.activeSelf);
		Assert.Equal(slide.positionTarget[1], levelUp.transform.localPosition);
		NoScriptErrors();
	}

	[Fact]
	public void TweensMoveAndDisableExplosionShrinksAndRecyclesRecoilReturns()
	{
		AnimateTweenUsingPositionArray tween = SceneKit.Make<AnimateTweenUsingPositionArray>("Sliding");
		tween.positionTarget = new Vector3[] { Vector3.zero, new Vector3(0, 10, 0) };
		// The first move reaches target 1 within 0.8 s and leaves the object active.
		tween.MoveToPostion(1, false, 0);
		Wait(0.8f);
		Assert.Equal(new Vector3(0, 10, 0), tween.transform.localPosition);
		Assert.True(tween.gameObject.activeSelf);
		bool done = false;
		// With a 0.5 s delay, the move is not done at 0.8 s but is done by 1.3 s. It then calls
		// back, leaves the object at target 0 and disables it.
		tween.MoveToPostion(0, true, 0.5f, () => done = true);
		Wait(0.8f);
		Assert.False(done);
		Wait(0.5f);
		Assert.True(done);
		Assert.False(tween.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, tween.transform.localPosition);

		Load("LoadingScene");
		Explosion blast = PoolHandler.Instance.getAirstrike(new Vector3(0, 0, 500));
		Assert.Equal(Vector3.one, blast.transform.localScale);
		Wait(0.5f);
		// The explosion shrinks from scale one to about half in 0.5 s and is disabled by 1.1 s.
		// The next request returns the same object with its scale reset to one.
		Assert.InRange(blast.transform.localScale.x, 0.4f, 0.6f);
		Wait(0.6f);
		Assert.False(blast.gameObject.activeSelf);
		Assert.Same(blast, PoolHandler.Instance.getAirstrike(Vector3.zero));
		Assert.Equal(Vector3.one, blast.transform.localScale);

		GunAnimScript guns = Find("Guns").GetComponent<GunAnimScript>();
		guns.Gun1Call();
		guns.Gun2Call();
		guns.Gun4Call();
		Wait(0.13f);
		// Gun2 dips to 1.85 at 0.13 s and is back at 1.9 by 0.65 s. Gun1 returns to 0, and the
		// Guns parent ends at about -0.0712 in z.
		Assert.Equal(1.85f, Z("Gun2"), 3);
		Wait(0.22f);
		Assert.Equal(-0.0377f, Z("Gun1"), 3);
		Assert.Equal(-0.07259f, Z("Guns"), 4);
		Wait(0.3f);
		Assert.Equal(0f, Z("Gun1"), 4);
		Assert.Equal(1.9f, Z("Gun2"), 4);
		Assert.Equal(-0.07119f, Z("Guns"), 4);
		NoScriptErrors();
	}
}
