// Stand-in for the AdMob plugin's BannerView (not the real AdMob plugin).
namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public string adUnitId;
		public bool loaded;
		public bool shown;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			shown = true;
			AdLog.Shown.Add("Banner:" + adUnitId);
		}

		public void Show()
		{
			shown = true;
			AdLog.Shown.Add("Banner:" + adUnitId);
		}

		public void Hide()
		{
			shown = false;
		}
	}
}
