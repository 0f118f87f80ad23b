/*
 * Runs the end-of-level results screen for both a win and a failure. On enable it stops gameplay
 * effects, works out the cash and coin rewards, credits them and the XP, fills the kill-count
 * labels and plays a staggered set of tweens. It also advances the rate-us counter and, at set
 * level numbers, schedules an interstitial ad. Retry reloads the level through the loading scene
 * if energy is left. Next plays the tweens in reverse and slides the level map in after three
 * seconds. Many values come from the shared static Constants class, so the order of reads and
 * resets in OnEnable matters.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class LevelCompleteFailScript : MonoBehaviour {

	public GameObject MainScreen;

	/// <summary>
	/// While true, both OnRetry and OnNext return at once, so neither button acts while that ad is
	/// up.
	/// </summary>
	public static bool IsCandyCrsuhAdShowing = false;
	//Game References
	public RateUsScript rateUs;
	public HudScript hud;
	public PlayerScript player;
	public AudioSource failSound;
	public AudioSource completeSound;
	EnemySpawnManager spawnManager;
	

	//in scene Refences
	public TextMesh Title;
	public TextMesh CashText;
	public TextMesh CoinsText;
	public TextMesh PlayerHealthText;
	public TextMesh EnemyScoreText;
	public TextMesh TankScoreText;
	public TextMesh HelicopterScoreText;
	public TextMesh planeScoreText;
	public TextMesh BossSocreText;
	public TextMesh JeepScoreText;
	public TextMesh WinText;
	public TextMesh FailText;
	public GameObject btnRetry;
	public GameObject btnContinue;
	public GameObject levelUpScreen;
	public TextMesh txtLevelCount;
	public GameObject LevelMap;
	public TopBarScript topBar;
	public AnimateTweenUsingPositionArray[] EnemiesStats;
	public AnimateTweenUsingPositionArray CashTween;
	public AnimateTweenUsingPositionArray CoinsTweens;
	public AnimateTweenUsingPositionArray NextButton;
	public AnimateTweenUsingPositionArray RetryButton;
	public AnimateTweenUsingPositionArray XpBarTween;
	public GameObject winMedal;
	public GameObject failMedal;
	public GameObject XpBar;
	public TextMesh xpPercent;
	Vector3 currentScale;

	//Local Variables
	bool IslevelFail = true;
	int Cash = 200,Coins=3, PlayerHealth=100, EnemyScore=20, TankScore =3, HelicopterScore =2;

	public static event Action OnContinuePressed;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Runs every time the screen is shown. It closes the aim zoom, hides the hit effects, starts
	/// the panel from zero scale and then fills in the results.
	/// </summary>
	void OnEnable(){
		hud.unitDirection.disableAll();
		if (Constants.currentMissionType != Constants.MissionType.Normal) {
			Constants.RecycleAllUnits();
		}
		if(player.controlScript.currentZoomState == MouseLook.ZoomState.ZoomedInForAim) {
			player.controlScript.ZoomAim();
		}
		topBar.gameObject.SetActive (true);
		topBar.updateBars ();
		topBar.btnBack.SetActive(false);
		transform.localScale = Vector3.zero;

		Methods.stopSound(player.heartBeatSound);

		player.BloodSplat.SetActive(false);
		// Cleared before setValues so that the value checked below for the rate-us prompt reflects
		// only this level's XP result.
		Constants.isLevelUp = false;

		LeanTween.scale (gameObject, Vector3.one, .25f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);

		// A level ended without being hit raises the untouchable count. The achievement unlocks
		// only at exactly 1, 5, 10 and 50, so counts such as 6 unlock nothing.
		if (!Constants.isGotHit) {
			PreferenceManager.upgradeUntouchable (1);
			int untouchableCount = PreferenceManager.getUntouchable ();
			switch (untouchableCount) {
				case 1:
					PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_UNTOUCHABLE_1");
					break;
				case 5:
					PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_UNTOUCHABLE_5");
					break;
				case 10:
					PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_UNTOUCHABLE_10");
					break;
				case 50:
					PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_UNTOUCHABLE_50");
					break;
			}
		}
		// setValues reads the kill and bonus counters, so it must run before the shared counters
		// below are cleared.
		setValues ();
        Constants.isKillShot = false;
        Constants.totalEnemies = 0;
		Constants.totalSpawn = 0;
        Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		// The prompt appears on every SHOW_RATEUS_VALUE-th results screen. If that screen also
		// brings a level-up, the counter is set to 2 instead, which moves the next prompt further
		// away.
		if (!PreferenceManager.HasRatedUs) {
			Constants.RATEUS_COUNTER ++;
			if(Constants.RATEUS_COUNTER%Constants.SHOW_RATEUS_VALUE == 0){
				if(!Constants.isLevelUp){
					rateUs.gameObject.SetActive(true);
				} else{
					Constants.RATEUS_COUNTER = 2;
				}	
			}
		}
		ShowTapdaq();
	}

	/// <summary>
	/// Both ads are shown 1.5 s after the screen opens. Levels 3 and 6 get the win/fail ad, which
	/// also hides MainScreen. Levels 9, 12 and any level above 13 that divides by 3, such as 15 or
	/// 18, get the regular ad. Level 13 gets none.
	/// </summary>
	public void ShowTapdaq(){
		if(PreferenceManager.getLevelNumber() == 3 || PreferenceManager.getLevelNumber() == 6 )
		{
			StartCoroutine(ShowLevelWinFailTapdaq());
		}
		if(PreferenceManager.getLevelNumber() > 13 && PreferenceManager.getLevelNumber() % 3 == 0 )
		{
			StartCoroutine(ShowCompleteTapdaq());
		}
		if(PreferenceManager.getLevelNumber() == 9  || PreferenceManager.getLevelNumber() == 12)
		{
			StartCoroutine(ShowCompleteTapdaq());
		}
	}

	/// <summary>
	/// Called from Retry and Next before leaving, so MainScreen comes back even if the win/fail ad
	/// was never shown.
	/// </summary>
	public void HideWinFailTapdaq(){
		FindObjectOfType<TapdaqTest>().HideTapdaqLevelWinFailAd();
		MainScreen.SetActive(true);
	}

	IEnumerator ShowLevelWinFailTapdaq(){

		yield return new WaitForSeconds (1.5f);
		FindObjectOfType<TapdaqTest>().ShowTapdaqLevelWinFailAd();
		MainScreen.SetActive(false);



	}
	IEnumerator ShowCompleteTapdaq(){

		yield return new WaitForSeconds (1.5f);
		FindObjectOfType<TapdaqTest>().ShowRegularTapdaq();


	}
	void ShowMopub () {
		Debug.Log ("****************AdMobShow");
		AdManager.ShowAdmobInterstitial ();
	}

	/// <summary>
	/// Cash is the stage-completion amount, only on a win, plus the kill bonus. Coins come from the
	/// stage bonus for the remaining health plus headshot coins. A failure zeroes the coins but
	/// still credits the cash. For example, a failed level with a kill bonus of 50 pays 50 cash and
	/// 0 coins. Both totals are added to the saved balances and the top bar is refreshed.
	/// </summary>
	private void setValues(){
		float health = player.getHealth();
		spawnManager = GameObject.FindGameObjectWithTag ("SpawnManager").GetComponent<EnemySpawnManager> ();

		int Cash = 0;
		if (!Constants.isGameOver) {
			Cash = spawnManager.getLevelManager ().calculateStageCompletionCash ();
		}

		Cash += Constants.killBonus;
  
        int Coins = spawnManager.getLevelManager().calculateStagebonus(health) + Constants.totalCoinsByHeadShots;
        Debug.Log("Total Coins By HeadSHots" + Constants.totalCoinsByHeadShots);

        CashText.text = Cash.ToString();
		CoinsText.text = Coins.ToString();

		// Clamped only for display; the coin bonus above already used the raw health.
		if (health < 0.0f) {
			health = 0.0f;
		}
		PlayerHealthText.text = health.ToString();
		
		if(Constants.isGameOver){
			Constants.eventRegistrationString += ":LevelFail";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.eventRegistrationString);
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Level" + PreferenceManager.getLevelNumber().ToString() +":Fail");

			Methods.playSound(failSound);
			failMedal.SetActive(true);
			winMedal.SetActive(false);

			Coins = 0;
			Title.text = "LEVEL FAILED";
			WinText.gameObject.SetActive(false);
			btnRetry.SetActive(true);
			LeanTween.moveLocalY(btnRetry , -141f , 1f).setUseEstimatedTime(true);
			btnContinue.SetActive(false);
			FailText.gameObject.SetActive(true);
			CoinsText.text = Coins.ToString();
		}else{
			Constants.eventRegistrationString += ":LevelComplete";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.eventRegistrationString);
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Level" + PreferenceManager.getLevelNumber().ToString() +":Success");
			PreferenceManager.MissionTypeCounter ++;
			Methods.playSound(completeSound);
			PlayServicesManager.SubmitScore (PreferenceManager.getLevelNumber(), "LEADERBOARD_ID_LEVELS");
			winMedal.SetActive(true);
			failMedal.SetActive(false);
		}
		// XP is saved from this level's kills, and the kill counter is then cleared so the next
		// level starts from zero. The level-up result drives the delayed screen in setBar.
		STATCONSTANTS.calculateAndSaveXp (LMC.g_enemiesKilled, 0);
		LMC.g_enemiesKilled = 0;
		Constants.isLevelUp = STATCONSTANTS.updateXpLevel ();
		
		updateXp();
		PreferenceManager.incrementPlayerCoins (Coins);
		PreferenceManager.incrementPlayerCash (Cash);
		topBar.updateBars ();
		setEnemyDetail();
		topBar.updateCashAndGems();
		setSpawnOff();
	}

	void ShowLevelUp(){
		levelUpScreen.SetActive (true);

		int lvl = PreferenceManager.getXpLevel ();
		txtLevelCount.text = lvl.ToString ();

		Constants.eventRegistrationString = ":LevelUp";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.eventRegistrationString);
	}

	private void updateXp(){
	}
	
	/// <summary>
	/// On a failure the game is resumed so the stat tweens can play, then paused again after 5 s.
	/// Each stat row gets a third argument 0.2 larger than the row before it, so the rows enter one
	/// after another.
	/// </summary>
	void setEnemyDetail(){
		if(Constants.isGameOver){
			Methods.resumeGame();
			Invoke("pauseAgain" , 5f);
		}


		for(int a =0; a<EnemiesStats.Length; a++){
			EnemiesStats [a].MoveToPostion (0, false, a/5f);
		}



		// Timed missions show plain kill counts. Other missions show kills over totals, and level
		// 1 uses a fixed total of 8.
		if (Constants.currentMissionType == Constants.MissionType.Timed) {
			EnemyScoreText.text = Constants.kill_count_male.ToString ();
			TankScoreText.text = Constants.kill_count_tank.ToString ();
			HelicopterScoreText.text = Constants.kill_count_Fat.ToString ();
			planeScoreText.text = Constants.kill_count_plane.ToString ();
			JeepScoreText.text = Constants.kill_count_Female.ToString ();
		} else {
			if(PreferenceManager.getLevelNumber() == 1){
				EnemyScoreText.text = Constants.kill_count_male + "/8";
			}else{
				EnemyScoreText.text = Constants.kill_count_male + "/" + Constants.total_count_male;
			}

			HelicopterScoreText.text = Constants.kill_count_Fat + "/" + Constants.total_count_fat;
			JeepScoreText.text = Constants.kill_count_Female + "/" + Constants.total_count_female;
		}
		
		// Only every tenth level has a boss, shown as 1/1 when won and 0/1 when failed. Other
		// levels show 0/0.
		if (PreferenceManager.getLevelNumber () % 10 == 0) {
			if(Constants.isGameOver) {
				BossSocreText.text = "0/1";
			} else {
				BossSocreText.text = "1/1";
			}	
		} else {
			BossSocreText.text = "0/0";
		}

		
		CashTween.MoveToPostion(0, false, 1.3f);
		CoinsTweens.MoveToPostion(0, false, 1.3f);
		XpBarTween.MoveToPostion(0, false, 1.3f);
		Invoke("animateXpTween" , 2.2f);
		xpPercent.text = "0";

		if (Constants.isGameOver) {
			RetryButton.MoveToPostion (0, false, 2f);
		} else {
			NextButton.MoveToPostion (0, false, 2f);
		}
	}
 
	/// <summary>
	/// The top bar's XP bar x scale is read as the fill fraction, so 0.42 counts the label from 0
	/// to 42. The local bar grows from zero width to the same scale over one second, and setBar
	/// then runs.
	/// </summary>
	void animateXpTween() {
		currentScale = topBar.xpBar.transform.localScale;
		Methods.AnimateText (this, xpPercent, 0, Convert.ToInt32 (currentScale.x * 100f), 1f);
		XpBar.transform.localScale = new Vector3 (0, currentScale.y, currentScale.z);
		LeanTween.scale (XpBar, new Vector3 (currentScale.x, currentScale.y, currentScale.z), 1f).setUseEstimatedTime(true).setOnComplete(setBar);
		LeanTween.scale (xpPercent.gameObject, new Vector3(1,3,1), 0.5f).setLoopCount(2);

	}

	/// <summary>
	/// Snaps the bar to its exact final scale when the tween ends, and opens the level-up screen
	/// 1.5 s later if this level raised the XP level.
	/// </summary>
	void setBar(){
		LeanTween.scale (xpPercent.gameObject, new Vector3(1,1,1), 0.25f).setUseEstimatedTime(true);
		XpBar.transform.localScale = new Vector3 (currentScale.x, currentScale.y, currentScale.z);
		if (Constants.isLevelUp) {
			Invoke ("ShowLevelUp", 1.5f);
		}
	}

	void pauseAgain(){

		Methods.pauseGame();

	}

	/// <summary>
	/// With no energy left the player is sent to the menu scene instead. Otherwise energy is spent,
	/// the shared state is reset, time is resumed and the level reloads through the loading scene
	/// with a fresh interstitial requested.
	/// </summary>
	public void OnRetry() {
		if (IsCandyCrsuhAdShowing) {
			return;
		}
		HideWinFailTapdaq();
		AdManager.ShowAdmobInterstitial ();
		Constants.isIntro = true;
		if(!EnergyHandler.Instance.isEnergyAvailable()){
			Debug.Log("Not Enough Energy");
			Constants.Current_Scene = Constants.Android_Scene.MENU;
			Methods.LoadScene("Menus");
			return;
		}

		Constants.UNITS_IN_SCENE = 0;
		EnergyHandler.Instance.consumeEnergyForLevel ();
		Constants.isGotHit = false;
		Constants.IsStoreFirstTime = true;
		Constants.reset();
		Methods.resumeGame();
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		AdManager.RequestAdMobInterstitial ();
		Methods.LoadScene("LoadingScene");
	}
	
	/// <summary>
	/// The level map is loaded only after 3 s, which gives the reverse tweens time to play.
	/// </summary>
	public void OnNext() {
		if (IsCandyCrsuhAdShowing) {
			return;
		}
		HideWinFailTapdaq();
		AdManager.ShowAdmobInterstitial ();
		resetanimations ();
		Methods.resumeGame();
		Constants.UNITS_IN_SCENE = 0;
		Invoke ("loadLevelMap", 3f);
	}

	void resetanimations(){
		for(int a =0; a<EnemiesStats.Length; a++){
			EnemiesStats [a].MoveToPostion (1, false, a/5f);
		}
		CashTween.MoveToPostion(1, false, 1.3f);
		CoinsTweens.MoveToPostion(1, false, 1.3f);
		XpBarTween.MoveToPostion(1, false, 1.3f);
		NextButton.MoveToPostion(1, false, 2f);
	}

	/// <summary>
	/// The map is placed at local x -1000, off to the side, and slides to -211.9 in half a second.
	/// </summary>
	void loadLevelMap(){
		Constants.isGotHit = false;
		gameObject.SetActive (false);
		Vector3 pos = LevelMap.transform.localPosition;
		LevelMap.transform.localPosition = new Vector3 (-1000f, pos.y, pos.z);
		LevelMap.SetActive(true);
		LeanTween.moveLocalX (LevelMap, -211.9f, 0.5f);
	}
	
	void setSpawnOff(){
		spawnManager = GameObject.FindGameObjectWithTag ("SpawnManager").GetComponent<EnemySpawnManager> ();
		spawnManager.gameObject.SetActive (false);
	}
}
