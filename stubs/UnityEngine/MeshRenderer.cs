// Stand-in for the Unity engine's MeshRenderer (not the real engine).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
