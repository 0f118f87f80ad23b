// Stand-in for the AdMob plugin's AdSize (not the real AdMob plugin).
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}
}
