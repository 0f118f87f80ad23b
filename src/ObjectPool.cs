/*
 * Reuses deactivated clones of prefabs. Spawn takes the newest free clone of a prefab, or
 * instantiates one and records which prefab it came from. Recycle deactivates an object and
 * returns it to that prefab's free list. Objects that Spawn did not create are only deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	static Dictionary<GameObject, List<GameObject>> freeByPrefab = new Dictionary<GameObject, List<GameObject>>();
	static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

	public static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		GameObject key = prefab.gameObject;
		List<GameObject> free;
		if (!freeByPrefab.TryGetValue(key, out free)) {
			free = new List<GameObject>();
			freeByPrefab[key] = free;
		}
		// Drops clones that were destroyed while free, so none is handed out.
		free.RemoveAll(o => o == null);
		GameObject clone;
		if (free.Count > 0) {
			clone = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		} else {
			clone = (GameObject)Object.Instantiate(key);
			// Keeps the prefab's name without Unity's "(Clone)" suffix.
			clone.name = key.name;
			prefabOf[clone] = key;
		}
		clone.transform.position = position;
		clone.SetActive(true);
		return clone.GetComponent<T>();
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		GameObject go = obj.gameObject;
		go.SetActive(false);
		GameObject prefab;
		// The Contains check stops a double recycle from listing one clone twice and handing it to
		// two spawns.
		if (prefabOf.TryGetValue(go, out prefab) && !freeByPrefab[prefab].Contains(go))
			freeByPrefab[prefab].Add(go);
	}
}
