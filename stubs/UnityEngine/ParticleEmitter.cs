// Stand-in for the Unity engine's legacy ParticleEmitter (not the real engine).
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
