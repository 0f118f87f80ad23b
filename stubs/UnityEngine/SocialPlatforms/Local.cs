// Stand-in for the Unity engine's local social platform records (not the real engine): the signed-in user, achievements and scores kept in memory.
using System;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			callback?.Invoke(true);
		}
	}

	public class Achievement : IAchievement
	{
		public string id { get; internal set; }
		public double percentCompleted { get; internal set; }
	}

	public class Score
	{
		public string leaderboardID { get; internal set; }
		public long value { get; internal set; }
	}
}
