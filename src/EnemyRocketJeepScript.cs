/*
 * Rocket jeep enemy. Each shot takes a rocket from PoolHandler at firePosition and sends it off
 * with fireDamage. On death the model is hidden and a blast object and particles are shown before
 * the shared kill statistics are updated. onRocketJeepSpawn restores the intact look, so a jeep
 * reused after death appears whole again.
 */
using UnityEngine;

public class EnemyRocketJeepScript : EnemyScript
{

    private const float animZ = 1;
    private const float speed = 200;

    public ParticleSystem particles;
    private EnemyRocketScript rocket;
    public GameObject model;

    public GameObject blastAnimObject;

    public AudioSource fireSound;

    public void onRocketJeepSpawn(float pHealth, float pStopDistace, bool isTUnit, Transform exitTransform)
    {
        onSpawn(pHealth, pStopDistace, isTUnit, exitTransform);
        blastAnimObject.SetActive(false);
        model.SetActive(true);
        Methods.playParticles(particles, false);
        particles.gameObject.SetActive(false);
    }

    public override void OnGunFired()
    {
        base.OnGunFired();
        // The field is overwritten on every shot, so it keeps only the most recently fired rocket.
        rocket = PoolHandler.Instance.getEnemyRocket(firePosition.position);
        rocket.followFire(fireDamage);

        if (!PreferenceManager.IsEnemey3)
        {
            PreferenceManager.IsEnemey3 = true;
            Debug.Log("For 1st Time" + this.gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Enemy Rocket Jeep";
            hud.onNewUnitSpawn();
        }
    }

    public override void OnStartingFire()
    {

    }

    public override void playDeathAnimation()
    {
        base.playDeathAnimation();
        Constants.total_kill++;
        if ((PreferenceManager.getGameTutorialShowin()))
        {
            GAManager.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Enemy" + Constants.total_kill.ToString());
        }
        // The particle object is activated before playParticles runs, because spawning left it
        // inactive.
        particles.gameObject.SetActive(true);
        model.SetActive(false);
        Methods.playParticles(particles, true);
        blastAnimObject.SetActive(true);
        Constants.killBonus = Constants.killBonus + Methods.getRandomNumber(17, 20);
        Constants.kill_count_rocketjeep += 1;
    }
}
