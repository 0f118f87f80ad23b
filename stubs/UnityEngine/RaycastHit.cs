// Stand-in for the Unity engine's RaycastHit (not the real engine).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}
}
