// Stand-in for the Unity engine's Social API on its local platform (not the real engine): records kept in memory for the host and tests.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static LocalUser user = new LocalUser();
		public static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		public static readonly List<Score> scores = new List<Score>();
		public static int achievementsUIShown, leaderboardUIShown;

		public static ILocalUser localUser { get { return user; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!achievements.TryGetValue(achievementID, out Achievement a)) achievements[achievementID] = a = new Achievement { id = achievementID };
			a.percentCompleted = Math.Max(a.percentCompleted, progress);
			callback?.Invoke(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores.Add(new Score { leaderboardID = board, value = score });
			callback?.Invoke(true);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new List<Achievement>(achievements.Values).ToArray()); }

		public static void ShowAchievementsUI() { achievementsUIShown++; }
		public static void ShowLeaderboardUI() { leaderboardUIShown++; }

		internal static void Clear()
		{
			user = new LocalUser();
			achievements.Clear();
			scores.Clear();
			achievementsUIShown = leaderboardUIShown = 0;
		}
	}
}
