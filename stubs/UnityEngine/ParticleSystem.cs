// Stand-in for the Unity engine's ParticleSystem (not the real engine): no particles, only the playing flag.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
