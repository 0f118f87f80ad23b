/*
 * A pooled mine with its damage; onRecycle hands it back to ObjectPool.
 */
using UnityEngine;

public class MineItemScript : MonoBehaviour {

	public float Damage = 100f;

	public void onRecycle() {
		this.Recycle();
	}
}
