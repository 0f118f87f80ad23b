// Stand-in for the Unity engine's SpriteRenderer (not the real engine).
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}
}
