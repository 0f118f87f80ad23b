/*
 * Zombie variant of EnemyScript driven by ZombieAnimationHandler. It walks on spawn, idles when
 * the base class starts firing, plays an attack animation on each shot and returns to idle when
 * the attack finishes. When the base spawn rolled isThrower, it also announces the thrower unit
 * once and launches the stone through onThrow. Death adds a bonus, counters and a tutorial
 * analytics event on top of the base death sound.
 */
using UnityEngine;

public class EnemyCommandoScript : EnemyScript {
	
	private AnimationClip clip;
	public GameObject gunObject;
	private Vector3 baseGunScale;
	public AudioSource fireSound;
	public GameObject HeadArea;
	public GameObject arrow;
	public GameObject model;

	/// <summary>
	/// This parameterless overload does not call the four-argument base onSpawn, which sets health
	/// and starts movement. It only starts the walk animation and shows the one-time new-unit
	/// popup.
	/// </summary>
	public void onSpawn()
	{
		anim.playAnimation (ZombieAnimationHandler.AnimState.Walk);
		if (!PreferenceManager.IsEnemey1) {
			PreferenceManager.IsEnemey1 = true;
			print ("For 1st Time"+this.gameObject.name);
            HudScript hud=Methods.getHud();
			Constants.NEW_UNIT_NAME="Female Zombie";
			Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection(this.transform);
			hud.onNewUnitSpawn ();
		}
	}
	
	public override void OnStartingFire() {
		anim.playAnimation (ZombieAnimationHandler.AnimState.Idle);
		// Saves the stone's parent before a throw; onStoneHit in EnemyScript reattaches the
		// detached stone to this parent when it lands.
		stoneTransform = stone.transform.position;
		parent =stone.transform.parent.gameObject;
	}

	public override void OnGunFired()
	{
		Methods.playSound (fireSound);
		print ("playing attack anim");
		anim.playAnimation (ZombieAnimationHandler.AnimState.Attack);
		if (isThrower) {
			if (!PreferenceManager.IsThrower) {
				PreferenceManager.IsThrower = true;
				print ("For 1st Time" + this.gameObject.name);
				HudScript hud = Methods.getHud ();
				Constants.NEW_UNIT_NAME = "Cursed Rock Thrwoer";
				Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection (this.transform);
				hud.onNewUnitSpawn ();
			}
				// onThrow delays the stone launch by 0.3 s so it leaves after the attack animation
				// has started.
				onThrow ();
		}
	}

	public override void OnAttackDone()
	{
		anim.playAnimation (ZombieAnimationHandler.AnimState.Idle);
	}
	
	public override void playDeathAnimation() 
	{
		
		// Die starts before the base call so the animation runs alongside the death sound.
		anim.playAnimation (ZombieAnimationHandler.AnimState.Die);
		base.playDeathAnimation ();
		Constants.killBonus += Methods.getRandomNumber (5, 7);
		Constants.kill_count_Female++;
		Constants.total_kill++;
		if(PreferenceManager.getGameTutorialShowin()){
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Enemy"+Constants.total_kill.ToString() );
		}
	}
}
