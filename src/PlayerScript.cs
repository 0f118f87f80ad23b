/*
 * Holds the player's health, armor and barricade pools, the sideways dodge movement, and the
 * NavMeshAgent walks between positions and onto a train. Hits go through setDamage, which spends
 * barricade points while crouching, then armor, then health, and starts the death tween that ends
 * by raising OnGameOver. A move starts with moveplayer or moveplayerToTrain. After the walk,
 * updatePlayerDetails resets the pools, refreshes the gun, starts the spawner and raises the guns,
 * and that tween's completion re-enables firing and the HUD. enableShield blocks damage for a
 * limited time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour
{

    private const float SHIELD_OFFSET_TIME = 1.0f;
    private const float SHIELD_TWEEN_TIME = 2.0f;


    private const float MAX_HEALTH = 100.0f;
    private const float MAX_BARRICADE_HEALTH = 20.0f;

    /// <summary>
    /// These events are static, so handlers stay attached across player instances until removed;
    /// each is raised only after a null check.
    /// </summary>
    public static event System.Action OnShieldDisaled;
    public static event System.Action OnGameOver;

    public HudScript hudScript;
    private float shieldTime = 5.0f;

    private float health;
    private float armor;

    public bool immortal = false;


    public GameObject guns;

    public MouseLook controlScript;

    public GameObject shield;
    public GameObject HUDItems;

    public float dirNum = 0;
    public bool isHit = false;

    public AudioSource completeSound;

    private Bullet hitBullet;

    private bool isDead;
    private bool isDying;



    public Transform movTransform;
    private Vector3 startLocalPos;

    private NavMeshAgent self;

    private bool isShieldEnabled = false;

    /// <summary>
    /// Update flips this between -1 and 1 every frame to jitter the player sideways by a tiny
    /// amount.
    /// </summary>
    private float offsetForShake = -1f;

    public GameObject BloodSplat;
    public GameObject TotalUnitsDialogue;

    /// <summary>
    /// Barricade pool spent while crouching; updateStartingHealth refills it to
    /// MAX_BARRICADE_HEALTH.
    /// </summary>
    private float barricadeHealth = MAX_BARRICADE_HEALTH;
    public tk2dSprite hitSprite;
    private float hitTweenTime = 0.12f;

    private bool isHitSpriteAnimating;
    public AudioSource deathSound;
    public AudioSource heartBeatSound;

    public GameObject[] hitEffects;
    private Transform orignalParent;
    private EnemySpawnManager tempSpawner;

    /// <summary>
    /// Half-width of the sideways range; distanceCounter tracks the current offset and is kept
    /// strictly inside -movementLimit..movementLimit.
    /// </summary>
    [Range(1, 5)]
    public float movementLimit;
    private float distanceCounter;
    public float moveSpeed = 4.0f;
    private float currentMoveSpeed;

    /// <summary>
    /// Index into hitEffects for the next hit overlay; hitEffect advances it and HitFadeRoutine
    /// lowers it as each overlay fades.
    /// </summary>
    private int hitCounts;

    private BarricadeScript currentBarricade;
    public tk2dFadingScript fadeScript;
    public AudioSource footSteps;


    private GameObject oldTrain;
    private GameObject train;
    private int movecounter;
    /// <summary>
    /// isFading marks a running FadeRoutine on hitSprite, and alphaTimer is that routine's elapsed
    /// time, so zeroing alphaTimer restarts the fade from full alpha.
    /// </summary>
    private bool isFading;
    private float alphaTimer;

    public BarricadeScript Barricade
    {
        get
        {
            return currentBarricade;
        }
        set
        {
            currentBarricade = value;
        }
    }

    void Start()
    {
        Constants.isIntro = true;
        // The NavMeshAgent is cached here and is enabled only while a walk coroutine is moving the
        // player.
        self = this.GetComponent<NavMeshAgent>();
        orignalParent = transform.parent;
    }

    private void AnimateBarricade(float damagePercent)
    {
        currentBarricade.breakPiece(damagePercent);
    }

    void OnEnable()
    {
        fadeScript.startFading();
    }


    void OnDisable()
    {
    }

    private void updateStartingHealth()
    {

        health = PreferenceManager.getPlayeHealth();
        // The selected armor is 1-based, so index 0 of STATCONSTANTS.armorValue holds armor level
        // 1.
        armor = STATCONSTANTS.armorValue[PreferenceManager.getSelectedArmor() - 1];
        hudScript.updateArmor(armor);
        hudScript.updateHealth(health);
        barricadeHealth = MAX_BARRICADE_HEALTH;
    }

    public void onMovementComplete()
    {

    }

    void Update()
    {
        // Because the sign flips every frame, consecutive translations of ±0.000005 cancel out and
        // give a jitter instead of drift.
        offsetForShake *= -1;
        transform.Translate(0.000005f * offsetForShake, 0, 0);

        if (Constants.isMoveLeft)
        {
            currentMoveSpeed = moveSpeed * Time.deltaTime;
            // A step is taken only if it stays short of the limit, and the position is never
            // clamped to it. For example, with movementLimit 2, moveSpeed 4 and deltaTime 0.02,
            // one step is 0.08; from -1.95 the move to -2.03 is refused and the player does not
            // move.
            if (((distanceCounter - currentMoveSpeed) <= -movementLimit) == false)
            {

                distanceCounter -= currentMoveSpeed;
                transform.Translate(-currentMoveSpeed, 0, 0);
            }
        }

        if (Constants.isMoveRight)
        {
            currentMoveSpeed = moveSpeed * Time.deltaTime;
            if (((distanceCounter + currentMoveSpeed) >= movementLimit) == false)
            {
                distanceCounter += currentMoveSpeed;
                transform.Translate(currentMoveSpeed, 0, 0);
            }
        }
    }

    public void CalculateEnemyDirection(Transform target)
    {
        BloodSplat.SetActive(true);
        Constants.isGotHit = true;

    }

    float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0f)
        {
            return 1.0f;
        }
        else if (dir < 0.0f)
        {
            return -1.0f;
        }
        else
        {
            return 0.0f;
        }
    }

    private void missionFailAnimation()
    {
        hideGuns();
        // The rotation runs on estimated time, so it is independent of Time.timeScale. On
        // completion, gameoverFunctionality waits 3 s before gameOver sets isDead and raises
        // OnGameOver.
        LeanTween.rotate(gameObject, new Vector3(75, 0, 80), 1.5f).setOnComplete(gameoverFunctionality)
            .setUseEstimatedTime(true).setEase(LeanTweenType.linear);
    }

    private void gameoverFunctionality()
    {
        Invoke("gameOver", 3);
    }

    private void gameOver()
    {
        isDead = true;
        if (OnGameOver != null)
        {
            OnGameOver();
        }
    }

    private void loadLoadingScene()
    {
        Methods.LoadScene("LoadingScene");
    }

    void OnTriggerEnter(Collider collider)
    {
    }

    public void setDamage(float pDamage, LMC.UnitId firedUnitId, bool isTrower)
    {
        // Cleared when the barricade absorbs the hit, so the red hit sprite does not fade in for
        // barricade damage.
        bool _animateDamage = true;

        // While the shield is up, nothing happens here. When getGameTutorialShowin is false, only
        // the hit overlay appears and no points are lost.
        if (!isShieldEnabled && PreferenceManager.getGameTutorialShowin())
        {
            if (!isTrower)
            {
                hitEffect();
            }

            // Points are spent from the barricade (only while crouching and not yet broken), then
            // armor, then health. Any excess is not carried over: with 5 armor left, a 12-damage
            // hit leaves armor at 0 and health unchanged.
            if (hudScript.PlayerCrouching && barricadeHealth != 0)
            {
                barricadeHealth -= pDamage;
                if (barricadeHealth < 0)
                {
                    barricadeHealth = 0;
                }
                // Passes the remaining fraction to breakPiece; for example, 15 of 20 gives 0.75.
                AnimateBarricade(barricadeHealth / MAX_BARRICADE_HEALTH);
                _animateDamage = false;
            }

            else if (armor != 0)
            {
                armor -= pDamage;
                if (armor < 0)
                {
                    armor = 0;
                }
                hudScript.updateArmor(armor);
            }
            else
            {
                // Health is not clamped and can go below zero; the death check below uses <= 0.
                health -= pDamage;
                hudScript.updateHealth(health);
            }

            if (_animateDamage)
            {
                if (!isTrower)
                {
                    animateHitEffect();
                }
                else
                {
                    Invoke("animateHitEffect", 0.6f);
                }
            }
        }

        else if (!PreferenceManager.getGameTutorialShowin())
        {
            hitEffect();
        }

        // isDying makes the death sequence start only once even as further hits arrive; an
        // immortal player still hears the death sound but gets no fail animation.
        if (health <= 0 && !isDying)
        {
            isDying = true;
            BloodSplat.SetActive(false);
            Methods.stopSound(heartBeatSound);
            Methods.playSound(deathSound);
            if (!immortal)
            {
                missionFailAnimation();
            }
        }

        if (health < 30)
        {
            BloodSplat.SetActive(true);
            Methods.playSound(heartBeatSound);
        }

    }

    private void hitEffect()
    {
        // Cycles through the overlays by hitCounts modulo the array length; HitFadeRoutine hides
        // each overlay again after 0.5 s.
        hitEffects[hitCounts % hitEffects.Length].SetActive(true);
        StartCoroutine(HitFadeRoutine(hitEffects[hitCounts % hitEffects.Length], 0.5f));
        hitCounts++;
        if (hitCounts >= hitEffects.Length)
        {
            hitCounts = 0;
        }
    }

    private void animateHitEffect()
    {
        // A hit that lands during a fade restarts it by zeroing alphaTimer instead of starting a
        // second coroutine.
        if (!isFading)
        {
            StartCoroutine(FadeRoutine(hitSprite, 0.5f));
        }
        else
        {
            alphaTimer = 0;
        }
    }


    private void onHitStart()
    {
        isHitSpriteAnimating = true;
        hitSprite.gameObject.SetActive(true);
        StartCoroutine("hitEffectRoutine");
    }

    private IEnumerator hitEffectRoutine()
    {
        yield return new WaitForSeconds(hitTweenTime);
        hitSprite.gameObject.SetActive(false);
        isHitSpriteAnimating = false;
    }

    public bool isPlayerDead()
    {
        return isDead;
    }

    public void moveplayer(Transform moveTransForm, EnemySpawnManager spawn)
    {
        controlScript.isMovementDisabled = true;
        moveTransForm.gameObject.SetActive(true);
        StartCoroutine(moveToNewPosition(moveTransForm, spawn));
    }


    /// <summary>
    /// Three cases. After the intro with no train, the player is placed directly at the target.
    /// When arriving by train, the screen fades, the player is warped to the train point for the
    /// current moveCounter and walks to within 1.5 units. During the intro, the player walks with
    /// footsteps to within 2 units. In every case the agent is then disabled and
    /// updatePlayerDetails starts the spawner.
    /// </summary>
    private IEnumerator moveToNewPosition(Transform targetTransform, EnemySpawnManager spawner)
    {
        self.enabled = true;
        if (!Constants.isIntro)
        {

            if (!Constants.isMovingFromTrain)
            {
                transform.position = targetTransform.position;
            }
            else
            {

                fadeScript.startFading();
                // The agent is switched off around the teleport so it does not pull the player
                // back to its previous position on the navmesh.
                self.enabled = false;
                transform.position = hudScript.switchHandler.levelTrainPoistionsPositions[hudScript.switchHandler.moveCounter].transform.position;
                self.enabled = true;
                while (Vector3.Distance(targetTransform.position, transform.position) > 1.5f)
                {
                    yield return new WaitForEndOfFrame();
                    self.destination = targetTransform.position;
                    yield return null;
                }
                hudScript.switchHandler.HideStationTrain();
            }
        }
        else
        {
            Methods.playSound(footSteps);
            if (PreferenceManager.getGameTutorialShowin())
            {
                Invoke("showGunsIntro", 0.1f);
            }

            while (Vector3.Distance(targetTransform.position, transform.position) > 2)
            {
                yield return new WaitForEndOfFrame();
                self.destination = targetTransform.position;
                yield return null;
            }
            Methods.stopSound(footSteps);
        }
        self.enabled = false;
        if (PreferenceManager.getGameTutorialShowin())
        {
            Quaternion _targetRotation = Quaternion.Euler(targetTransform.eulerAngles);
            // RotateTowards is applied once by 30 * deltaTime degrees, so the player turns only a
            // small step toward the target rotation.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, _targetRotation, 30 * Time.deltaTime);
        }
        Methods.stopSound(completeSound);
        if (!PreferenceManager.getGameTutorialShowin())
        {
            Debug.Log("Show tutorial");
            controlScript.isMovementDisabled = true;
        }
        // tempSpawner must be set before updatePlayerDetails, which enables and starts it.
        tempSpawner = spawner;
        updatePlayerDetails();
    }

    public void moveplayerToTrain(Transform moveTransForm)
    {
        controlScript.isMovementDisabled = true;

        StartCoroutine(moveToTrainPosition(moveTransForm));
    }

    /// <summary>
    /// Walks to the train point, then fades, clears units in timed missions, copies the object
    /// tagged "Trains", hides the original and parents the player to the copy so the copy carries
    /// the player. The copy is tweened in X to 4.79 when moveCounter is below 2 and to 8.171465
    /// otherwise, then moved over 6 s to trainsDestinations[moveCounter].
    /// </summary>
    private IEnumerator moveToTrainPosition(Transform targetTransform)
    {
        this.self.enabled = true;
        Methods.playSound(footSteps);
        while (Vector3.Distance(targetTransform.position, transform.position) > 1.4f)
        {
            yield return new WaitForEndOfFrame();
            self.destination = targetTransform.position;
            yield return null;
        }

        fadeScript.startFading();

        if (Constants.currentMissionType == Constants.MissionType.Timed)
        {
            Constants.RecycleAllUnits();
        }

        Methods.stopSound(footSteps);
        controlScript.isMovementDisabled = false;
        this.self.enabled = false;

        this.oldTrain = GameObject.FindWithTag("Trains");
        this.train = Instantiate(this.oldTrain) as GameObject;
        transform.parent = train.transform; 
        this.oldTrain.SetActive(false);
        movecounter = hudScript.switchHandler.moveCounter;
        Debug.Log("hudScript.switchHandler.moveCounter " + hudScript.switchHandler.moveCounter);
        if (movecounter < 2)
        {
            LeanTween.moveX(train, 4.79000000f, 0.1f);
        }
        else
        {
            LeanTween.moveX(train, 8.171465f, 0.1f);
        }
        LeanTween.move(train, hudScript.switchHandler.trainsDestinations[movecounter].position, 6).setOnComplete(onTrainSetOff)
             .setEase(LeanTweenType.easeOutSine);
        Methods.stopSound(completeSound);
    }
     
    void onTrainSetOff()
    {
        // The player is unparented first so that destroying the train copy 2 s later does not also
        // destroy the player as a child.
        transform.parent = orignalParent;
        hudScript.ShowComplete();
        Invoke("DestroyTrain", 2);
    }

    void DestroyTrain()
    {
        Methods.DestroyObj(train);
    }

    private void setAngleForTutorial()
    {
        hudScript.TutorialPanel.SetActive(true);
    }


    public void updatePlayerDetails()
    {
        updateStartingHealth();
        controlScript.updateGunAndRate();
        tempSpawner.gameObject.SetActive(true);
        tempSpawner.startSpawning();
        if (PreferenceManager.getGameTutorialShowin())
        {
            Invoke("showGuns", 0.1f);
        }
    }

    public void hideGuns()
    {
        HUDItems.SetActive(false);
        // Firing control is disabled 1 s later, while the guns tilt 45 degrees down over 2 s.
        Invoke("dFire", 1f);
        LeanTween.rotateX(guns, 45, 2);
    }

    void dFire()
    {
        controlScript.disableFireControl();
    }

    public void showGunsIntro()
    {
        // Intro path: tilts the guns up over 2 s, then zeroes the look and gun angles and performs
        // the initial reload.
        LeanTween.rotateX(guns, 0, 2).setOnComplete(onInroGunDone);
        controlScript.updateGun();
    }

    private void onInroGunDone()
    {
        controlScript.transform.localEulerAngles = Vector3.zero;
        controlScript.GunParent.transform.localEulerAngles = Vector3.zero;
        controlScript.InitialReload();
    }

    public void showGuns()
    {
        
        // Raises the guns over 1 s. onShowGunComplete then updates the HUD, enables firing and,
        // when getGameTutorialShowin is true, shows the mission dialogue 0.2 s later.
        LeanTween.rotateX(guns, 0, 1).setOnComplete(onShowGunComplete);
        hudScript.aim.SetActive(true);
        if (PreferenceManager.getGameTutorialShowin() && !Constants.isMovingFromTrain)
        {
        }
        controlScript.updateGun();
    }

    public void onShowGunComplete()
    {

        hudScript.updateHUD();
        hudScript.disableEnableHudCamera();
        HUDItems.SetActive(true);
        controlScript.enableFireControl();
        controlScript.GunParent.transform.localEulerAngles = Vector3.zero;
        if (PreferenceManager.getGameTutorialShowin() && !Constants.isMovingFromTrain)
        {
          
        }

        Invoke("showMissionMessage", 0.2f);
    }

    private void showMissionMessage()
    {
        if (PreferenceManager.getGameTutorialShowin())
        {
            TotalUnitsDialogue.SetActive(true);
        }
    }

    public void enableShield()
    {
        // Calls made while the shield is active are ignored and do not extend it.
        if (isShieldEnabled == false)
        {
            isShieldEnabled = true;
            LeanTween.scale(shield, Vector3.one, SHIELD_TWEEN_TIME);
            StartCoroutine("disableShield");
            StartCoroutine("spinShield");
        }
    }

    IEnumerator spinShield()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            shield.transform.Rotate(0, 10 * Time.deltaTime, 0);
            yield return null;
        }    
    }

    IEnumerator disableShield()
    {
        // The shield lasts booster level + 1 seconds; for example, level 2 gives 3 s. It then
        // shrinks over 2 s and its spin coroutine is stopped.
        yield return new WaitForSeconds(PreferenceManager.getXpBoosterLevel() + 1);
        isShieldEnabled = false;
        LeanTween.scale(shield, Vector3.zero, SHIELD_TWEEN_TIME);
        StopCoroutine("spinShield");
        if (OnShieldDisaled != null)
        {
            OnShieldDisaled();
        }
    }

    public void setHealth(float pValue)
    {
        this.health = pValue;
    }

    public float getHealth()
    {
        return health;
    }

    private IEnumerator HitFadeRoutine(GameObject sprite, float time)
    {
        yield return new WaitForSeconds(time);
        sprite.SetActive(false);
        // Lowers the index so the next hit reuses a faded slot; it never goes below 0.
        hitCounts = Mathf.Max(0, hitCounts - 1);
    }

    /// <summary>
    /// Alpha falls linearly from 1 to 0 over pTime using the shared alphaTimer, while the starting
    /// RGB is kept; with pTime 0.5, alpha is 0.5 at 0.25 s. Afterwards the sprite is hidden and its
    /// color reset to opaque white.
    /// </summary>
    private IEnumerator FadeRoutine(tk2dSprite sprite, float pTime)
    {
        sprite.gameObject.SetActive(true);
        isFading = true;
        var startColor = sprite.color;
        float pAlpha = 0;
        float timePercent = 0.0f;
        while (timePercent < 1.0f)
        {
            alphaTimer += Time.deltaTime;
            timePercent = alphaTimer / pTime;
            pAlpha = Mathf.Lerp(1f, 0f, timePercent);
            sprite.color = new Color(startColor.r, startColor.g, startColor.b, pAlpha);
            yield return null;
        }
        alphaTimer = 0;
        sprite.gameObject.SetActive(false);
        sprite.color = new Color(1f, 1f, 1f, 1f);
        isFading = false;
    }

}
