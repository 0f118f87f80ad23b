/*
 * Reports achievements and scores through Unity's Social API and logs whether each report
 * succeeded.
 */
using UnityEngine;

public static class PlayServicesManager
{
	public static void UnlockAchievement(string id)
	{
		Social.ReportProgress(id, 100, success => Debug.Log("Achievement " + id + (success ? " unlocked" : " not unlocked")));
	}

	public static void SubmitScore(int score, string leaderboardId)
	{
		Social.ReportScore(score, leaderboardId, success => Debug.Log("Score " + score + (success ? " submitted" : " not submitted")));
	}

	public static void ShowAchievement()
	{
		Social.ShowAchievementsUI();
	}

	public static void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}

	public static void AllGunsUnlockedAchievementCheck()
	{
		// Guns are numbered 1 to 4 by gunCoinPrice's length. The first locked gun ends the check,
		// so the achievement is reported only when all are unlocked.
		for (int gun = 1; gun <= STATCONSTANTS.gunCoinPrice.Length; gun++) {
			if (!PreferenceManager.getIsGunUnLocked(gun))
				return;
		}
		UnlockAchievement("ACHIEVEMENT_ID_ALL_GUNS");
	}
}
