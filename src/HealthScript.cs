/*
 * Shows a health fraction as the bar's x scale, clamped to 0 to 1, and hides the bar while this
 * component is disabled.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour {

	public GameObject renderObject;
	public Transform bar;

	void OnEnable() {
		bar.gameObject.SetActive(true);
	}

	void OnDisable() {
		bar.gameObject.SetActive(false);
	}

	public void setHealth(float health) {
		Vector3 scale = bar.localScale;
		bar.localScale = new Vector3(Mathf.Clamp(health, 0, 1), scale.y, scale.z);
	}
}
