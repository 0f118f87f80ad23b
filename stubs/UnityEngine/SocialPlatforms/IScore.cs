// Stand-in for the Unity engine's SocialPlatforms IScore (not the real engine).
namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		string leaderboardID { get; }
		long value { get; }
	}
}
