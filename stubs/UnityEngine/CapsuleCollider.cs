// Stand-in for the Unity engine's CapsuleCollider (not the real engine): treated as a sphere.
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
	}
}
