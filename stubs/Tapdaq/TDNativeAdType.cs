// Stand-in for the Tapdaq SDK's TDNativeAdType (not the real Tapdaq SDK).
namespace Tapdaq
{
	public enum TDNativeAdType
	{
		TDNativeAdType1x1Large
	}
}
