// Stand-in for the Unity engine's Space (not the real engine).
namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}
}
