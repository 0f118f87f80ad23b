// Stand-in for Prime31's Utils (not the real Prime31 plugin).
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is IEnumerable list && !(obj is string))
				Debug.Log("[" + string.Join(", ", list.Cast<object>()) + "]");
			else
				Debug.Log(obj);
		}
	}
}
