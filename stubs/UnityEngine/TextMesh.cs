// Stand-in for the Unity engine's TextMesh (not the real engine).
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}
}
