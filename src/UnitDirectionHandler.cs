/*
 * Gives each enemy a skull marker, reusing an inactive one or cloning the first under the same
 * parent when all are in use.
 */
using UnityEngine;

public class UnitDirectionHandler : MonoBehaviour {

	public SkullDistance[] skulls;

	public SkullDistance showSkull(Transform player, Transform enemy, Renderer enemyRenderer) {
		SkullDistance skull = null;
		// Takes the first inactive skull. The array must hold at least one skull, as skulls[0] is
		// the clone source.
		for (int i = 0; i < skulls.Length && skull == null; i++) {
			if (!skulls[i].gameObject.activeSelf) {
				skull = skulls[i];
			}
		}
		if (skull == null) {
			GameObject clone = (GameObject)Instantiate(skulls[0].gameObject);
			clone.transform.parent = skulls[0].transform.parent;
			skull = clone.GetComponent<SkullDistance>();
			// The clone is added to the array, so later calls reuse it and disableAll hides it.
			System.Array.Resize(ref skulls, skulls.Length + 1);
			skulls[skulls.Length - 1] = skull;
		}
		skull.gameObject.SetActive(true);
		skull.launchSkull(player, enemy, enemyRenderer);
		return skull;
	}

	public void disableAll() {
		for (int i = 0; i < skulls.Length; i++) {
			skulls[i].gameObject.SetActive(false);
		}
	}
}
