/*
 * Builds the level scene in code, object by object, as its scene file would lay it out: shared
 * managers, an enemy pool, the HUD, the player with camera and guns, four stations, store, level
 * map, result screen and tutorial. Build wires the scripts to one another by direct assignment. It
 * calls SceneKit.Fill on each script only after that script's hand-set fields are in place, since
 * Fill makes children just for fields still empty. Stations, Pool, Enemy and Blast return what
 * they build so Build can hand it on.
 */
using System;
using UnityEngine;
using TouchControlsKit.SpriteRender;

// The scene "LoadingScene": the level. Stations lie 100 m apart on x; the player walks +z to a station, and each
// station's spawn points lie 24 to 33 m out on the line 15 degrees right of +z from where the player stops there.
public static class LoadingScene
{
	/// <summary>
	/// Sizes all seven per-station arrays of the switch handler; stations sit at x = 0, 100, 200
	/// and 300.
	/// </summary>
	const int StationCount = 4;

	public static void Build()
	{
		Scenes.Managers();
		Pool();

		// The UI offset puts the HUD 1000 m below the level's world objects.
		GameObject hudGo = SceneKit.Make("Hud", null, SceneKit.UI);
		hudGo.tag = "Hud";
		HudScript hud = hudGo.AddComponent<HudScript>();
		GameObject items = SceneKit.Make("HudItems", hudGo, false);
		JoystickSpriteRenderer look = SceneKit.Make<JoystickSpriteRenderer>("LookJoystick", hudGo);

		// The player starts at z = -10, the same spot as station 0's TrainPosition marker.
		GameObject playerGo = SceneKit.Make("Player", null, new Vector3(0, 0, -10));
		playerGo.tag = "Player";
		playerGo.AddComponent<NavMeshAgent>();
		PlayerScript player = playerGo.AddComponent<PlayerScript>();
		GameObject cam = SceneKit.Make("PlayerCamera", playerGo, new Vector3(0, 0.5f, 0));
		cam.tag = "MainCamera";
		MouseLook mouseLook = cam.AddComponent<MouseLook>();
		GameObject guns = SceneKit.Make("Guns", cam);
		// There is one gun per entry of STATCONSTANTS.gunAttack; only Gun1 starts active and Gun2
		// sits 1.9 m forward. The lines below read guns[0] and guns[1], so that table needs at
		// least two entries.
		mouseLook.guns = new GameObject[STATCONSTANTS.gunAttack.Length];
		for (int i = 0; i < mouseLook.guns.Length; i++)
			mouseLook.guns[i] = SceneKit.Make("Gun" + (i + 1), guns, new Vector3(0, 0, i == 1 ? 1.9f : 0), i == 0);
		mouseLook.gunAnim = guns.AddComponent<GunAnimScript>();
		mouseLook.gunAnim.Gun1Parent = mouseLook.guns[0];
		mouseLook.gunAnim.Gun2Parent = mouseLook.guns[1];
		mouseLook.GunParent = guns;
		mouseLook.joystick = look;
		mouseLook.hud = hud;
		// Runs after every hand-set field so Fill leaves those references alone.
		SceneKit.Fill(mouseLook);

		player.hudScript = hud;
		player.guns = guns;
		player.controlScript = mouseLook;
		player.HUDItems = items;
		player.movementLimit = 2;
		player.shield = SceneKit.Make("Shield", playerGo);
		// The shield starts at zero scale, so it has no visible size until something scales it up.
		player.shield.transform.localScale = Vector3.zero;
		player.hitEffects = new GameObject[6];
		for (int i = 0; i < 6; i++)
			player.hitEffects[i] = SceneKit.Make("HitEffect" + (i + 1), playerGo, false);
		player.TotalUnitsDialogue = SceneKit.Make("TotalUnitsDialogue", hudGo, false);
		// BloodSplat and hitSprite are created inactive.
		SceneKit.Fill(player, "BloodSplat hitSprite");

		GameObject[] buttons = new GameObject[9];
		string[] names = { "BtnFire", "BtnCrouch", "BtnAirstrike", "BtnShield", "BtnMines", "BtnLaser", "BtnHealthUp", "BtnLeft", "BtnRight" };
		// Fire and crouch (i = 0 and 1) send taps to the camera, which carries MouseLook; the
		// other seven send them to the HUD object. All nine sit under the inactive HudItems.
		for (int i = 0; i < names.Length; i++)
			buttons[i] = SceneKit.Button(names[i], items, i < 2 ? cam : hudGo);

		GameObject dirGo = SceneKit.Make("UnitDirection", hudGo);
		UnitDirectionHandler direction = dirGo.AddComponent<UnitDirectionHandler>();
		// Three skull markers, each pointed at the same HudItems object.
		direction.skulls = new SkullDistance[3];
		for (int i = 0; i < 3; i++)
		{
			direction.skulls[i] = SceneKit.Make<SkullDistance>("Skull" + (i + 1), dirGo, false);
			direction.skulls[i].HudItems = items;
			SceneKit.Fill(direction.skulls[i]);
		}
		hud.unitDirection = direction;
		hud.newUnitPanel = SceneKit.Make<NewUnitsScript>("NewUnitPanel", hudGo, false);
		SceneKit.Fill(hud.newUnitPanel, "leftArrow rightArrow");
		hud.hudItems = items;
		hud.player = player;

		// The handler keeps both player and hud, so they are passed in.
		LevelSwitchHandler switcher = Stations(player, hud);
		hud.switchHandler = switcher;

		TopBarScript bar = Scenes.TopBar(false);
		StoreScript store = Scenes.Store(bar, hud);
		hud.store = store;

		GameObject resultGo = SceneKit.Make("LevelCompleteFail", null, SceneKit.UI, false);
		LevelCompleteFailScript result = resultGo.AddComponent<LevelCompleteFailScript>();
		LevelSelection map = Scenes.LevelMap(bar, store, resultGo);
		bar.levelComplete = result;
		SceneKit.Fill(bar);
		hud.levelCompleteFail = resultGo;
		SceneKit.Fill(hud, "aim TutorialPanel distanceShotLabel hudCamera");
		result.hud = hud;
		result.player = player;
		result.topBar = bar;
		result.LevelMap = map.gameObject;
		result.rateUs = SceneKit.Make<RateUsScript>("RateUs", resultGo, false);
		result.levelUpScreen = SceneKit.Make("LevelUp", resultGo, false);
		result.levelUpScreen.AddComponent<LevelUpScript>();
		// Tween stores the current local position (zero) as index 0 and 1000 m up as index 1, so
		// moving to index 1 starts the level-up screen off screen.
		result.levelUpScreen.transform.localPosition = SceneKit.Tween(result.levelUpScreen).positionTarget[1];
		result.btnRetry = SceneKit.Button("BtnRetry", resultGo, resultGo, false);
		result.RetryButton = SceneKit.Tween(result.btnRetry);
		result.btnContinue = SceneKit.Button("BtnNext", resultGo, resultGo);
		result.NextButton = SceneKit.Tween(result.btnContinue);
		// Five enemy stat rows, each with its own two-point tween.
		result.EnemiesStats = new AnimateTweenUsingPositionArray[5];
		for (int i = 0; i < 5; i++)
			result.EnemiesStats[i] = SceneKit.Tween(SceneKit.Make("EnemyStat" + (i + 1), resultGo));
		SceneKit.Fill(result, "winMedal failMedal FailText");

		GameObject tutorialGo = SceneKit.Make("Tutorial", null, SceneKit.UI);
		TutorialScript tutorial = tutorialGo.AddComponent<TutorialScript>();
		tutorial.player = player;
		tutorial.hud = hud;
		// The tutorial always uses station 0's spawn manager.
		tutorial.spawnManager = switcher.levelSpawnManagers[0];
		tutorial.moveJs = look;
		// Indices follow the names array: 0 fire, 1 crouch, 2 airstrike, 3 shield, 4 mines, 5
		// laser, 6 health up. Left and right (7 and 8) are not handed to the tutorial.
		tutorial.btnFire = buttons[0];
		tutorial.courchBtn = buttons[1];
		tutorial.btnAirstrike = buttons[2];
		tutorial.btnInVul = buttons[3];
		tutorial.btnMines = buttons[4];
		tutorial.btnLaser = buttons[5];
		tutorial.btnHealthUp = buttons[6];
		tutorial.IntroText = SceneKit.Text("IntroText", tutorialGo, "").gameObject;
		tutorial.IntroText.SetActive(false);
		// An inactive parent at z = 6 holds the civilians. From i * 8 - 4 and i * 30 - 15, they
		// stand at x = -4 and 4 and their targets at x = -15 and 15.
		GameObject prefabs = SceneKit.Make("CivilianPrefabs", null, new Vector3(0, 0, 6), false);
		tutorial.civilians = new GameObject[2];
		tutorial.civiliansTargets = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			tutorial.civilians[i] = SceneKit.Make("Civilian", prefabs, new Vector3(i * 8 - 4, 0, 0));
			tutorial.civilians[i].AddComponent<NavMeshAgent>().speed = 1;
			tutorial.civilians[i].AddComponent<Civilians>();
			tutorial.civiliansTargets[i] = SceneKit.Make("CivilianTarget" + (i + 1), prefabs, new Vector3(i * 30 - 15, 0, 0)).transform;
		}
		switcher.tutorial = tutorial;
		// Fill creates these dialog and arrow children, and every listed one starts inactive.
		SceneKit.Fill(tutorial, "bg welcomeDialog moveDialog fireDialogue airstrikeDialog crouchDialogue crouchUpDialogue tutorialCompleteDialog instructionDialogue airstrikeArrow crouchArrow instructionArrow FireArrow moveLeftDialog trainZombie");
		// Read only after Fill; before it these fields are null, and the continue buttons would be
		// made at the scene root.
		GameObject[] dialogs = { tutorial.welcomeDialog, tutorial.moveDialog, tutorial.fireDialogue, tutorial.moveLeftDialog, tutorial.airstrikeDialog, tutorial.crouchDialogue, tutorial.crouchUpDialogue, tutorial.tutorialCompleteDialog };
		string[] continues = { "WelcomeContinue", "MoveContinue", "FireContinue", "MoveLeftContinue", "AirstrikeContinue", "CrouchContinue", "CrouchUpContinue", "TutorialContinue" };
		// Each continue button sits inside its dialog and sends its taps to the tutorial object.
		for (int i = 0; i < dialogs.Length; i++)
			SceneKit.Button(continues[i], dialogs[i], tutorialGo);
	}

	static LevelSwitchHandler Stations(PlayerScript player, HudScript hud)
	{
		GameObject go = SceneKit.Make("LevelSwitchHandler");
		LevelSwitchHandler switcher = go.AddComponent<LevelSwitchHandler>();
		switcher.levelStartingPositions = new Transform[StationCount];
		switcher.levelTrainPoistionsPositions = new Transform[StationCount];
		switcher.levelSpawnManagers = new EnemySpawnManager[StationCount];
		switcher.Barricade = new BarricadeScript[StationCount];
		switcher.trains = new GameObject[StationCount];
		switcher.trainsDestinations = new Transform[StationCount];
		switcher.StationTrains = new GameObject[StationCount];
		// A unit vector 15 degrees right of +z: (sin 15°, 0, cos 15°) ≈ (0.259, 0, 0.966).
		Vector3 aimLine = new Vector3((float)Math.Sin(Math.PI / 12), 0, (float)Math.Cos(Math.PI / 12));
		for (int i = 0; i < StationCount; i++)
		{
			Vector3 station = new Vector3(100 * i, 0, 0);
			// StartPosition marks the station itself and TrainPosition 10 m back along z; both are
			// inactive markers.
			switcher.levelStartingPositions[i] = SceneKit.Make("StartPosition" + i, go, station, false).transform;
			switcher.levelTrainPoistionsPositions[i] = SceneKit.Make("TrainPosition" + i, go, station + new Vector3(0, 0, -10), false).transform;
			GameObject spawnGo = SceneKit.Make("SpawnManager" + i, go, station, false);
			spawnGo.tag = "SpawnManager";
			EnemySpawnManager spawner = spawnGo.AddComponent<EnemySpawnManager>();
			spawner.spawnPoints = new Transform[4];
			// Positions are local to the spawn manager at the station: (0, 0, -2) plus aimLine
			// times 24, 27, 30 and 33. For example j = 3 gives about (8.5, 0, 29.9).
			for (int j = 0; j < 4; j++)
				spawner.spawnPoints[j] = SceneKit.Make("SpawnPoint" + j, spawnGo, new Vector3(0, 0, -2) + aimLine * (24 + 3 * j)).transform;
			switcher.levelSpawnManagers[i] = spawner;

			GameObject barricade = SceneKit.Make("Barricade" + i, go, station + new Vector3(0, 0, 1), false);
			BarricadeScript barricadeScript = barricade.AddComponent<BarricadeScript>();
			barricadeScript.pieces = new BarricadePiece[5];
			// Five pieces at x = -2 to 2 and 0.5 m up, kinematic so physics does not move them.
			for (int j = 0; j < 5; j++)
			{
				GameObject piece = SceneKit.Make("Piece" + (j + 1), barricade, new Vector3(j - 2, 0.5f, 0));
				piece.AddComponent<Rigidbody>().isKinematic = true;
				barricadeScript.pieces[j] = piece.AddComponent<BarricadePiece>();
			}
			switcher.Barricade[i] = barricadeScript;

			// Each train starts 20 m along +x and 12 m back. Its destination and the station train
			// stand 5 m along +x at the same z, and of the three only the destination is active.
			switcher.trains[i] = SceneKit.Make("Train" + i, go, station + new Vector3(20, 0, -12), false);
			switcher.trains[i].tag = "Trains";
			switcher.trainsDestinations[i] = SceneKit.Make("TrainDestination" + i, go, station + new Vector3(5, 0, -12)).transform;
			switcher.StationTrains[i] = SceneKit.Make("StationTrain" + i, go, station + new Vector3(5, 0, -12), false);
		}
		switcher.player = player;
		switcher.hud = hud;
		// bloodPlanes is created inactive.
		SceneKit.Fill(switcher, "bloodPlanes");
		return switcher;
	}

	static PoolHandler Pool()
	{
		GameObject go = SceneKit.Make("Pool");
		PoolHandler pool = go.AddComponent<PoolHandler>();
		// Speed 0 gives copter and plane no NavMeshAgent.
		EnemyCopterScript copter = Enemy<EnemyCopterScript>(go, LMC.UnitId.Copter, 0, false);
		copter.isCopter = true;
		EnemyPlaneScript plane = Enemy<EnemyPlaneScript>(go, LMC.UnitId.Plane, 0, false);
		plane.isPlane = true;
		plane.movementSpeed = 15;
		plane.planeFireDistance = 40;
		plane.planeReturnDistance = 80;
		plane.planeLookBackTime = 2;
		EnemyTankScript tank = Enemy<EnemyTankScript>(go, LMC.UnitId.Tank, 2, false);
		tank.isTank = true;
		EnemyBossScript boss = Enemy<EnemyBossScript>(go, LMC.UnitId.Boss, 1.5f, false);
		// The boss is flagged as a tank, like the tank itself.
		boss.isTank = true;
		// Eight prefabs in this order: soldier, commando, MG jeep, rocket jeep, tank, copter,
		// plane, boss. Only the first three get a head.
		pool.enemyPrefabs = new EnemyScript[] {
			Enemy<EnemySoldierScript>(go, LMC.UnitId.Soldier, 1.5f, true),
			Enemy<EnemyCommandoScript>(go, LMC.UnitId.Commando, 2, true),
			Enemy<EnemyMGJeepScript>(go, LMC.UnitId.MGJeep, 1.2f, true),
			Enemy<EnemyRocketJeepScript>(go, LMC.UnitId.RocketJeep, 3, false),
			tank, copter, plane, boss
		};
		pool.enemyRocket = SceneKit.Make<EnemyRocketScript>("EnemyRocket", go, false);
		pool.airstrikeExplosion = Blast(go, "A_Explosion", 6);
		pool.laserExplosion = Blast(go, "P_Explosion", 4);
		pool.mine = SceneKit.Make<MineItemScript>("Mine", go, false);
		// The mine gets a trigger sphere of default size.
		pool.mine.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		return pool;
	}

	// An enemy prefab, hidden under the pool: body collider, model, health bar, animations, and a head to aim at where the kind has one.
	static T Enemy<T>(GameObject pool, LMC.UnitId id, float speed, bool head) where T : EnemyScript
	{
		// Each prefab is named after its unit id and starts inactive under the pool.
		GameObject go = SceneKit.Make(id.ToString(), pool, false);
		go.tag = "enemy";
		CapsuleCollider body = go.AddComponent<CapsuleCollider>();
		// A body capsule centred 0.81 m up with radius 0.6.
		body.center = new Vector3(0, 0.81f, 0);
		body.radius = 0.6f;
		// A speed of 0 or less leaves the enemy without a NavMeshAgent.
		if (speed > 0)
			go.AddComponent<NavMeshAgent>().speed = speed;
		GameObject model = SceneKit.Make("Model", go);
		model.AddComponent<MeshRenderer>();
		HealthScript health = go.AddComponent<HealthScript>();
		health.renderObject = model;
		SceneKit.Fill(health);
		ZombieAnimationHandler anim = go.AddComponent<ZombieAnimationHandler>();
		anim.animator = model.AddComponent<Animator>();
		T enemy = go.AddComponent<T>();
		enemy.unitId = id;
		enemy.anim = anim;
		enemy.Anim = anim.animator;
		enemy.healthScript = health;
		enemy.fireRate = 1;
		enemy.fireDamage = 5;
		enemy.startDelay = 0.5f;
		enemy.recycleDelay = 2;
		enemy.rotationSpeed = 2;
		enemy.moveSpeed = 8;
		if (head)
		{
			// Head target sits 1.7 m up with a 0.25 m sphere.
			enemy.Head = SceneKit.Make("Head", go, new Vector3(0, 1.7f, 0));
			enemy.Head.AddComponent<SphereCollider>().radius = 0.25f;
		}
		// A hidden Stone under a Hand child placed 0.4 m to the side and 1.2 m up.
		enemy.stone = SceneKit.Make("Stone", SceneKit.Make("Hand", go, new Vector3(0.4f, 1.2f, 0)), false);
		// Only enemy types with a public field named model get the model object through
		// reflection.
		System.Reflection.FieldInfo modelField = typeof(T).GetField("model");
		if (modelField != null)
			modelField.SetValue(enemy, model);
		// Head is excluded so kinds without a head keep it null instead of Fill making one.
		SceneKit.Fill(enemy, "MuzzleFlash tUnitHalo arrow blastAnimObject", "Head");
		return enemy;
	}

	static Explosion Blast(GameObject pool, string name, float radius)
	{
		Explosion blast = SceneKit.Make<Explosion>(name, pool, false);
		// A linear curve from 0 to 1 over a one-second duration. The trigger sphere below is 6 m
		// for the airstrike and 4 m for the laser.
		blast.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
		blast.duration = 1;
		SphereCollider area = blast.gameObject.AddComponent<SphereCollider>();
		area.radius = radius;
		area.isTrigger = true;
		return blast;
	}
}
