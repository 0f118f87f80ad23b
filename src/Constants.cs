/*
 * Holds global game state in static fields: scene and mission enums, damage and counter settings,
 * flags, and per-level kill and spawn tallies. Any script reads and changes them directly. reset
 * zeroes the tallies and the game-over and stop flags, while scene tracking, tutorial flags and
 * the rate-us counter keep their values.
 */
using UnityEngine;

public static class Constants
{
	public enum Android_Scene { MENU, LEVELSELECT, STORE, GAMEPLAY, LOADING, LEVELFAILCOMPLETE, CASHCOINPANEL, ONETIMEOFFER }
	public enum MissionType { Normal, Timed, PointAtoB, KillTUnit }

	public static float AIRSTRIKE_DAMAGE = 100f;
	public static float LASER_DAMAGE = 150f;
	public static int SHOW_RATEUS_VALUE = 5;
	public static string N_EXITTRIGGER = "ExitTrigger";

	public static Android_Scene Current_Scene = Android_Scene.MENU;
	public static Android_Scene prevScene = Android_Scene.MENU;
	public static MissionType currentMissionType = MissionType.Normal;

	public static bool CashSelected;
	public static bool IsStoreFirstTime = true;
	public static bool StoreFromMenu;
	public static bool isAmazonBuild;
	public static bool isGameOver;
	public static bool hasGameplayStopped;
	public static bool isGotHit;
	public static bool isIntro;
	public static bool isKillShot;
	public static bool isLevelUp;
	public static bool isMoveLeft;
	public static bool isMoveRight;
	public static bool isMovingFromTrain;
	public static bool isOneTimeShowing;
	public static bool isTrainArrvived;
	public static bool isTutorialReady;
	public static bool isoneTimeOffer;

	public static string EventStringIAPStore = "";
	public static string EventStringStore = "";
	public static string eventRegistrationString = "";
	public static string promoString = "";
	public static string NEW_UNIT_NAME = "";
	public static int NEW_UNIT_DIRECTION;
	public static int RATEUS_COUNTER;

	public static int PAB_CurrentEscapeCount;
	public static int PAB_UnitToEscape = 3;
	public static int Total_UnitToKill = 5;
	public static int UnitToKill_Count;
	public static int UnitToKill_Id;

	public static int UNITS_IN_SCENE;
	public static int killBonus;
	public static int totalCoinsByHeadShots;
	public static int totalEnemies;
	public static int totalSpawn;
	public static int totalThrowers;
	public static int total_kill;
	public static int kill_count_male;
	public static int kill_count_Female;
	public static int kill_count_Fat;
	public static int kill_count_tank;
	public static int kill_count_copter;
	public static int kill_count_plane;
	public static int kill_count_rocketjeep;
	public static int total_count_male;
	public static int total_count_female;
	public static int total_count_fat;

	/// <summary>
	/// Total_UnitToKill, PAB_UnitToEscape, UnitToKill_Id and the new-unit fields are left as they
	/// are.
	/// </summary>
	public static void reset()
	{
		killBonus = 0;
		totalCoinsByHeadShots = 0;
		totalEnemies = 0;
		totalSpawn = 0;
		totalThrowers = 0;
		total_kill = 0;
		kill_count_male = kill_count_Female = kill_count_Fat = 0;
		kill_count_tank = kill_count_copter = kill_count_plane = kill_count_rocketjeep = 0;
		total_count_male = total_count_female = total_count_fat = 0;
		UNITS_IN_SCENE = 0;
		isKillShot = false;
		isGameOver = false;
		hasGameplayStopped = false;
		PAB_CurrentEscapeCount = 0;
		UnitToKill_Count = 0;
	}

	public static void RecycleAllUnits()
	{
		foreach (EnemyScript enemy in Object.FindObjectsOfType<EnemyScript>())
			enemy.Recycle();
	}

	public static int getThrowerProbability()
	{
		// Level number times 5, capped at 50: level 4 gives 20, and level 10 or higher gives 50.
		return Mathf.Min(PreferenceManager.getLevelNumber() * 5, 50);
	}
}
