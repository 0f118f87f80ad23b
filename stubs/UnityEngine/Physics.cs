// Stand-in for the Unity engine's Physics (not the real engine): rays against the sphere colliders.
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool hit = false;
			foreach (Collider c in Collider.All())
			{
				Vector3 oc = c.WorldCenter - origin;
				float r = c.WorldRadius, b = Vector3.Dot(oc, d), disc = b * b - oc.sqrMagnitude + r * r;
				if (disc < 0f) continue;
				float t = b - Mathf.Sqrt(disc);
				if (t < 0f || t > maxDistance || (hit && t >= hitInfo.distance)) continue;
				hit = true;
				hitInfo.collider = c;
				hitInfo.distance = t;
				hitInfo.point = origin + d * t;
			}
			return hit;
		}
	}
}
