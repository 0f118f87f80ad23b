// Stand-in for the Unity engine's SphereCollider (not the real engine).
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
	}
}
