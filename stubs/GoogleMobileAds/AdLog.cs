// Stand-in record of what the AdMob plugin showed (not the real AdMob plugin).
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class AdLog
	{
		public static readonly List<string> Shown = new List<string>();

		static AdLog()
		{
			EngineHost.Resetting += Shown.Clear;
		}
	}
}
