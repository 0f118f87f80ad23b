/*
 * Drives the first-play tutorial through a chain of timed Invoke calls, LeanTween completions,
 * dialog-button handlers and enemy-kill events. If the tutorial is already marked shown, enabling
 * just flags readiness and deactivates this object. Otherwise it hides HUD buttons, plays intro
 * audio and spawns civilians, then types out intro text. Each lesson pauses through the HUD, shows
 * a dialog, and enables only the control it teaches. AdManager.GA_GameplayTutorial_String gathers
 * step names that are logged as design events. Completion persists the shown flag and then calls
 * the spawn manager's level complete.
 */
using UnityEngine;
using System.Collections;

public class TutorialScript : MonoBehaviour

{

	public PlayerScript player;
	public HudScript hud;
	public GameObject bg;
	public GameObject welcomeDialog;
	public GameObject moveDialog;
	public GameObject fireDialogue;
	public GameObject airstrikeDialog;
	public GameObject crouchDialogue;

	public GameObject crouchUpDialogue;
	public GameObject tutorialCompleteDialog;
	public GameObject instructionDialogue;

	public GameObject airstrikeArrow;
	public GameObject crouchArrow;
	public GameObject instructionArrow;
	public GameObject FireArrow;

	public GameObject btnAirstrike;
	public GameObject btnInVul;
	public GameObject btnMines;
	public GameObject btnLaser;
	public GameObject btnFire;
	public GameObject btnHealthUp;
	public GameObject courchBtn;

	public EnemySpawnManager spawnManager;
	int killCounter=0;
	public GameObject moveLeftDialog;
	public GameObject moveArrows;

	/// <summary>
	/// Movement joystick. disableAllBtns locks its horizontal axis, and OnCrouchContinuePressed
	/// unlocks it again.
	/// </summary>
	public TouchControlsKit.SpriteRender.JoystickSpriteRenderer moveJs;

	/// <summary>
	/// Raised in onPlayerMoved after the intro camera turn finishes.
	/// </summary>
	public static event System.Action OnTrainArrived;

	void Start(){
	}

	public GameObject IntroText;


	/// <summary>
	/// Handlers added here are removed in OnDisable. The airstrike and crouch handlers also remove
	/// themselves on their first call, so each reacts only once.
	/// </summary>
	void OnEnable(){
		if(!PreferenceManager.getGameTutorialShowin()){
			moveJs.inverseAxisX = true;
			bg.SetActive (false);
			hud.onStoreClosed();
			player.guns.SetActive (false);
			HudScript.OnAirstrikePressed += OnAirStrikePressed;
			MouseLook.OnCrouchBtnPressed += OnCourchlPressed;
			EnemyScript.OnEnemyKilled += OnEnemyKilled;
			disableAllBtns();

			Methods.playSound(SubwaySound);
			trainZombie.SetActive(true);

			// civilians and civiliansTargets are paired by index, so civiliansTargets needs at
			// least as many entries as civilians.
			for (int i = 0; i < civilians.Length; i++) {
				GameObject civilian;

				civilian = (GameObject)Instantiate(civilians[i]);
				civilian.GetComponent<Civilians>().targetInitial = civiliansTargets[i];
			}

			Invoke ("showText", 2);
		}else{
			Constants.isTutorialReady = true;
			trainZombie.SetActive(false);
			this.gameObject.SetActive(false);
		}
	}

	private void showText(){
		IntroText.SetActive (true);
		UpdateTextIncremental (IntroText.GetComponent<TextMesh> (), "A fine day in our locality");
	}

	private void setTextFalse(){
		IntroText.SetActive (false);
	}

	void OnDisable(){
		HudScript.OnAirstrikePressed -= OnAirStrikePressed;
		MouseLook.OnCrouchBtnPressed -= OnCourchlPressed;
		EnemyScript.OnEnemyKilled -= OnEnemyKilled;
	}

	/// <summary>
	/// Kill number 1 spawns another zombie and hides the train zombie. Number 2 opens the look
	/// dialog after 1 s. Number 3 spawns three more and schedules the airstrike lesson. Number 6
	/// spawns one more and schedules the crouch lesson. Number 8 schedules the completion dialog.
	/// Numbers 4, 5 and 7 only log or do nothing.
	/// </summary>
	void OnEnemyKilled(){
		killCounter++;
		Debug.Log ("KillCounter::::::"+killCounter);
		switch (killCounter) {
		case 1:
			AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":FireZombie1";
			GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
			FireArrow.SetActive(false);
			spawnManager.tutorialSpawn(1f,0,2,true,false);
			trainZombie.SetActive(false);
			break;
		case 2:
			AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":FireZombie2";
			GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
			Invoke ("showMoveLeftDialog", 1f);
			break;
		case 3:
			AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":FireZombie3";
			GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
			spawnManager.tutorialSpawn(1f,0,2,false,false);
			spawnManager.tutorialSpawn(1f,0,3,false,false);
			spawnManager.tutorialSpawn(1f,0,3,false,false);
			showAirstrikeDialog();
			break;
		case 4:
			AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":FireZombie4";
			GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
			break;
		case 5:
			break;
		case 6:
			spawnManager.tutorialSpawn(2f,0,2,true,true);
			Invoke ("showCrouchDialog", 6f);
			break;
		case 8:
			Invoke ("showTutorialCompleteDialog", 3f);
			break;
		}
	}
	/// <summary>
	/// Queues two spawns and then starts the intro camera chain: ZoomPlayer, onFocus, RotatePlayer,
	/// onPlayerMoved, ShowWelcome.
	/// </summary>
	public void spawnIntoUnits(){
		spawnManager.tutorialSpawn(5f,0,0,true,false);
		spawnManager.tutorialSpawn(15f,0,1,true,false);
		Invoke ("ZoomPlayer",1);
	}

	public void ZoomPlayer()
	{
		LeanTween.rotateLocal(player.gameObject, new Vector3(0, 124, 0), 2f);
		// The aim rotation starts 0.2 s after the body turn and ends about 0.2 s later. Its
		// completion, not the body's, triggers onFocus.
		LeanTween.rotateLocal(player.controlScript.gameObject, new Vector3(0, 5, 0), 2f).setDelay(0.2f).setOnComplete(onFocus);
	}

	void onFocus(){
		player.controlScript.ZoomAim();
		Invoke ("RotatePlayer", 2);
	}


	public void RotatePlayer()
	{
		IntroText.SetActive (false);
		LeanTween.rotateLocal(player.gameObject, new Vector3(0, 10, 0), 2f).setOnComplete(onPlayerMoved);
	}

	void onPlayerMoved(){
		player.controlScript.ZoomAim();


		// Raising an event that has no subscribers would throw, hence the null check.
		if(OnTrainArrived!=null){
			OnTrainArrived();
		}

		Invoke ("ShowWelcome", 5);
	}

	public void ShowWelcome()
	{
		// Assigns rather than appends, so the analytics string starts a new chain here that later
		// steps extend.
		AdManager.GA_GameplayTutorial_String = "Welcome";
		GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);

		player.controlScript.isMovementDisabled = false;
		welcomeDialog.SetActive (true);
		bg.SetActive (true);
		hud.OnPausePressed();
		disableAllBtns();

		Methods.stopSound(SubwaySound);
	}

	public void OnWelcomeContinuePressed(){
		welcomeDialog.SetActive (false);
		bg.SetActive (false);
		hud.OnResumePressed();
		player.guns.SetActive(true);
		player.showGuns();
		Invoke ("showfireDialog", 3f);
	}

	/// <summary>
	/// Deals 1000 damage to every object tagged "enemy" while the tutorial is not yet marked shown.
	/// It assumes each one has an EnemyScript.
	/// </summary>
	void KillEnemies(){
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
		int size = enemies.Length;
		Debug.Log ("SIZE::::::::::::::"+size);
		for(int i=0;i<size;i++){
			if(!PreferenceManager.getGameTutorialShowin()){
				EnemyScript enemyScrpt = enemies[i].GetComponent<EnemyScript>();
				enemyScrpt.setDamage(1000);
			}


		}
	}

	/// <summary>
	/// Clears Invulnerable on every tagged enemy, and is reached from OnCourchUpPressed at the end
	/// of the crouch lesson.
	/// </summary>
	void SetInvlFalse(){
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
		int size = enemies.Length;
		
		Debug.Log ("SIZE::::::::::::::"+size);
		for(int i=0;i<size;i++){
			EnemyScript enemyScrpt = enemies[i].GetComponent<EnemyScript>();
			enemyScrpt.Invulnerable = false;			
			
		}
	}

	public void showMovementDialog(){
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":Aiming";
		GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
		bg.SetActive (true);
		moveDialog.SetActive (true);
		hud.OnPausePressed ();
		disableAllBtns ();
	}

	public void OnTouchContinuePressed(){
		bg.SetActive (false);
		moveDialog.SetActive (false);
		player.controlScript.isMovementDisabled = false;
		hud.OnResumePressed ();
		Invoke ("showfireDialog", 2.5f);
	}

	public void showfireDialog(){
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":Shoot";
		GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
		bg.SetActive (true);

		// Sets the flag that the skip path in OnEnable also sets.
		Constants.isTutorialReady = true;
		fireDialogue.SetActive (true);
		hud.OnPausePressed ();
	}

	public void OnFireContinuePressed(){
		bg.SetActive (false);
		fireDialogue.SetActive (false);
		FireArrow.SetActive (true);
		LeanTween.moveX(FireArrow,200f,0.2f).setLoopPingPong().setUseEstimatedTime(true);
		player.controlScript.isMovementDisabled = false;
		hud.OnResumePressed();
		// Fire is the only control turned back on here. Estimated time keeps the arrow bouncing
		// while the game is paused.
		enableCollider (btnFire, true);
	}

	public void showMoveLeftDialog(){
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":LookRight";
		GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
		moveLeftDialog.SetActive (true);
		// A repeat count of -1 loops the arrow movement without end.
		LeanTween.moveX(moveArrows,-65f,0.5f).setRepeat(-1).setUseEstimatedTime(true);
		bg.SetActive (true);
		hud.OnPausePressed ();
		disableAllBtns ();
		enableCollider (btnFire, true);
	}

	void moveLeftShootDialogContinue(){
		moveLeftDialog.SetActive (false);
		bg.SetActive (false);
		hud.OnResumePressed();
		// This spawn supplies the enemy whose death becomes kill number 3.
		spawnManager.tutorialSpawn(1f,0,2,true,false);
	}

	/// <summary>
	/// Only schedules the airstrike dialog for 5 s later.
	/// </summary>
	public void showAirstrikeDialog(){
		Invoke ("useAirStrike", 5f);
	}

	public void useAirStrike(){
		bg.SetActive (true);
		hud.OnPausePressed ();
		airstrikeDialog.SetActive (true);
	}

	public void OnAirstrikeContinuePressed(){
		enableCollider(btnAirstrike,true);
		bg.SetActive (false);
		airstrikeDialog.SetActive (false);
		airstrikeArrow.SetActive (true);
		LeanTween.moveY(airstrikeArrow,100f,0.25f).setLoopPingPong().setUseEstimatedTime(true);
	}


	public void OnAirStrikePressed(){
		// Unsubscribes first, so later airstrike presses outside the lesson do not replay these
		// steps.
		HudScript.OnAirstrikePressed -= OnAirStrikePressed;
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":Gernade";
		GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
		hud.OnResumePressed();
		airstrikeArrow.SetActive (false);
		enableCollider (btnAirstrike, false);
	}

	public void showCrouchDialog(){
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":Move";
		GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
		bg.SetActive (true);
		hud.OnPausePressed ();
		crouchDialogue.SetActive (true);
		enableCollider (courchBtn, true);
	}


	public void OnCrouchContinuePressed(){
		enableCollider (courchBtn, true);
		bg.SetActive (false);
		crouchDialogue.SetActive (false);
		crouchArrow.SetActive (true);
		moveJs.enableAxisX = true;
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":Headshot";
		GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
		LeanTween.moveX(crouchArrow,-200f,0.25f).setLoopPingPong().setUseEstimatedTime(true);
	}

	public void OnCourchlPressed(){
		// Same one-shot pattern as OnAirStrikePressed. The crouch-up dialog follows 5 s later.
		MouseLook.OnCrouchBtnPressed -= OnCourchlPressed;
		hud.OnResumePressed ();
		crouchArrow.SetActive (false);
		enableCollider (courchBtn, false);
		Invoke ("showCourchUpDialogue", 5f);
	}

	public void showCourchUpDialogue(){
		bg.SetActive (true);
		hud.OnPausePressed ();
		crouchUpDialogue.SetActive (true);
		enableCollider (courchBtn, true);
	}

	public void OnCrouchUpContinuePressed(){
		enableCollider (courchBtn, true);
		bg.SetActive (false);
		crouchUpDialogue.SetActive (false);
		OnCourchUpPressed ();
	}
	public void OnCourchUpPressed(){
		hud.OnResumePressed ();
		crouchArrow.SetActive (false);
		enableCollider (courchBtn, false);
		SetInvlFalse();
		
	}

	public void OnRojerThat(){

	}

	public void showTutorialCompleteDialog(){
		bg.SetActive (true);
		// The shown flag is saved as soon as the completion dialog opens, so a later OnEnable
		// takes the skip path even if Continue is never pressed.
		PreferenceManager.setGameTutorialShown ();
		hud.OnPausePressed ();
		tutorialCompleteDialog.SetActive (true);
	}


	void levelComplete(){
		spawnManager.callLevelComplete ();
	}

	public void onTutorialContinuePressed(){
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String+":GreatJob";
		GAManager.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
		bg.SetActive (false);
		hud.OnResumePressed ();
		tutorialCompleteDialog.SetActive (false);
		enableAllBtns ();
		// Re-enables every HUD button, then ends the level 2 s later.
		Invoke ("levelComplete", 2f);
	}


	void disableAllBtns(){
		enableCollider(btnFire,false);
		enableCollider(btnInVul,false);
		enableCollider(btnMines,false);
		enableCollider(btnHealthUp,false);
		enableCollider(courchBtn,false);
		enableCollider(btnAirstrike,false);
		enableCollider(btnLaser,false);
		moveJs.enableAxisX = false;
	}

	public void enableAllBtns(){
		enableCollider(btnInVul,true);
		enableCollider(btnMines,true);
		enableCollider(btnHealthUp,true);
		enableCollider(courchBtn,true);
		enableCollider(btnAirstrike,true);
		enableCollider(btnLaser,true);
		enableCollider(btnFire,true);
	}

	void enableCollider(GameObject btn, bool isEnabled){
		// Uses the Component.collider shortcut, so each button object needs a Collider.
		btn.collider.enabled = isEnabled;
	}

	
	/// <summary>
	/// State for the typewriter effect. count and UpdatedText are not reset by
	/// UpdateTextIncremental.
	/// </summary>
	private int count;
	private int stringSize;
	private string Fulltext;
	private TextMesh txtOrignal;
	private string UpdatedText=string.Empty;
	
	/// <summary>
	/// Started by name, so StopCoroutine("updatingText") can halt it.
	/// </summary>
	public void UpdateTextIncremental(TextMesh txt,string txtStr)
	{
		Fulltext = txtStr;
		txtOrignal = txt;
		stringSize = Fulltext.Length;
		StartCoroutine("updatingText");
	}
	
	private IEnumerator updatingText()
	{
		while(count<stringSize)
		{
			// Reveals one character every 0.07 s. The 26-character intro line takes about 26 *
			// 0.07 = 1.82 s.
			yield return new WaitForSeconds (0.07f);
			if (count <stringSize)
			{
				UpdatedText=UpdatedText.Insert(UpdatedText.Length, Fulltext[count].ToString());
				txtOrignal.text = UpdatedText;
			}
			count++;
		}
	}


	public GameObject trainZombie;

	public GameObject[] civilians;
	public Transform[] civiliansTargets;

	public AudioSource SubwaySound;
}
