using UnityEngine;

/// <summary>
/// Gun slot i holds gun i + 1, as PreferenceManager counts guns from 1.
/// </summary>
public class StoreScript : MonoBehaviour {

	public TopBarScript topBar;
	public HudScript hud;
	public GameObject[] Locks;
	public Transform[] gunSlots;
	public Transform selectedMark;

	void OnEnable(){
		for (int i = 0; i < Locks.Length; i++) {
			Locks [i].SetActive (!PreferenceManager.getIsGunUnLocked (i + 1));
		}
		markGun (PreferenceManager.getSelectedGun ());
	}

	public void selectedGun(int gun){
		PreferenceManager.setSelectedGun (gun);
		markGun (gun);
	}

	void markGun(int gun){
		selectedMark.position = gunSlots [gun - 1].position;
	}

	/// <summary>
	/// hud is set only in the level, where closing the store starts or continues the level; the
	/// Menus scene leaves it empty.
	/// </summary>
	public void onPlayPressed(){
		if (hud != null) {
			hud.onStoreClosed ();
		} else {
			gameObject.SetActive (false);
			topBar.showMainMenu ();
		}
	}
}
