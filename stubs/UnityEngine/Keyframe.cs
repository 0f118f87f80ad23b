// Stand-in for the Unity engine's Keyframe (not the real engine).
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}
}
