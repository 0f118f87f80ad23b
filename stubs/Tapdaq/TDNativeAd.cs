// Stand-in for the Tapdaq SDK's TDNativeAd (not the real Tapdaq SDK).
using UnityEngine;

namespace Tapdaq
{
	public class TDNativeAd
	{
		public string tag;
		public Texture2D creativeImage;
	}
}
