// Stand-in for the Unity engine's local social platform achievement record (not the real engine), kept in memory.
namespace UnityEngine.SocialPlatforms
{
	public class Achievement : IAchievement
	{
		public string id { get; internal set; }
		public double percentCompleted { get; internal set; }
	}
}
