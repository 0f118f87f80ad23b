/*
 * Reads one level's routes from the scene hierarchy. Under the child named Level_N it finds
 * PlayerPosition and, for the Soldier, Vehicle and Copter groups, builds PABDO start/end pairs.
 * Awake loads level 1, and each later load call replaces all three lists.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable so Unity can show and store start/end pairs in the inspector.
/// </summary>
[System.Serializable]
public class PABDO
{
	[SerializeField]
	public Vector3 startPos;
	[SerializeField]
	public Vector3 endPos;
	
	public PABDO(Vector3 pStartPos, Vector3 pEndPos)
	{
		startPos = pStartPos;
		endPos = pEndPos;
	}
	
	public void printData()
	{
		Debug.LogError("Start : " + startPos);
		Debug.LogError("End : " + endPos);
	}
}

public class PABLevelLoader : MonoBehaviour {

	private List<PABDO> SoldierPoints;
	private List<PABDO> VehiclePoints;
	private List<PABDO> AirPoints;

	private Transform currentPlayerPosition;

	void Awake()
	{
		load (1);
	}

	public void load(int levelPosition)
	{
		Transform currentLevel = transform.FindChild ("Level_" + levelPosition);

		currentPlayerPosition = currentLevel.Find("PlayerPosition");

		Transform soldier = currentLevel.FindChild ("Soldier");
		Transform vehicle = currentLevel.FindChild ("Vehicle");
		Transform copter = currentLevel.FindChild ("Copter");

		// The lists are passed by ref because savePoints assigns a new List, dropping the previous
		// level's points.
		savePoints (soldier,ref SoldierPoints);
		savePoints (vehicle,ref VehiclePoints);
		savePoints (copter,ref AirPoints);
	}

	/// <summary>
	/// Points are paired by name p1..pN, counted from Start's children, so End needs matching names.
	/// </summary>
	void savePoints(Transform type, ref List<PABDO> list)
	{
		Transform start = type.FindChild("Start");
		Transform end  = type.FindChild ("End");
		int numPoints = start.childCount;
		list = new List<PABDO> ();

		for (int i=0; i<numPoints; i++) {
			Vector3 startPos = start.FindChild("p"+(i+1)).position;
			// Positions are world-space, so the pairs reflect where the level object sits in the
			// scene at load time.
			Vector3 endPos  = end.FindChild ("p"+(i+1)).position;
			PABDO data = new PABDO (startPos, endPos);
			list.Add(data);
		}
	}
}
