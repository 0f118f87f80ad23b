/*
 * Plays the Animator state named like the AnimState value, e.g. Walk plays "Walk", and remembers
 * it.
 */
using UnityEngine;

public class ZombieAnimationHandler : MonoBehaviour {

	public enum AnimState { Idle, Walk, Shamble, Running, Crawl, Hit, FallToFace, Attack, Die }

	public Animator animator;
	public AnimState currentState;

	public void playAnimation(AnimState state) {
		currentState = state;
		animator.Play(state.ToString());
	}
}
