// Stand-in for the Unity engine's Renderer (not the real engine): isVisible is a plain flag the host sets.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible = true;
	}
}
