// Stand-in for the Unity engine's AudioListener (not the real engine).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
