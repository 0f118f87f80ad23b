/*
 * Soldier enemy driven by zombie animation states. Unlike the other enemy types, its spawn is an
 * onSpawn(bool) overload that only enables the head area, starts the shamble animation and
 * optionally shows an arrow; it does not pass health or stop distance to the shared setup. Firing
 * plays the attack animation only when Constants.isTutorialReady is set. Throwers announce
 * themselves once through PreferenceManager.IsThrower before calling onThrow.
 */
using UnityEngine;

public class EnemySoldierScript : EnemyScript
{
    private AnimationClip clip;
    public GameObject gunObject;
    private Vector3 baseGunScale;
    public GameObject HeadArea;
    public GameObject arrow;
    public GameObject model;

    public void onSpawn(bool pShowArrow)
    {
        HeadArea.SetActive(true);
        anim.playAnimation(ZombieAnimationHandler.AnimState.Shamble);
        // The arrow is only switched on here; it is switched off in playDeathAnimation, not when
        // pShowArrow is false.
        if (pShowArrow)
        {
            arrow.SetActive(true);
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
        if (Constants.isTutorialReady)
        {
            anim.playAnimation(ZombieAnimationHandler.AnimState.Attack);
        }
        else
        {

        }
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
        arrow.SetActive(false);
        base.playDeathAnimation();
        // HeadArea is disabled after the base death handling and comes back on with the next
        // onSpawn call.
        HeadArea.SetActive(false);
        Constants.killBonus = Constants.killBonus + Methods.getRandomNumber(5, 7);
        Constants.kill_count_male += 1;
        Constants.total_kill++;
        if ((PreferenceManager.getGameTutorialShowin()))
        {
            GAManager.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Enemy" + Constants.total_kill.ToString());
        }
    }
}
