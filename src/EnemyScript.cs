/*
 * Shared enemy behaviour. onSpawn resets per-life state and rolls level-based traits: crawling,
 * throwing and rage. It then starts one movement coroutine chosen by component: a NavMeshAgent
 * chase, straight plane passes or direct copter flight. Once in range the enemy stops and
 * startFire loops attacks on the player, calling virtual hooks that subclasses override. setDamage
 * handles hit reactions, crawl and rage transitions and, on death, updates the LMC and Constants
 * counters, plays the subclass death animation, raises OnEnemyKilled and recycles after
 * recycleDelay.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour {

	/// <summary>
	/// Distance to targetTransform within which the PAB routines count the unit as escaped.
	/// </summary>
	private const float EXIT_DISTANCE_OFFSET = 5;
	/// <summary>
	/// Agent speed given to an angry zombie once it falls below half health.
	/// </summary>
	private const float ANGRY_SPEED = 2;
	public LMC.UnitId unitId;

	/// <summary>
	/// Raised once per enemy death from setDamage, after playDeathAnimation.
	/// </summary>
	public static event System.Action OnEnemyKilled;

	/// <summary>
	/// Spawn health, used as the denominator for the health bar and the half-health checks.
	/// </summary>
	private float MAX_HEALTH;

	public float fireRate;
	public float fireDamage;
	public float startDelay;
	public Canon gun;
	public float rotationSpeed;
	public float moveSpeed;

	private GameObject target;
	public float health;
	private float stopDistance;

	private Bullet hitBullet;

	private PlayerScript playerScript;
	private bool isFiring;
	private bool isAlive;

	private Transform targetTransform;
	private NavMeshAgent self;
	private float distance;

	private RaycastHit hit;

	public Transform firePosition;
	public GameObject MuzzleFlash;
	public GameObject fireComponent;
	public GameObject Head;
	public float recycleDelay;
	private Vector3 MuzzleScale;

	public AudioSource spawnSound;
	public AudioSource hitSound;
	public AudioSource attackSound;
	public AudioSource attackStoneSound;
	public AudioSource deathSound;
	public HudScript hud;

	public bool isRocket;
	private bool isInVul;

	public HealthScript healthScript;

	public bool isPlane;
	public bool isTank;
	public bool isCopter;
	public float planeFireDistance;
	public float planeReturnDistance;
	public float planeLookBackTime;
	public float movementSpeed;

	public bool isKilledByHeadShot;
	private bool isTUnit;
	public GameObject tUnitHalo;

	public ZombieAnimationHandler anim; // for new Zombie's Animation
	public Animator Anim;
	protected bool shouldCrawl;
	private bool isHit;
	private bool isCrawling;
	private bool shouldBeAngry;
	private bool isAngry;
	private bool isBaseSpeedSet;
	private float baseSpeed;

	public bool isThrower;
	public GameObject stone;

	protected Vector3 stoneTransform;
	protected GameObject parent;

	private SkullDistance skull;
	private bool isDownFirstTime;
	/// <summary>
	/// Flips sign each frame in moveToTargetSimple to nudge the object by a tiny alternating
	/// offset.
	/// </summary>
	private float offsetForShake = -1;

	/// <summary>
	/// When true, setDamage skips damage and hit reactions but still refreshes the health bar.
	/// </summary>
	public bool Invulnerable
	{
		get
		{
			return isInVul;
		}
		set
		{
			isInVul = value;
		}
	}

	public void onSpawn(float pHealth, float pStopDistamce,bool pTUnit,Transform exitTransform)
	{ 
		isHit = false;
		isCrawling = false;
		isDownFirstTime = false;
		shouldBeAngry = false;
		isAngry = false;
		Methods.playSound (spawnSound);
		// Range(0,100) returns 0..99, so "< 20" is a 20% chance.
		shouldCrawl = (UnityEngine.Random.Range (0, 100) < 20) ? true : false;

		if(PreferenceManager.getLevelNumber()>=4){
			// totalThrowers rises for every spawn at level 4 or later, before the roll. As a
			// result, on level 4 only the first such spawn can keep a thrower roll, and on level 5
			// only the first two.
			Constants.totalThrowers++;
			isThrower = (UnityEngine.Random.Range (0, 100) < Constants.getThrowerProbability()) ? true : false;
			if(PreferenceManager.getLevelNumber ()==4 &&Constants.totalThrowers>1){
				isThrower=false;
			}
			if(PreferenceManager.getLevelNumber ()==5 &&Constants.totalThrowers>2){
				isThrower=false;
			}

			if(PreferenceManager.getLevelNumber()==4 && Constants.totalThrowers==0 && Constants.totalSpawn>2){
				isThrower=true;
			}
		}
		if(PreferenceManager.getLevelNumber()>=5){
			shouldBeAngry = (UnityEngine.Random.Range (0, 100) < 20) ? true : false;
		}
		setColliderStanding ();
		Constants.UNITS_IN_SCENE++;
		Constants.totalSpawn++;

		healthScript = gameObject.GetComponent<HealthScript> ();

		// Current and max health both take the spawn value, so the bar starts full.
		MAX_HEALTH = health = pHealth;

		//For Thrower: the stop distance is increased here
		if(isThrower){
			// Throwers stop 2 units farther out than the given distance.
			stopDistance = pStopDistamce+2;
			stone.SetActive(true);
		}else{
			stopDistance=pStopDistamce;
			stone.SetActive(false);
		}

		isAlive = true;
		isFiring = false;
		gameObject.collider.enabled = true;
		isTUnit = pTUnit;
		if (isTUnit) {
			if(tUnitHalo != null){
				tUnitHalo.SetActive(true);
			}
		}

		if(Head != null)
			Head.SetActive (true);
		hud = GameObject.FindGameObjectWithTag ("Hud").GetComponent<HudScript>();

		// These lookups run only on the first spawn of a pooled object. self stays set across
		// recycles, so later spawns reuse the cached agent, target and muzzle scale.
		if (self == null)
		{
			self = gameObject.GetComponent<NavMeshAgent>();
			// In PointAtoB missions target stays unset here, so moveToTargetNavMesh does nothing
			// for this unit.
			if(Constants.currentMissionType != Constants.MissionType.PointAtoB)
			{
				target = GameObject.FindGameObjectWithTag("Player");
				targetTransform =target.transform;
			}
			playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();

			if(MuzzleFlash != null)
			{
				MuzzleScale = MuzzleFlash.transform.localScale;
			}
		}

		if (self != null) 
		{
			// baseSpeed is captured once from the agent, so a previous life's ANGRY_SPEED is
			// undone on respawn.
			if(!isBaseSpeedSet)
			{
				baseSpeed = self.speed;
				isBaseSpeedSet = true;
			}
			self.speed = baseSpeed;
			self.enabled = true;
			self.stoppingDistance = stopDistance;
			// Movement routines are started by name because stopMovement stops them by the same
			// string.
			StartCoroutine ("moveToTargetNavMesh");
		}
		else if (isPlane) 
		{
			StartCoroutine("planeStraightRoutine");
		}
		else if(isCopter)
		{
			StartCoroutine("moveToTargetSimple");
		}
		// The bar stays hidden until the first hit, when setHealthBar enables it.
		healthScript.enabled = false;
		skull = hud.unitDirection.showSkull (playerScript.controlScript.transform, transform, healthScript.renderObject.renderer);
	}

	IEnumerator hitOverRoutine()
	{
		// The first recovery after falling to crawl waits 0.4 s. Later hits wait 0.1 s while
		// crawling or 0.7 s standing before resuming shamble, crawl or idle.
		if (isDownFirstTime) {
			isDownFirstTime = false;
			yield return new WaitForSeconds (0.4f);
		} else {
			yield return new WaitForSeconds ((isCrawling) ? 0.1f : 0.7f);
		}

		if (isAlive) {
			if (!isFiring) {
				if (!isCrawling) {
				if (anim != null)
					anim.playAnimation (ZombieAnimationHandler.AnimState.Shamble);
				} else {
					if (anim != null)
						anim.playAnimation (ZombieAnimationHandler.AnimState.Crawl);
				}
			} else {
				if (anim != null)
					anim.playAnimation (ZombieAnimationHandler.AnimState.Idle);
			}
		}
		// Clearing isHit lets moveToTargetNavMesh set destinations again.
		isHit = false;
	}

	IEnumerator moveToTargetNavMesh()
	{
		while (true) {
            
			yield return new WaitForEndOfFrame ();
			if (target != null) {
                
				if (!playerScript.isPlayerDead () && !Constants.hasGameplayStopped) {
					
					{
						distance = Vector3.Distance (targetTransform.position, transform.position);
						
						// Firing starts within stopDistance plus 0.5. With stopDistance 3, an
						// enemy at 3.6 keeps chasing and one at 3.4 starts attacking.
						if (distance - 0.5f > stopDistance) {
							if (gameObject.activeSelf) {

								if (isHit) {
									// While a hit reaction plays, the agent is halted and the
									// destination isn't refreshed.
									self.Stop(true);
								} else {
									self.destination = targetTransform.position;
								}
							}
						} else if (!isFiring) {
							
							// Tanks keep their current facing when they start firing.
							if (!isTank){
								
								transform.LookAt (targetTransform.position);
								
							}
							startFiring ();
						}
					}
				} else {
					// Runs every frame while the player is dead or gameplay has stopped; it only
					// clears isFiring and stops startFire.
					stopFiring ();
				}
			}
			yield return null;
		}
	}


	IEnumerator moveToTargetSimple()
	{
        
		customLookAt ();
		while (true) {
			yield return new WaitForEndOfFrame ();
			
			{
				offsetForShake *= -1;
				transform.Translate(0.000001f * offsetForShake, 0, 0);
               
				if(target != null) {
                    
					if(!playerScript.isPlayerDead() && !Constants.hasGameplayStopped) {
                      
						distance = Vector3.Distance(targetTransform.position,transform.position);

						if(distance > stopDistance) {
                          
							// Turns toward the target at rotationSpeed per second and moves
							// forward, then pins the height at 55.
							transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed * Time.deltaTime);
							transform.position += transform.forward * moveSpeed * Time.deltaTime;
                            
							transform.position = new Vector3(transform.position.x, 55.0f, transform.position.z);
						}
						else if(!isFiring){
							startFiring();
							// Once in range the flight routine stops, so copters don't resume
							// chasing if the target moves away.
							stopMovement();
						}
					} else {
						if(isFiring)
							stopFiring();
					}
				}
			}
			yield return null;
		}
	}

	IEnumerator planeStraightRoutine()
	{
		customLookAt();
		// Plane pass: fly forward, fire once within planeFireDistance, and once beyond
		// planeReturnDistance turn 180 degrees over planeLookBackTime to come back.
		float distance = Vector3.Distance(transform.position, target.transform.position);
		bool hasFired = false;

		while(true)
		{
			yield return null;
			
			transform.position += transform.forward * movementSpeed * Time.deltaTime;

			distance = Vector3.Distance(	transform.position , target.transform.position);

			if(!hasFired)
			{
				if(distance < planeFireDistance)
				{
					hasFired = true;
					if(!isFiring)
						startFiring();
				}
			}
			else
			{
				if(distance > planeReturnDistance)
				{
					LeanTween.rotateY(gameObject , transform.eulerAngles.y + 180,planeLookBackTime).setOnComplete(OnRotationComplete);
					// hasFired resets immediately, so the return check can't start a second turn
					// before the plane is back within planeFireDistance.
					hasFired = false;
				}
			}
			yield return null;
		}
	}
	
	public void OnRotationComplete()
	{
		Debug.Log("OnRotationComplete");
		customLookAt();
	}
	
	public void onThrow()
	{
		Invoke("playAnimation",0.3f);
	}
	
	void playAnimation()
	{
		stone.SetActive (true);
		// Detaching makes the move to the player's position happen in world space, unaffected by
		// the enemy's own motion.
		stone.transform.parent = null;
		LeanTween.move(stone,getTarget().transform.position,0.5f).setOnComplete(onStoneHit);
	}
	
	void onStoneHit()
	{
		LeanTween.moveLocal(stone, new Vector3(1,0,0), 0.0001f);
		stone.transform.parent = parent.transform;
		stone.SetActive (false);
	}

	void customLookAt()
	{
		transform.LookAt (target.transform.position);
		// Keeps only yaw, so the enemy never tilts toward a target above or below it.
		transform.eulerAngles = new Vector3 (0,transform.eulerAngles.y,0);
	}
	
	void stopFiring()
	{
		isFiring = false;

		StopCoroutine ("startFire");
	}

	void startFiring()
	{
		// Restores the standing collider because a crawler that reaches the player stops crawling.
		setColliderStanding();
		if (self != null)
		{
			self.Stop();
		}
		isFiring = true;
		isCrawling = false;

		OnStartingFire();
		StartCoroutine ("startFire");
	}

	void OnTriggerEnter(Collider collider)
	{
		// Triggers are matched by collider name. Outside the tutorial an airstrike clears
		// invulnerability first, so it always damages.
		if (collider.name.Equals("A_Explosion")) {
			if(PreferenceManager.getGameTutorialShowin()==false){
				Invulnerable = false;
			}
			setDamage(Constants.AIRSTRIKE_DAMAGE);
		} else if (collider.name.Equals("Mine")) {
			MineItemScript mine = collider.GetComponent<MineItemScript>();
			setDamage(mine.Damage);
			if(mine != null)
			{
				mine.onRecycle();
			}
		} else if (collider.name.Equals("P_Explosion")) {
			setDamage(Constants.LASER_DAMAGE);
		}

		// An enemy touching the exit trigger in a PointAtoB mission counts as escaped.
		if (Constants.currentMissionType == Constants.MissionType.PointAtoB) {
			if (collider.name.Equals (Constants.N_EXITTRIGGER)) {
				PABRecycle ();
			}
		}
	}
	
	void setHealthBar()
	{
		if (!isAlive) {
            return; 
        }
		// During a kill shot the bar is hidden, except on objects whose name contains "7".
		if (Constants.isKillShot && !gameObject.name.Contains("7")) 
		{
			healthScript.enabled = false; 
		} else {
			healthScript.enabled = true;
		}
		// Passes the remaining fraction; for example, 30 of 120 gives 0.25.
		healthScript.setHealth (health / MAX_HEALTH);
	}
	
	/// <summary>
	/// The death branch below runs only once because it clears isAlive, so hits on a dead enemy
	/// don't recount the kill.
	/// </summary>
	public void setDamage(float damage)
	{
		if (!Invulnerable) {
			health -= damage;
			Methods.playSound (hitSound);

			if (!shouldBeAngry) { // Angry zombie cannot fall to face, so I added this condition
				if (!isCrawling) {
					if (anim != null)
						anim.playAnimation (ZombieAnimationHandler.AnimState.Hit);
				}
				
				// Only rolled crawlers fall, only while not attacking, and only below half health.
				// With MAX_HEALTH 100, a hit leaving 49 triggers it.
				if (shouldCrawl && !isFiring && !isCrawling && health / MAX_HEALTH < 0.5f) { //halves
					isCrawling = true;
					isDownFirstTime = true;
					if (anim != null) {
						anim.playAnimation (ZombieAnimationHandler.AnimState.FallToFace);
					}
					setColliderCrawl ();
				}
			} else if (!isFiring && !isAngry && health / MAX_HEALTH < 0.5f) { //halves
				StopCoroutine("hitOverRoutine");
				//Override the movement.
				isAngry = true;
				if (anim != null) {
					anim.playAnimation (ZombieAnimationHandler.AnimState.Running);
				}
				if (self != null)
					self.speed = ANGRY_SPEED;
			}
			if (!isAngry) {
				// Restarting hitOverRoutine makes the stagger time count from the latest hit.
				if(isHit)
				{
					StopCoroutine("hitOverRoutine");
				}
				isHit = true;
				StartCoroutine ("hitOverRoutine");
			}
		}
		setHealthBar ();
		
		if (health <= 0 && isAlive)
        {
			LMC.g_enemyUnitsRemaining--;
			LMC.g_enemiesKilled++;
			Constants.UNITS_IN_SCENE--;
			// With one enemy left, the kill-shot flag is set 1.2 s later if that enemy is still
			// the last.
			if(LMC.g_enemyUnitsRemaining==1){
				StartCoroutine("setkillShot");
			}
			healthScript.enabled = false;

            if (Head != null)
				Head.SetActive (false);

			isAlive = false;
			transform .collider.enabled = false;
			stopFiring();
			stopMovement();

            if (self != null)
            {
               self.enabled = false;
            }

			float distance = Vector3.Distance (playerScript.gameObject.transform.position, gameObject.transform.position);
			// Kills from more than 35 units away show the distance-shot notice.
			if (distance > 35) {
				hud.ShowDistanceShot ();
			}


            playDeathAnimation();

			// The T-unit check runs after the death animation and before OnEnemyKilled, the skull
			// hide and the headshot coin count.
			if (Constants.currentMissionType == Constants.MissionType.KillTUnit) {
				OnTUnitDeath ();
			}
            if (OnEnemyKilled != null)
            {
                OnEnemyKilled();
            }
			skull.gameObject.SetActive (false);
			if (isKilledByHeadShot) {
				Constants.totalCoinsByHeadShots++;
				isKilledByHeadShot = false;
			}
            StartCoroutine("recycleSelf");
		}
	}
	
	/// <summary>
	/// Stops the chase routine that matches the movement type: NavMesh if an agent exists,
	/// otherwise simple flight.
	/// </summary>
	void stopMovement()
	{
		if (self != null) {
			StopCoroutine("moveToTargetNavMesh");
		} else {
			StopCoroutine("moveToTargetSimple");
		}
	}
	
	IEnumerator recycleSelf()
	{
		yield return new WaitForSeconds(recycleDelay);
        this.Recycle();
	}
	
	public virtual void playDeathAnimation()
	{
		Methods.playSound (deathSound);
		PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_EMPTY_SHELLS");
	}

	IEnumerator setkillShot()
	{
		yield return new WaitForSeconds (1.2f);
		if (LMC.g_enemyUnitsRemaining == 1) {
			Constants.isKillShot = true;
		}
	}

	/// <summary>
	/// Attack round: after startDelay, each round calls OnGunFired, waits 0.1 s, plays the attack
	/// or stone sound, damages the player, waits 0.6 s for OnAttackDone, then waits fireRate. With
	/// fireRate 1 a round lasts 1.7 s.
	/// </summary>
	IEnumerator startFire()
	{
		yield return new WaitForSeconds(startDelay);

		while (!playerScript.isPlayerDead()) {
            
			OnGunFired();

			yield return new WaitForSeconds(0.1f);
			if(!isThrower){
				Methods.playSound(attackSound);
				}
				else if(isThrower){
				Methods.playSound(attackStoneSound);
				}
                  
			playerScript.CalculateEnemyDirection (transform);
			playerScript.setDamage (fireDamage,unitId,isThrower);
			
			yield return new WaitForSeconds(0.6f);
			OnAttackDone();
			yield return new WaitForSeconds(fireRate);
		}
	}

	public virtual void OnGunFired() {}
	public virtual void OnAttackDone() {}
	public virtual void OnStartingFire() {}

	void animateMuzzle()
	{
		MuzzleFlash.SetActive (true);
		MuzzleFlash.transform.localScale = MuzzleScale;
		LeanTween.scale (MuzzleFlash, Vector3.zero, 0.1f).setOnComplete (onMuzzleComplete);
	}

	void onMuzzleComplete()
	{
		MuzzleFlash.SetActive (false);
	}

	public GameObject getTarget()
	{
		return target;
	}

	public void OnTUnitDeath()
	{
		if (Constants.hasGameplayStopped) {
			return;
		}

		// Counts kills of the mission's target unit type; reaching Total_UnitToKill stops gameplay
		// and completes the level.
		if ((int)this.unitId == Constants.UnitToKill_Id) {
			Constants.UnitToKill_Count++;
			if(tUnitHalo != null){
				tUnitHalo.SetActive(false);
			}
            if (Constants.UnitToKill_Count == Constants.Total_UnitToKill)
            {
				Constants.hasGameplayStopped = true;
				hud.switchHandler.OnLevelComplete();
			}
		}
	}

	IEnumerator PABmoveToTargetNavMesh()
	{
		float distance = Vector3.Distance (transform.position, targetTransform.position);
		
		while (!playerScript.isPlayerDead() && isAlive && !Constants.hasGameplayStopped) {
			
			yield return new WaitForEndOfFrame ();
			self.destination = targetTransform.position;
			// The escape check uses the distance measured on the previous pass, so escape is
			// detected one frame after reaching the exit.
			if (distance <= EXIT_DISTANCE_OFFSET) {
				PABRecycle();
			}
			distance = Vector3.Distance (transform.position, targetTransform.position);
			yield return null;
		}
		self.Stop();
	}
	
	IEnumerator PABmoveToTargetSimple()
	{
		float distance = Vector3.Distance (transform.position, targetTransform.position);
		
		while(!playerScript.isPlayerDead() && isAlive && !Constants.hasGameplayStopped) {
			
			yield return new WaitForEndOfFrame ();
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetTransform.position - transform.position), rotationSpeed * Time.deltaTime);
			transform.position += transform.forward * moveSpeed * Time.deltaTime;

			if (distance <= EXIT_DISTANCE_OFFSET) {
				PABRecycle();
			}
			distance = Vector3.Distance (transform.position, targetTransform.position);
			yield return null;
		}
	}

	private void PABRecycle()
	{
		Constants.PAB_CurrentEscapeCount++;
		// Once enough units escape, gameplay stops and the game-over screen is shown.
		if (Constants.PAB_CurrentEscapeCount >= Constants.PAB_UnitToEscape) {
			Constants.hasGameplayStopped = true;
			hud.gameOver();
		}
        this.Recycle();
	}

	private void setColliderCrawl()
	{
		CapsuleCollider collider = (CapsuleCollider)gameObject.collider;
		Vector3 center = collider.center;
		collider.center = new Vector3(center.x,0,center.y);
	}
	private void setColliderStanding()
	{
		CapsuleCollider collider = (CapsuleCollider)gameObject.collider;
		// The standing center is set to the fixed height 0.81 rather than restored from a saved
		// value.
		collider.center = new Vector3(0,0.81f,0);
	}

}
