// Stand-in for the AdMob plugin's banner client (no ad service is here): it shows nothing, but prints
// what it is asked.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal class BannerClient : IBannerClient
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) => Console.WriteLine("banner created at " + position);

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("banner loads a new ad");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void ShowBannerView() => Console.WriteLine("banner shown");
		public void HideBannerView() => Console.WriteLine("banner hidden");
		public void DestroyBannerView() => Console.WriteLine("banner destroyed");
	}
}
