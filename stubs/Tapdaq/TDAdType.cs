// Stand-in for the Tapdaq SDK's TDAdType (not the real Tapdaq SDK).
namespace Tapdaq
{
	public enum TDAdType
	{
	}
}
