// Stand-in for the Unity engine's Renderer (not the real engine): no rendering. isVisible is worked out as the engine
// would for the main camera: within half of a 60 degree field of view of the forward of the object tagged "MainCamera".
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		public bool isVisible
		{
			get
			{
				GameObject cam = GameObject.FindWithTag("MainCamera");
				if (cam == null)
					return true;
				Vector3 to = (transform.position - cam.transform.position).normalized;
				return Vector3.Dot(cam.transform.forward, to) >= (float)System.Math.Cos(30f * Mathf.Deg2Rad);
			}
		}
	}
}
