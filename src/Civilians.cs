/*
 * On start, sends this object's NavMeshAgent toward the position of targetInitial.
 */
using UnityEngine;

public class Civilians : MonoBehaviour {

	public Transform targetInitial;

	void Start() {
		GetComponent<NavMeshAgent>().destination = targetInitial.position;
	}
}
