/*
 * Breaks a barricade apart in stages. BarricadeScript maps a remaining-health fraction to one of
 * five BarricadePiece components and flings that piece with a random physics force, and each piece
 * hides itself a second later. resetBarrier puts every piece back at the local pose Awake
 * recorded. Pieces stay kinematic except while being thrown.
 */
using UnityEngine;

public class BarricadePiece :MonoBehaviour
{
	/// <summary>
	/// Seconds between a throw and recycle hiding the piece.
	/// </summary>
	private const float RECYCLE_TIME = 1; 
	private Vector3 StartingPosition;
	private Vector3 StartingRotation;
	private bool isAnimating;

	void Awake()
	{
		StartingPosition = transform.localPosition;
		StartingRotation = transform.localEulerAngles;
	}

	public void reset()
	{
		// Cancelling the pending recycle keeps a piece thrown just before a reset from being
		// hidden after it.
		CancelInvoke ("recycle");
		rigidbody.isKinematic = true;
		transform.localPosition = StartingPosition;
		transform.localEulerAngles = StartingRotation;

		isAnimating = false;
		gameObject.SetActive (true);
	}

	public void throwPiece()
	{
		isAnimating = true;
		rigidbody.isKinematic = false;
		// Integer Random.Range excludes the upper bound, so X and Y land in -200..180 in steps of
		// 20 and Z in 100..180, always pushing toward positive Z.
		float randomX = UnityEngine.Random.Range(-10,10) * 20;
		float randomY = UnityEngine.Random.Range(-10,10) * 20;
		float randomZ = UnityEngine.Random.Range(5,10) * 20;
		Vector3 force = new Vector3 (randomX, randomY, randomZ);
		rigidbody.AddForce (force);
		Invoke ("recycle", RECYCLE_TIME);
	}

	public void recycle()
	{
		rigidbody.isKinematic = true;
		gameObject.SetActive (false);
	}

	public bool Animating
	{
		get
		{
			return isAnimating;
		}
	}
}


public class BarricadeScript : MonoBehaviour
{
	public BarricadePiece[] pieces;

	void Awake()
	{

	}

	/// <summary>
	/// Lower fractions break higher-indexed pieces. For example, 0.5 fails the first three tests,
	/// passes the 0.6 test and throws piece 1; 0.1 throws piece 3; 0 or below throws piece 4. At
	/// 0.8 or above nothing breaks. pieces therefore needs at least five entries.
	/// </summary>
	public void breakPiece(float percentage)
	{
		if (percentage <= 0) {
			disablePiece(4);
			return;
		}

		if (percentage < 0.2f) {
			disablePiece(3);
			return;
		}

		if (percentage < 0.4f) {
			disablePiece(2);
			return;
		}
		
		if (percentage < 0.6f) {
			disablePiece(1);
			return;
		}
		
		if (percentage < 0.8f) {
			disablePiece(0);
			return;
		}
	}

	private void disablePiece(int id)
	{
		// A piece already in flight is skipped, so repeated calls with the same fraction don't add
		// force again. isAnimating stays true after recycle until reset clears it.
		if (!pieces [id].Animating) {
			pieces [id].throwPiece ();
		}
	}

	public void resetBarrier()
	{
		for (int p = 0; p<pieces.Length; p++) {
			pieces[p].reset();
		}
	}
}
