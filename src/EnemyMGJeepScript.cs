/*
 * Runs a walking enemy's spawn, attack and death on top of EnemyScript by switching
 * ZombieAnimationHandler states. onMgJeepSpawn starts walking before the shared onSpawn setup.
 * OnStartingFire idles and caches the stone's position and parent. OnGunFired plays the attack and
 * throws only for throwers, and OnAttackDone returns to idle. Death adds to the kill counters and
 * bonus held in static Constants fields that the other enemy scripts also update.
 */
using UnityEngine;

public class EnemyMGJeepScript : EnemyScript
{
    private AnimationClip clip;
    public GameObject gunObject;
    private Vector3 baseGunScale;
    public GameObject HeadArea;
    public GameObject arrow;
    public GameObject model;

    public void onMgJeepSpawn(float pHealth, float pStopDistace, bool isTUnit, Transform exitTransform)
    {
        anim.playAnimation(ZombieAnimationHandler.AnimState.Walk);
        onSpawn(pHealth, pStopDistace, isTUnit, exitTransform);
        // PreferenceManager.IsEnemey2 is a once-only flag: the first spawn sets it and fills
        // NEW_UNIT_NAME and NEW_UNIT_DIRECTION before hud.onNewUnitSpawn announces the unit.
        if (!PreferenceManager.IsEnemey2)
        {
            PreferenceManager.IsEnemey2 = true;
            Debug.Log("For 1st Time" + this.gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Fat Zombie";
            Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection(transform);
            hud.onNewUnitSpawn();
        }
    }

    public override void OnStartingFire()
    {
        anim.playAnimation(ZombieAnimationHandler.AnimState.Idle);
        stoneTransform = stone.transform.position;
        parent = stone.transform.parent.gameObject;
    }

    public override void OnGunFired()
    {
        Debug.Log("playing attack anim");
        anim.playAnimation(ZombieAnimationHandler.AnimState.Attack);
        if (isThrower)
        {
            if (isThrower)
            {
                if (!PreferenceManager.IsThrower)
                {
                    PreferenceManager.IsThrower = true;
                    Debug.Log("For 1st Time" + this.gameObject.name);
                    HudScript hud = Methods.getHud();
                    Constants.NEW_UNIT_NAME = "Cursed Rock Thrwoer";
                    Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection(transform);
                    hud.onNewUnitSpawn();
                }
            }

            onThrow();
        }
    }

    public override void OnAttackDone()
    {
        anim.playAnimation(ZombieAnimationHandler.AnimState.Idle);
    }

    public override void playDeathAnimation()
    {
        anim.playAnimation(ZombieAnimationHandler.AnimState.Die);
        base.playDeathAnimation();
        Constants.killBonus = Constants.killBonus + Methods.getRandomNumber(5, 7);
        Constants.kill_count_Fat += 1;
        Constants.total_kill++;
        // The design event is logged only when getGameTutorialShowin is true, and its name joins
        // the level and the running kill total; for example, level 3 with the 12th kill gives
        // "Level3:Enemy12".
        if ((PreferenceManager.getGameTutorialShowin()))
        {
            GAManager.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Enemy" + Constants.total_kill.ToString());
        }
    }
}
