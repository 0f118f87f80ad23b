/*
 * Shows an edge-of-screen indicator pointing toward an enemy that no camera is currently
 * rendering. launchSkull stores the player, enemy and renderer and starts a per-frame coroutine,
 * but only while the HUD is active. Each frame the indicator is hidden by zero scale when the
 * enemy is visible. Otherwise it snaps to a fixed left or right x and mirrors horizontally to face
 * that side.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkullDistance : MonoBehaviour
{
	private const float LEFT_X = -290f;
	private const float RIGHT_X = 290f;

	public tk2dSprite skull;
	public GameObject HudItems;

	private Transform enemy;
	private Transform player;
	private Renderer enemyRenderer;

	private bool canProcess;

	/*
	 * pt => player transform
	 * et => enemy transform
	 * er => enemy renderer
	 * 
	 * */
	public void launchSkull(Transform pt, Transform et, Renderer er)
	{
		player = pt;
		enemy = et;
		enemyRenderer = er;
		// Starts hidden. The coroutine decides each frame whether to show it.
		transform.localScale = Vector3.zero;
		if (HudItems.activeSelf)		
						StartCoroutine ("skillRoutine");
	}

	IEnumerator skillRoutine()
	{
		while (true) {
			// Renderer.isVisible is true when any camera renders the enemy, including scene view
			// cameras in the editor.
			if (!enemyRenderer.isVisible) {
				float dir = getDirection ();
				if (dir == -1f)
						setLeft ();
				else setRight ();
			}
			else transform.localScale = Vector3.zero;
			yield return null;
		}
	}

	float getDirection()
	{
		// Converts the enemy position into the player's local space. A negative x there means the
		// enemy lies to the player's left.
		if (player.InverseTransformPoint (enemy.position).x < 0)
						return -1;
		return 1;
	}

	void setLeft()
	{
		Vector3 initialPos = transform.localPosition;

		transform.localPosition = new Vector3 (LEFT_X, initialPos.y, initialPos.z);
		// A negative x scale mirrors the sprite so it points left.
		transform.localScale = new Vector3 (-1, 1, 1);
	}

	void setRight()
	{
		Vector3 initialPos = transform.localPosition;
		
		transform.localPosition = new Vector3 (RIGHT_X, initialPos.y, initialPos.z);
		transform.localScale = new Vector3 (1, 1, 1);
	}
}
