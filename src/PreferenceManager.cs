/*
 * Stores progress and settings in PlayerPrefs under fixed keys. Flags are saved as 1 or 0. A
 * missing key reads as its default: false, 0, or the start value given in the getter, such as
 * level 1, 100 energy or gun 1.
 */
using UnityEngine;

public static class PreferenceManager
{
	/// <summary>
	/// Any stored value other than 1 reads as false.
	/// </summary>
	static bool getBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
	static void setBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	/// <summary>
	/// Reads with the given default and then adds. On empty prefs, incrementLevelNumber gives 1 + 1
	/// = 2. The sum is not checked, so going past int.MaxValue wraps.
	/// </summary>
	static void addInt(string key, int amount, int defaultValue = 0) { PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, defaultValue) + amount); }

	public static bool AdsRemoved { get { return getBool("AdsRemoved"); } set { setBool("AdsRemoved", value); } }
	public static bool HasLogIn { get { return getBool("HasLogIn"); } set { setBool("HasLogIn", value); } }
	public static bool HasRatedUs { get { return getBool("HasRatedUs"); } set { setBool("HasRatedUs", value); } }
	/// <summary>
	/// The seven enemy flags and IsThrower are stored under keys spelled like the property names.
	/// </summary>
	public static bool IsEnemey1 { get { return getBool("IsEnemey1"); } set { setBool("IsEnemey1", value); } }
	public static bool IsEnemey2 { get { return getBool("IsEnemey2"); } set { setBool("IsEnemey2", value); } }
	public static bool IsEnemey3 { get { return getBool("IsEnemey3"); } set { setBool("IsEnemey3", value); } }
	public static bool IsEnemey4 { get { return getBool("IsEnemey4"); } set { setBool("IsEnemey4", value); } }
	public static bool IsEnemey5 { get { return getBool("IsEnemey5"); } set { setBool("IsEnemey5", value); } }
	public static bool IsEnemey6 { get { return getBool("IsEnemey6"); } set { setBool("IsEnemey6", value); } }
	public static bool IsEnemey7 { get { return getBool("IsEnemey7"); } set { setBool("IsEnemey7", value); } }
	public static bool IsThrower { get { return getBool("IsThrower"); } set { setBool("IsThrower", value); } }
	public static int MissionTypeCounter { get { return PlayerPrefs.GetInt("MissionTypeCounter", 0); } set { PlayerPrefs.SetInt("MissionTypeCounter", value); } }

	public static int getLevelNumber() { return PlayerPrefs.GetInt("LevelNumber", 1); }
	/// <summary>
	/// The default of 1 matches getLevelNumber, so the first completed level saves 2.
	/// </summary>
	public static void incrementLevelNumber() { addInt("LevelNumber", 1, 1); }

	/// <summary>
	/// Reads the same key that setGameTutorialShown writes.
	/// </summary>
	public static bool getGameTutorialShowin() { return getBool("GameTutorialShown"); }
	public static void setGameTutorialShown() { setBool("GameTutorialShown", true); }

	/// <summary>
	/// Energy is kept as a float and starts at 100.
	/// </summary>
	public static float getEnergy() { return PlayerPrefs.GetFloat("Energy", 100f); }
	public static void setEnergy(float energy) { PlayerPrefs.SetFloat("Energy", energy); }

	public static float getPlayeHealth() { return PlayerPrefs.GetFloat("PlayerHealth", 100f); }
	public static int getSelectedArmor() { return PlayerPrefs.GetInt("SelectedArmor", 1); }
	public static int getXpBoosterLevel() { return PlayerPrefs.GetInt("XpBoosterLevel", 1); }

	public static int getPlayerCash() { return PlayerPrefs.GetInt("PlayerCash", 0); }
	public static void incrementPlayerCash(int amount) { addInt("PlayerCash", amount); }
	public static int getPlayerCoins() { return PlayerPrefs.GetInt("PlayerCoins", 0); }
	public static void incrementPlayerCoins(int amount) { addInt("PlayerCoins", amount); }
	/// <summary>
	/// Subtracting is adding a negative amount, and the result is stored as is. So taking more
	/// coins than held leaves a negative count.
	/// </summary>
	public static void decrementPlayerCoins(int amount) { addInt("PlayerCoins", -amount); }

	public static int getPlayerXP() { return PlayerPrefs.GetInt("PlayerXP", 0); }
	public static void setPlayerXP(int xp) { PlayerPrefs.SetInt("PlayerXP", xp); }
	public static void setPlayerPreviousXP(int xp) { PlayerPrefs.SetInt("PlayerPreviousXP", xp); }
	/// <summary>
	/// Starts at 1; STATCONSTANTS.updateXpLevel raises it.
	/// </summary>
	public static int getXpLevel() { return PlayerPrefs.GetInt("XpLevel", 1); }
	public static void setXpLevel(int level) { PlayerPrefs.SetInt("XpLevel", level); }

	public static int getUntouchable() { return PlayerPrefs.GetInt("Untouchable", 0); }
	public static void upgradeUntouchable(int amount) { addInt("Untouchable", amount); }

	public static int getSelectedGun() { return PlayerPrefs.GetInt("SelectedGun", 1); }
	public static void setSelectedGun(int gun) { PlayerPrefs.SetInt("SelectedGun", gun); }
	/// <summary>
	/// The key ends in the gun number, e.g. IsGunUnLocked3. Gun 1 reads as unlocked by default, and
	/// others as locked until set.
	/// </summary>
	public static bool getIsGunUnLocked(int gun) { return PlayerPrefs.GetInt("IsGunUnLocked" + gun, gun == 1 ? 1 : 0) == 1; }
	public static void setIsGunUnLocked(int gun, bool unlocked) { setBool("IsGunUnLocked" + gun, unlocked); }
}
