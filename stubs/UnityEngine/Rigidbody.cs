// Stand-in for the Unity engine's Rigidbody (not the real engine): no physics, forces are only summed into velocity.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		public void AddForce(Vector3 force) { velocity += force; }
	}
}
