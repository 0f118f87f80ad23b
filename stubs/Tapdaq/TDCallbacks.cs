// Stand-in for the Tapdaq SDK's callbacks (not the real Tapdaq SDK).
using System;

#pragma warning disable 0067
namespace Tapdaq
{
	public static class TDCallbacks
	{
		public static event Action<TDAdEvent> AdAvailable;
		public static event Action<TDAdEvent> AdClicked;
		public static event Action<TDAdEvent> AdError;
		public static event Action<TDAdEvent> AdFinished;
		public static event Action<TDAdType> AdNotAvailable;
		public static event Action<TDAdEvent> AdStarted;

		internal static void raiseAdAvailable(TDAdEvent e)
		{
			AdAvailable?.Invoke(e);
		}
	}
}
