// Stand-in for the Unity engine's local social platform score record (not the real engine), kept in memory.
namespace UnityEngine.SocialPlatforms
{
	public class Score
	{
		public string leaderboardID { get; internal set; }
		public long value { get; internal set; }
	}
}
