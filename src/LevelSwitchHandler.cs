/*
 * Moves the player through a fixed cycle of positions, each with its own spawn manager, barricade
 * and camera limits, and runs the train that arrives at each position. moveCounter always points
 * at the next position to use and wraps to 0 after the last spawn manager. MovePlayer starts the
 * cycle, and onMoveToNextMission advances it. Level-complete and continue events from other
 * scripts are handled only while this object is enabled.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour {

	public PlayerScript player;
	public HudScript hud;
	public Transform[] levelStartingPositions;
	public Transform[] levelTrainPoistionsPositions;
	public EnemySpawnManager[] levelSpawnManagers;
	public int moveCounter = 0;

	Transform currentStartPos;
	EnemySpawnManager currentSpawnManager;
	
	public BarricadeScript[] Barricade;
	public BarrelScript[] Barrels;
	public DayNightCycle dayNightCycle;

	public GameObject[] trains;
	public Transform[] trainsDestinations;
	public TutorialScript tutorial;

	public AudioSource trainSound;
	public GameObject bloodPlanes;
	public GameObject[] StationTrains;

	/// <summary>
	/// One entry per position, giving the camera's minimumX and maximumX. incrementCounter indexes
	/// these arrays with moveCounter, so each must have at least as many entries as
	/// levelSpawnManagers.
	/// </summary>
	int[] moveMinOffsets = { -65, -30, -155, 0 }; 
	int[] moveMaxOffsets = { 55, 50, 60, 90 };


	void OnEnable(){
		EnemySpawnManager.OnLevelCompleted += OnLevelComplete;
		LevelSelection.OnContinuePressed += onContinuePressed;

	}

	void OnDisable(){
		EnemySpawnManager.OnLevelCompleted -= OnLevelComplete;
		LevelSelection.OnContinuePressed -= onContinuePressed;
	}


	void Start(){
		StartLevel ();
	}

	public void StartLevel() {
		hud.store.topBar.gameObject.SetActive (PreferenceManager.getGameTutorialShowin());
		hud.store.gameObject.SetActive (PreferenceManager.getGameTutorialShowin());
	}

	/// <summary>
	/// The player is rotated upright after a 1 s delay, and the cycle begins once the rotation
	/// ends.
	/// </summary>
	public void MovePlayer() {
		player.gameObject.SetActive(true);
		LeanTween.rotateZ(player.gameObject,0f,1f).setOnComplete(startMovement).setDelay(1f);
	}

	void findAudioListeners(){
		AudioListener[] allAudio = FindObjectsOfType<AudioListener>();
		for(int i = 0; i < allAudio.Length ;i++){
			Debug.LogError(allAudio[i].name);
		}
	}

	/// <summary>
	/// Always starts from position 0. incrementCounter then leaves moveCounter at 1, ready for the
	/// next mission.
	/// </summary>
	public void startMovement() {
		moveCounter = 0;
		currentStartPos = levelStartingPositions[moveCounter];
		currentSpawnManager = levelSpawnManagers [moveCounter];
		player.moveplayer(currentStartPos,currentSpawnManager);
		incrementCounter();
	}

	BarricadeScript resetAndEnableBarricade(int id) {
		Barricade[id].gameObject.SetActive(true);
		Barricade[id].resetBarrier();
		return Barricade[id];
	}

	void resetAllBarrels(){
	}
	
	public void OnLevelComplete(){
		player.hideGuns();
		hud.resetPowers();
		player.controlScript.enabled = false;
		hud.lvlComplete();
	}

	/// <summary>
	/// Each train is parked at its partner's destination (0 and 1 swap, as do 2 and 3), so
	/// MoveTrain can run it across to its own destination.
	/// </summary>
	void setTrainsFalse(){
		trains[0].transform.position = trainsDestinations[1].position;
		trains[1].transform.position = trainsDestinations[0].position;
		trains[2].transform.position = trainsDestinations[3].position;
		trains[3].transform.position = trainsDestinations[2].position;

		for (int i = 0; i < trains.Length; i++) {
			trains[i].SetActive (false);
		}

	}

	/// <summary>
	/// Sets up the position at moveCounter: it resets its barricade, applies the camera limits and
	/// parks the trains. Then it advances the counter. With four spawn managers the counter goes 1,
	/// 2, 3, 0.
	/// </summary>
	void incrementCounter() {

		resetAllBarrels();
		if (PreferenceManager.getGameTutorialShowin()) {
			bloodPlanes.SetActive (true);
		}

		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Level" + PreferenceManager.getLevelNumber().ToString() +":Start");

		player.Barricade = resetAndEnableBarricade (moveCounter);
		player.controlScript.minimumX = moveMinOffsets [moveCounter];
		player.controlScript.maximumX = moveMaxOffsets [moveCounter];

		setTrainsFalse ();
		// A train is scheduled when getGameTutorialShowin is false or the level is above 3. It
		// arrives after 10 s on the intro and after 6 s otherwise.
		if (!PreferenceManager.getGameTutorialShowin () || PreferenceManager.getLevelNumber() > 3) {
			if (Constants.isIntro) {
				Invoke ("MoveTrain", 10);
			} else {
				Invoke ("MoveTrain", 6);
			}
		}
		Constants.isIntro = false;
		Constants.isTrainArrvived = false;

		moveCounter++;

		moveCounter = moveCounter >= levelSpawnManagers.Length ? 0 : moveCounter;
	}

	/// <summary>
	/// moveCounter has already been advanced, so moveCounter - 1 is the position just set up. After
	/// a wrap to 0, index 3 is used.
	/// </summary>
	void MoveTrain(){
		int trainIndex = moveCounter -1;
		trainIndex = trainIndex < 0 ? 3 : trainIndex;
		

		trains [trainIndex].SetActive (true);
		Methods.playSound (trainSound);
		LeanTween.move (trains[trainIndex], trainsDestinations[trainIndex].position, 3f).setOnComplete (trainArrived).setEase(LeanTweenType.easeOutSine);
	}

	/// <summary>
	/// The arrival flag is raised, and tutorial units spawn only when getGameTutorialShowin is
	/// false.
	/// </summary>
	void trainArrived(){
		Constants.isTrainArrvived = true;
		if (!PreferenceManager.getGameTutorialShowin ()) {
			tutorial.spawnIntoUnits ();
		}
	}

	int getRandomStartingPosition() {
		return Random.Range (0, levelSpawnManagers.Length);
	}

	void onContinuePressed(){
		hud.disableLvlComplete();
		hud.store.gameObject.SetActive(true);
		hud.aim.SetActive (false);
		Constants.reset ();
	}

	/// <summary>
	/// Relies on startMovement having set the current spawn manager and start position. The old
	/// ones are disabled before the player moves to the position at moveCounter, and that same
	/// index picks the station train.
	/// </summary>
	public void onMoveToNextMission(){
		currentSpawnManager.gameObject.SetActive (false);
		currentStartPos.gameObject.SetActive (false);

		Transform newPos = levelStartingPositions [moveCounter];
		EnemySpawnManager newSpawnManager = levelSpawnManagers[moveCounter];
		player.moveplayer (newPos, newSpawnManager);
		if (Constants.isMovingFromTrain) {
			ShowStationTrain();
		}
		incrementCounter ();
		currentSpawnManager = newSpawnManager;
		currentStartPos = newPos;
		player.controlScript.enabled = true;
	}

	/// <summary>
	/// In C#, -1 % length is -1, so moveCounter 0 maps to train position 3, the last one in a cycle
	/// of four.
	/// </summary>
	public void onMoveToTrain(){
		int trainIndex = (moveCounter-1) % levelTrainPoistionsPositions.Length;
		trainIndex = trainIndex < 0 ? 3 : trainIndex;
		Transform newPos = levelTrainPoistionsPositions [trainIndex];
		player.moveplayerToTrain (newPos);
		player.controlScript.enabled = true;
	}
	void ShowStationTrain() {
		for(int i = 0; i < StationTrains.Length;i++){
			StationTrains[i].SetActive(false);
		}
		StationTrains[moveCounter].SetActive(true);

	}
	public void HideStationTrain() {
		for(int i = 0; i < StationTrains.Length;i++){
			StationTrains[i].SetActive(false);
		}
	}
}
