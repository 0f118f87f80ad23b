/*
 * Boss enemy built on EnemyScript. onBossSpawn runs the shared spawn as a non-target unit and
 * shows the intact model. Its first gunfire ever announces the unit on the HUD. Death swaps the
 * model for a blast object, adds to the kill counters and bonus, logs analytics events and ends
 * the level five seconds later through lvlComplete.
 */
using UnityEngine;

public class EnemyBossScript : EnemyScript
{
	private const float animZ = 1;
	private const float speed = 200;
	public ParticleSystem particles;
	public GameObject blastAnimObject;
	public GameObject model;
	public AudioSource fireSound;

	public void onBossSpawn(float pHealth, float pStopDistace, Transform exitTransform)
	{
		onSpawn (pHealth, pStopDistace, false, exitTransform);
		Methods.playParticles (particles, false);
		blastAnimObject.SetActive (false);
		model.SetActive (true);
	}

	public override void OnGunFired()
	{
		base.OnGunFired();
		// The preference flag limits the new-unit popup to the first time this unit fires.
		if (!PreferenceManager.IsEnemey7) {
			PreferenceManager.IsEnemey7 = true;
			print ("For 1st Time"+this.gameObject.name);
			HudScript hud=Methods.getHud();
			Constants.NEW_UNIT_NAME="Enemy Boss Tank";
			hud.onNewUnitSpawn ();
		}
	}

	void lvlComplete()
	{
		// Uses the hud field that the base onSpawn fills, so this only works on a spawned boss.
		hud.player.hideGuns ();
		hud.resetPowers ();
		hud.lvlComplete ();
	}

	public override void OnStartingFire() {
	}

	public override void playDeathAnimation()
	{
		base.playDeathAnimation ();
		Constants.total_kill++;
		if(PreferenceManager.getGameTutorialShowin()){
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Enemy"+Constants.total_kill.ToString() );
		}
		Methods.playParticles (particles, true);
		model.SetActive (false);
		blastAnimObject.SetActive (true);
		// Adds a random bonus from Methods.getRandomNumber with bounds 26 and 29, larger than the
		// commando's 5 and 7 bounds.
		Constants.killBonus += Methods.getRandomNumber (26, 29);
		GA.API.Design.NewEvent ("Level"+PreferenceManager.getLevelNumber().ToString()+":BossKiled");
		// The five-second delay lets the blast and particles play before the level-complete
		// screen.
		Invoke ("lvlComplete", 5f);
	}
}
