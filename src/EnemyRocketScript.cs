/*
 * Flies the rocket at the player at speed metres per second each frame, then deals the given
 * damage as a rocket jeep hit and recycles itself.
 */
using UnityEngine;
using System.Collections;

public class EnemyRocketScript : MonoBehaviour {

	public float speed = 30f;

	public void followFire(float damage) {
		StartCoroutine(flyToPlayer(damage));
	}

	IEnumerator flyToPlayer(float damage) {
		Transform player = GameObject.FindGameObjectWithTag("Player").transform;
		// The player is looked up by tag once, but its position is read each frame, so the rocket
		// follows movement until it is within 0.5 m.
		while (Vector3.Distance(transform.position, player.position) > 0.5f) {
			transform.LookAt(player.position);
			transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
			yield return null;
		}
		player.GetComponent<PlayerScript>().setDamage(damage, LMC.UnitId.RocketJeep, false);
		this.Recycle();
	}
}
