// Stand-in for the Unity engine's NavMeshAgent (not the real engine): moves straight toward the destination, no path finding.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		bool moving;

		public float speed = 3.5f;
		public float stoppingDistance;

		/// <summary>
		/// Unity lets destination be read as well as set; this stub only sets it.
		/// </summary>
		public Vector3 destination
		{
			set { target = value; moving = true; }
		}

		public void Stop() { moving = false; }
		public void Stop(bool stopUpdates) { moving = false; }

		internal void Tick()
		{
			if (!moving) return;
			Vector3 pos = transform.position;
			if (Vector3.Distance(pos, target) <= stoppingDistance)
			{
				moving = false;
				return;
			}
			Vector3 next = Vector3.MoveTowards(pos, target, speed * Time.deltaTime);
			Vector3 flat = new Vector3(next.x - pos.x, 0f, next.z - pos.z);
			transform.position = next;
			if (flat.sqrMagnitude > 1e-10f) transform.rotation = Quaternion.LookRotation(flat);
			if (Vector3.Distance(next, target) <= stoppingDistance) moving = false;
		}
	}
}
