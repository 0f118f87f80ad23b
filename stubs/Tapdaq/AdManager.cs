// Stand-in for the Tapdaq SDK's AdManager (not the real Tapdaq SDK).
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
	public static class AdManager
	{
		public static readonly List<TDNativeAd> clicks = new List<TDNativeAd>();
		public static readonly List<TDNativeAd> impressions = new List<TDNativeAd>();

		static AdManager()
		{
			EngineHost.Resetting += () =>
			{
				EngineHost.Frame -= announceNativeAd;
				clicks.Clear();
				impressions.Clear();
			};
		}

		/// <summary>
		/// Without fetching anything, fires AdAvailable for NATIVE_AD on the next host frame; the
		/// -= keeps it single.
		/// </summary>
		public static void Init()
		{
			EngineHost.Frame -= announceNativeAd;
			EngineHost.Frame += announceNativeAd;
		}

		static void announceNativeAd()
		{
			EngineHost.Frame -= announceNativeAd;
			TDCallbacks.raiseAdAvailable(new TDAdEvent("NATIVE_AD", "Native ad is available"));
		}

		public static TDNativeAd GetNativeAd(TDNativeAdType adType, string tag)
		{
			return new TDNativeAd { tag = tag, creativeImage = new Texture2D(2, 2) };
		}

		public static void SendNativeClick(TDNativeAd ad)
		{
			clicks.Add(ad);
		}

		public static void SendNativeImpression(TDNativeAd ad)
		{
			impressions.Add(ad);
		}
	}
}
