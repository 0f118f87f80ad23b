// Stand-in for the Upsight content-placement ad service component (not the real Upsight SDK).
using System.Collections.Generic;
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
	public List<string> shownPlacements = new List<string>();

	public void ShowContent(string placement)
	{
		shownPlacements.Add(placement);
		Debug.Log("Upsight content placement shown: " + placement);
	}
}
