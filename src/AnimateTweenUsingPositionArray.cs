/*
 * Moves this object's local position to one of several preset targets with iTween, using a shared
 * duration and easing. A caller picks the target by index, and can ask for the object to be
 * deactivated when the move ends. With zero delay the tween starts at once. Otherwise a coroutine
 * waits, runs the same move, waits out the tween time, then runs an optional callback.
 */
using UnityEngine;
using System.Collections;

public class AnimateTweenUsingPositionArray : MonoBehaviour {

	public Vector3[] positionTarget;
	public float time = 0.7f;
	public iTween.EaseType easetype = iTween.EaseType.linear;

	/// <summary>
	/// Indexes at or past the end of positionTarget are ignored. The zero-delay path hands
	/// deactivation to iTween's "oncomplete" message. The other path passes an empty callback to
	/// the coroutine.
	/// </summary>
	public void MoveToPostion(int i,bool shouldDisableAfterFinish , float delay){
		if (i < positionTarget.Length) {
			if(delay == 0)
			{
			startWithoutDelay(i,shouldDisableAfterFinish);
			}else{
				StartCoroutine(startAfterDelay(i,shouldDisableAfterFinish,delay, delegate() {	
					//nothing
				}));
			}
		}

	}

	/// <summary>
	/// Always goes through the coroutine, even when delay is 0, so onComplete fires only after the
	/// tween's time has elapsed.
	/// </summary>
	public void MoveToPostion(int i,bool shouldDisableAfterFinish , float delay, System.Action onComplete){
		if (i < positionTarget.Length) {
			StartCoroutine(startAfterDelay(i,shouldDisableAfterFinish,delay,onComplete));
		}
	
	}

	IEnumerator startAfterDelay(int i , bool shouldDisable, float delay, System.Action onComplete){
		yield return new WaitForSeconds (delay);	
		// Stops any running tween on this object so the new move does not compete with an earlier
		// one.
		iTween.Stop (this.gameObject);
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", positionTarget [i], "time", time, "islocal", true, "easetype", easetype));
		yield return new WaitForSeconds (time);
		onComplete ();
		if (shouldDisable) {
			this.gameObject.SetActive (false);
		}
	}

	void startWithoutDelay(int i, bool shouldDisable){
		iTween.Stop(this.gameObject);
		if (shouldDisable) {	
			// iTween sends the "disable" message to this object when the tween ends, which reaches
			// the private disable method below.
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", positionTarget [i], "time", time, "islocal", true, "easetype", easetype,"oncomplete","disable"));
		} else {
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", positionTarget [i], "time", time, "islocal", true, "easetype", easetype));
		}
	}

	void disable(){
		this.gameObject.SetActive (false);
	}
}
