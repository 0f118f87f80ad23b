// Stand-in for the Unity engine's BoxCollider (not the real engine): treated as a sphere.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
	}
}
