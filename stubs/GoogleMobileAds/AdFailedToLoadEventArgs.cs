// Stand-in for the AdMob plugin's AdFailedToLoadEventArgs (not the real AdMob plugin).
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}
