// Stand-in for the Unity engine's Collider (not the real engine): every collider is a sphere of radius around center, with trigger checks.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
		public Vector3 center;

		internal bool Live { get { return !destroyed && enabled && go.activeInHierarchy; } }
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		internal static List<Collider> All()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject g in EngineHost.objects)
				foreach (Component c in g.components)
					if (c is Collider col && col.Live) found.Add(col);
			return found;
		}

		/// <summary>
		/// Sends only OnTriggerEnter, never OnTriggerStay or OnTriggerExit, and needs no Rigidbody,
		/// whereas Unity sends all three and requires one on at least one collider.
		/// </summary>
		internal static void CheckTriggers()
		{
			List<Collider> live = All();
			int n = live.Count;
			Vector3[] centers = new Vector3[n];
			float[] radii = new float[n];
			for (int i = 0; i < n; i++)
			{
				centers[i] = live[i].WorldCenter;
				radii[i] = live[i].WorldRadius;
			}
			touching.RemoveWhere(p => !p.Item1.Live || !p.Item2.Live);
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					Collider a = live[i], b = live[j];
					if ((object)a.go == b.go || !(a.isTrigger || b.isTrigger)) continue;
					if (Vector3.Distance(centers[i], centers[j]) > radii[i] + radii[j]) touching.Remove((a, b));
					else if (touching.Add((a, b)))
					{
						if (a.Live && b.Live) EngineHost.Send(a.go, "OnTriggerEnter", b, true, false);
						if (a.Live && b.Live) EngineHost.Send(b.go, "OnTriggerEnter", a, true, false);
					}
				}
		}

		internal static void Clear() { touching.Clear(); }
	}
}
