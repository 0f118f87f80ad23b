/*
 * Sells and grants in-app products through the Google Play billing plugin, then checks each
 * receipt with a remote server before crediting the player. A Purchase_* or showCustomInApp call
 * starts the store flow and records the product in the static packageId. The plugin's
 * awaiting-verification callback posts the receipt to receiptServerUrl. WaitForRequest reads the
 * reply, and on status "001" updateDataOnInAppSuccess grants the recorded product and refreshes
 * the on-screen totals. Static events tell other code about ad removal, granted amounts and
 * cancellations. The plugin's events are subscribed in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PlayerPrefs = PreferenceManager;

public class InAppHandler : MonoBehaviour
{
	
	/// <summary>
	/// Starts as a no-op delegate, so Invoke works with no subscribers. purchaseFailedEvent
	/// reassigns it to a no-op after each failure, which drops every handler that was attached.
	/// </summary>
	public static event System.Action InAppCanceled = ()=>{};
	/// <summary>
	/// These events start null, so any code that invokes one needs at least one subscriber attached
	/// first. AdStatusRecieved gets true after an ad-removal grant and false after a failed
	/// inventory query while ads are still on.
	/// </summary>
	public static event System.Action<bool> AdStatusRecieved = null;
	public static event System.Action<int> CashPurchased = null;
	public static event System.Action ContinuePurchased = null;
    public static event System.Action AirstrikePurchased = null;
	/// <summary>
	/// Ad removal is never consumed, so it stays owned on the account. That is why
	/// billingSupportedEvent and restorePurchase query it back.
	/// </summary>
	public const string InAppID_AdRemoval = "sz3d.noads";

	/// <summary>
	/// Store product IDs for coin packs. Each one maps to the Coins constant with the same suffix
	/// in updateDataOnInAppSuccess.
	/// </summary>
	public const string InAppID_Coins0 = "sz3d00011";
	public const string InAppID_Coins1 = "sz3d0001"; 
	public const string InAppID_Coins2 = "sz3d0002"; 
	public const string InAppID_Coins3 = "sz3d0003"; 
	public const string InAppID_Coins4 = "sz3d0004"; 
	public const string InAppID_Coins5 = "sz3d0005"; 

	/// <summary>
	/// Grants Coins6 when bought, but it is not part of CoinsInAppIDArray.
	/// </summary>
	public const string InAppID_Coins6 = "ac0007"; 

	/// <summary>
	/// Index-aligned with CoinsQuantityArray: index 2 gives InAppID_Coins2 and 75 coins.
	/// </summary>
	public static readonly string[] CoinsInAppIDArray = new string[] {
	InAppID_Coins0,
	InAppID_Coins1,
	InAppID_Coins2,
	InAppID_Coins3,
	InAppID_Coins4,
	InAppID_Coins5
	};

	
	/// <summary>
	/// Product IDs for cash packs, paired by suffix with the Cash amounts in
	/// updateDataOnInAppSuccess.
	/// </summary>
	public const string InAppID_Cash1 = "sz3d00012";
	public const string InAppID_Cash2 = "sz3d0006"; 
	public const string InAppID_Cash3 = "sz3d0007"; 
	public const string InAppID_Cash4 = "sz3d0008"; 
	public const string InAppID_Cash5 = "sa3d0009"; 
	public const string InAppID_Cash6 = "sz3d00010"; 

    public const string InAppID_Cash7 = "ac0014";

	/// <summary>
	/// Index-aligned with CashQuantityArray: index 0 gives InAppID_Cash1 and 20000 cash.
	/// </summary>
	public static readonly string[] CashInAppIDArray = new string[] {
	InAppID_Cash1,
	InAppID_Cash2,
	InAppID_Cash3,
	InAppID_Cash4,
	InAppID_Cash5,
	InAppID_Cash6
	};


	/// <summary>
	/// Coin amounts added to the stored coin balance, and also passed to CashPurchased, when the
	/// matching product is verified.
	/// </summary>
	public const int Coins0 = 14;
	public const int Coins1 = 28;
	public const int Coins2 = 75;
	public const int Coins3 = 175;
	public const int Coins4 = 395;
	public const int Coins5 = 890;
	public const int Coins6 = 1400;

	public static readonly int[] CoinsQuantityArray = new int[]
	{
	Coins0,
	Coins1,
	Coins2,
	Coins3,
	Coins4,
	Coins5
	};
	
	/// <summary>
	/// Cash amounts added to the stored cash balance when the matching product is verified.
	/// </summary>
	public const int Cash1 = 20000;
	public const int Cash2 = 40000;
	public const int Cash3 = 120000;
	public const int Cash4 = 280000;
	public const int Cash5 = 632000;
	public const int Cash6 = 1264000;
	public const int Cash7 = 1500000;


	public static readonly int[] CashQuantityArray = new int[]
	{
	Cash1,
	Cash2,
	Cash3,
	Cash4,
	Cash5,
	Cash6
	};

	// PRICING
	private int Cash1Price = 99;
	private int Cash2Price = 199;
	private int Cash3Price = 499;
	private int Cash4Price = 999;
	private int Cash5Price = 1499;
	private int Cash6Price = 2999;
	private int Cash7Price = 4999;

	/// <summary>
	/// These prices are passed as the amount, with currency "USD", to LogBusinessEvent for the
	/// matching coin or cash product. Cash7Price is declared but not passed anywhere.
	/// </summary>
	private int Coins0Price = 99;
	private int Coins1Price = 199;
	private int Coins2Price = 499;
	private int Coins3Price = 999;
	private int Coins4Price = 1499;
	private int Coins5Price = 2999;
	private int Coins6Price = 4999;


	
	/// <summary>
	/// Only one pending product is tracked. Every purchase call overwrites this value, and
	/// WaitForRequest grants whatever it holds when a verified reply arrives, then clears it.
	/// </summary>
	public static string packageId;
	/// <summary>
	/// Receives the JSON receipt body as a POST from verifyReceiptForAndroid.
	/// </summary>
	public static string receiptServerUrl = "http://203.0.113.10/inapp/index.php/api/inapp/verify";
	private bool doneInit = false;
	private bool shownOnce = false;
    /// <summary>
    /// Set once ad removal is granted. While it is true, queryInventoryFailedEvent no longer
    /// reports false to AdStatusRecieved.
    /// </summary>
    public static bool areAdsDisabled = false;
    /// <summary>
    /// Static, so the plugin is set up once per process even if several handlers run Start.
    /// </summary>
    private static bool initialized = false;

	public void Start()
	{

		// Keeps this object, and with it its plugin subscriptions and running coroutines, alive
		// across scene loads.
		DontDestroyOnLoad (this);
		initialize ();
	}

    /// <summary>
    /// Static so other code can trigger setup without a handler instance. Later calls only log a
    /// message.
    /// </summary>
    public static void initialize()
    {
        if (!initialized)
        {
          string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
            GoogleIAB.init(key);
            Debug.Log("after init");
            initialized = true;
        }
        else
        {
            Debug.Log("InApp Already initialized.");
        }
    }


	void OnEnable()
	{
		// The plugin's events are static, so these handlers must be removed in OnDisable.
		// Otherwise a disabled or destroyed handler would still be called.
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;		
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	private void AdStatus(bool status)
	{
		print("Ad Status = " + status.ToString());
	}
	
	
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	void OnDestroy()
	{
		print("Script was destroyed");
	}
	
	void itemDataRequestFailedEvent()
	{
		Debug.Log( "itemDataRequestFailedEvent" );
	}
	
	void purchaseUpdatesRequestFailedEvent()
	{
		Debug.Log( "purchaseUpdatesRequestFailedEvent" );
	}

	void onSdkAvailableEvent( bool isTestMode )
	{
		Debug.Log( "onSdkAvailableEvent. isTestMode: " + isTestMode );
	}

	void onGetUserIdResponseEvent( string userId )
	{
		Debug.Log( "onGetUserIdResponseEvent: " + userId );
	}
	
	
	/// <summary>
	/// Once billing is available, asks the store about the ad-removal product only. The result is
	/// only logged by queryInventorySucceededEvent.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );

		string[] skus = new string[]
		{		
			InAppID_AdRemoval
		}; 
		
		GoogleIAB.queryInventory( skus );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	/// <summary>
	/// Logs the counts and contents of the returned purchases and SKUs, and grants nothing.
	/// </summary>
	void queryInventorySucceededEvent( List<Prime31.GooglePurchase> purchases, List<Prime31.GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		if(!areAdsDisabled)
			AdStatusRecieved.Invoke(false);
	}
	

	/// <summary>
	/// The plugin passes the raw purchase JSON and its signature here, and all crediting goes
	/// through server verification.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature)
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
		verifyReceiptForAndroid(purchaseData, signature);
	}
	
	/// <summary>
	/// Builds the JSON body by string formatting. purchaseData is URL-escaped before it goes in the
	/// signed_data field, while the MD5 hash is taken over the raw, unescaped data. The WWW is
	/// returned so callers can also observe it, and WaitForRequest consumes the reply.
	/// </summary>
	public WWW verifyReceiptForAndroid(string purchaseData, string signature)
	{
		string hash = CalculateMD5Hash (purchaseData);
		
		string encodedPostData = WWW.EscapeURL (purchaseData); 
		string jsonparam = string.Format ("\"api_key\" : {0}, \"game_package\" : {1} , \"hash\" : {2} , \"signature\" : {3} , \"signed_data\" : {4}", 
		                    "\"YOUR_API_KEY\"", "\"com.example.game\"", "\"" + hash + "\"", 
		                    "\"" + signature + "\"", "\"" + encodedPostData + "\"");
		// The doubled braces produce literal braces around the fields: a body like "api_key" :
		// "k", … becomes {"api_key" : "k", …}.
		jsonparam = string.Format ("{{{0}}}", jsonparam);
		Debug.LogError ("verifyReceipt: hash " + hash);
	
		Hashtable Headers = new Hashtable ();
		Headers.Add("Content-Type","application/json");
		var encoding = new System.Text.UTF8Encoding ();
		// Passing post bytes makes WWW send a POST with the JSON content-type header.
		WWW www = new WWW (receiptServerUrl, encoding.GetBytes (jsonparam), Headers);
		StartCoroutine (WaitForRequest (www));
		return www;
	}
	
	/// <summary>
	/// Returns 32 uppercase hex characters, two per byte of the 16-byte digest, so the byte 0x0a
	/// becomes "0A".
	/// </summary>
	public string CalculateMD5Hash(string input)
	{
		// step 1, calculate MD5 hash from input
		System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
		// ASCII encoding turns any non-ASCII character into '?', so the hash covers that replaced
		// text.
		byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
		byte[] hash = md5.ComputeHash(inputBytes);
		
		// step 2, convert byte array to hex string
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0; i < hash.Length; i++) {
			sb.Append(hash[i].ToString("X2"));
		}
		return sb.ToString();
	}
	
	/// <summary>
	/// Runs as a coroutine on this object, so the reply is handled on a later frame after the
	/// request ends.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
	    {
	        yield return www;    
	    
	        // check for errors
			Debug.Log("++++++++***********++    " + www.error);
	        // When the request fails, nothing is granted and packageId keeps its value.
	        if (www.error == null)
	        {
	            string response = www.text;
	            // do something with the response
				Debug.Log("+++++++++++++++++++++++++++    " + response);

				// The reply must be a JSON object whose status_code is a string. Only "001" leads
				// to a grant, and every other code is logged as a fake purchase.
				IDictionary search = (IDictionary)MiniJSON_InAPP.jsonDecode(response);
				Debug.Log("Debugging for dictionary    " + search["status_code"]);

				string statusCode = (string)search["status_code"];
				if (statusCode.Equals("001"))
				{
					Debug.Log ("Purchase successful with Product_id: " + packageId);
					// The grant uses packageId as it is now, which is the product of the most
					// recent purchase call, not an ID read from the reply.
					updateDataOnInAppSuccess(packageId);
					SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringStore + "Success");
					packageId = string.Empty;

				}
				else
				{
					Debug.Log("Fake Purchase");
				}
	        }
	    }
	
	/// <summary>
	/// Matches productId against each known ID in turn. Consumable packs are consumed so they can
	/// be bought again, then added to the stored balance, logged, and announced through
	/// CashPurchased. Ad removal is not consumed. An ID with no match grants nothing, but the
	/// displayed totals are still refreshed.
	/// </summary>
	private void updateDataOnInAppSuccess(string productId)
	{
		if(productId.Equals(InAppID_AdRemoval))
		{
			AdStatusRecieved.Invoke(true);
			areAdsDisabled = true;
			AdManager.HideAdmobBanner();
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("IAPScreen:RemoveAds:Success");
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD", 99);
		}
#region COIN IAPS
		
		else if(productId.Equals(InAppID_Coins0))
		{
			// Consuming right after verification lets the store sell the same pack again.
			GoogleIAB.consumeProduct(InAppID_Coins0);
			PlayerPrefs.incrementPlayerCoins(Coins0);
			Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins0.ToString() + ":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD", Coins0Price);
			CashPurchased.Invoke(Coins0);
		}
		else if(productId.Equals(InAppID_Coins1))
		{
			GoogleIAB.consumeProduct(InAppID_Coins1);
			PlayerPrefs.incrementPlayerCoins(Coins1);
			Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins1.ToString() + ":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD", Coins1Price);
			CashPurchased.Invoke(Coins1);
		}
		else if(productId.Equals(InAppID_Coins2))
		{
			GoogleIAB.consumeProduct(InAppID_Coins2);
			PlayerPrefs.incrementPlayerCoins(Coins2);
			Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins2.ToString() + ":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD", Coins2Price);
			CashPurchased.Invoke(Coins2);
		}
		else if(productId.Equals(InAppID_Coins3))
		{
			GoogleIAB.consumeProduct(InAppID_Coins3);
			PlayerPrefs.incrementPlayerCoins(Coins3);
			Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins3.ToString() + ":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD", Coins3Price);
			CashPurchased.Invoke(Coins3);
		}
		else if(productId.Equals(InAppID_Coins4))
		{
			GoogleIAB.consumeProduct(InAppID_Coins4);
			PlayerPrefs.incrementPlayerCoins(Coins4);
			Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins4.ToString() + ":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:" ,"USD", Coins4Price);
			CashPurchased.Invoke(Coins4);
		}
		else if(productId.Equals(InAppID_Coins5))
		{
			GoogleIAB.consumeProduct(InAppID_Coins5);
			PlayerPrefs.incrementPlayerCoins(Coins5);
			Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins5.ToString() + ":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD", Coins5Price);
			CashPurchased.Invoke(Coins5);
		}
		else if(productId.Equals(InAppID_Coins6))
		{
			GoogleIAB.consumeProduct(InAppID_Coins6);
			PlayerPrefs.incrementPlayerCoins(Coins6);
			Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins6.ToString() + ":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD", Coins6Price);
			CashPurchased.Invoke(Coins6);
		}
#endregion
#region CASH IAPS
		
		else if(productId.Equals(InAppID_Cash1))
		{
			GoogleIAB.consumeProduct(InAppID_Cash1);
			PlayerPrefs.incrementPlayerCash(Cash1);
			Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash"+Cash1.ToString()+":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:" ,"USD", Cash1Price);
			CashPurchased.Invoke(Cash1);
		}
		else if(productId.Equals(InAppID_Cash2))
		{
			GoogleIAB.consumeProduct(InAppID_Cash2);
			PlayerPrefs.incrementPlayerCash(Cash2);
			Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash"+Cash2.ToString()+":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD", Cash2Price);
			CashPurchased.Invoke(Cash2);
		}
		else if(productId.Equals(InAppID_Cash3))
		{
			GoogleIAB.consumeProduct(InAppID_Cash3);
			PlayerPrefs.incrementPlayerCash(Cash3);
			Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash"+Cash3.ToString()+":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:" ,"USD", Cash3Price);
			CashPurchased.Invoke(Cash3);
		}
		else if(productId.Equals(InAppID_Cash4))
		{
			GoogleIAB.consumeProduct(InAppID_Cash4);
			PlayerPrefs.incrementPlayerCash(Cash4);
			Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash"+Cash4.ToString()+":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:" ,"USD", Cash4Price);
			CashPurchased.Invoke(Cash4);
		}
		else if(productId.Equals(InAppID_Cash5))
		{
			GoogleIAB.consumeProduct(InAppID_Cash5);
			PlayerPrefs.incrementPlayerCash(Cash5);
			Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash"+Cash5.ToString()+":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD", Cash5Price);
			CashPurchased.Invoke(Cash5);
		}
		else if(productId.Equals(InAppID_Cash6))
		{
			GoogleIAB.consumeProduct(InAppID_Cash6);
			PlayerPrefs.incrementPlayerCash(Cash6);
			Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash"+Cash6.ToString()+":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventStringIAPStore);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD", Cash6Price);
			CashPurchased.Invoke(Cash6);
		}
        else if (productId.Equals(InAppID_Cash7))
        {
            GoogleIAB.consumeProduct(InAppID_Cash7);
            PlayerPrefs.incrementPlayerCash(Cash7);
            Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash" + Cash7.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            // Unlike the other packs, this branch logs no business event.
            CashPurchased.Invoke(Cash7);
        }
		
		
#endregion
		
		// Runs after every branch, including an unmatched ID.
		updateCashAndGems();
	}


	
	/// <summary>
	/// Needs scene objects tagged "Cash" and "Coin" with TextMesh components whose text parses as
	/// an integer. For example, cash text "500" and a stored total of 20500 are passed to
	/// AnimateText, then the text is set to "20500".
	/// </summary>
	public void updateCashAndGems()
	{
		TextMesh cash = GameObject.FindGameObjectWithTag("Cash").GetComponent<TextMesh>();
		TextMesh coin = GameObject.FindGameObjectWithTag("Coin").GetComponent<TextMesh>();
		this.AnimateText(cash, System.Convert.ToInt32(cash.text),  PlayerPrefs.getPlayerCash(), 1);
		this.AnimateText(coin, System.Convert.ToInt32(coin.text), PlayerPrefs.getPlayerCoins(), 1);
		cash.text = PlayerPrefs.getPlayerCash().ToString();
		coin.text = PlayerPrefs.getPlayerCoins().ToString();
	}
	
	void purchaseSucceededEvent( Prime31.GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
	}
	
	/// <summary>
	/// An "Item Already Owned" error starts an inventory query over most product IDs instead of
	/// reporting a failure. Any other error notifies InAppCanceled subscribers once and then clears
	/// them.
	/// </summary>
	void purchaseFailedEvent( string error, int errorCode )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		if (error.Contains("Item Already Owned"))
		{
			Debug.Log("Item Already Owned, now querying");
			GoogleIAB.queryInventory( new string[]
			                         {
				InAppID_AdRemoval,
				InAppID_Coins1,
				InAppID_Coins2,
				InAppID_Coins3,
				InAppID_Coins4,
				InAppID_Coins5,
				InAppID_Coins6,
				InAppID_Cash1,
				InAppID_Cash2,
				InAppID_Cash3,
				InAppID_Cash4,
				InAppID_Cash5,
				InAppID_Cash6
			})   ;
		}
		else
		{

			InAppCanceled.Invoke();
			// EventStringIAPStore still holds the string set by the last successful grant, so the
			// failure event is logged under that name.
			SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore + ":Fail");
			Constants.EventStringStore = string.Empty;
			// Reassigning the event inside its own class replaces every handler, so listeners
			// added for one purchase attempt fire at most once.
			InAppCanceled = ()=>{};
		}
		
	}
	
	void consumePurchaseSucceededEvent( Prime31.GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

	// PURCHASE CALLS
	public static void Purchase_AdRemoval()
	{
		// purchase adremoval
		Debug.Log ("Purchasing ad removal");
		// packageId is set after the purchase call, so the next verified receipt grants ad
		// removal.
		GoogleIAB.purchaseProduct(InAppID_AdRemoval);
		packageId = InAppID_AdRemoval;

	}

	public static void Purchase_Coin0()
	{
		// purchase coins 0
		
		GoogleIAB.purchaseProduct(InAppID_Coins0);
		packageId = InAppID_Coins0;
	}
	public static void Purchase_Coins1()
	{
		// purchase coins 1
		
		GoogleIAB.purchaseProduct(InAppID_Coins1);
		packageId = InAppID_Coins1;
	}
	public static void Purchase_Coins2()
	{
		// purchase coins 2
		GoogleIAB.purchaseProduct(InAppID_Coins2);
		packageId = InAppID_Coins2;
	}
	public static void Purchase_Coins3()
	{
		// purchase coins 3
		GoogleIAB.purchaseProduct(InAppID_Coins3);
		packageId = InAppID_Coins3;
	}
	public static void Purchase_Coins4()
	{
		// purchase coins 4
		GoogleIAB.purchaseProduct(InAppID_Coins4);
		packageId = InAppID_Coins4;
	}
	public static void Purchase_Coins5()
	{
		// purchase coins 5
		GoogleIAB.purchaseProduct(InAppID_Coins5);
		packageId = InAppID_Coins5;
	}
	public static void Purchase_Coin6()
	{
		// purchase coins 6
		GoogleIAB.purchaseProduct(InAppID_Coins6);
		packageId = InAppID_Coins6;
	}


	public static void Purchase_Cash1()
	{
		// purchase cash 1
		GoogleIAB.purchaseProduct(InAppID_Cash1);
		packageId = InAppID_Cash1;
	}
	public static void Purchase_Cash2()
	{
		// purchase cash 2
		GoogleIAB.purchaseProduct(InAppID_Cash2);
		packageId = InAppID_Cash2;
	}
	public static void Purchase_Cash3()
	{
		// purchase cash 3
		GoogleIAB.purchaseProduct(InAppID_Cash3);
		packageId = InAppID_Cash3;
	}
	public static void Purchase_Cash4()
	{
		// purchase cash 4
		GoogleIAB.purchaseProduct(InAppID_Cash4);
		packageId = InAppID_Cash4;
	}
	public static void Purchase_Cash5()
	{
		// purchase cash 5
		GoogleIAB.purchaseProduct(InAppID_Cash5);
		packageId = InAppID_Cash5;
	}
	public static void Purchase_Cash6()
	{
		// purchase cash 6
		GoogleIAB.purchaseProduct(InAppID_Cash6);
		packageId = InAppID_Cash6;
	}

    public static void Purchase_Cash7()
    {
        // purchase cash 7
        GoogleIAB.purchaseProduct(InAppID_Cash7);
        packageId = InAppID_Cash7;
    }

	/// <summary>
	/// Has an empty body. The instance method restorePurchase performs the ad-removal inventory
	/// query.
	/// </summary>
	public static void RestorePurchases()
	{
	}
	
	private void purchaseSuccessfulEvent_iOS( string productID )
	{
	}
	
	private void purchaseFailureEvent_iOS( string productID )
	{
        Debug.Log("IOS: ******Store purchase fail");
	}

	/// <summary>
	/// Queries only the ad-removal SKU. The result reaches queryInventorySucceededEvent, which logs
	/// it.
	/// </summary>
	public void restorePurchase()
	{
        string[] skus = new string[]
		{		
			InAppID_AdRemoval
		}; 

		GoogleIAB.queryInventory( skus );
	}

    /// <summary>
    /// Accepts any product ID. After verification, an ID that matches none of the constants in
    /// updateDataOnInAppSuccess credits nothing.
    /// </summary>
    public static void showCustomInApp(string pInAppId)
    {
        Debug.Log("********************* PURCHASE INAPP CALL ***********" + pInAppId);
        GoogleIAB.purchaseProduct(pInAppId);
        packageId = pInAppId;
    }


}
