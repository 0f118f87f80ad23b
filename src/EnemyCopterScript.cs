/*
 * Helicopter enemy. On reaching firing range it starts a looping back-and-forth slide along Z. On
 * death it spins three full turns while dropping 10 units over three seconds, with the death sound
 * and particles following two seconds in. Spawning turns the emitter off, so particles appear only
 * at the crash.
 */
using UnityEngine;
using System.Collections;

public class EnemyCopterScript : EnemyScript {

    private const float speed = 5;
	public ParticleEmitter particles;

	public override void playDeathAnimation()
	{
		PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_DRONE_DOWN");
		Constants.killBonus += Methods.getRandomNumber (21, 24);
		Constants.kill_count_copter++;

		StopCoroutine ("rotateAroundPlayer");
		// 1080 degrees is three full turns over the same 3 seconds as the drop.
		LeanTween.rotateY (gameObject, 1080, 3);
		LeanTween.moveY (gameObject, -10, 3);
		// showParticles waits 2 s of the 3 s fall before the sound and particles start.
		StartCoroutine ("showParticles");
		Invoke ("crashSound", 2);
		Constants.total_kill++;
		if(PreferenceManager.getGameTutorialShowin()){
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Enemy"+Constants.total_kill.ToString() );
		}
	}

	IEnumerator showParticles()
	{
		yield return new WaitForSeconds (2);
		Methods.playSound (deathSound);
		particles.emit = true;
	}

	public override void OnStartingFire()
	{
		// The target is the current world Z plus 20 but is applied as a local Z. After a 2 s
		// delay, each 8 s tween loops back and forth.
		LeanTween.moveLocalZ (gameObject,transform.position.z + 20,8).setLoopPingPong().setDelay(2);
		if (!PreferenceManager.IsEnemey4) {
			PreferenceManager.IsEnemey4 = true;
			print ("For 1st Time"+this.gameObject.name);
			HudScript hud=Methods.getHud();
			Constants.NEW_UNIT_NAME="Enemy Heli copter";
			hud.onNewUnitSpawn ();
		}
	}
	
	IEnumerator rotateAroundPlayer()
	{
		while (true) {
			// speed is degrees per second around the world up axis through the target, so at 5 one
			// full orbit takes 72 s.
			transform.RotateAround (getTarget ().transform.position, Vector3.up, speed * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}
	}

	public void onCopterSpawn(float pHealth, float pStopDistace,bool isTUnit, Transform exitTransform)
	{
		onSpawn (pHealth, pStopDistace,isTUnit,exitTransform);
		// Cleared on every spawn because a pooled copter keeps emitting from its previous crash
		// otherwise.
		particles.emit = false;
	}
}
