/*
 * Turns this object about its local y axis from the joystick and fires hitscan shots along its
 * forward direction. updateGunAndRate reads the selected gun (counted from 1) from preferences and
 * sets damage and fire delay. Until it runs, both stay 0. Firing also needs enableFireControl.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour {

	public enum ZoomState { Normal, ZoomedInForAim }

	public static event System.Action OnCrouchBtnPressed;

	public ZoomState currentZoomState = ZoomState.Normal;
	public float minimumX = -360f;
	public float maximumX = 360f;
	public bool isMovementDisabled;
	public float sensitivity = 60f;
	public TouchControlsKit.SpriteRender.JoystickSpriteRenderer joystick;
	public GameObject GunParent;
	public GameObject[] guns;
	public GunAnimScript gunAnim;
	public float[] fireRates = { 0.25f, 0.15f, 0.4f, 0.6f };
	public float range = 200f;
	public HudScript hud;
	public AudioSource fireSound;

	private bool isFireEnabled;
	private int selectedGun;
	private float damage;
	private float fireRate;
	private float nextFireTime;

	void Update() {
		if (isMovementDisabled || joystick.axisX == 0) {
			return;
		}
		Vector3 angles = transform.localEulerAngles;
		// Euler angles come back as 0 to 360; values above 180 are mapped to negatives so the
		// clamp works, e.g. 350 becomes -10.
		float y = angles.y > 180 ? angles.y - 360 : angles.y;
		// A full axis turns sensitivity degrees per second. For example, axis 0.5 at 60 with a
		// 0.02 s frame turns 0.6 degrees.
		y = Mathf.Clamp(y + joystick.axisX * sensitivity * Time.deltaTime, minimumX, maximumX);
		transform.localEulerAngles = new Vector3(angles.x, y, angles.z);
	}

	public void onFirePressed() {
		// Shots are spaced at least fireRate seconds apart; gun 2, for example, fires at most
		// every 0.15 s.
		if (!isFireEnabled || Time.time < nextFireTime) {
			return;
		}
		nextFireTime = Time.time + fireRate;
		Methods.playSound(fireSound);
		playRecoil();
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, range)) {
			EnemyScript enemy = hit.collider.GetComponentInParent<EnemyScript>();
			if (enemy != null) {
				// The flag is set on every enemy hit, so a body hit clears one left by an earlier
				// head shot. It counts as a head shot only if the hit collider's object is Head
				// itself.
				enemy.isKilledByHeadShot = enemy.Head != null && hit.collider.gameObject == enemy.Head;
				enemy.setDamage(damage);
			}
		}
	}

	void playRecoil() {
		// Guns 3 and other numbers get no recoil call here.
		if (selectedGun == 1) {
			gunAnim.Gun1Call();
		} else if (selectedGun == 2) {
			gunAnim.Gun2Call();
		} else if (selectedGun == 4) {
			gunAnim.Gun4Call();
		}
	}

	public void onCrouchPressed() {
		// The crouch flag is kept on the HUD and flipped before the event is raised.
		hud.PlayerCrouching = !hud.PlayerCrouching;
		if (OnCrouchBtnPressed != null) {
			OnCrouchBtnPressed();
		}
	}

	public void enableFireControl() {
		isFireEnabled = true;
		isMovementDisabled = false;
	}

	public void disableFireControl() {
		isFireEnabled = false;
	}

	public void updateGun() {
		updateGunAndRate();
		for (int i = 0; i < guns.Length; i++) {
			// Slot i holds gun i + 1; every other gun object is hidden.
			guns[i].SetActive(i == selectedGun - 1);
		}
	}

	public void updateGunAndRate() {
		selectedGun = PreferenceManager.getSelectedGun();
		// The saved gun must be 1 to 4, as gunAttack and the default fireRates each have four
		// entries.
		damage = STATCONSTANTS.gunAttack[selectedGun - 1];
		fireRate = fireRates[selectedGun - 1];
	}

	public void InitialReload() {
		// Delays the first shot by one fire interval.
		nextFireTime = Time.time + fireRate;
	}

	public void ZoomAim() {
		currentZoomState = currentZoomState == ZoomState.Normal ? ZoomState.ZoomedInForAim : ZoomState.Normal;
	}
}
