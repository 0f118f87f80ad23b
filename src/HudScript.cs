/*
 * Runs the in-level HUD. Its buttons lead to the level switch handler, the pool handler, the
 * player and shared flags in Constants, and it shows the result panel and short-lived labels. Win
 * and loss use the same panel, and Constants.isGameOver tells them apart. Each of the five powers
 * works once, until resetPowers clears its used flag.
 */
using UnityEngine;

public class HudScript : MonoBehaviour {

	public static event System.Action OnAirstrikePressed;

	public PlayerScript player;
	public LevelSwitchHandler switchHandler;
	public StoreScript store;
	public GameObject aim;
	public GameObject TutorialPanel;
	public UnitDirectionHandler unitDirection;
	public bool PlayerCrouching;

	public GameObject levelCompleteFail;
	public NewUnitsScript newUnitPanel;
	public GameObject distanceShotLabel;
	public TextMesh healthText;
	public TextMesh armorText;
	public GameObject hudCamera;
	public GameObject hudItems;
	public float powerDistance = 20f;
	public float mineDistance = 6f;

	private bool isStoreClosedBefore;
	private bool isAirstrikeUsed;
	private bool isShieldUsed;
	private bool isMineUsed;
	private bool isLaserUsed;
	private bool isHealthUpUsed;

	void OnEnable() {
		// The handler is removed again in OnDisable, so a disabled HUD gets no game over call.
		PlayerScript.OnGameOver += gameOver;
	}

	void OnDisable() {
		PlayerScript.OnGameOver -= gameOver;
	}

	public void onStoreClosed() {
		store.gameObject.SetActive(false);
		store.topBar.gameObject.SetActive(false);
		// The first close moves the player into the level. Later closes go to the train or to the
		// next mission, depending on Constants.isTrainArrvived, and record the choice in
		// Constants.isMovingFromTrain.
		if (!isStoreClosedBefore) {
			isStoreClosedBefore = true;
			switchHandler.MovePlayer();
		} else if (Constants.isTrainArrvived) {
			Constants.isMovingFromTrain = true;
			switchHandler.onMoveToTrain();
		} else {
			Constants.isMovingFromTrain = false;
			switchHandler.onMoveToNextMission();
		}
	}

	public void ShowComplete() {
		switchHandler.onMoveToNextMission();
	}

	public void lvlComplete() {
		Constants.isGameOver = false;
		Constants.hasGameplayStopped = true;
		levelCompleteFail.SetActive(true);
		// Only a win advances the saved level number; gameOver leaves it unchanged.
		PreferenceManager.incrementLevelNumber();
	}

	public void gameOver() {
		Constants.isGameOver = true;
		Constants.hasGameplayStopped = true;
		levelCompleteFail.SetActive(true);
	}

	public void disableLvlComplete() {
		levelCompleteFail.SetActive(false);
	}

	public void onNewUnitSpawn() {
		newUnitPanel.gameObject.SetActive(true);
	}

	public void ShowDistanceShot() {
		distanceShotLabel.SetActive(true);
		// Cancelling first restarts the timer, so after repeated shots the label stays up for 1.5
		// s after the last one.
		CancelInvoke("hideDistanceShot");
		Invoke("hideDistanceShot", 1.5f);
	}

	void hideDistanceShot() {
		distanceShotLabel.SetActive(false);
	}

	public void updateHealth(float health) {
		// Negative health shows 0. For example, -3.6 shows 0 and 57.6 shows 58.
		healthText.text = Mathf.RoundToInt(Mathf.Max(health, 0)).ToString();
	}

	public void updateArmor(float armor) {
		armorText.text = Mathf.RoundToInt(armor).ToString();
	}

	public void updateHUD() {
		updateHealth(player.getHealth());
		hudItems.SetActive(true);
	}

	/// <summary>
	/// Only turns the HUD camera on.
	/// </summary>
	public void disableEnableHudCamera() {
		hudCamera.SetActive(true);
	}

	public void OnPausePressed() {
		Methods.pauseGame();
	}

	public void OnResumePressed() {
		Methods.resumeGame();
	}

	public void resetPowers() {
		// Clearing all five flags lets each power be used once more.
		isAirstrikeUsed = isShieldUsed = isMineUsed = isLaserUsed = isHealthUpUsed = false;
	}

	Vector3 getAimPoint() {
		Transform aimTransform = player.controlScript.transform;
		RaycastHit hit;
		// Aims at the first hit within 200 units; on a miss, it aims powerDistance (20 by default)
		// ahead along the aim direction.
		if (Physics.Raycast(aimTransform.position, aimTransform.forward, out hit, 200f)) {
			return hit.point;
		}
		return aimTransform.position + aimTransform.forward * powerDistance;
	}

	public void onAirstrikePressed() {
		if (isAirstrikeUsed) {
			return;
		}
		isAirstrikeUsed = true;
		PoolHandler.Instance.getAirstrike(getAimPoint());
		// The null check covers the case where nothing has subscribed.
		if (OnAirstrikePressed != null) {
			OnAirstrikePressed();
		}
	}

	public void onShieldPressed() {
		if (isShieldUsed) {
			return;
		}
		isShieldUsed = true;
		player.enableShield();
	}

	public void onMinePressed() {
		if (isMineUsed) {
			return;
		}
		isMineUsed = true;
		Vector3 forward = player.controlScript.transform.forward;
		// Flattening the aim direction places the mine mineDistance ahead at the player's height.
		// When aiming straight up or down, the flattened vector is zero, so the mine lands at the
		// player's position.
		forward.y = 0;
		PoolHandler.Instance.getMine(player.transform.position + forward.normalized * mineDistance);
	}

	public void onLaserPressed() {
		if (isLaserUsed) {
			return;
		}
		isLaserUsed = true;
		PoolHandler.Instance.getLaser(getAimPoint());
	}

	public void onHealthUpPressed() {
		if (isHealthUpUsed) {
			return;
		}
		isHealthUpUsed = true;
		// Health is set to 100 whatever it was, and the label is updated here directly.
		player.setHealth(100);
		updateHealth(100);
	}

	public void onMoveLeftDown() {
		// Each down/up pair keeps its movement flag true only while the button is held.
		Constants.isMoveLeft = true;
	}

	public void onMoveLeftUp() {
		Constants.isMoveLeft = false;
	}

	public void onMoveRightDown() {
		Constants.isMoveRight = true;
	}

	public void onMoveRightUp() {
		Constants.isMoveRight = false;
	}
}
