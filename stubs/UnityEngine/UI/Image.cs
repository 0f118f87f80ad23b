// Stand-in for the Unity engine's UI Image (not the real engine).
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite { get; set; }
	}
}
