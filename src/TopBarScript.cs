/*
 * Shows XP progress, energy, cash and coins on the top bar and handles its back button.
 */
using UnityEngine;

public class TopBarScript : MonoBehaviour {

	public GameObject btnBack;
	public GameObject xpBar;
	public StoreScript storeScript;
	public LevelCompleteFailScript levelComplete;
	public MainMenu MainMenu;
	public GameObject levelMap;
	public TextMesh txtCash;
	public TextMesh txtCoins;
	public TextMesh txtEnergy;

	void Start () {
		updateBars ();
		updateCashAndGems ();
	}

	public void updateBars(){
		int level = PreferenceManager.getXpLevel ();
		int levelStart = STATCONSTANTS.xpNeededForLevel (level - 1);
		// This gives progress within the current level, and level 1 starts at 0 XP. For example,
		// at level 2 the bounds are 100 and 300, so 200 XP fills half the bar.
		float progress = (float)(PreferenceManager.getPlayerXP () - levelStart) / (STATCONSTANTS.xpNeededForLevel (level) - levelStart);
		Vector3 scale = xpBar.transform.localScale;
		// The clamp keeps the bar between empty and full if saved XP lies outside the level's
		// range.
		xpBar.transform.localScale = new Vector3 (Mathf.Clamp (progress, 0f, 1f), scale.y, scale.z);
		// The energy share is scaled by MAX_ENERGY and rounded for display.
		txtEnergy.text = Mathf.RoundToInt (EnergyHandler.Instance.getEnergyInPercent () * EnergyHandler.MAX_ENERGY).ToString ();
	}

	public void updateCashAndGems(){
		txtCash.text = PreferenceManager.getPlayerCash ().ToString ();
		txtCoins.text = PreferenceManager.getPlayerCoins ().ToString ();
	}

	/// <summary>
	/// The level map of a level's result screen was not opened over the main menu, so back loads the menus.
	/// </summary>
	public void onBackPressed(){
		// Back works only from the store and the level map. A map opened elsewhere returns early
		// to load Menus, so no menu ad is shown.
		if (Constants.Current_Scene == Constants.Android_Scene.STORE) {
			storeScript.gameObject.SetActive (false);
			showMainMenu ();
		} else if (Constants.Current_Scene == Constants.Android_Scene.LEVELSELECT) {
			levelMap.SetActive (false);
			if (Constants.prevScene != Constants.Android_Scene.MENU) {
				btnBack.SetActive (false);
				Methods.LoadScene ("Menus");
				return;
			}
			showMainMenu ();
			MainMenu.ShowTapdaqMainMenuAd ();
		}
	}

	public void showMainMenu(){
		btnBack.SetActive (false);
		// Setting MENU means a further back press does nothing until another screen changes the
		// scene value.
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		MainMenu.gameObject.SetActive (true);
	}
}
