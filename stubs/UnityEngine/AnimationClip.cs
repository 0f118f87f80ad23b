// Stand-in for the Unity engine's AnimationClip (not the real engine).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}
}
