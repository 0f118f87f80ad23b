/*
 * Wraps the game's ad, analytics and in-app offer calls as static helpers, and most of them check
 * PreferenceManager.AdsRemoved before loading or showing anything. The AdMob banner and
 * interstitial live in static fields. A Request method builds one and starts loading it, and the
 * matching Show method displays it once it exists. The interstitial's show call falls back to a
 * fresh request when nothing is loaded yet. The instance handlers log ad events, and
 * HandleAdLoaded also shows the banner; showClosestOffer picks an in-app pack to match a
 * shortfall.
 */
using System;
using GoogleMobileAds.Api;
using Prime31;
using UnityEngine;

public class AdManager
{
	public const string PACKAGE_NAME = "com.example.zombieshooter";
	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
	public const string FB_LIKE = "https://www.facebook.com";
	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
	public const string AFW_API_KEY = "YOUR_AFW_API_KEY";
	//<Leadbolt AD ids>
	public const string LB_INTERSTITIAL_ID = "YOUR_LEADBOLT_INTERSTITIAL_ID";


	//PH keys
	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_LEVELCOMPLETE = "level_complete";
	public const string PH_STOREOPEN = "store_open";
	public const string PH_MAINMENU = "main_menu";
	
	//<admob Ad ids>
	public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	/// <summary>
	/// PLATFORM is a compile-time constant fixed to P_ANDROID; P_AMAZON is the only other value
	/// defined here.
	/// </summary>
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	public const int PLATFORM = P_ANDROID;

	public static string GA_GameplayTutorial_String = String.Empty;
	/// <summary>
	/// Null until RequestAdmobBanner runs while ads are not removed; each later request replaces
	/// it, so Show and Hide act on the most recent instance.
	/// </summary>
	private static BannerView bannerView;
	/// <summary>
	/// Same lifecycle as bannerView: set by RequestAdMobInterstitial and read by
	/// ShowAdmobInterstitial.
	/// </summary>
	private static InterstitialAd interstitial;

	// for MoPub
	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_Video = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";
	
	public static bool Islaunched;
	public static bool isRateUsShowing;
	public static bool TAPJOY_INIT = false;
	public static bool areAdsInit;
	public static bool isBannerLoaded;
	public static bool isAdmobCalled;
	public static bool areAdsInitialized;
	public static bool isExitPressed;
	public static bool showInterstatialWhenLoaded;

	/// <summary>
	/// The null check lets this run before any banner was requested; unlike ShowAdmobBanner it
	/// ignores AdsRemoved, so an existing banner can still be hidden after ads are removed.
	/// </summary>
	public static void HideAdmobBanner()
	{
		if (bannerView != null)
		{
			bannerView.Hide();
		}
	}
	
	public static void initTapJoy()
	{
		TapjoyPlugin.RequestTapjoyConnect(TAPJOY_APP_ID,TAPJOY_APP_SECRET_KEY);
	}
	
	public static void loadBanner()
	{
	}
	
	public static void showAdmob ()
	{
	}
	
	public static void hideAdmob()
	{
	}     
	
	public static void showInterstitial()
	{
		if(!PreferenceManager.AdsRemoved)
		{
            try
            {
            }
            catch
            {

            }
		}
	}

    /// <summary>
    /// Goes through upSightAdmanager on every call, so the tagged object must be in the scene
    /// whenever ads are not removed.
    /// </summary>
    public static void ShowPHContent(string tag)
    {
        if (!PreferenceManager.AdsRemoved)
        {
            upSightAdmanager.ShowContent(tag);
        }
    }

    /// <summary>
    /// Searches the scene by tag on each access instead of caching; if no object carries the
    /// UpsightManager tag, GetComponent is called on null and throws.
    /// </summary>
    public static UpsightAdmanager upSightAdmanager
    {
        get
        {
            return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
        }
    }

	/// <summary>
	/// Builds a standard-size banner anchored to the bottom of the screen and starts loading it
	/// with an empty request.
	/// </summary>
	public static void RequestAdmobBanner()
	{
		if (!PreferenceManager.AdsRemoved)
		{
			bannerView = new BannerView(AdMob_BannerAd, AdSize.Banner, AdPosition.Bottom);
			bannerView.LoadAd(new AdRequest.Builder().Build());
			Debug.Log("RequestAdmobBanner");
		}
	}

	/// <summary>
	/// Both checks matter: AdsRemoved may have changed since the request, and bannerView stays null
	/// until RequestAdmobBanner has run.
	/// </summary>
	public static void ShowAdmobBanner()
	{
		if (!PreferenceManager.AdsRemoved && bannerView != null)
		{
			bannerView.Show();
		}
	}

	public static void RequestAdMobInterstitial()
	{
        if (!PreferenceManager.AdsRemoved)
        {
            // Initialize an InterstitialAd.
            interstitial = new InterstitialAd(AdMob_AllInterstitial);
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            // Load the interstitial with the request.
            interstitial.LoadAd(request);

            Debug.Log("RequestAdMobInterstitial");
        }
	}

	/// <summary>
	/// Show-or-load: when interstitial is null or still loading, the call only starts a new
	/// request, so a later call is the one that displays the ad.
	/// </summary>
	public static void ShowAdmobInterstitial()
	{
        if (!PreferenceManager.AdsRemoved)
        {
            if (interstitial != null && interstitial.IsLoaded())
            {
                interstitial.Show();
                Debug.Log("ShowAdmonInterstitial");
            }
            else
            {
                RequestAdMobInterstitial();
            }
        }
	}

	/// <summary>
	/// Shows the banner once loading finishes, still subject to the checks inside ShowAdmobBanner.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received.");
		ShowAdmobBanner ();
	}
		
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLeftApplication event received");
	}


	//Call back for Intersitial
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}

	public static void LogGAEvent(string eventString)
	{
		GA.API.Design.NewEvent(eventString);
	}

	/// <summary>
	/// Takes the first pack, in array order, whose quantity covers pNeeded, or the last pack if
	/// none does. For example, quantities 100, 500 and 1000 with pNeeded 300 give index 1, and
	/// pNeeded 2000 gives index 2. The quantity and id arrays are indexed in parallel and must not
	/// be empty.
	/// </summary>
	public static void showClosestOffer(bool isCoin,int pNeeded)
	{
		int pIndex = -1;
		if( isCoin)
		{
			for(int i=0;i<InAppHandler.CoinsQuantityArray.Length;i++)
			{
				int currentVal = InAppHandler.CoinsQuantityArray[i];
				if( currentVal >= pNeeded)
				{
					pIndex = i;
					break;
				}
			}

			if( pIndex == -1)
			{
				pIndex = InAppHandler.CoinsQuantityArray.Length - 1;
			}
			Debug.Log("Showing Coin Offer "+InAppHandler.CoinsQuantityArray[pIndex] + "\t Required Were "+pNeeded);
			InAppHandler.showCustomInApp( InAppHandler.CoinsInAppIDArray[pIndex]);
			// Only the coin branch adds the chosen pack to promoString and sends it as a design
			// event; the cash branch only shows the purchase.
			Constants.promoString+=":BuyCoins"+InAppHandler.CoinsQuantityArray[pIndex].ToString();
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.promoString);

		}
		else
		{
			for(int i=0;i<InAppHandler.CashQuantityArray.Length;i++)
			{
				int currentVal = InAppHandler.CashQuantityArray[i];
				if( currentVal >= pNeeded)
				{
					pIndex = i;
					break;
				}
			}
			if( pIndex == -1)
			{
				pIndex = InAppHandler.CashQuantityArray.Length - 1;
			}

			Debug.Log("Showing Cash Offer "+InAppHandler.CashQuantityArray[pIndex] + "\t Required Were "+pNeeded);
			InAppHandler.showCustomInApp( InAppHandler.CashInAppIDArray[pIndex]);

		}

    }
	
	//Leadbolt

	public static void showLeadBolt()
	{
	}
	
	public static void loadLeadBolt()
	{
		
	}
	
	public static void closeLeadBolt()
	{
		
	}
}
