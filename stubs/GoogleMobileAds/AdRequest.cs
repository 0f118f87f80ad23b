// Stand-in for the AdMob plugin's AdRequest (not the real AdMob plugin).
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
