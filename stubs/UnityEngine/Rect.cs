// Stand-in for the Unity engine's Rect (not the real engine).
namespace UnityEngine
{
	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}
}
