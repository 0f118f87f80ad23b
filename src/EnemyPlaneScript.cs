/*
 * Plane enemy built on EnemyScript. Spawning turns its particle emitter off, and the first shot
 * ever fired by this type triggers a one-time HUD announcement guarded by
 * PreferenceManager.IsEnemey6. On death the plane rises, particles are enabled and the shared kill
 * statistics are updated.
 */
using UnityEngine;

public class EnemyPlaneScript : EnemyScript
{

    private const float animZ = 1;
    private const float speed = 200;

    public ParticleEmitter particles;
    private EnemyRocketScript rocket;
    public AudioSource fireSound;

    public void onPlaneSpawn(float pHealth, float pStopDistace, bool isTUnit, Transform exitTransform)
    {
        onSpawn(pHealth, pStopDistace, isTUnit, exitTransform);
        // Emission stays off until playDeathAnimation turns it back on.
        particles.emit = false;
    }

    public override void OnGunFired()
    {
        base.OnGunFired();
        if (!PreferenceManager.IsEnemey6)
        {
            PreferenceManager.IsEnemey6 = true;
            Debug.Log("For 1st Time" + this.gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Enemy F22 Plane";
            hud.onNewUnitSpawn();
        }
    }

    public override void OnStartingFire()
    {

    }

    public override void playDeathAnimation()
    {
        base.playDeathAnimation();
        // Moves the plane's local Y to speed / 100 = 2 units over animZ = 1 second.
        LeanTween.moveLocalY(gameObject, speed / 100.0f, animZ);
        Constants.killBonus = Constants.killBonus + Methods.getRandomNumber(26, 29);
        Constants.kill_count_plane += 1;
        particles.emit = true;
        Constants.total_kill++;
        if (PreferenceManager.getGameTutorialShowin())
        {
            GAManager.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Enemy" + Constants.total_kill.ToString());
        }
    }
}
