/*
 * Runs a one-time discount offer for one gun. When enabled it swaps Constants.Current_Scene to its
 * own value and restores the saved scene on either close path. Start fills in the price labels and
 * sets the discounted labels pulsing. Buying either spends coins and unlocks the gun, or opens a
 * coin-purchase panel for the shortfall. The close flow goes through a confirm dialog.
 * Constants.promoString gathers ":"-separated steps, each logged as a design event.
 */
using UnityEngine;

public class OneTimeScript : MonoBehaviour {

	const int DISCOUNT_PERCENTAGE = 75;

	[SerializeField] GameObject[] Guns;
	[SerializeField] TextMesh txtDamage;
	[SerializeField] TextMesh txtDiscountPercent;
	[SerializeField] TextMesh txtOriginalPrice;
	[SerializeField] TextMesh txtDiscountedPrice;

	[SerializeField] GameObject boughtDialog;
	[SerializeField] GameObject warningDialog;
	[SerializeField] GameObject CoinBuyPanel;

	int discountPrice;
	const float tweenScale = 1.2f;
	const float tweenTime = 0.25f;
	public TopBarScript topBar;
	/// <summary>
	/// Scene that was current before this offer opened, restored by OnCloseNo and OnContinue.
	/// </summary>
	Constants.Android_Scene Prev_Scene;
	// Use this for initialization
	void OnEnable(){
		Prev_Scene = Constants.Current_Scene;
		Constants.Current_Scene = Constants.Android_Scene.ONETIMEOFFER;
	}


	void Start () {
		Constants.promoString = "Promo";
		GAManager.Instance.LogDesignEvent (Constants.promoString);
		setDetails ();
	}

	void setDetails()
	{	
		Constants.promoString = "BuyDialogue";
		GAManager.Instance.LogDesignEvent (Constants.promoString);
		Constants.isOneTimeShowing = true;
		// Hides every gun model and then shows only entry 2, so Guns needs at least three entries.
		for (int i = 0; i < Guns.Length; i++) {
								Guns [i].SetActive (false);		
						}
		
						Guns [2].SetActive (true);
		// The discounted price is a quarter of the list price, rounded down, which matches the 75%
		// label. For example, 1000 becomes 250, and 999 becomes 249.
		discountPrice = Mathf.FloorToInt(STATCONSTANTS.gunCoinPrice [2] * 0.25f);
		txtDamage.text = "HIT POWER : " + STATCONSTANTS.gunAttack [2]; 
		txtDiscountPercent.text = DISCOUNT_PERCENTAGE.ToString() + "% OFF";
		txtOriginalPrice.text = STATCONSTANTS.gunCoinPrice [2].ToString ();
		txtDiscountedPrice.text = discountPrice.ToString();

		applyTweens ();
	}

	void OnBuy()
	{
		Constants.promoString = Constants.promoString+":Buy";
		GAManager.Instance.LogDesignEvent (Constants.promoString);
		// Success path: unlocks and selects store gun 3, deducts the coins, updates the top bar
		// and store, and hides store lock 2.
		if (PreferenceManager.getPlayerCoins () >= discountPrice) {

						PreferenceManager.setIsGunUnLocked (3,true);//index locations differ by one
						PreferenceManager.setSelectedGun (3);
						PreferenceManager.decrementPlayerCoins (discountPrice);
						PlayServicesManager.AllGunsUnlockedAchievementCheck ();
						boughtDialog.SetActive(true);
						topBar.updateCashAndGems ();
						topBar.storeScript.selectedGun (3);
						topBar.storeScript.Locks[2].SetActive(false);
			Constants.promoString = Constants.promoString+":Gold"+discountPrice+"Success";
			GAManager.Instance.LogDesignEvent (Constants.promoString);

		} else {

			Constants.CashSelected = false;
			Constants.isoneTimeOffer = true;
			CoinBuyPanel.SetActive (true);
						// Shortfall shown in the purchase offer. For example, price 250 with 100
						// coins gives 150.
						int coinsNeeded = discountPrice - PreferenceManager.getPlayerCoins ();
						Constants.promoString = Constants.promoString+":IAPDialogue";
						GAManager.Instance.LogDesignEvent (Constants.promoString);
						AdManager.showClosestOffer (true,coinsNeeded);
				}
		
	}

	void OnClose()
	{
		// While the coin-purchase panel is open, Close only dismisses that panel. Otherwise it
		// asks for confirmation.
		if (CoinBuyPanel.activeSelf) {
						CoinBuyPanel.SetActive (false);				
				} else {
						warningDialog.SetActive (true);
						Constants.promoString = Constants.promoString+":CloseConfirmDialogue";
				GAManager.Instance.LogDesignEvent (Constants.promoString);
				}
	}

	/// <summary>
	/// Dismisses the confirm dialog and keeps the offer open.
	/// </summary>
	void OnCloseYes()
	{
		warningDialog.SetActive (false);
		Constants.promoString = Constants.promoString+":CloseCancel";
		GAManager.Instance.LogDesignEvent (Constants.promoString);
	}

	/// <summary>
	/// Closes the offer entirely, clears isOneTimeShowing and restores the previous scene.
	/// </summary>
	void OnCloseNo()
	{
		Constants.isOneTimeShowing = false;
		warningDialog.SetActive (false);
		this.gameObject.SetActive (false);
		Constants.Current_Scene = Prev_Scene;
		Constants.promoString = Constants.promoString+":CloseConfirm";
		GAManager.Instance.LogDesignEvent (Constants.promoString);

	}


	void OnContinue()
	{
		Constants.isOneTimeShowing = false;
		warningDialog.SetActive (false);
		this.gameObject.SetActive (false);
		Constants.Current_Scene = Prev_Scene;
	}

	void applyTweens()
	{
		upDownTween (txtDiscountedPrice.gameObject);
		upDownTween (txtDiscountPercent.gameObject);
	}

	void upDownTween(GameObject go)
	{

		// Scales up to 1.2 over 0.25 s and back, repeating indefinitely.
		LeanTween.scale(go, new Vector3(tweenScale,tweenScale,tweenScale), tweenTime).setLoopPingPong();
	}


}
