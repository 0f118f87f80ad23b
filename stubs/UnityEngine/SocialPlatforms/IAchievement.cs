// Stand-in for the Unity engine's SocialPlatforms IAchievement (not the real engine).
namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
	}
}
