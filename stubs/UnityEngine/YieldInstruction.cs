// Stand-in for the Unity engine's YieldInstruction (not the real engine).
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
