/*
 * Tank enemy. OnStartingFire starts a coroutine that keeps turning the turret toward getTarget.
 * OnGunFired plays a recoil: the barrel is stretched and the tank is pushed 0.1 back along its
 * forward axis, then both are tweened back. On death the body and turret are swapped for a blast
 * object, an achievement is unlocked through PlayServicesManager, and the shared kill statistics
 * are updated. onTankSpawn restores the intact look.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class EnemyTankScript : EnemyScript {
	
	private const float animZ = 1;
	private const float speed = 200;

	public GameObject tankBarrel;
	public GameObject tankTop;
	public GameObject body;
	public ParticleSystem particles;

	public GameObject blastAnimObject;

	public AudioSource fireSound;

	private Vector3 barrelBaseScale;
	private Vector3 basePosition;
	
	public void onTankSpawn(float pHealth, float pStopDistace, bool isTUnit, Transform exitTransform) {
		onSpawn(pHealth, pStopDistace, isTUnit, exitTransform);
		Methods.playParticles (particles, false);
		body.SetActive (true);
		tankTop.SetActive (true);
		blastAnimObject.SetActive (false);
	}

	public override void OnGunFired() {
		base.OnGunFired();
		Methods.playSound (fireSound);
		barrelBaseScale = this.tankBarrel.transform.localScale;
		basePosition = this.transform.position;
		// Doubles local X, halves Y and sets Z to 1; for example, a barrel at (1, 1, 1) becomes
		// (2, 0.5, 1). The barrel scale recovers over 0.3 s, while the body returns to
		// basePosition over 1 s.
		this.tankBarrel.transform.localScale = new Vector3 (barrelBaseScale.x * 2, barrelBaseScale.y / 2, 1);
		this.transform.position = this.basePosition - this.transform.forward * 0.1f;
		LeanTween.scale (this.tankBarrel, barrelBaseScale, 0.3f);
		LeanTween.move (this.gameObject , basePosition, 1);
	}

	public override void OnStartingFire() {
		StartCoroutine ("moveTankHead");
		// PreferenceManager.IsEnemey5 makes the HUD announcement happen only the first time any
		// tank starts firing.
		if (!PreferenceManager.IsEnemey5) {
			PreferenceManager.IsEnemey5 = true;
			Debug.Log ("For 1st Time" + this.gameObject.name);
			HudScript hud = Methods.getHud ();
			Constants.NEW_UNIT_NAME = "Enemy Tank";
			hud.onNewUnitSpawn ();
		}
	}

	/// <summary>
	/// Loops until the coroutine is stopped or the object is disabled. Each frame it turns the
	/// turret toward the target by at most speed * deltaTime, which is 200 degrees per second.
	/// </summary>
	private IEnumerator moveTankHead() {
		while(true) {
			yield return new WaitForEndOfFrame();
			Quaternion q = Quaternion.LookRotation(getTarget().transform.position - tankTop.transform.position);
			tankTop.transform.rotation = Quaternion.RotateTowards(tankTop.transform.rotation, q, speed * Time.deltaTime);
			yield return null;
		}
	}

	public override void playDeathAnimation() {
		base.playDeathAnimation ();
		Methods.playParticles (particles, true);
		body.SetActive (false);
		tankTop.SetActive (false);
		blastAnimObject.SetActive (true);
		PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_PLACEHOLDER");
		Constants.killBonus = Constants.killBonus + Methods.getRandomNumber (25, 28);
		Constants.kill_count_tank += 1;
		Constants.total_kill++;
		if ((PreferenceManager.getGameTutorialShowin())) {
			GAManager.Instance.LogDesignEvent ("Level" + PreferenceManager.getLevelNumber ().ToString () + ":Enemy" + Constants.total_kill.ToString ());
		}
	}

}
