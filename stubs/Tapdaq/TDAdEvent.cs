// Stand-in for the Tapdaq SDK's TDAdEvent (not the real Tapdaq SDK).
namespace Tapdaq
{
	public class TDAdEvent
	{
		public string adType;
		public string message;

		public TDAdEvent(string adType, string message)
		{
			this.adType = adType;
			this.message = message;
		}
	}
}
