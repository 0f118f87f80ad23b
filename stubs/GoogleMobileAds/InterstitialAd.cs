// Stand-in for the AdMob plugin's InterstitialAd (not the real AdMob plugin).
namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public string adUnitId;
		public bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			AdLog.Shown.Add("Interstitial:" + adUnitId);
		}
	}
}
