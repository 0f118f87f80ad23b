// Stand-in for the Unity engine's KeyCode (not the real engine).
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}
}
