// Stand-in for the AdMob plugin's AdPosition (not the real AdMob plugin).
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Bottom
	}
}
