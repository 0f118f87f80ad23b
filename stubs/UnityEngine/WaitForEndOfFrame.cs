// Stand-in for the Unity engine's WaitForEndOfFrame (not the real engine).
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
