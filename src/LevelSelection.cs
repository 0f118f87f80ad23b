/*
 * Shows the level-select map of eleven buttons for the saved level number. Earlier buttons are
 * drawn as done, the current one is marked with the dot and clickable, and later ones are locked.
 * Choosing the level either hands control back to a running game scene through the static
 * OnContinuePressed event or loads the loading scene, and it logs the choice for analytics.
 */
using UnityEngine;
using System;

public class LevelSelection : MonoBehaviour {

	public GameObject[] levels;
	public float tweenTime;
	int currentLevel;
	public GameObject levelCompletefail;

	public GameObject Dot;

	public TopBarScript topBar;

	public AnimateTweenUsingPositionArray tweenObject;

	public StoreScript store;
	
	public static event Action OnContinuePressed;

	void Start () {
	
	}
	
	
	void Update () {
	
	}

	/// <summary>
	/// When levelCompletefail is assigned, the analytics path starts fresh; otherwise this screen
	/// is appended to the existing path.
	/// </summary>
	void OnEnable(){
		if (levelCompletefail != null) {
			Constants.eventRegistrationString = "LevelScreen";
		} else {
			Constants.eventRegistrationString += ":LevelScreen";
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.eventRegistrationString);
		Constants.Current_Scene = Constants.Android_Scene.LEVELSELECT;
		if (topBar.levelComplete != null) {
			Constants.prevScene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		} else if (topBar.MainMenu != null) {
			Constants.prevScene = Constants.Android_Scene.MENU;
		}
		topBar.btnBack.SetActive(true);
		tweenObject.MoveToPostion (0, false, 0.0f);

		AdManager.RequestAdMobInterstitial ();

		// Levels map onto the eleven buttons cyclically. For example, level 25 gives 25 % 11 = 3,
		// and level 22 gives 0, which becomes 11. Levels 1 to 11 stay as they are, so the % 12
		// below leaves the value unchanged.
		currentLevel = PreferenceManager.getLevelNumber();

		currentLevel = currentLevel > 11 ? currentLevel%11 : currentLevel;

		if (currentLevel == 0) {
			currentLevel = 11;
		}
		
		// With current level 3, buttons 0 and 1 get sprite 16 and are disabled, button 2 gets
		// sprite 16, is enabled and receives the dot, and buttons 3 to 10 get sprite 14 and are
		// disabled.
		for (int i = 0; i < 11; i++) {
			if (i < ((currentLevel % 12) - 1 )){
				levels [i].collider.enabled = false;
				levels [i].GetComponent<tk2dSprite> ().SetSprite (16);
			} else if (i == (currentLevel % 12) - 1) {
				levels [i].collider.enabled = true;
				levels [i].GetComponent<tk2dSprite> ().SetSprite (16);
				Dot.transform.parent = levels [i].transform;
				Dot.transform.position = levels [i].transform.position;
				LeanTween.moveLocalZ (Dot, -1f, 0.2f);
				Dot.SetActive (true);
			} else if (i > ((currentLevel % 11) - 1)) {
				levels [i].GetComponent<tk2dSprite> ().SetSprite (14);
				levels [i].collider.enabled = false;
			}
		}

		// The previous XP is stored as a baseline for later XP comparison; it becomes 1 when
		// getGameTutorialShowin is false.
		if (PreferenceManager.getGameTutorialShowin ()) {
			PreferenceManager.setPlayerPreviousXP(PreferenceManager.getPlayerXP());
		} else {
			PreferenceManager.setPlayerPreviousXP(1);
		}
	}

	/// <summary>
	/// Inside a game scene the event continues the current session, and nothing happens unless a
	/// listener such as LevelSwitchHandler is subscribed. Otherwise the level starts through the
	/// loading scene. Both paths log the level number.
	/// </summary>
	public void onLevelButton(){
        Constants.totalSpawn = 0;
        Constants.reset();
		topBar.btnBack.SetActive(false);
		if (levelCompletefail != null) {
			if( OnContinuePressed != null){
				tweenObject.MoveToPostion (1, false, 0f);
				gameObject.SetActive(false);
                Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
                OnContinuePressed();
				} 
		} else { 
			tweenObject.MoveToPostion (1, false, 0f);
            Constants.Current_Scene = Constants.Android_Scene.LOADING;
				Methods.LoadScene("LoadingScene");
            }
		Constants.eventRegistrationString = Constants.eventRegistrationString + ":Level" + PreferenceManager.getLevelNumber().ToString();
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.eventRegistrationString);
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Level" + PreferenceManager.getLevelNumber().ToString());
		}
	}
