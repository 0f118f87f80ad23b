/*
 * Loads Tapdaq native ads into three placements (a full-screen panel, a main menu panel and a
 * level win/fail panel), then shows, hides and reports them. Start keeps the object across scenes
 * and initialises the ad manager. When the native-ad-available callback fires, one coroutine per
 * placement waits a fixed delay, fetches an ad, polls each second until its creative image
 * arrives, puts the image on a sprite and sets a loaded flag. Show methods check those flags
 * before opening a panel and sending an impression; close and click handlers hide the panel and
 * camera and log an analytics event, and click handlers also report the click to Tapdaq. The
 * camera object is shared and toggled by every placement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tapdaq;
using UnityEngine.UI;

public class TapdaqTest : MonoBehaviour {
	public GameObject Adpanel;
	public tk2dSpriteFromTexture ad;
	public SpriteRenderer test;
	public GameObject canvas;
	public GameObject camera;
	private TDNativeAd nativeAd;
	/// <summary>
	/// Set true at the end of ShowRegularTapdaqRoutine and false by the four close methods; Update
	/// only reacts to Escape while it is true.
	/// </summary>
	private bool FullScreenAdshowing;
	public bool MainMenuAdLoaded;
	public bool LevelWinFail1AdLoaded;
	public bool LevelWinFail2AdLoaded;
	public tk2dSpriteFromTexture adSprite_LevelWinFail1;
	private TDNativeAd nativeAd_LevelWinFail1;
	public GameObject Adpanel_LevelWinFail1;
	public string tag_LevelWinFail1;
	public tk2dSpriteFromTexture adSprite_MainMenu;
	private TDNativeAd nativeAd_MainMenu;
	public GameObject Adpanel_MainMenu;
	public string tag_MainMenu;
	/// <summary>
	/// Callback that LoadAd runs once a placement's image is in place; the main menu load passes
	/// showNativeAd, the level win/fail load passes null.
	/// </summary>
	private delegate void OnLoadNativeAt();
	/// <summary>
	/// Set by showNativeAd once the main menu ad has loaded; both showTapDaqMainmenuAd and
	/// hideTapDaqMainmenuAd do nothing until it is true.
	/// </summary>
	public static bool MainMenuNativeAd_State;
	/// <summary>
	/// While true, showTapDaqMainmenuAd shows nothing even if an ad is loaded.
	/// </summary>
	public static bool DisbalMainMenuAd=false;
	
	void Start () {
		// Keeps this object, its loaded ads and its callback subscriptions alive across scene
		// loads.
		DontDestroyOnLoad (gameObject);

		init ();


	}
	public void showAds()
	{
		Debug.Log("Tapdaq __ showAds");
		RequestNativeAd ();

	}
	public void init()
	{
		Debug.Log("Tapdaq __ init");
		GAManager.Instance.LogDesignEvent("TAPDAQ:OnNativeAdRequest");
		Tapdaq.AdManager.Init();
	}

	//Close ads on BackGround click
	public void closeAdfullScreenBG()
	{

		GAManager.Instance.LogDesignEvent("TAPDAQ:CandyCrush:Close:BG_Tap");
		Adpanel.SetActive (false);
		camera.SetActive (false);
		FullScreenAdshowing = false;
		LevelCompleteFailScript.IsCandyCrsuhAdShowing = false;
	}
	public void closeAdfullScreenBackKey()
	{

		GAManager.Instance.LogDesignEvent("TAPDAQ:CandyCrush:Close:BackKey");
		Adpanel.SetActive (false);
		camera.SetActive (false);
		FullScreenAdshowing = false;
		LevelCompleteFailScript.IsCandyCrsuhAdShowing = false;
	}

	//Close ads on No Thanks Button click
	public void closeAdfullScreenNoThanks()
	{

		GAManager.Instance.LogDesignEvent("TAPDAQ:CandyCrush:Close:NoThanks");
		Adpanel.SetActive (false);
		camera.SetActive (false);
		FullScreenAdshowing = false;
		LevelCompleteFailScript.IsCandyCrsuhAdShowing = false;
	}

	//Close ads on Close Button Tap click
	public void closeAdfullScreenCross()
	{
		
		GAManager.Instance.LogDesignEvent("TAPDAQ:CandyCrush:Close");
		Adpanel.SetActive (false);
		camera.SetActive (false);
		FullScreenAdshowing = false;
		LevelCompleteFailScript.IsCandyCrsuhAdShowing = false;
	}

	//Sending Tapdaq callback on click of banner
	public void onclickFullNativeAdBanner()
	{		
	
		GAManager.Instance.LogDesignEvent("TAPDAQ:CandyCrush:Click:Banner");
		Adpanel.SetActive (false);
		camera.SetActive (false);
		Tapdaq.AdManager.SendNativeClick (nativeAd);
		LevelCompleteFailScript.IsCandyCrsuhAdShowing = false;
	}

	//Sending Tapdaq callback on click of Download Button
	public void onclickFullNativeAdDownloadButton()
	{
	
		GAManager.Instance.LogDesignEvent("TAPDAQ:CandyCrush:Click:DownloadButton");
		Adpanel.SetActive (false);
		camera.SetActive (false);
		Tapdaq.AdManager.SendNativeClick (nativeAd);
		LevelCompleteFailScript.IsCandyCrsuhAdShowing = false;
	}

	//Sending Tapdaq callback on click of FREE text
	public void onclickFullNativeAdFreeText()
	{
		
		GAManager.Instance.LogDesignEvent("TAPDAQ:CandyCrush:Click:Free");
		Adpanel.SetActive (false);
		camera.SetActive (false);
		Tapdaq.AdManager.SendNativeClick (nativeAd);
		LevelCompleteFailScript.IsCandyCrsuhAdShowing = false;
	}

	void RequestNativeAd()
	{
			// Each call starts a fresh LoadImage, so every native-ad-available event runs another
			// loader that assigns nativeAd again.
			StartCoroutine ("LoadImage");

	}

	//Sending Tapdaq callback after FullScreenAd Displayed
	public void NativeAdFullScreenDisplayImpression()
	{
		Tapdaq.AdManager.SendNativeImpression(nativeAd);
	}

	public void LevelWinFailAdImpression()
	{
		Tapdaq.AdManager.SendNativeImpression(nativeAd_LevelWinFail1);
	}

	public void MainMenuAdImpression()
	{
		Tapdaq.AdManager.SendNativeImpression(nativeAd_MainMenu);
	}

	//Loading Tapdaq CandyCrush native ad Image
	IEnumerator LoadImage() {
		// The full-screen ad waits 8 seconds, against 5 for the main menu and 6.5 for level
		// win/fail. The polling loop below has no upper bound and keeps waiting until an image is
		// set.
		yield return new WaitForSeconds (8);
		// Fetched under the tag "levelwinfail2", and the flag it sets is the one ShowRegularTapdaq
		// checks.
		nativeAd = Tapdaq.AdManager.GetNativeAd (TDNativeAdType.TDNativeAdType1x1Large,"levelwinfail2");
		while (nativeAd.creativeImage == null) {
			yield return new WaitForSeconds (1);
		}
		ad.texture = nativeAd.creativeImage;
		ad.ForceBuild ();
		ad.gameObject.SetActive (true);
		LevelWinFail2AdLoaded=true;
		GAManager.Instance.LogDesignEvent("TAPDAQ:FullScreen:AdLoaded");
	}

	//Showing tapdaq full screen ad
	public void ShowRegularTapdaq()
	{
		// Without a loaded ad nothing happens, so no impression is sent and no panel appears.
		if (LevelWinFail2AdLoaded) {
			NativeAdFullScreenDisplayImpression ();
			StartCoroutine ("ShowRegularTapdaqRoutine");
			GAManager.Instance.LogDesignEvent("TAPDAQ:FullScreen:AdDisplay");
		}
	}

	//showCandyCrushTapdaq animation routine
	IEnumerator ShowRegularTapdaqRoutine()
	{	
		// The panel starts at scale zero; the camera is turned on, and only after the frame ends
		// is the panel activated and tweened up to 0.8 over 2 seconds.
		Adpanel.transform.localScale = Vector3.zero;
		camera.SetActive (true);
		yield return new WaitForEndOfFrame();
		Adpanel.SetActive (true);
		iTween.ScaleTo (Adpanel, new Vector3 (0.8f, 0.8f, 0.8f), 2);
		FullScreenAdshowing=true;
		LevelCompleteFailScript.IsCandyCrsuhAdShowing = true;
	}

	void Update(){
		if (Input.GetKeyUp (KeyCode.Escape)) {
			// Escape closes the ad only while it is flagged as showing and its panel is still
			// active.
			if (FullScreenAdshowing && Adpanel.activeSelf) {
				closeAdfullScreenBackKey ();
			}
		}
	}







	//MainMenu and Level Win Fail window Tapdaq
	void LoadMainMenuNativeAd(){
		// nativeAd_MainMenu is passed as it is now; LoadAd assigns the field itself from the
		// matched tag.
		StartCoroutine (LoadAd (5f, tag_MainMenu,adSprite_MainMenu,Adpanel_MainMenu,nativeAd_MainMenu,TDNativeAdType.TDNativeAdType1x1Large, showNativeAd));
	}
	public void showNativeAd(){
		MainMenuNativeAd_State = true;
		// The ad shows at once only if a MainMenu exists and is on its start screen. Otherwise
		// MainMenuNativeAd_State stays set, so a later showTapDaqMainmenuAd call can show it.
		if (FindObjectOfType<MainMenu>() != null) {
			if(FindObjectOfType<MainMenu>().IsStartScreen())
			{
				showTapDaqMainmenuAd();
			}
		}
	}
	public void showTapDaqMainmenuAd()
	{
		if (MainMenuNativeAd_State && !DisbalMainMenuAd) {
			
			camera.SetActive (true);
			Adpanel_MainMenu.SetActive (true);
			// Index 0 is used on every show and index 1 on every hide and click.
			Adpanel_MainMenu.GetComponent<AnimateTweenUsingPositionArray> ().MoveToPostion (0, false, 0);
			GAManager.Instance.LogDesignEvent ("TAPDAQ:MainMenu:AdDisplay");
			MainMenuAdImpression ();
		}
	}
	public void hideTapDaqMainmenuAd()
	{
		// DisbalMainMenuAd is not checked here, so hiding works even while showing is disabled.
		if (MainMenuNativeAd_State ) {
			Adpanel_MainMenu.GetComponent<AnimateTweenUsingPositionArray> ().MoveToPostion (1, false, 0);
			camera.SetActive (false);
		}
	}

	public void onclickMainMenuNativeAdBanner()
	{		
		GAManager.Instance.LogDesignEvent("TAPDAQ:MainMenu:Click:Banner");
		Adpanel_MainMenu.GetComponent<AnimateTweenUsingPositionArray> ().MoveToPostion (1, false, 0);
		camera.SetActive (false);
		Tapdaq.AdManager.SendNativeClick (nativeAd_MainMenu);
	}

	public void onclickMainMenuNativeAdButton()
	{
		GAManager.Instance.LogDesignEvent("TAPDAQ:MainMenu:Click:Button");
		Adpanel_MainMenu.GetComponent<AnimateTweenUsingPositionArray> ().MoveToPostion (1, false, 0);
		camera.SetActive (false);
		Tapdaq.AdManager.SendNativeClick (nativeAd_MainMenu);
	}
		
	void LoadLevelWinFail1NativeAd(){
		StartCoroutine (LoadAd (6.5f, tag_LevelWinFail1,adSprite_LevelWinFail1,Adpanel_LevelWinFail1,nativeAd_LevelWinFail1,TDNativeAdType.TDNativeAdType1x1Large, null));
	}

	public void ShowTapdaqLevelWinFailAd()
	{
		// The impression and display event are sent only after LoadAd has flagged this placement
		// as loaded.
		if (LevelWinFail1AdLoaded) {
			camera.SetActive (true);
			Adpanel_LevelWinFail1.SetActive (true);
			if (Adpanel_LevelWinFail1 != null) {
				Adpanel_LevelWinFail1.SetActive (true);
				Adpanel_LevelWinFail1.GetComponent<AnimateTweenUsingPositionArray> ().MoveToPostion (0, false, 0);
			}
			LevelWinFailAdImpression ();
			GAManager.Instance.LogDesignEvent ("TAPDAQ:LevelWinFail:AdDisplay");
		}
	}

	public void HideTapdaqLevelWinFailAd()
	{
		camera.SetActive (false);
		if (Adpanel_LevelWinFail1 != null) {
			Adpanel_LevelWinFail1.GetComponent<AnimateTweenUsingPositionArray> ().MoveToPostion (1, false, 0);
		}
	}

	public void onclickLevelWinFail1NativeAdButton()
	{
		GAManager.Instance.LogDesignEvent("TAPDAQ:LevelWinFail:Click:Button");
		// Passes 0.2f as the third argument where the main menu click handlers pass 0.
		Adpanel_LevelWinFail1.GetComponent<AnimateTweenUsingPositionArray> ().MoveToPostion (1, false, 0.2f);
		camera.SetActive (false);
		Tapdaq.AdManager.SendNativeClick (nativeAd_LevelWinFail1);
	}

	public void onclickLevelWinFail1NativeAdBanner()
	{
		GAManager.Instance.LogDesignEvent("TAPDAQ:LevelWinFail:Click:Banner");
		Adpanel_LevelWinFail1.GetComponent<AnimateTweenUsingPositionArray> ().MoveToPostion (1, false, 0.2f);
		camera.SetActive (false);
		Tapdaq.AdManager.SendNativeClick (nativeAd_LevelWinFail1);
	}

	//Loading Tapdaq native ad Image for the given placement
	IEnumerator LoadAd(float waitTime, string tag,tk2dSpriteFromTexture adSprite,GameObject Adpanel,TDNativeAd native_Ad,TDNativeAdType adType, OnLoadNativeAt onloadComplete) {
		yield return new WaitForSeconds (waitTime);
		if (tag == tag_MainMenu) {
			native_Ad = nativeAd_MainMenu= Tapdaq.AdManager.GetNativeAd (adType,tag);
		} else if (tag == tag_LevelWinFail1) {
			native_Ad = nativeAd_LevelWinFail1 = Tapdaq.AdManager.GetNativeAd (adType,tag);
		}
		while (native_Ad.creativeImage == null) {
			yield return new WaitForSeconds (1);
		}
		adSprite.texture = native_Ad.creativeImage;
		adSprite.ForceBuild ();
		adSprite.gameObject.SetActive (true);
		// Adpanel here is the parameter, not the field, so this turns on the given placement's
		// panel and the shared camera as soon as loading ends, before any Show call.
		camera.SetActive (true);
		yield return new WaitForEndOfFrame();
		Adpanel.SetActive (true);
		if (tag == tag_MainMenu) {
			MainMenuAdLoaded = true;
			GAManager.Instance.LogDesignEvent ("TAPDAQ:MainMenu:AdLoaded");
		} else if (tag == tag_LevelWinFail1) {
			GAManager.Instance.LogDesignEvent ("TAPDAQ:LevelWinFail:AdLoaded");
			LevelWinFail1AdLoaded = true;
		}
		// Only the main menu load supplies a callback, which goes on to showNativeAd.
		if (onloadComplete!=null) {
			onloadComplete ();
		}
	}






	#region Native


	/// <summary>
	/// Subscribing on enable and unsubscribing on disable keeps the static Tapdaq events from
	/// calling this component while it is disabled.
	/// </summary>
	void OnEnable() {
		TDCallbacks.AdAvailable += OnAdAvailable;
		TDCallbacks.AdStarted += OnAdStarted;
		TDCallbacks.AdFinished += OnAdFinished;
		TDCallbacks.AdClicked += OnAdClicked;
		TDCallbacks.AdNotAvailable += OnAdNotAvailable;
		TDCallbacks.AdError += OnAdError;
	}

	void OnDisable() {
		TDCallbacks.AdAvailable -= OnAdAvailable;
		TDCallbacks.AdStarted -= OnAdStarted;
		TDCallbacks.AdFinished -= OnAdFinished;
		TDCallbacks.AdClicked -= OnAdClicked;
		TDCallbacks.AdNotAvailable -= OnAdNotAvailable;
		TDCallbacks.AdError -= OnAdError;
	}

	private void OnAdAvailable(TDAdEvent e) {
		// Ad types are compared as strings; only "NATIVE_AD" starts loading, and it starts all
		// three placement loaders each time it arrives.
		if (e.adType == "INTERSTITIAL") {
			Debug.Log ("-- Test Log -- Interstitial is available.");
		}

		else if (e.adType == "NATIVE_AD") {
			Debug.Log ("-- Test Log -- " + e.message);
			GAManager.Instance.LogDesignEvent("TAPDAQ:OnNativeAdAvailable");
			LoadMainMenuNativeAd();
			LoadLevelWinFail1NativeAd ();
			showAds ();
		}

		else if (e.adType == "BANNER") {
			Debug.Log ("-- Test Log -- Banner is available.");
		}

		else if (e.adType == "VIDEO") {
			Debug.Log ("-- Test Log -- Video ad is available.");
		}

		else if (e.adType == "REWARD_AD") {
			Debug.Log ("-- Test Log -- Reward video ad is available.");
		}
	}


	private void OnAdStarted(TDAdEvent e) {
		Debug.Log ("-- Test Log -- " + e.adType + ": " + e.message);
	}

	private void OnAdFinished(TDAdEvent e) {
		Debug.Log ("-- Test Log -- " + e.adType + ": " + e.message);
	}

	private void OnAdClicked(TDAdEvent e) {
		Debug.Log ("-- Test Log -- " + e.adType + ": " + e.message);
	}

	/// <summary>
	/// This callback receives a TDAdType rather than a TDAdEvent, so there is no message to log.
	/// </summary>
	private void OnAdNotAvailable(TDAdType adType) {
		
		GAManager.Instance.LogDesignEvent("TAPDAQ:NativeAdNotAvailable");
		Debug.Log ("-- Test Log -- " + adType + " is not available.");
	}

	private void OnAdError(TDAdEvent e) {
		GAManager.Instance.LogDesignEvent("TAPDAQ:ErrorOnNativeAd");

		Debug.Log ("-- Test Log -- " + e.adType + ": " + e.message);
	}

	#endregion
	/// <summary>
	/// Loading Image from URL
	/// </summary>
	/// <returns>The image from URL.</returns>
	/// <param name="url">URL.</param>
	IEnumerator LoadImageFromUrl(string url) { 
		// The coroutine resumes after the download ends, then puts the downloaded texture on the
		// full-screen sprite and rebuilds it.
		WWW www = new WWW (url);
		yield return www;
		ad.texture = www.texture;
		ad.ForceBuild ();
	}




	string parseString(string url) {
		url = url.Replace ("https://","");
		url = url.Replace ("//", "/");
		url = "https://"+url;
		Debug.LogError (" URL__ " + url);
		return url;
	}
	public void FetchNativeAd()
	{
		// Takes the first Image that GetComponentsInChildren returns under the canvas and gives it
		// a sprite covering the whole creative image, pivoted at its centre (0.5, 0.5).
		Image[] myimg = canvas.GetComponentsInChildren<Image>();
		Image imageData = myimg[0];
		if (nativeAd != null) {
			Sprite sprite = Sprite.Create (nativeAd.creativeImage,  new Rect (0.0f, 0.0f, nativeAd.creativeImage.width, nativeAd.creativeImage.height), Vector2.one * 0.5f);

			imageData.sprite = sprite;
		}
	}
}
