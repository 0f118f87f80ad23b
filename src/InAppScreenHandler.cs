/*
 * Drives the in-app purchase screen: it shows the coin or cash panel, keeps the two balance labels
 * in sync with PreferenceManager, and starts one InAppHandler purchase per offer button with an
 * analytics event. It listens to InAppHandler's static events only while enabled, so results that
 * arrive while the screen is hidden are not shown here. Each purchase callback re-reads both
 * balances rather than trusting the amount passed in.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour {

	
	public TextMesh coinCurrency, cashCurrency;
	public GameObject CoinsPanel, CashPanel;
	// Use this for initialization
	void Start () {
		// InAppHandler must be initialised before any purchase method on this screen runs; the
		// balances are then read once so the labels are right before any purchase event arrives.
		InAppHandler.initialize ();
		reloadCash ();
	}
	
	
	
	/// <summary>
	/// Enabling picks the panel from Constants.CashSelected and slides the screen in. The one-time
	/// offer slides it to local y 0 and the normal store to -215. Estimated time keeps the tween
	/// moving while the game's time scale is paused.
	/// </summary>
	private void OnEnable () {
		Debug.Log(Constants.CashSelected);
		if(Constants.CashSelected){
			CashPanel.SetActive(true);
			CoinsPanel.SetActive(false);
		}else{
			CoinsPanel.SetActive(true);
			CashPanel.SetActive(false);
		}

		if(Constants.isoneTimeOffer){
			LeanTween.moveLocalY(gameObject ,0,1f).setEase(LeanTweenType.easeInOutExpo).setUseEstimatedTime(true);
		}else{
			LeanTween.moveLocalY(gameObject ,-215f,1f).setEase(LeanTweenType.easeInOutExpo).setUseEstimatedTime(true);
		}

		// Subscriptions are paired with the removals in OnDisable, so the static events stop
		// calling this screen while it is hidden.
		InAppHandler.AdStatusRecieved+=  AdStatus;
		InAppHandler.CashPurchased += updateCash;
	}
	void OnDisable(){
		// Clearing the flag means the next opening uses the normal -215 position unless another
		// caller sets it again.
		Constants.isoneTimeOffer = false;
		LeanTween.moveLocalY(gameObject ,202f,1f).setEase(LeanTweenType.easeInOutExpo);
		InAppHandler.AdStatusRecieved-=  AdStatus;
		InAppHandler.CashPurchased -= updateCash;
    }

	/// <summary>
	/// The amount is only logged; both labels are rebuilt from the saved totals, so coin and cash
	/// purchases share this one handler.
	/// </summary>
	void updateCash(int amount){
		print("Coins bought" + amount);
		reloadCash();
	}

	void reloadCash(){
		coinCurrency.text = PreferenceManager.getPlayerCoins().ToString();
		cashCurrency.text = PreferenceManager.getPlayerCash().ToString();
	}



	


	/// <summary>
	/// Only a true status acts: it saves the ads-removed flag and hides the banner at once. A false
	/// status changes nothing.
	/// </summary>
	void AdStatus(bool status){
		print("Ad Status = " + status);
		if(status){
			PreferenceManager.AdsRemoved = true;
			AdManager.HideAdmobBanner();
		}
	}



	/// <summary>
	/// Each offer handler starts its purchase first and then logs a design event whose name ends
	/// with that pack's InAppHandler amount. Coin packs log under AddGold and cash packs under
	/// AddCash.
	/// </summary>
	void OfferCoin0Selected(){
		Debug.Log("Offer Coin 0");
		InAppHandler.Purchase_Coin0 ();	
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins0.ToString());
	}
	void Offer1Selected(){
		InAppHandler.Purchase_Coins1 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins1.ToString());
	}
	void Offer2Selected(){
		InAppHandler.Purchase_Coins2 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins2.ToString());
	}
	void Offer3Selected(){
		InAppHandler.Purchase_Coins3 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins3.ToString());
	}
	void Offer4Selected(){
		InAppHandler.Purchase_Coins4 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins4.ToString());
	}
	void OfferCoin5Selected(){
		Debug.Log("Offer Coin 5");
		InAppHandler.Purchase_Coins5 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins5.ToString());
	}
	void OfferCoin6Selected(){
		Debug.Log("Offer Coin 6");
		InAppHandler.Purchase_Coin6 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins6.ToString());
	}

	void Offer5Selected(){
		InAppHandler.Purchase_Cash1 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash1.ToString());
	}
	void Offer6Selected(){
		InAppHandler.Purchase_Cash2 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash2.ToString());
	}
	void Offer7Selected(){
		InAppHandler.Purchase_Cash3 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash3.ToString());
	}
	void Offer8Selected(){
		InAppHandler.Purchase_Cash4 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash4.ToString());
	}
	void Offer9Selected(){
		InAppHandler.Purchase_Cash5 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash5.ToString());
	}
	void Offer10Selected(){
		InAppHandler.Purchase_Cash6 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash6.ToString());
	}

	void Offer11Selected(){
		InAppHandler.Purchase_Cash7 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash7.ToString());
	}

	
	/// <summary>
	/// Ad removal is confirmed later through AdStatusRecieved, not here.
	/// </summary>
	void removeAdsSelected(){
		InAppHandler.Purchase_AdRemoval ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:RemoveAds");
	}
	
	/// <summary>
	/// Deactivating the object right after starting the tween runs OnDisable, which resets the
	/// offer flag and unsubscribes. The banner is shown again on the way out.
	/// </summary>
	public void OnClosePressed() {
		LeanTween.moveLocalY(gameObject ,500,1f).setEase(LeanTweenType.easeSpring);
		gameObject.SetActive (false);	
		AdManager.ShowAdmobBanner();
	}
	/// <summary>
	/// Both panel switches mark the current scene as CASHCOINPANEL and show one panel while hiding
	/// the other.
	/// </summary>
	public void OnBuyCashClicked(){
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash");
		Constants.Current_Scene = Constants.Android_Scene.CASHCOINPANEL;
		CoinsPanel.SetActive(false);
		CashPanel.SetActive(true);
	}
	
	public void OnBuyCoinClicked(){
		SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold");
		Constants.Current_Scene = Constants.Android_Scene.CASHCOINPANEL;
		CoinsPanel.SetActive(true);
		CashPanel.SetActive(false);
	}

	
	void btnClose(){

		gameObject.SetActive (false);
	}

}
