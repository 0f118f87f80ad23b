/*
 * Drives the main menu screen. Start marks the scene as MENU and requests and shows the banner and
 * the main-menu promo content. It also slides in the bottom bar, resets store and head-shot coin
 * state, and signs in again if an earlier sign-in succeeded. Button handlers then open the level
 * map or the store, or use the social API for sign-in, leaderboards and achievements.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Prime31;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour 
{
	public GameObject StorePrefab;
	public GameObject SigIn_Btn;
	public GameObject btnPlay;
	public GameObject levelMap;
	public TopBarScript topBar;
	public AnimateTweenUsingPositionArray BootomBar;
	public GameObject uiCamera;

	private float playbtnScale = 1.25f;
	private float playbtnAnimTime = 0.7f;

	void Start()
	{
		uiCamera.SetActive(true); 

		Constants.isIntro = true;
		Constants.Current_Scene = Constants.Android_Scene.MENU;

			// Showing right after the request works because ShowAdmobBanner only needs bannerView
			// to exist, which the request sets unless ads are removed.
			AdManager.RequestAdmobBanner ();
			AdManager.ShowAdmobBanner ();
			AdManager.ShowPHContent(AdManager.PH_MAINMENU);
		
		BootomBar.MoveToPostion (0, false, 1);

		Constants.IsStoreFirstTime = true;
		Constants.totalCoinsByHeadShots = 0;

		// HasLogIn is set only by OnAuthCB on success, so returning players are signed in again
		// without pressing the button.
		if (PreferenceManager.HasLogIn)
		{
			Social.localUser.Authenticate (OnAuthCB);
		}

		ShowTapdaqMainMenuAd ();
	}

	public void ShowTapdaqMainMenuAd()
	{
		// Shows only in the MENU scene; a TapdaqTest must exist in the scene, otherwise
		// FindObjectOfType returns null and the call throws.
		if (Constants.Current_Scene == Constants.Android_Scene.MENU) 
		{
			FindObjectOfType<TapdaqTest>().showTapDaqMainmenuAd (); 
		}
	}
	
	public bool IsStartScreen()
	{
		if (Constants.Current_Scene == Constants.Android_Scene.MENU)
		{
			return true;
		}
		return false;
	}
	
	public void HideTapdaqMainMenuAd()
	{
		FindObjectOfType<TapdaqTest>().hideTapDaqMainmenuAd (); 
	}

	void Update()
	{
	}

	void OnConsume()
	{
		GoogleIAB.consumeProduct( "android.test.purchased" );
	}

	public void OnPlayButtonPressed()
	{
		if(!PreferenceManager.getGameTutorialShowin())
		{
		}
		HideTapdaqMainMenuAd ();

		Constants.eventRegistrationString = "SplashStart:PlayButton";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.eventRegistrationString);

		levelMap.SetActive (true);

		topBar.btnBack.SetActive (true);
	}

	public void OnStoreButtonPressed()
	{
		Constants.StoreFromMenu = true;
		Constants.Current_Scene = Constants.Android_Scene.STORE;
		// Deactivating the menu before activating the store leaves only the store visible, with
		// the back button enabled for returning.
		gameObject.SetActive (false);
		StorePrefab.SetActive (true);
		topBar.btnBack.SetActive (true);
	}
	
	///Google Login//////

	public void OnLoginPressed()
	{
		Social.localUser.Authenticate (OnAuthCB);
	}

	public void OnLeaderBoardPressed()
	{
		PlayServicesManager.ShowLeaderboard();
	}

	public void OnAchievementsPressed()
	{
		PlayServicesManager.ShowAchievement ();
	}

	void OnAuthCB(bool result)
	{
		Debug.Log ("GPGUI: Got Login Response: " + result);
		// On failure nothing changes, so the sign-in button stays visible for another try.
		if (result) {
			PreferenceManager.HasLogIn = true;
			Social.LoadAchievements (OnLoadAC);
			SigIn_Btn.SetActive(false);
		}
	}

	public void OnLoadAC(IAchievement[] achievements)
	{
		Debug.Log ("GPGUI: Loaded Achievements: " + achievements.Length);
	}

}
