// Stand-in for the Unity engine's local social platform records (not the real engine): the signed-in user, achievements and scores kept in memory.
using System;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback?.Invoke(true);
		}
	}

	public class Achievement : IAchievement
	{
		public string id { get; internal set; }
		public double percentCompleted { get; internal set; }
		public bool completed { get { return percentCompleted >= 100.0; } }
	}

	public class Score : IScore
	{
		public string leaderboardID { get; internal set; }
		public long value { get; internal set; }
	}
}
