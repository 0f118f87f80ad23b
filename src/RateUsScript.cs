/*
 * Rating saves HasRatedUs and opens the market page for AdManager.PACKAGE_NAME; later just hides
 * the prompt.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour {

	public void onRatePressed(){
		PreferenceManager.HasRatedUs = true;
		Application.OpenURL ("market://details?id=" + AdManager.PACKAGE_NAME);
		gameObject.SetActive (false);
	}

	public void onLaterPressed(){
		gameObject.SetActive (false);
	}
}
